/*
 * Models a motor-sizing project made of parts, motion conditions, search info and preset levels.
 * Each part pairs a component with a pluggable IDataProcess calculation and can copy itself
 * through a binary serialization round trip. The project checks its motion conditions and reports
 * the first problem as an error message. It also finds the largest motor speed magnitude and fills
 * default presets. Motor shaft data comes from passing a data object from the last part toward the
 * front, with each part's output feeding the next. Calculation must be set before any calculation
 * runs, and the XML serializer skips it.
 */
using System;
using System.Collections.Generic;
using MotorSelection.Plugin;
using System.Xml.Serialization;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using System.Windows.Forms;

namespace MotorSelection.Definition.Class
{
    /// <summary>
    /// 项目部件信息
    /// </summary>
    [Serializable]
    public class PartInfo
    {
        /// <summary>
        /// 项目部件
        /// </summary>
        public Part Component;
        /// <summary>
        /// 图片文件
        /// </summary>
        [XmlIgnore]
        public string PicFilePath;
        /// <summary>
        /// Like PicFilePath, this is left out of XML serialization.
        /// </summary>
        [XmlIgnore]
        public string PicSelectedFilePath;
        /// <summary>
        /// 计算公式
        /// </summary>
        [XmlIgnore]
        public IDataProcess Calculation;
        /// <summary>
        /// 计算公式
        /// </summary>
        public void CalculationFormula(Object accept, out Object delivery)
        {
            // Component goes by ref, so the calculation can update or replace this part's
            // component while its result returns through delivery.
            Calculation.Calculation(accept, ref Component, out delivery);
        }
        /// <summary>
        /// 计算公式
        /// </summary>
        public void CalculationFormula()
        {
            // Rotating components start from a new RotatingData and all others from a
            // LinearMotionData; rtn is discarded, so this overload runs only for its effect on
            // Component.
            var ori = Component.IsRotateType() ? new RotatingData() : (Object)new LinearMotionData();
            Object rtn;
            Calculation.Calculation(ori, ref Component, out rtn);
        }
        /// <summary>
        /// 深度克隆
        /// </summary>
        /// <returns></returns>
        public PartInfo DeepClone()
        {
            MemoryStream stream = new MemoryStream();
            BinaryFormatter form = new BinaryFormatter();
            form.Serialize(stream, this);
            // Rewinding lets Deserialize read the bytes just written, which gives a separate
            // object graph; the as cast yields null if the result is not a PartInfo.
            stream.Position = 0;
            return form.Deserialize(stream) as PartInfo;
        }
    }
    /// <summary>
    /// 项目
    /// </summary>
    [Serializable]
    public class Project
    {
        /// <summary>
        /// 项目配置
        /// </summary>
        public List<PartInfo> PartInfos;
        /// <summary>
        /// 运动工况
        /// </summary>
        public List<MotionInfo> MotionInfos;
        /// <summary>
        /// 搜寻信息
        /// </summary>
        public MotorSearch MotorSearchInfo;
        /// <summary>
        /// 预设
        /// </summary>
        public List<LevelSet> LevelSets;
        /// <summary>
        /// 电机选型模式
        /// </summary>
        public bool IsSpeedModel = false;
        /// <summary>
        /// 检查工况配置
        /// </summary>
        /// <returns>是否OK</returns>
        public bool CheckMotionConfig()
        {
            // Entries are checked in order and the first failure ends the check.
            for (int i = 0; i < MotionInfos.Count; i++)
            {
                // A zero interval fails in either mode; in speed mode the rest is skipped, and
                // otherwise ramp times are checked only when both load and motor speed are
                // nonzero.
                if (MotionInfos[i].TimeInterval == 0.0)
                {
                    MotorUtility.ShowErrMsg(Lang.Tr("时间间隔不能为0"));
                    return false;
                }
                else if (IsSpeedModel) continue;
                else if (MotionInfos[i].LoadSpeed != 0.0 && MotionInfos[i].MotorSpeed != 0.0)
                {
                    if (MotionInfos[i].AccelerationTime == 0.0)
                    {
                        MotorUtility.ShowErrMsg(Lang.Tr("加速时间不能为0"));
                        return false;
                    }
                    else if (Math.Abs(MotionInfos[i].DecelerationTime) <= 0.0)
                    {
                        // Because of Math.Abs, only a deceleration time of exactly zero fails
                        // here.
                        MotorUtility.ShowErrMsg(Lang.Tr("减速时间不能为0"));
                        return false;
                    }
                }
            }
            // Reached when every entry passes, including when the list is empty.
            return true;
        }
        /// <summary>
        /// 获取最大转速
        /// </summary>
        /// <returns>最大转速的值</returns>
        public double GetMaxSpeed()
        {
            // A reverse speed counts by its size, and an empty list returns 0; speeds of -3000 and
            // 1500 give 3000.
            double tmp = 0.0;
            MotionInfos.ForEach((item) =>
            {
                if (Math.Abs(item.MotorSpeed) > tmp) tmp = Math.Abs(item.MotorSpeed);
            });
            return tmp;
        }
        /// <summary>
        /// 初始化LevelSet的参数
        /// </summary>
        public void InitLevelSet()
        {
            // Replaces any existing presets with five defaults: 30 times inertia, 6000 r/min, and
            // 100 percent each for average load, friction torque and maximum torque, with names
            // passed through Lang.Tr.
            LevelSets = new List<LevelSet>()
            {
            new LevelSet()
            { Name=Lang.Tr("惯量（倍）"),Val=30.0 }
           ,new LevelSet()
            { Name=Lang.Tr("最大转速（r/min）"),Val=6000.0 }
           ,new LevelSet()
            { Name=Lang.Tr("平均负载（%）"),Val=100.0 }
           ,new LevelSet()
            { Name=Lang.Tr("摩擦转矩（%）"),Val=100.0 }
           ,new LevelSet()
            { Name=Lang.Tr("最大转矩（%）"),Val=100.0 }
            };
        }
        /// <summary>
        /// 电机轴的机械参数
        /// </summary>
        [XmlIgnore]
        public RotatingData MotorShaftData
        {
            get
            {
                // The starting type follows the last part, so PartInfos must not be empty.
                var ori = PartInfos[PartInfos.Count - 1].Component.IsRotateType() ? new RotatingData() : (Object)new LinearMotionData();
                // Runs from the last index down to 1, so the part at index 0 is not calculated;
                // with three parts, part 2's output feeds part 1.
                for (var indx = PartInfos.Count - 1; indx > 0; indx--)
                {
                    Object rtn;
                    PartInfos[indx].CalculationFormula(ori, out rtn);
                    ori = rtn;
                }
                // The cast needs the final object to be a RotatingData, or it throws
                // InvalidCastException.
                return (RotatingData)ori;
            }
        }
        /// <summary>
        /// 电机是否为直线运动
        /// </summary>
        public bool IsLinearMotion
        {
            // Like MotorShaftData, this reads the last part in the list.
            get { return PartInfos[PartInfos.Count - 1].Component.IsLinearMotion(); }
        }
    }
}
