using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using MotorSelection.Definition.Enum;

namespace MotorSelection.Definition.Class
{
    /// <summary>
    /// 目录中的一台电机；搜寻条件的各字段为电机本身的值
    /// </summary>
    [Serializable]
    public class MotorInfo : MotorSearch
    {
        /// <summary>
        /// 型号
        /// </summary>
        public string MotorName;
        /// <summary>
        /// 额定转速(r/min)
        /// </summary>
        public double RatedSpeed;
        /// <summary>
        /// 最高转速(r/min)
        /// </summary>
        public double MaxSpeed;
        /// <summary>
        /// 额定转矩(N·m)
        /// </summary>
        public double RatedTorque;
        /// <summary>
        /// 瞬时最大转矩(N·m)
        /// </summary>
        public double MaxTorque;
        /// <summary>
        /// 保持转矩(N·m)
        /// </summary>
        public double HoldingTorque;
        /// <summary>
        /// 转子惯量(kg·cm^2)
        /// </summary>
        public double RotorInertia;
        /// <summary>
        /// 推荐惯量比
        /// </summary>
        public double InertiaRatio;
    }

    /// <summary>
    /// 电机目录
    /// </summary>
    [Serializable]
    public class MotorInfoSet
    {
        public List<MotorInfo> Motors = new List<MotorInfo>();
        public List<MomentFrequency> MomentFrequencies = new List<MomentFrequency>();

        /// <summary>
        /// Fills both lists from the shipped catalogue of the tool type; an unreadable file leaves
        /// them empty.
        /// </summary>
        public void ReadFromXml(MotorSelectionToolType type)
        {
            object output = new MotorInfoSet();
            XmlFile.Read(ref output, Path.Combine(Application.StartupPath, "Data", type + "Motors.xml"));
            Motors = ((MotorInfoSet)output).Motors;
            MomentFrequencies = ((MotorInfoSet)output).MomentFrequencies;
        }
    }
}
