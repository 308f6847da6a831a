/*
 * Edits the project's motion intervals in a grid bound to a BindingList that wraps MotionInfos, so
 * grid edits and added rows land in that same list. RefreshForm (or InitForm) must run first,
 * because the Add button and RefreshByInstitutional rely on the list it sets. When a cell edit
 * ends, every row's motor speed is recomputed from the shaft speed factor of the current project.
 * Each edit, deletion, addition or mode change also sets MotorProject.IsChange.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using MotorSelection.Definition.Class;

namespace MotorSelection.MotionModel
{
    /// <summary>
    /// Tab 2: the motion profile, one row per time interval, in speed mode or in
    /// acceleration/deceleration mode.
    /// </summary>
    internal class MotionModelControl : UserControl
    {
        /// <summary>
        /// Its checked state is the mode itself; IsSpeedModel reads it directly.
        /// </summary>
        private readonly CheckBox _chkSpeedModel = new CheckBox { Text = Lang.Tr("速度模式") };

        /// <summary>
        /// Only the columns from AddColumn appear, and users cannot add rows through the grid.
        /// </summary>
        private readonly DataGridView _dgvMotion = new DataGridView
        {
            Dock = DockStyle.Fill,
            AutoGenerateColumns = false,
            AllowUserToAddRows = false,
            AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill,
            BackgroundColor = Color.White,
        };

        /// <summary>
        /// A BindingList built on a list wraps that list rather than copying it, so rows added here
        /// are added to MotionInfos.
        /// </summary>
        private BindingList<MotionInfo> _motionRows;

        /// <summary>
        /// Kept so RefreshByInstitutional can change the header text.
        /// </summary>
        private readonly DataGridViewColumn _loadSpeedColumn;

        /// <summary>
        /// Kept, like the deceleration column, so ShowModel can hide it.
        /// </summary>
        private readonly DataGridViewColumn _accelerationColumn;

        private readonly DataGridViewColumn _decelerationColumn;

        /// <summary>
        /// 运动工况：表格编辑的就是这个列表
        /// </summary>
        public List<MotionInfo> MotionInfos;

        /// <summary>
        /// 速度模式
        /// </summary>
        public bool IsSpeedModel
        {
            get { return _chkSpeedModel.Checked; }
        }

        public MotionModelControl()
        {
            // Columns bind by MotionInfo property name, so these strings must match those
            // properties.
            AddColumn("TimeInterval", Lang.Tr("时间间隔(s)"));
            _loadSpeedColumn = AddColumn("LoadSpeed", Lang.Tr("负载速度"));
            _accelerationColumn = AddColumn("AccelerationTime", Lang.Tr("加速时间(s)"));
            _decelerationColumn = AddColumn("DecelerationTime", Lang.Tr("减速时间(s)"));
            DataGridViewColumn motorSpeedColumn = AddColumn("MotorSpeed", Lang.Tr("电机转速(r/min)"));
            // Motor speed is derived, not typed in: RefreshByInstitutional writes it.
            motorSpeedColumn.ReadOnly = true;
            // Shows up to four decimals, for example 1500.123456 as 1500.1235.
            motorSpeedColumn.DefaultCellStyle.Format = "0.####";
            _dgvMotion.CellEndEdit += (sender, e) =>
            {
                // All rows are recomputed, not just the edited one, and the project is marked
                // changed even if the value did not change.
                RefreshByInstitutional();
                MotorProject.IsChange = true;
            };
            // Deleting a row changes no other row's motor speed, so only the change flag is set.
            _dgvMotion.UserDeletedRow += (sender, e) => MotorProject.IsChange = true;
            // The project's mode is what the tab check reads when the tab is left.
            _chkSpeedModel.CheckedChanged += (sender, e) =>
            {
                // Setting Checked in RefreshForm also fires this handler, but only when the value
                // differs from the current one.
                ShowModel();
                MotorProject.CurProject.IsSpeedModel = IsSpeedModel;
                MotorProject.IsChange = true;
            };
            // Rows are added by the button: Mono's grid fails on a bound list's new row.
            Button btnAdd = new Button { Text = Lang.Tr("添加") };
            btnAdd.Click += (sender, e) =>
            {
                // The new row starts with all values at 0, and its motor speed stays 0 until the
                // next cell edit.
                _motionRows.Add(new MotionInfo());
                MotorProject.IsChange = true;
            };
            FlowLayoutPanel top = new FlowLayoutPanel { Dock = DockStyle.Top, Height = 32 };
            top.Controls.Add(_chkSpeedModel);
            top.Controls.Add(btnAdd);
            // The top panel is added last, so it takes the top edge and the grid fills what
            // remains.
            Controls.Add(_dgvMotion);
            Controls.Add(top);
        }

        private DataGridViewColumn AddColumn(string property, string header)
        {
            DataGridViewColumn column = new DataGridViewTextBoxColumn { DataPropertyName = property, HeaderText = header };
            _dgvMotion.Columns.Add(column);
            return column;
        }

        /// <summary>
        /// Speed mode uses no acceleration and deceleration times.
        /// </summary>
        private void ShowModel()
        {
            _accelerationColumn.Visible = !IsSpeedModel;
            _decelerationColumn.Visible = !IsSpeedModel;
        }

        public void InitForm()
        {
            RefreshForm(null, false);
        }

        public void RefreshForm(List<MotionInfo> list, bool isSpeedModel)
        {
            // A list passed in is edited in place; null gives an empty list that is owned here.
            MotionInfos = list ?? new List<MotionInfo>();
            _motionRows = new BindingList<MotionInfo>(MotionInfos);
            _dgvMotion.DataSource = _motionRows;
            // Set after the data source, so ShowModel hides the right columns for the restored
            // mode.
            _chkSpeedModel.Checked = isSpeedModel;
            ShowModel();
        }

        /// <summary>
        /// Derives each row's motor speed from its load speed through the mechanism.
        /// </summary>
        public void RefreshByInstitutional()
        {
            // The load speed unit follows the mechanism: mm/s for a linear chain, r/min otherwise.
            _loadSpeedColumn.HeaderText = Lang.Tr("负载速度") + (MotorProject.CurProject.IsLinearMotion ? "(mm/s)" : "(r/min)");
            double speedFactor = MotorProject.CurProject.MotorShaftData.V;
            // Motor speed is load speed times the shaft speed factor. For example, a factor of 60
            // and a load speed of 25 give 1500.
            MotionInfos.ForEach(item => item.MotorSpeed = item.LoadSpeed * speedFactor);
            // MotionInfo raises no change notifications, so the grid is repainted to show the new
            // values.
            _dgvMotion.Invalidate();
        }
    }
}
