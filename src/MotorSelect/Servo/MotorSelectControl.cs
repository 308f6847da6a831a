/*
 * Lets the user pick servo search conditions and edit level sets, then lists the catalogue motors
 * that pass. Search reads the codes from the combo boxes through GetSearch and compares them field
 * by field with each motor through Codes. It then computes five ratios from the project's shaft
 * data and motion profile, and drops any motor that exceeds one of the first five level sets.
 * Level-set edits are written straight into the list passed to InitForm or RefreshForm, so that
 * list must hold at least five entries before Search runs.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using MotorSelection.Definition.Class;

namespace MotorSelection.MotorSelect.Servo
{
    /// <summary>
    /// Tab 3 for servo motors: lists the catalogue motors that meet the search conditions and the
    /// level sets, with the ○ △ × judgement of each check.
    /// </summary>
    internal class MotorSelectControl : UserControl, IMotorSelect
    {
        /// <summary>
        /// Each condition's name, then its options, whose values are 1, 2...; 0 is 全部. The
        /// order is that of Codes.
        /// </summary>
        private static readonly string[][] Conditions =
        {
            new[] { "系列", "标准型", "高性能型" },
            new[] { "惯量类型", "低惯量", "中惯量", "高惯量" },
            new[] { "抱闸", "无抱闸", "带抱闸" },
            new[] { "油封", "带油封", "无油封" },
            new[] { "编码器", "2500线增量式", "17位绝对值", "20位绝对值", "23位绝对值" },
            new[] { "法兰", "40mm", "60mm", "80mm", "130mm" },
            new[] { "电压", "AC110V", "AC220V", "AC380V" },
            new[] { "电缆接口", "引线式", "连接器式" },
        };

        /// <summary>
        /// One combo per row of Conditions, at the same index used by Codes.
        /// </summary>
        private readonly ComboBox[] _conditions = new ComboBox[Conditions.Length];

        private readonly DataGridView _dgvLevelSet = NewGrid(DockStyle.Left);

        private readonly DataGridView _dgvResult = NewGrid(DockStyle.Fill);

        /// <summary>
        /// The caller's list itself, not a copy: edits to values change it directly.
        /// </summary>
        private List<LevelSet> _levelSets;

        public List<LevelSet> LevelSets
        {
            get { return _levelSets; }
        }

        public MotorSelectControl()
        {
            // Label and combo pairs fill the table in order, with the search button placed at
            // column 8.
            TableLayoutPanel search = new TableLayoutPanel { Dock = DockStyle.Top, Height = 64, ColumnCount = 9 };
            for (int i = 0; i < Conditions.Length; i++)
            {
                _conditions[i] = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Width = 110 };
                // 全部 comes first with value 0, which means no filter on that field.
                _conditions[i].Items.Add(new ItemStruct(Lang.Tr("全部"), 0));
                for (int j = 1; j < Conditions[i].Length; j++)
                    _conditions[i].Items.Add(new ItemStruct(Lang.Tr(Conditions[i][j]), j));
                // Setting SelectedIndex in InitForm or RefreshForm fires this as well when the
                // index changes.
                _conditions[i].SelectedIndexChanged += (sender, e) => MotorProject.IsChange = true;
                search.Controls.Add(new Label { Text = Lang.Tr(Conditions[i][0]), TextAlign = ContentAlignment.MiddleRight, Width = 70 });
                search.Controls.Add(_conditions[i]);
            }
            Button btnSearch = new Button { Text = Lang.Tr("选型") };
            btnSearch.Click += (sender, e) => Search();
            search.Controls.Add(btnSearch, 8, 0);

            _dgvLevelSet.Width = 220;
            _dgvLevelSet.Columns.Add("Name", Lang.Tr("预设"));
            _dgvLevelSet.Columns.Add("Val", Lang.Tr("值"));
            // Only the values can be edited; the level-set names are fixed.
            _dgvLevelSet.Columns[0].ReadOnly = true;
            _dgvLevelSet.CellEndEdit += dgvLevelSet_CellEndEdit;

            _dgvResult.ReadOnly = true;
            _dgvResult.ColumnHeadersDefaultCellStyle.WrapMode = DataGridViewTriState.True;
            _dgvResult.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            _dgvResult.Columns.Add("MotorName", Lang.Tr("型号"));
            string[] checks = { "惯量比", "最大转速（r/min）", "平均负载（%）", "摩擦转矩（%）", "最大转矩（%）", "保持转矩（%）" };
            string[] descriptions =
            {
                MotorUtility.InertiaRatioDescription, MotorUtility.MaxSpeedDescription,
                MotorUtility.AverageLoadDescription, MotorUtility.FrictionTorqueDescription,
                MotorUtility.MaxTorqueDescription, MotorUtility.HoldingTorqueDescription,
            };
            for (int i = 0; i < checks.Length; i++)
            {
                // Column 0 holds the model. Check i then has a value column at 2i+1 and an image
                // column at 2i+2, so 平均负载 (i = 2) uses columns 5 and 6. Both columns get the same
                // tooltip.
                _dgvResult.Columns.Add("Check" + i, Lang.Tr(checks[i]));
                _dgvResult.Columns.Add(new DataGridViewImageColumn { Width = 30, AutoSizeMode = DataGridViewAutoSizeColumnMode.None });
                _dgvResult.Columns[2 * i + 1].ToolTipText = descriptions[i];
                _dgvResult.Columns[2 * i + 2].ToolTipText = descriptions[i];
            }

            Controls.Add(_dgvResult);
            Controls.Add(_dgvLevelSet);
            Controls.Add(search);
        }

        private static DataGridView NewGrid(DockStyle dock)
        {
            return new DataGridView
            {
                Dock = dock,
                AllowUserToAddRows = false,
                AllowUserToDeleteRows = false,
                RowHeadersVisible = false,
                AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill,
                BackgroundColor = Color.White,
            };
        }

        /// <summary>
        /// The eight search fields in the order of Conditions.
        /// </summary>
        private static int[] Codes(MotorSearch search)
        {
            // MotorInfo inherits MotorSearch, so the same mapping gives a motor's own codes. The
            // order here must stay the same as the rows of Conditions.
            return new[]
            {
                search.MotorSerial, search.InertiaType, search.Brake, search.OilSeal,
                search.EncoderType, search.Flange, search.UseVoltage, search.CableInterfaceType,
            };
        }

        public void InitForm(List<LevelSet> levelSets)
        {
            // Index 0 is 全部, so a new project starts with no filters.
            foreach (ComboBox condition in _conditions) condition.SelectedIndex = 0;
            ShowLevelSets(levelSets);
        }

        public void RefreshForm(MotorSearch search, List<LevelSet> levelSets)
        {
            int[] codes = Codes(search);
            // Each combo gets the saved code at the same index as its Conditions row.
            for (int i = 0; i < _conditions.Length; i++) MotorUtility.SetUiControl(_conditions[i], codes[i]);
            ShowLevelSets(levelSets);
        }

        public MotorSearch GetSearch()
        {
            // The value is found through the combo's text, which ItemStruct.ToString makes equal
            // to the shown name.
            Func<int, int> code = i => MotorUtility.GetCombBoxItemValue(_conditions[i], _conditions[i].Text);
            return new MotorSearch
            {
                MotorSerial = code(0),
                InertiaType = code(1),
                Brake = code(2),
                OilSeal = code(3),
                EncoderType = code(4),
                Flange = code(5),
                UseVoltage = code(6),
                CableInterfaceType = code(7),
            };
        }

        /// <summary>
        /// Shows a project's level sets; the results of the previous project are cleared.
        /// </summary>
        private void ShowLevelSets(List<LevelSet> levelSets)
        {
            // The reference is kept so that later cell edits write into the caller's list.
            _levelSets = levelSets;
            _dgvResult.Rows.Clear();
            _dgvLevelSet.Rows.Clear();
            levelSets.ForEach(item => _dgvLevelSet.Rows.Add(item.Name, item.Val));
        }

        private void dgvLevelSet_CellEndEdit(object sender, DataGridViewCellEventArgs e)
        {
            DataGridViewCell cell = _dgvLevelSet[e.ColumnIndex, e.RowIndex];
            double val;
            // Text that does not parse, such as "abc", is replaced by the stored value. Text that
            // parses is stored, and the cell then shows it as a double, so "1.50" becomes 1.5.
            if (double.TryParse(Convert.ToString(cell.Value), out val))
            {
                _levelSets[e.RowIndex].Val = val;
                MotorProject.IsChange = true;
            }
            cell.Value = _levelSets[e.RowIndex].Val;
        }

        /// <summary>
        /// The five level sets are upper limits on the inertia ratio, the maximum speed and the
        /// average load, friction and maximum torque percentages.
        /// </summary>
        private void Search()
        {
            _dgvResult.Rows.Clear();
            Project project = MotorProject.CurProject;
            RotatingData shaft = project.MotorShaftData;
            // The maximum speed depends on the project only, so it is the same for every motor.
            double speed = project.GetMaxSpeed();
            int[] search = Codes(GetSearch());
            // The level sets are used by position: index 0 limits the inertia ratio, 1 the speed,
            // and 2 to 4 the load, friction and maximum torque percentages.
            List<double> levels = _levelSets.ConvertAll(item => item.Val);
            foreach (MotorInfo motor in MotorInformation.MotorInfos.Motors)
            {
                int[] codes = Codes(motor);
                // A motor is skipped when any non-zero search code differs from its own code. For
                // example, a brake search of 2 skips a motor with code 1, while 0 keeps every
                // motor.
                if (Enumerable.Range(0, codes.Length).Any(i => search[i] != 0 && search[i] != codes[i])) continue;
                // The torque per interval depends on the motor's rotor inertia, so it is computed
                // again for each motor.
                List<TimeTorque> torques = Calculation.GetIntervalTorque(motor.RotorInertia, shaft, project.MotionInfos);
                // Load inertia over rotor inertia. For example, a JL of 5 and a rotor inertia of
                // 0.5 give 10.
                double ratio = shaft.JL / motor.RotorInertia;
                // A fraction of rated torque; it is multiplied by 100 wherever it is compared or
                // shown as a percentage.
                double load = Calculation.GetAverageLoad(torques) / motor.RatedTorque;
                double friction = Math.Abs(shaft.TF) / motor.RatedTorque;
                // The peak absolute interval torque is taken over the motor's maximum torque. With
                // no intervals, DefaultIfEmpty makes it 0 instead of throwing.
                double max = torques.Select(item => Math.Abs(item.Torque)).DefaultIfEmpty(0).Max() / motor.MaxTorque;
                // The holding-torque percentage is shown in the results but is not compared with
                // any level set.
                double holding = Math.Abs(shaft.TH) / motor.RatedTorque;
                // The speed is compared as it is, while the ratios are compared as percentages.
                // For example, a load of 0.85 becomes 85 and is dropped if level 2 is 80.
                if (ratio > levels[0] || speed > levels[1] || load * 100 > levels[2] ||
                    friction * 100 > levels[3] || max * 100 > levels[4]) continue;
                // Values are rounded to two decimals for display only, and each is followed by its
                // judgement image.
                _dgvResult.Rows.Add(motor.MotorName,
                    Math.Round(ratio, 2), MotorUtility.GetImage(ratio, motor.InertiaRatio),
                    Math.Round(speed, 2), MotorUtility.GetImage(speed, motor.RatedSpeed, motor.MaxSpeed),
                    Math.Round(load * 100, 2), MotorUtility.GetImage(load, MotorProject.Type),
                    Math.Round(friction * 100, 2), MotorUtility.GetImage(friction, MotorProject.Type),
                    Math.Round(max * 100, 2), MotorUtility.GetImage(max, MotorProject.Type),
                    Math.Round(holding * 100, 2), MotorUtility.GetImage(holding, MotorProject.Type));
            }
        }
    }
}
