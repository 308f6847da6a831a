using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using MotorSelection.Definition.Class;
using MotorSelection.Definition.Enum;
using MotorSelection.MotorSelect.StepDriver;
using Xunit;
using ZedGraph;

namespace MotorSelection.Tests
{
    /// <summary>
    /// Checks step-drive selection. A heavy, fast trolley profile is searched against the catalogue
    /// of motor, driver and voltage entries, and only the largest motor passes. A moment-frequency
    /// curve is then tested between its points and past its last point.
    /// </summary>
    public class StepSelectTests
    {
        [Fact]
        public void AHeavyFastTrolleyFailsTheSmallMotorsAndPassesTheLargeOne()
        {
            Ui.Run(() =>
            {
                Ui.Start(MotorSelectionToolType.StepDriver);
                // 69.12 kg·cm² to 190.99 r/min in 0.1 s: about 1.66 N·m.
                Ui.NewProject(1, 2);
                Ui.Profile(false, new double[] { 1, 500, 0.1, 0.1 });
                SdMotorSelectControl select = new SdMotorSelectControl();
                using (Ui.Show(select))
                {
                    Ui.Descendants(select).OfType<Button>().Single().PerformClick();
                    DataGridViewRow[] rows = select.Controls.OfType<DataGridView>().Single().Rows.Cast<DataGridViewRow>().ToArray();
                    // Each row is read as motor, driver and voltage from cells 0, 2 and 3; cell 5
                    // holds the judgement image.
                    Assert.Equal(new[] { "SM42-04 SD2-M22 24", "SM42-04 SD2-M22 36", "SM57-12 SD2-M22 24", "SM57-12 SD2-M22 36", "SM57-12 SD3-M56 48", "SM86-45 SD3-M56 48", "SM86-45 SD3-M56 80" },
                        rows.Select(row => row.Cells[0].Value + " " + row.Cells[2].Value + " " + row.Cells[3].Value));
                    Assert.Equal(new[] { false, false, false, false, false, true, true },
                        rows.Select(row => (Image)row.Cells[5].Value == MotorUtility.OkImage));
                }
            });
            // A voltage that the driver does not take has no curve.
            StepDriveMotorInfo entry = MotorInformation.StepDriveMotorInfos.Last();
            // This changes the last catalogue entry to 24 V, and with no torques at all the check
            // still fails.
            entry.Voltage = 24;
            Assert.False(Calculation.CheckIsSatisfy(new List<TimeTorque>(), entry));
        }

        [Fact]
        public void CurveLimitsEachPointBetweenTwoCurvePointsAndFailsPastTheLast()
        {
            // Between points the limit is linear: at 150 r/min it is 5, so 4.9 passes, and at
            // exactly 100 r/min it is 6.
            MomentFrequencyInfo info = new MomentFrequencyInfo
            {
                TypicalVoltage = 24,
                MomentFrequencyList = new List<MomentFrequencyData>
                {
                    new MomentFrequencyData { Speed = 100, Torque = 6 },
                    new MomentFrequencyData { Speed = 200, Torque = 4 },
                },
            };
            // The holding torque 10 is the limit at speed 0: at 50 r/min the limit is 8.
            Assert.True(info.IsSatisfied(new PointPairList { { 50, 7.9 }, { 150, 4.9 }, { 100, 5.9 } }, 10));
            // A torque equal to the limit of 8 at 50 r/min fails.
            Assert.False(info.IsSatisfied(new PointPairList { { 50, 8 } }, 10));
            // A speed past the last point, 200 r/min, fails however small the torque.
            Assert.False(info.IsSatisfied(new PointPairList { { 201, 0.1 } }, 10));
            // The curve list still has its two points after IsSatisfied.
            Assert.Equal(2, info.MomentFrequencyList.Count);
        }
    }
}
