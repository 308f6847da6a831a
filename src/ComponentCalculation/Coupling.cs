/*
 * Treats the part as a hollow cylinder: computes its mass and inertia from the part's parameters,
 * adds the inertia to the incoming load inertia, copies the other rotating values through
 * unchanged, and stores the mass and inertia back on the part.
 */
using System;
using MotorSelection.Definition.Class;

namespace MotorSelection.ComponentCalculation
{
    [Serializable]
    class Coupling : IDataProcess
    {
        public void Calculation(object accept, ref Part p, out object delivery)
        {
            RotatingData input = (RotatingData)accept;
            RotatingData output = new RotatingData();

            double den  = p.GetVal("密度");
            double coulen = p.GetVal("长度");
            double coudia = p.GetVal("外径");
            double cridia = p.GetVal("内径");
            // Annulus area π(D²−d²)/4 times length and density, scaled by 10^-3.
            double coumass =
            ((Math.Pow(coudia, 2) / 4 - Math.Pow(cridia, 2) / 4) * coulen *Math.PI)* den *Math.Pow(10,-3);
            // Equals the mass times (D²+d²)/8; e.g. D=2, d=0, length=1, density=1 gives π·10^-3
            // mass and half that as inertia.
            double couj = (Math.Pow(coudia, 2) / 4 - Math.Pow(cridia, 2) / 4) * coulen * den * (Math.Pow(coudia, 2) + Math.Pow(cridia, 2)) / 8 * Math.PI * Math.Pow(10, -3);
            // Accumulates, so each chained stage adds its own inertia to the load.
            output.JL = input.JL + couj;
            output.TF = input.TF;
            output.TU = input.TU;
            output.TH = input.TH;
            output.V = input.V;
            output.B = input.B;
            delivery = output;
            p.SetVal("联轴器质量", coumass);
            p.SetVal("联轴器惯量", couj);
        }
    }
}
