namespace MotorSelection.Definition.Class
{
    /// <summary>
    /// 旋转运动参数
    /// </summary>
    public class RotatingData
    {
        /// <summary>
        /// 负载惯量
        /// </summary>
        public double JL;
        /// <summary>
        /// 摩擦转矩
        /// </summary>
        public double TF;
        /// <summary>
        /// 不平衡转矩
        /// </summary>
        public double TU;
        /// <summary>
        /// 垂直轴所要转矩
        /// </summary>
        public double TH;
        /// <summary>
        /// 最大速度
        /// </summary>
        public double V;
        /// <summary>
        /// 距离参数
        /// </summary>
        public double B;
        /// <summary>
        /// 构造函数 初始化
        /// </summary>
        public RotatingData()
        {
            // V starts at 1 rather than 0, so a new instance never holds a zero maximum speed.
            // Every other field keeps the default of 0 until it is assigned.
            V = 1;
        }
    }
}
