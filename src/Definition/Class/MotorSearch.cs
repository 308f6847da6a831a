using System;

namespace MotorSelection.Definition.Class
{
    /// <summary>
    /// 电机搜寻条件，0 表示全部
    /// </summary>
    [Serializable]
    public class MotorSearch
    {
        /// <summary>
        /// 油封
        /// </summary>
        public int OilSeal;
        /// <summary>
        /// 系列
        /// </summary>
        public int MotorSerial;
        /// <summary>
        /// 惯量类型
        /// </summary>
        public int InertiaType;
        /// <summary>
        /// 抱闸
        /// </summary>
        public int Brake;
        /// <summary>
        /// 编码器
        /// </summary>
        public int EncoderType;
        /// <summary>
        /// 法兰
        /// </summary>
        public int Flange;
        /// <summary>
        /// 电压
        /// </summary>
        public int UseVoltage;
        /// <summary>
        /// 电缆接口
        /// </summary>
        public int CableInterfaceType;
    }

    /// <summary>
    /// 预设：判定的上限
    /// </summary>
    [Serializable]
    public class LevelSet
    {
        public string Name;
        public double Val;
    }
}
