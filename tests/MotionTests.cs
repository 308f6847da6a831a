using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using MotorSelection.Definition.Class;
using MotorSelection.Definition.Enum;
using MotorSelection.MotionModel;
using Xunit;
using ZedGraph;

namespace MotorSelection.Tests
{
    /// <summary>
    /// Checks the motion profile: motor speeds derived from load speeds through the mechanism, the
    /// row checks run on leaving the motion tab, and calls handed from a worker to the window
    /// thread. It also checks the speed curve of both profile modes and the interval torques and
    /// RMS load computed from the rows.
    /// </summary>
    public class MotionTests
    {
        [Fact]
        public void MotorSpeedsFollowTheLoadSpeedsThroughTheMechanism()
        {
            Ui.Start(MotorSelectionToolType.Servo);
            Ui.NewProject(1, 2);
            // Three rows: 500 mm/s forwards, a stop, then 300 mm/s backwards.
            MotionModelControl motion = Ui.Profile(false, new[] { 1, 500, 0.1, 0.1 }, new[] { 0.5, 0, 0, 0 }, new[] { 1, -300, 0.2, 0.2 });
            Assert.True(MotorProject.CurProject.IsLinearMotion);
            // 60 / (π × 50 mm) r/min per mm/s.
            double[] expected = { 190.985932, 0, -114.591559 };
            // Each load speed is multiplied by 0.381972, so 500 gives 190.985932, −300 gives
            // −114.591559, and the stop row stays 0.
            for (int i = 0; i < expected.Length; i++) Assert.Equal(expected[i], motion.MotionInfos[i].MotorSpeed, 6);
        }

        [Fact]
        public void LeavingTheMotionTabChecksEveryRow()
        {
            Ui.Start(MotorSelectionToolType.Servo);
            Ui.NewProject();
            List<bool> passed = new List<bool>();
            // Ui.Run records each message box text, so shown lists the warnings in the order the
            // checks raised them.
            List<string> shown = Ui.Run(() =>
            {
                Action<bool, double[]> check = (isSpeedModel, row) =>
                {
                    Ui.Profile(isSpeedModel, row);
                    passed.Add(MotorProject.CurProject.CheckMotionConfig());
                };
                // In the acceleration model a zero interval, acceleration time or deceleration
                // time each fails with its own message, while a zero-speed row with zero ramps
                // passes silently.
                check(false, new double[] { 0, 100, 0.1, 0.1 });
                check(false, new double[] { 1, 100, 0, 0.1 });
                check(false, new double[] { 1, 100, 0.1, 0 });
                check(false, new double[] { 1, 0, 0, 0 });
                // In the speed model ramp times of 0 pass, but a zero interval still fails with
                // the same message.
                check(true, new double[] { 1, 100, 0, 0 });
                check(true, new double[] { 0, 100, 0, 0 });
            });
            Assert.Equal(new[] { false, false, false, true, true, false }, passed);
            Assert.Equal(new[] { "时间间隔不能为0", "加速时间不能为0", "减速时间不能为0", "时间间隔不能为0" }, shown);
        }

        [Fact]
        public void AMessageFromAnotherThreadRunsOnTheWindowThread()
        {
            Ui.Run(() =>
            {
                using (Ui.Show(new Control()))
                {
                    Thread ranOn = null;
                    // MotorUtility.Invoke is called from a worker thread, and the assertion shows
                    // that the delegate ran on this test thread instead.
                    Thread worker = new Thread(() => MotorUtility.Invoke(() => ranOn = Thread.CurrentThread));
                    worker.Start();
                    while (worker.IsAlive) Application.DoEvents();
                    Assert.Same(Thread.CurrentThread, ranOn);
                }
            });
        }

        [Fact]
        public void SpeedListOfBothModes()
        {
            Ui.Start(MotorSelectionToolType.Servo);
            Ui.NewProject();
            double[][] rows = { new double[] { 10, 100, 2, 3 }, new double[] { 5, 50, 1, 1 } };
            Ui.Profile(false, rows);
            // In the acceleration model each row ramps from 0 to its speed, holds, and ramps back
            // to 0 by the end of its interval: the first row is at 100 from 2 s to 7 s and back at
            // 0 at 10 s, and the second row starts at 10 s.
            Assert.Equal(new[] { "0,0", "2,100", "7,100", "10,0", "10,0", "11,50", "14,50", "15,0" },
                Points(Calculation.GetSpeedList(MotorProject.CurProject.MotionInfos)));
            Ui.Profile(true, rows);
            // In the speed model each row's speed is reached at the end of its interval, changing
            // linearly from the previous speed: 0 to 100 over 0–10 s, then 100 to 50 over 10–15 s.
            Assert.Equal(new[] { "0,0", "10,100", "10,100", "15,50" },
                Points(Calculation.GetSpeedList(MotorProject.CurProject.MotionInfos)));
        }

        private static IEnumerable<string> Points(PointPairList list)
        {
            return list.Select(point => point.X + "," + point.Y);
        }

        [Fact]
        public void IntervalTorqueSplitsASpeedThatCrossesZero()
        {
            RotatingData shaft = new RotatingData { JL = 0.5, TF = 0.2, TU = 0.1, TH = 0.3 };
            List<MotionInfo> rows = new List<MotionInfo>
            {
                new MotionInfo { TimeInterval = 1, MotorSpeed = 100 },
                new MotionInfo { TimeInterval = 3, MotorSpeed = -50 },
            };
            // The second row falls by 150 r/min in 3 s, or 50 per second, so it reaches 0 after 2
            // s and is split there; the 0.5 passed in and JL of 0.5 give the 1 kg·cm² used below.
            List<TimeTorque> torques = Calculation.GetIntervalTorque(0.5, shaft, rows);
            // 0 to 100 r/min in 1 s; then 100 to 0 in 2 s forwards and 0 to -50 in 1 s backwards.
            // Inertia torque: 1 kg·cm² × 10⁻⁴ × 2π × Δspeed / (60 × t); forwards adds TF and TU,
            // backwards takes TF off and adds TH.
            Assert.Equal(new[] { 1.0, 2, 1 }, torques.Select(item => item.Time));
            // 10⁻⁴ × 2π × 100 / 60 = 0.001047 N·m, plus TF 0.2 and TU 0.1.
            Assert.Equal(0.301047, torques[0].Torque, 6);
            // Braking by 100 r/min over 2 s gives −0.000524, so the sum is 0.299476.
            Assert.Equal(0.299476, torques[1].Torque, 6);
            // The signed change of −50 over 1 s gives −0.000524, then −0.2 + 0.3 brings the sum to
            // 0.099476.
            Assert.Equal(0.099476, torques[2].Torque, 6);
        }

        [Fact]
        public void AverageLoadIsTheTimeWeightedRootMeanSquare()
        {
            // Squaring drops the sign, so the −1 torque weighs as 1 over its 3 s.
            List<TimeTorque> torques = new List<TimeTorque>
            {
                new TimeTorque { Time = 1, Torque = 2 },
                new TimeTorque { Time = 3, Torque = -1 },
            };
            // sqrt((4 × 1 + 1 × 3) / 4)
            Assert.Equal(1.322876, Calculation.GetAverageLoad(torques), 6);
        }
    }
}
