/*
 * Checks the mechanism side of the tool against the parts that Ui.Start loads: the shaft data of a
 * motor, coupling and trolley project, the unit conversions behind the parameter grid, and editing
 * a coupling's members in its grid. Expected figures are worked by hand in the comments next to
 * each assertion.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using MotorSelection.ComponentSelection;
using MotorSelection.Definition.Class;
using MotorSelection.Definition.Enum;
using Xunit;

namespace MotorSelection.Tests
{
    public class MechanismTests
    {
        [Fact]
        public void ShaftOfMotorCouplingAndTrolleyFromTheShippedParts()
        {
            Ui.Start(MotorSelectionToolType.Servo);
            // Library part 1 is the coupling and part 2 the trolley, the order ProjectFileTests
            // reads back by name; JL sums the two inertias worked below.
            RotatingData shaft = Ui.NewProject(1, 2).MotorShaftData;
            // Trolley: 10 kg × (5 cm)² / 4 + 2 kg × 25 / 8 + 1 kg × 1 / 8 = 68.875 kg·cm².
            // Coupling: (3² − 1²)/4 × 4 cm × 7.9 g/cm³ × 10⁻³ × (3² + 1²)/8 × π = 0.248186 kg·cm².
            Assert.Equal(69.123186, shaft.JL, 6);
            // 60 / (π × 50 mm) r/min per mm/s.
            Assert.Equal(0.381972, shaft.V, 6);
            // 0.1 × 10 kg × 9.8 × 5 cm × 10⁻² / (2 × 0.9).
            Assert.Equal(0.272222, shaft.TF, 6);
            // The holding torque stays 0 for this mechanism, while TF carries the friction torque
            // worked above.
            Assert.Equal(0, shaft.TH);
        }

        [Fact]
        public void UnitRulesOfTheParameterGrid()
        {
            PartMember member = new PartMember { Name = "外径", Val = 40, UnitType = UnitProcess.UnitType.LengthDistance, Unit = "mm" };
            // RefreshVal converts the value in place from its current unit to the new one and
            // records that unit, so 40 mm becomes 4 cm here and 0.04 m next.
            UnitProcess.RefreshVal(member, "cm");
            Assert.Equal(4, member.Val, 9);
            Assert.Equal("cm", member.Unit);
            UnitProcess.RefreshVal(member, "m");
            Assert.Equal(0.04, member.Val, 9);
            // Calculations take lengths in cm.
            Assert.Equal(4, member.GetVal(), 9);
            // GetStandardVal takes a value in the named unit to the unit calculations use, and
            // DataConversion goes the other way, so 40 mm and 4 cm map onto each other.
            Assert.Equal(4, UnitProcess.GetStandardVal(40, "mm", UnitProcess.UnitType.LengthDistance), 9);
            Assert.Equal(40, UnitProcess.DataConversion(4, "mm", UnitProcess.UnitType.LengthDistance), 9);
            // More standard units: 0.001 kg·m² is 10 kg·cm², 100 kgf·cm is 9.8 N·m, 6 m/min is 100
            // mm/s, and 360 degrees per second is 60 r/min.
            Assert.Equal(10, UnitProcess.GetStandardVal(0.001, "kg·m^2", UnitProcess.UnitType.Inertia), 9);
            Assert.Equal(9.8, UnitProcess.GetStandardVal(100, "kgf·cm", UnitProcess.UnitType.Torque), 9);
            Assert.Equal(100, UnitProcess.GetStandardVal(6, "m/min", UnitProcess.UnitType.Speed), 9);
            Assert.Equal(60, UnitProcess.GetStandardVal(360, "度/s", UnitProcess.UnitType.SpeedRevolutions), 9);
            // Accelerations are held in mm/s², and 1 gf·cm is 9.8 × 10⁻⁵ N·m.
            Assert.Equal(2500, UnitProcess.GetStandardVal(2.5, "m/s^2", UnitProcess.UnitType.Acceleration), 9);
            Assert.Equal(25, UnitProcess.GetStandardVal(2.5, "cm/s^2", UnitProcess.UnitType.Acceleration), 9);
            Assert.Equal(0.98, UnitProcess.GetStandardVal(10000, "gf·cm^2", UnitProcess.UnitType.Torque), 9);
            // RefreshVal can also move a value into the standard unit: 2.5 m/s² becomes 2500
            // mm/s².
            PartMember acceleration = new PartMember { Val = 2.5, UnitType = UnitProcess.UnitType.Acceleration, Unit = "m/s^2" };
            UnitProcess.RefreshVal(acceleration, "mm/s^2");
            Assert.Equal(2500, acceleration.Val, 9);
            // Each pair is a unit that is not the standard one of its type, so converting 2.5 must
            // change the number, and converting it back must return 2.5 to nine places.
            Tuple<UnitProcess.UnitType, string>[] units =
            {
                Tuple.Create(UnitProcess.UnitType.Density, "kg/m^3"), Tuple.Create(UnitProcess.UnitType.Vector, "g"),
                Tuple.Create(UnitProcess.UnitType.AmountRotation, "转"), Tuple.Create(UnitProcess.UnitType.Force, "gf"),
                Tuple.Create(UnitProcess.UnitType.Time, "min"), Tuple.Create(UnitProcess.UnitType.Acceleration, "m/s^2"),
                Tuple.Create(UnitProcess.UnitType.Torque, "gf·cm^2"),
            };
            foreach (Tuple<UnitProcess.UnitType, string> unit in units)
            {
                double standard = UnitProcess.GetStandardVal(2.5, unit.Item2, unit.Item1);
                Assert.NotEqual(2.5, standard);
                Assert.Equal(2.5, UnitProcess.DataConversion(standard, unit.Item2, unit.Item1), 9);
            }
        }

        [Fact]
        public void EditingACouplingValueRecomputesItAndAnEmptiedCellGetsItsValueBack()
        {
            // The grid is built and edited inside Ui.Run on its STA thread, and the form is
            // disposed before that thread ends.
            Ui.Run(() =>
            {
                Ui.Start(MotorSelectionToolType.Servo);
                // Library part 1 is the coupling whose members the grid lists, one per row.
                PartInfo coupling = DataInteraction.PartsInfoList[1].DeepClone();
                PartDataConfigControl control = new PartDataConfigControl();
                using (Ui.Show(control))
                {
                    control.RefreshPartInfo(coupling, true);
                    DataGridView grid = control.Controls.OfType<DataGridView>().Single();
                    // IsChange is cleared so the assertion after the edit shows that the edit
                    // itself marks the project as changed.
                    MotorProject.IsChange = false;
                    // Row 3 is 外径, the third member; rows 6 and 7 are the mass and the inertia.
                    Edit(grid, 3, "40");
                    Assert.Equal(40, coupling.Component.Members[2].Val);
                    // π × (4² − 1²)/4 cm² × 4 cm × 7.9 g/cm³ = 372.28 g.
                    Assert.Equal(0.372279, coupling.Component.CalcMembers[0].Val, 6);
                    // The grid shows the recomputed mass rounded to four places, 0.372279 as
                    // 0.3723.
                    Assert.Equal(0.3723, (double)grid[1, 6].Value);
                    Assert.True(MotorProject.IsChange);

                    // An emptied cell is not taken as a value: the member keeps 40 and the cell is
                    // refilled with 40.0.
                    Edit(grid, 3, "");
                    Assert.Equal(40, coupling.Component.Members[2].Val);
                    Assert.Equal(40.0, grid[1, 3].Value);
                }
            });
        }

        /// <summary>
        /// Drives a cell edit as a user would: make column 1 of the row current, start editing with
        /// its text selected, type the text and commit it.
        /// </summary>
        private static void Edit(DataGridView grid, int row, string text)
        {
            grid.CurrentCell = grid[1, row];
            grid.BeginEdit(true);
            grid.EditingControl.Text = text;
            grid.EndEdit();
        }
    }
}
