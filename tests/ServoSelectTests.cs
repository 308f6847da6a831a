using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using MotorSelection.Definition.Class;
using MotorSelection.Definition.Enum;
using MotorSelection.MotorSelect.Servo;
using Xunit;

namespace MotorSelection.Tests
{
    /// <summary>
    /// Checks servo selection. Searching lists the catalogue motors that meet the search conditions
    /// and level sets, each with its figures and a judgement image for each figure. The remaining
    /// test checks the image rules for ratios, speeds and values at their limits.
    /// </summary>
    public class ServoSelectTests
    {
        [Fact]
        public void SearchListsTheMotorsThatMeetTheConditionsAndLevelsWithTheirJudgements()
        {
            Ui.Run(() =>
            {
                Ui.Start(MotorSelectionToolType.Servo);
                // Motor and coupling: a load inertia of 0.248186 kg·cm², turning at the load speed.
                Project project = Ui.NewProject(1);
                Ui.Profile(false, new double[] { 1, 4000, 0.1, 0.1 });
                MotorSelectControl select = new MotorSelectControl();
                using (Ui.Show(select))
                {
                    // The control has exactly one button, the search, and exactly one read-only
                    // grid, the result list.
                    Button search = Ui.Descendants(select).OfType<Button>().Single();
                    DataGridView result = Ui.Descendants(select).OfType<DataGridView>().Single(grid => grid.ReadOnly);

                    // The defaults of a new project: with oil seal, 23-bit encoder, AC220V.
                    select.RefreshForm(new MotorSearch { OilSeal = 1, EncoderType = 4, UseVoltage = 2 }, project.LevelSets);
                    search.PerformClick();
                    Assert.Equal(new[] { "MS40L01", "MS60L02", "MS60L04", "MS60L04B", "MS60M02", "MS80L07", "MS80M07", "MS130M10", "MS130H15" },
                        result.Rows.Cast<DataGridViewRow>().Select(row => row.Cells[0].Value));
                    // MS40L01: 0.04 kg·cm² rotor, 0.32 N·m rated, 0.96 N·m max. Accelerating to
                    // 4000 r/min in 0.1 s takes 0.120718 N·m for 0.1 s, braking as much.
                    Assert.Equal(new object[] { "MS40L01", 6.2, 4000.0, 16.87, 0.0, 12.57, 0.0 }, Figures(result.Rows[0]));
                    // The inertia ratio is 0.248186 / 0.04 = 6.2; 0.120718 N·m for 0.1 s
                    // accelerating and 0.1 s braking in a 1 s row gives an RMS of 0.120718 × √0.2
                    // = 0.053987, 16.87 % of 0.32; the peak is 12.57 % of 0.96.
                    Assert.Equal(new[] { MotorUtility.OkImage, MotorUtility.AlarmImage, MotorUtility.OkImage, MotorUtility.OkImage, MotorUtility.OkImage, MotorUtility.OkImage },
                        Judgements(result.Rows[0]));
                    // MS130M10 turns at most 3000 r/min.
                    Assert.Equal(new object[] { "MS130M10", 0.03, 4000.0, 31.21, 0.0, 23.28, 0.0 }, Figures(result.Rows[7]));
                    // The speed judgement is the error image, but the motor is still listed.
                    Assert.Same(MotorUtility.ErrImage, Judgements(result.Rows[7])[1]);

                    // An inertia ratio of at most 5 leaves MS40L01 out.
                    project.LevelSets[0].Val = 5;
                    search.PerformClick();
                    // A ratio of 6.2 exceeds 5, which drops the first motor and leaves eight.
                    Assert.Equal(8, result.Rows.Count);
                    Assert.Equal("MS60L02", result.Rows[0].Cells[0].Value);

                    // A reverse run counts by the size of its speed.
                    Ui.Profile(false, new double[] { 1, -4000, 0.1, 0.1 });
                    search.PerformClick();
                    // The first row's speed column holds +4000.
                    Assert.Equal(4000.0, result.Rows[0].Cells[3].Value);

                    // No motor has a brake on a 40 mm flange.
                    select.RefreshForm(new MotorSearch { Brake = 2, Flange = 1 }, project.LevelSets);
                    search.PerformClick();
                    // An empty result raises no error, and the search conditions read back from
                    // the control keep the brake choice.
                    Assert.Equal(0, result.Rows.Count);
                    Assert.Equal(2, select.GetSearch().Brake);
                }
            });
        }

        private static object[] Figures(DataGridViewRow row)
        {
            return new[] { 0, 1, 3, 5, 7, 9, 11 }.Select(i => row.Cells[i].Value).ToArray();
        }

        private static Image[] Judgements(DataGridViewRow row)
        {
            return new[] { 2, 4, 6, 8, 10, 12 }.Select(i => (Image)row.Cells[i].Value).ToArray();
        }

        [Fact]
        public void JudgementRulesAtTheirEdges()
        {
            // Servo load rates up to 0.8 are OK, up to 1.0 an alarm, and above that an error; for
            // step drives 0.85 is still OK.
            Assert.Same(MotorUtility.OkImage, MotorUtility.GetImage(0.8, MotorSelectionToolType.Servo));
            Assert.Same(MotorUtility.AlarmImage, MotorUtility.GetImage(0.81, MotorSelectionToolType.Servo));
            Assert.Same(MotorUtility.OkImage, MotorUtility.GetImage(0.85, MotorSelectionToolType.StepDriver));
            Assert.Same(MotorUtility.AlarmImage, MotorUtility.GetImage(1.0, MotorSelectionToolType.Servo));
            Assert.Same(MotorUtility.ErrImage, MotorUtility.GetImage(1.01, MotorSelectionToolType.Servo));

            // With three values, the first up to the second is OK, up to the third an alarm, and
            // beyond it an error.
            Assert.Same(MotorUtility.OkImage, MotorUtility.GetImage(3000, 3000, 6000));
            Assert.Same(MotorUtility.AlarmImage, MotorUtility.GetImage(6000, 3000, 6000));
            Assert.Same(MotorUtility.ErrImage, MotorUtility.GetImage(6001, 3000, 6000));

            // With two values, up to the limit is OK and above it an alarm.
            Assert.Same(MotorUtility.OkImage, MotorUtility.GetImage(30, 30));
            Assert.Same(MotorUtility.AlarmImage, MotorUtility.GetImage(30.1, 30));
        }
    }
}
