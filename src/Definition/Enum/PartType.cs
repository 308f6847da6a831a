namespace MotorSelection.Definition.Enum
{
    /// <summary>
    /// 组成部分类型，也是部件图片文件夹的名称
    /// </summary>
    public enum PartType
    {
        /// <summary>
        /// 电机
        /// </summary>
        Motor,
        /// <summary>
        /// 旋转-旋转
        /// </summary>
        RotateToRotate,
        /// <summary>
        /// 旋转-直线运动
        /// </summary>
        RotateToLinearMotion,
        /// <summary>
        /// 直线运动-旋转
        /// </summary>
        LinearMotionToRotate,
        /// <summary>
        /// 旋转负载
        /// </summary>
        RotatingLoad,
        /// <summary>
        /// 直线运动负载
        /// </summary>
        LinearMotionLoad,
    }
}
