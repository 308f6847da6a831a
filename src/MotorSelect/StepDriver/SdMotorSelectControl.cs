/*
 * Lists, for each stepper motor, driver and voltage combination in the motor catalogue, whether it
 * can drive the current project. The select button calls Search, which walks
 * MotorInformation.StepDriveMotorInfos, derives that entry's torque over each motion interval, and
 * adds one grid row with its verdict image. RefreshForm and InitForm only store what they are
 * given and clear the grid.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using MotorSelection.Definition.Class;

namespace MotorSelection.MotorSelect.StepDriver
{
    /// <summary>
    /// Tab 3 for stepper motors: checks each motor, driver and voltage of the catalogue against
    /// its torque-frequency curve. The step catalogue has no search conditions, so the level sets
    /// and the search are kept as they are given.
    /// </summary>
    internal class SdMotorSelectControl : UserControl, IMotorSelect
    {
        private readonly DataGridView _dgvResult = new DataGridView
        {
            Dock = DockStyle.Fill,
            AllowUserToAddRows = false,
            AllowUserToDeleteRows = false,
            ReadOnly = true,
            RowHeadersVisible = false,
            AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill,
            BackgroundColor = Color.White,
        };

        /// <summary>
        /// Returned unchanged through LevelSets; nothing in this control reads them.
        /// </summary>
        private List<LevelSet> _levelSets;

        /// <summary>
        /// Null after InitForm, so GetSearch returns null until RefreshForm stores a project's
        /// search.
        /// </summary>
        private MotorSearch _search;

        public List<LevelSet> LevelSets
        {
            get { return _levelSets; }
        }

        public SdMotorSelectControl()
        {
            Button btnSearch = new Button { Text = Lang.Tr("选型") };
            btnSearch.Click += (sender, e) => Search();
            _dgvResult.Columns.Add("MotorName", Lang.Tr("电机"));
            _dgvResult.Columns.Add("DriveSerial", Lang.Tr("驱动器系列"));
            _dgvResult.Columns.Add("StepDriver", Lang.Tr("驱动器"));
            _dgvResult.Columns.Add("Voltage", Lang.Tr("电压(V)"));
            _dgvResult.Columns.Add("HoldingTorque", Lang.Tr("保持转矩(N·m)"));
            // Left unnamed; in Search it is filled by the last value of each row, so it must stay
            // after the five text columns.
            _dgvResult.Columns.Add(new DataGridViewImageColumn { HeaderText = Lang.Tr("判定") });
            FlowLayoutPanel top = new FlowLayoutPanel { Dock = DockStyle.Top, Height = 32 };
            top.Controls.Add(btnSearch);
            Controls.Add(_dgvResult);
            // Added after the grid so it docks first and the Fill grid takes only the space below
            // it.
            Controls.Add(top);
        }

        public void InitForm(List<LevelSet> levelSets)
        {
            RefreshForm(null, levelSets);
        }

        /// <summary>
        /// Keeps a project's search and level sets; the results of the previous project are
        /// cleared.
        /// </summary>
        public void RefreshForm(MotorSearch search, List<LevelSet> levelSets)
        {
            _search = search;
            _levelSets = levelSets;
            _dgvResult.Rows.Clear();
        }

        public MotorSearch GetSearch()
        {
            return _search;
        }

        private void Search()
        {
            // Cleared first so repeated clicks don't pile up rows.
            _dgvResult.Rows.Clear();
            foreach (StepDriveMotorInfo entry in MotorInformation.StepDriveMotorInfos)
            {
                // The torques depend on the entry's rotor inertia, so they are computed per entry,
                // even when the same motor repeats for other drivers or voltages.
                List<TimeTorque> torques = Calculation.GetIntervalTorque(entry.RotorInertia,
                    MotorProject.CurProject.MotorShaftData, MotorProject.CurProject.MotionInfos);
                _dgvResult.Rows.Add(entry.MotorName, entry.StepDrive.DriveSerial, entry.StepDrive.StepDriver,
                    entry.Voltage, entry.HoldingTorque,
                    Calculation.CheckIsSatisfy(torques, entry) ? MotorUtility.OkImage : MotorUtility.ErrImage);
            }
        }
    }
}
