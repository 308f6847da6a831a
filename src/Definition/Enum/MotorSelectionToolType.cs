namespace MotorSelection.Definition.Enum
{
    /// <summary>
    /// 选型工具类型
    /// </summary>
    public enum MotorSelectionToolType
    {
        /// <summary>
        /// 伺服电机
        /// </summary>
        Servo,
        /// <summary>
        /// 步进电机
        /// </summary>
        StepDriver,
    }
}
