/*
 * Contract for part calculations that pass motion data from part to part.
 */
namespace MotorSelection.Definition.Class
{
    /// <summary>
    /// 部件的计算公式：由上一部件传来的运动参数计算本部件的结果，并传给下一部件
    /// </summary>
    public interface IDataProcess
    {
        void Calculation(object accept, ref Part p, out object delivery);
    }
}
