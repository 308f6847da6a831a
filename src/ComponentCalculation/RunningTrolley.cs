/*
 * Converts a linear-motion load into an equivalent load at the trolley wheel shaft. Calculation
 * reads the trolley, wheel and axle values from the Part and casts accept to LinearMotionData. It
 * returns a RotatingData through delivery and writes the trolley, wheel and axle inertias back
 * into the same Part.
 */
using System;
using MotorSelection.Definition.Class;

namespace MotorSelection.ComponentCalculation
{
    [Serializable]
    class RunningTrolley:IDataProcess
    {
        public void Calculation(object accept, ref Part p, out object delivery)
        {
            // Throws InvalidCastException if accept is not a LinearMotionData.
            LinearMotionData linearMotionData = (LinearMotionData)accept;
            RotatingData rotatingData = new RotatingData();

            double trolleyWeight = p.GetVal("台车总质量"); //台车总质量
            double wheelWeight = p.GetVal("车轮总质量"); //车轮总质量
            double wheelDiameter = p.GetVal("车轮外径");//车轮外径
            double axleWeight = p.GetVal("车轴总质量");//车轴总质量
            double axleDiameter = p.GetVal("车轴外径");//车轴外径
            double coeff = p.GetVal("摩擦系数");//摩擦系数
            double efficiency = p.GetVal("传输效率");//传输效率
            

            // Uses the solid-cylinder form m·D²/8; for example, mass 2 and diameter 10 give
            // 2·100/8 = 25.
            double wheelInertia = wheelWeight * Math.Pow(wheelDiameter, 2) / 8;
            double axleInertia = axleWeight * Math.Pow(axleDiameter, 2) / 8;

            // The moving masses are reflected through the wheel as m·D²/4, and the two rotating
            // inertias are added to that.
            rotatingData.JL = (linearMotionData.WA + linearMotionData.WJ + trolleyWeight) * Math.Pow(wheelDiameter, 2) / 4 + wheelInertia + axleInertia;
            rotatingData.TF = (linearMotionData.F + coeff * (linearMotionData.WA + trolleyWeight)) * DataInteraction.G * wheelDiameter * Math.Pow(10, -2) / (2 * efficiency);
            rotatingData.TU = (linearMotionData.U * DataInteraction.G) * wheelDiameter * Math.Pow(10, -2) / (2 * efficiency);
            // This torque multiplies by efficiency, where TF and TU divide by it.
            rotatingData.TH = (linearMotionData.H * DataInteraction.G) * wheelDiameter * Math.Pow(10, -2) * efficiency / 2;
            // For example, speed 1 with diameter 10 gives 60/(π·100) ≈ 0.19.
            rotatingData.V = linearMotionData.V * 60 / (Math.PI * wheelDiameter * 10);
            rotatingData.B = linearMotionData.A;

            delivery = rotatingData;

            p.SetVal("台车惯量", rotatingData.JL);
            p.SetVal("车轮总惯量", wheelInertia);
            p.SetVal("车轴总惯量", axleInertia);
        }
    }
}
