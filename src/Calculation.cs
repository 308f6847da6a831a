/*
 * Turns a motion profile into torque segments, then checks them against a drive's torque/speed
 * table. Each MotionInfo is broken into speed-change pieces with a direction sign. A piece that
 * crosses zero speed is split at the crossing. Each piece becomes a TimeTorque from inertia,
 * friction and direction-dependent load torque. GetSpeedList and GetTorqueList turn the profile
 * and segments into curves that are paired point by point. CheckIsSatisfy reads the current
 * project and the shared motor catalogue, and returns false when any lookup finds no match.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MotorSelection.Definition.Class;
using ZedGraph;

namespace MotorSelection
{
    internal class Calculation
    {
        /// <summary>
        /// Time-weighted RMS torque, sqrt(Σ Torque²·Time / ΣTime). Segments (Time 1, Torque 2) and
        /// (Time 3, Torque 0) give sqrt(4/4) = 1. An empty list gives 0/0, which is NaN.
        /// </summary>
        public static double GetAverageLoad(List<TimeTorque> timeTorques)
        {
            double time = 0, torque = 0;
            timeTorques.ForEach(item =>
            {
                time += item.Time;
                torque += Math.Pow(item.Torque, 2)* item.Time;
            });
            return Math.Sqrt(torque / time);
        }

        /// <summary>
        /// The loop count comes from the current project's MotionInfos, while the values come from
        /// the motionInfos argument.
        /// </summary>
        public static PointPairList GetSpeedList(List<MotionInfo> motionInfos)
        {
            PointPairList ret = new PointPairList();
            double time = 0, preSpeed = 0;
            for (int i = 0; i < MotorProject.CurProject.MotionInfos.Count; i++)
            {
                // Speed model: one straight line per interval from the previous end speed to
                // LoadSpeed, so the curve is continuous and starts at 0.
                if (MotorProject.CurProject.IsSpeedModel)
                {
                    ret.Add(new PointPair(time, preSpeed));
                    ret.Add(new PointPair(time + motionInfos[i].TimeInterval, motionInfos[i].LoadSpeed));
                    preSpeed = motionInfos[i].LoadSpeed;
                }
                else
                {
                    // Otherwise each interval is a trapezoid that starts and ends at 0. With
                    // interval 10, acceleration 2 and deceleration 3, the points are (t,0),
                    // (t+2,v), (t+7,v), (t+10,0).
                    ret.Add(new PointPair(time, 0));
                    ret.Add(new PointPair(time + motionInfos[i].AccelerationTime, motionInfos[i].LoadSpeed));
                    ret.Add(new PointPair(time + motionInfos[i].TimeInterval - motionInfos[i].DecelerationTime, motionInfos[i].LoadSpeed));
                    ret.Add(new PointPair(time + motionInfos[i].TimeInterval, 0));
                }
                time += motionInfos[i].TimeInterval;
            }
            return ret;
        }

        /// <summary>
        /// Step curve: each segment adds its start and end point at the same torque, so consecutive
        /// segments meet in a vertical jump.
        /// </summary>
        public static PointPairList GetTorqueList(List<TimeTorque> timeTorques)
        {
            double time = 0;
            PointPairList ret = new PointPairList();
            for (int i = 0; i < timeTorques.Count; i++)
            {
                ret.Add(new PointPair(time, timeTorques[i].Torque));
                ret.Add(new PointPair(timeTorques[i].Time + time, timeTorques[i].Torque));
                time += timeTorques[i].Time;
            }
            return ret;
        }

        /// <summary>
        /// Segment torque is t1 + t2 + t3. t1 is the inertia term, (rotorInertia +
        /// JL)·1e-4·2π·speed change / (60·time). t2 is TF times the direction sign, so it is 0 at
        /// standstill. t3 is TU for direction 1, and TH for direction 0 or -1.
        /// </summary>
        public static List<TimeTorque> GetIntervalTorque(double rotorInertia, RotatingData deliveryData, List<MotionInfo> motionInfos)
        {
            List<TimeTorque> torque = new List<TimeTorque>();
            double t1, t2, t3;
            var timeDirections = ConvertMotionInfo(motionInfos);
            timeDirections.ForEach(o =>
            {
                // Zero-length pieces are skipped, which also keeps the division in t1 from being
                // by zero.
                if (Math.Abs(o.Time) <= 0) return;
                double temp = (rotorInertia + deliveryData.JL) * Math.Pow(10, -4) * 2 * Math.PI * o.Speed;
                t1 = Math.Abs(temp) <= 0 ? 0 : temp / (60 * o.Time);
                t2 = deliveryData.TF * o.Direction;
                t3 = o.Direction == 1 ? deliveryData.TU : deliveryData.TH;
                torque.Add(new TimeTorque { Time = o.Time, Torque = t1 + t2 + t3 });
            });
            return torque;
        }

        /// <summary>
        /// Each motion starts from the previous motion's MotorSpeed, and the first starts from 0.
        /// </summary>
        private static List<TimeDirection> ConvertMotionInfo(List<MotionInfo> motionInfos)
        {
            List<TimeDirection> m = new List<TimeDirection>();
            double speed = 0;
            motionInfos.ForEach(o =>
            {
                m.AddRange(ConvertMotionInfo(o, speed));
                speed = o.MotorSpeed;
            });
            return m;
        }

        private static List<TimeDirection> ConvertMotionInfo(MotionInfo motionInfo, double beforeSpeed)
        {
            List<TimeDirection> data = new List<TimeDirection>();

            // With no acceleration or deceleration time, the whole interval is a single ramp from
            // beforeSpeed. Otherwise beforeSpeed is ignored and the motion runs 0 → MotorSpeed →
            // hold → 0.
            if (motionInfo.AccelerationTime == 0 && motionInfo.DecelerationTime == 0)
            {
                data.AddRange(GetTime(motionInfo.TimeInterval, beforeSpeed, motionInfo.MotorSpeed));
            }
            else
            {
                data.AddRange(GetTime(motionInfo.AccelerationTime, 0, motionInfo.MotorSpeed));
                // The constant-speed phase gets the time left after acceleration and deceleration,
                // with a speed change of 0.
                data.AddRange(GetTime(motionInfo.TimeInterval - motionInfo.DecelerationTime - motionInfo.AccelerationTime, motionInfo.MotorSpeed, motionInfo.MotorSpeed));
                data.AddRange(GetTime(motionInfo.DecelerationTime, motionInfo.MotorSpeed, 0));
            }
            return data;
        }

        /// <summary>
        /// Returns pieces holding a speed change, a duration and a direction sign: 1 on the
        /// positive side, -1 on the negative side, and 0 only when both speeds are 0.
        /// </summary>
        private static List<TimeDirection> GetTime(double time, double beforeSpeed, double curSpeed)
        {
            List<TimeDirection> timeDirections = new List<TimeDirection>();
            if (beforeSpeed > 0)
            {
                if (curSpeed >= 0)
                {
                    timeDirections.Add(new TimeDirection(curSpeed - beforeSpeed, time, 1));
                }
                else
                {
                    // A ramp from positive to negative speed is split at zero in proportion to
                    // each side's share of the speed span. Before 100, current -50, time 3: a =
                    // 0.02, giving a piece of change -100 over 2 with direction 1, then change -50
                    // over 1 with direction -1.
                    double a = time / (beforeSpeed - curSpeed);
                    timeDirections.Add(new TimeDirection(0 - beforeSpeed, a * beforeSpeed, 1));
                    timeDirections.Add(new TimeDirection(curSpeed - 0, Math.Abs(a * curSpeed), -1));
                }
            }
            if (beforeSpeed == 0)
            {
                if (curSpeed > 0)
                {
                    timeDirections.Add(new TimeDirection(curSpeed - beforeSpeed, time, 1));
                }
                else if (curSpeed == 0)
                {
                    timeDirections.Add(new TimeDirection(curSpeed - beforeSpeed, time, 0));
                }
                else
                {
                    timeDirections.Add(new TimeDirection(curSpeed - beforeSpeed, time, -1));
                }
            }
            if (beforeSpeed < 0)
            {
                if (curSpeed > 0)
                {
                    // The mirror case of the split: negative to positive speed, with the negative
                    // side first and direction -1.
                    double a = time / (curSpeed - beforeSpeed);
                    timeDirections.Add(new TimeDirection(0 - beforeSpeed, Math.Abs(a * beforeSpeed), -1));
                    timeDirections.Add(new TimeDirection(curSpeed - 0, Math.Abs(a * curSpeed), 1));
                }
                else
                {
                    // This branch also covers a ramp from negative speed to exactly 0, which stays
                    // direction -1.
                    timeDirections.Add(new TimeDirection(curSpeed - beforeSpeed, time, -1));
                }
            }
            return timeDirections;
        }

        /// <summary>
        /// Pairs the two curves by point index, using absolute speed as X and absolute torque as Y.
        /// The result is as long as the shorter list.
        /// </summary>
        public static PointPairList GetIntervalTorqueSpeedList(PointPairList speedList, PointPairList torquesList)
        {
            PointPairList res = new PointPairList();
            for (int i = 0; i < torquesList.Count && i < speedList.Count; i++)
            {
                res.Add(new PointPair(Math.Abs(speedList[i].Y), Math.Abs(torquesList[i].Y)));
            }
            return res;
        }

        /// <summary>
        /// The speed curve is scaled by MotorShaftData.V in place, and then paired with the torque
        /// step curve. The drive entry must list the motor name and have an adaptation with the
        /// same drive serial and driver. Its info row must match the motor voltage. The final test
        /// is IsSatisfied on the pairs and the holding torque.
        /// </summary>
        public static bool CheckIsSatisfy(List<TimeTorque> t, StepDriveMotorInfo m)
        {
            var s = GetSpeedList(MotorProject.CurProject.MotionInfos);
            var speedFactor = MotorProject.CurProject.MotorShaftData.V;
            s.ForEach(item => item.Y *= speedFactor);
            var tq = GetTorqueList(t);
            var sp = GetIntervalTorqueSpeedList(s, tq);
            var momentIndex = MotorInformation.MotorInfos.MomentFrequencies.FindIndex(item => item.MotorList.Contains(m.MotorName) &&
            item.AdaptationModel.Exists(tmp => tmp.StepDriver.DriveSerial == m.StepDrive.DriveSerial && tmp.StepDriver.StepDriver == m.StepDrive.StepDriver));
            if (momentIndex == -1) return false;
            var momentFrequency = MotorInformation.MotorInfos.MomentFrequencies[momentIndex];

            var adaptationIndex = momentFrequency.AdaptationModel.FindIndex(item => item.StepDriver.DriveSerial == m.StepDrive.DriveSerial && item.StepDriver.StepDriver == m.StepDrive.StepDriver);
            if (adaptationIndex == -1) return false;
            var adaptation = momentFrequency.AdaptationModel[adaptationIndex];
            var index = adaptation.Info.FindIndex(item => item.TypicalVoltage == m.Voltage);
            if (index == -1) return false;
            if (!adaptation.Info[index].IsSatisfied(sp, m.HoldingTorque)) return false;
            return true;
        }
    }
}
