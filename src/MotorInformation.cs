using System.Collections.Generic;
using MotorSelection.Definition.Class;

namespace MotorSelection
{
    /// <summary>
    /// 电机目录
    /// </summary>
    internal static class MotorInformation
    {
        public static MotorInfoSet MotorInfos = new MotorInfoSet();

        /// <summary>
        /// 步进电机、驱动器和电压的全部组合
        /// </summary>
        public static List<StepDriveMotorInfo> StepDriveMotorInfos = new List<StepDriveMotorInfo>();

        /// <summary>
        /// One entry for each motor of a MomentFrequency, each of its drivers and each voltage of
        /// that driver; empty for the servo catalogue.
        /// </summary>
        public static void Init()
        {
            StepDriveMotorInfos = new List<StepDriveMotorInfo>();
            foreach (MomentFrequency frequency in MotorInfos.MomentFrequencies)
                foreach (string name in frequency.MotorList)
                {
                    MotorInfo motor = MotorInfos.Motors.Find(item => item.MotorName == name);
                    foreach (DriverAdaptation adaptation in frequency.AdaptationModel)
                        foreach (MomentFrequencyInfo info in adaptation.Info)
                            StepDriveMotorInfos.Add(new StepDriveMotorInfo
                            {
                                MotorName = name,
                                StepDrive = adaptation.StepDriver,
                                Voltage = info.TypicalVoltage,
                                HoldingTorque = motor.HoldingTorque,
                                RotorInertia = motor.RotorInertia,
                            });
                }
        }
    }
}
