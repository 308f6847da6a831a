using System;

namespace MotorSelection.Definition.Class
{
    /// <summary>
    /// 运动工况：一段时间间隔内的负载速度和加减速时间
    /// </summary>
    [Serializable]
    public class MotionInfo
    {
        /// <summary>
        /// 时间间隔(s)
        /// </summary>
        public double TimeInterval { get; set; }
        /// <summary>
        /// 负载速度
        /// </summary>
        public double LoadSpeed { get; set; }
        /// <summary>
        /// 加速时间(s)
        /// </summary>
        public double AccelerationTime { get; set; }
        /// <summary>
        /// 减速时间(s)
        /// </summary>
        public double DecelerationTime { get; set; }
        /// <summary>
        /// 电机转速(r/min)
        /// </summary>
        public double MotorSpeed { get; set; }
    }

    /// <summary>
    /// 一段时间内的转矩
    /// </summary>
    [Serializable]
    public class TimeTorque
    {
        public double Time;
        public double Torque;
    }

    /// <summary>
    /// 一段时间内的速度变化和转动方向(1 正转，-1 反转，0 停止)
    /// </summary>
    [Serializable]
    public class TimeDirection
    {
        public double Speed;
        public double Time;
        public int Direction;

        public TimeDirection(double speed, double time, int direction)
        {
            Speed = speed;
            Time = time;
            Direction = direction;
        }
    }
}
