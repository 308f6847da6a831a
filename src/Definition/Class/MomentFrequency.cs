using System;
using System.Collections.Generic;

namespace MotorSelection.Definition.Class
{
    /// <summary>
    /// 矩频特性的一个点
    /// </summary>
    [Serializable]
    public class MomentFrequencyData
    {
        /// <summary>
        /// 转速(r/min)
        /// </summary>
        public double Speed;
        /// <summary>
        /// 转矩(N·m)
        /// </summary>
        public double Torque;
    }

    /// <summary>
    /// 步进驱动器
    /// </summary>
    [Serializable]
    public class StepDriverInfo
    {
        /// <summary>
        /// 驱动器系列
        /// </summary>
        public string DriveSerial;
        /// <summary>
        /// 驱动器型号
        /// </summary>
        public string StepDriver;
    }

    /// <summary>
    /// 驱动器与其各电压下的矩频曲线
    /// </summary>
    [Serializable]
    public class DriverAdaptation
    {
        public StepDriverInfo StepDriver;
        public List<MomentFrequencyInfo> Info;
    }

    /// <summary>
    /// 一组电机与可配套的驱动器
    /// </summary>
    [Serializable]
    public class MomentFrequency
    {
        public List<string> MotorList;
        public List<DriverAdaptation> AdaptationModel;
    }

    /// <summary>
    /// 步进电机、驱动器和电压的一种组合
    /// </summary>
    [Serializable]
    public class StepDriveMotorInfo
    {
        public string MotorName;
        public StepDriverInfo StepDrive;
        public int Voltage;
        /// <summary>
        /// 保持转矩(N·m)
        /// </summary>
        public double HoldingTorque;
        /// <summary>
        /// 转子惯量(kg·cm^2)
        /// </summary>
        public double RotorInertia;
    }
}
