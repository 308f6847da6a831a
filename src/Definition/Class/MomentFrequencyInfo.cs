/*
 * Checks whether a load curve stays below a torque–speed limit curve. IsSatisfied copies the
 * stored points and puts a zero-speed point carrying the given torque in front of them. For each
 * load point it finds the segment that encloses the point's speed and interpolates the limit
 * there.
 */
using System;
using System.Collections.Generic;
using ZedGraph;

namespace MotorSelection.Definition.Class
{
    [Serializable]
    public class MomentFrequencyInfo
    {
        public int TypicalVoltage;
        public List<MomentFrequencyData> MomentFrequencyList;

        public bool IsSatisfied(PointPairList list, double torque)
        {
            // Works on a deep copy, so the inserted point never changes MomentFrequencyList.
            List<MomentFrequencyData> tmpList = MotorUtility.DeepCopyByXml<List<MomentFrequencyData>>(MomentFrequencyList);
            tmpList.Insert(0,new MomentFrequencyData(){Speed = 0,Torque = torque});

            return list.TrueForAll(item =>
                                       {
                                           int fromIndex = -1;
                                           double speedVal = item.X;
                                           double torqueVal = 0;
                                           // The loop has no break, so the last matching segment
                                           // wins; a speed equal to an interior point picks the
                                           // segment that starts there.
                                           for (int i = 0; i < tmpList.Count - 1; i++)
                                           {
                                               if (tmpList[i].Speed <= speedVal && tmpList[i + 1].Speed >= speedVal)
                                               {
                                                   fromIndex = i;
                                               }
                                           }
                                           // A speed above the last point fails the whole check,
                                           // and so does a negative speed. With no stored points
                                           // the loop never runs, so any load point also fails.
                                           if (fromIndex == -1)
                                               return false;

                                           // Exact matches skip the division, so two points with
                                           // the same speed cannot divide by zero here.
                                           if(tmpList[fromIndex].Speed == item.X)
                                           {
                                               torqueVal = tmpList[fromIndex].Torque;
                                           }
                                           else if (tmpList[fromIndex+1].Speed == item.X)
                                           {
                                               torqueVal = tmpList[fromIndex+1].Torque;
                                           }else
                                           {
                                               //y=ax+b=》b=y-ax
                                               double a = tmpList[fromIndex + 1].Torque - tmpList[fromIndex].Torque;
                                               double speedDifference = tmpList[fromIndex + 1].Speed - tmpList[fromIndex].Speed;
                                               double speedDifferenceFromX = item.X - tmpList[fromIndex].Speed;
                                               // For example, points (0,10) and (100,6) with X=25
                                               // give 10 + 25·(−4/100) = 9.
                                               torqueVal = tmpList[fromIndex].Torque + speedDifferenceFromX*(a/speedDifference);
                                           }

                                           // The comparison is strict, so a load equal to the
                                           // limit fails; an empty load list passes.
                                           return item.Y < torqueVal;
                                       });
        }

    }
}
