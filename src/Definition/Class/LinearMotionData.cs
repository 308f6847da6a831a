namespace MotorSelection.Definition.Class
{
    /// <summary>
    /// 直线运动参数
    /// </summary>
    public class LinearMotionData
    {
        /// <summary>
        /// 负载质量
        /// </summary>
        public double WA;
        /// <summary>
        /// 工作台质量
        /// </summary>
        public double WJ;
        /// <summary>
        /// 外力
        /// </summary>
        public double F;
        /// <summary>
        /// 不平衡力
        /// </summary>
        public double U;
        /// <summary>
        /// 保持力
        /// </summary>
        public double H;
        /// <summary>
        /// 速度
        /// </summary>
        public double V;
        /// <summary>
        /// 距离参数
        /// </summary>
        public double A;
        /// <summary>
        /// 构造函数 初始化
        /// </summary>
        public LinearMotionData()
        {
            // As in RotatingData, V starts at 1, so a converting part turns it into the shaft's
            // speed factor.
            V = 1;
        }
    }
}
