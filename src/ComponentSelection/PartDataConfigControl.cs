/*
 * Shows one part's data in a three-column grid (name, value, unit) and lets the user edit it.
 * RefreshPartInfo lays out a header row, one row per member, a comment row and one row per
 * calculated member, and the other handlers find rows by offsets from Members.Count and
 * CalcMembers.Count. Cells with a fixed set of choices are edited through one shared ComboBox laid
 * over the cell, with _flagRow/_flagCol recording which cell it serves. Other values are typed
 * into the grid's own text box, filtered by PartInfo_KeyPress. After a value or unit change the
 * part's formula is recalculated, the calculated rows are redrawn and MotorProject.IsChange is set
 * from the saved flag.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using MotorSelection.Definition.Class;
using MotorSelection.Definition.Enum;

namespace MotorSelection.ComponentSelection
{
    internal class PartDataConfigControl : UserControl
    {
        /// <summary>
        /// Preset densities offered in the combo when a Density member's value cell is edited; the
        /// second field is the numeric value in g/cm^3 as text.
        /// </summary>
        private readonly List<ItemStruct> _densityStructs = new List<ItemStruct>{
            new ItemStruct("铁 7.9g/cm^3", "7.9"),
            new ItemStruct("铝 2.8g/cm^3", "2.8"),
            new ItemStruct("黄铜 8.5g/cm^3", "8.5"),
        };

        /// <summary>
        /// Choices for a ForceDomain member: the member's Val is used as an index into this list (0
        /// or 1), both when filling the grid and after a combo choice.
        /// </summary>
        private readonly List<ItemStruct> _forceRangeStructs = new List<ItemStruct>
        {
            new ItemStruct("全部",0),
            new ItemStruct("区间",1),
        };

        /// <summary>
        /// Part currently shown; set by RefreshPartInfo and read by every handler, so the grid
        /// handlers assume it has been set first.
        /// </summary>
        private PartInfo _mPart;

        /// <summary>
        /// Grid row of the cell the combo is editing, set in CellBeginEdit and read when the combo
        /// closes.
        /// </summary>
        private int _flagRow;

        /// <summary>
        /// Column of that cell: 1 means a value choice, 2 means a unit choice; getVal branches on
        /// it.
        /// </summary>
        private int _flagCol;

        /// <summary>
        /// Single combo reused for every dropdown cell: it is refilled, repositioned and shown on
        /// each edit and hidden again when closed.
        /// </summary>
        private readonly ComboBox _cb1 = new ComboBox();

        private IContainer components = null;

        // 记录更改值前的状态
        private bool _isChange;

        // 记录初始值，如果输入误将初始值返回
        private object _currentdata;

        /// <summary>
        /// InitializeComponent must run first because it creates dgvPartInfo, which the combo is
        /// then added to so it can float over the grid's cells.
        /// </summary>
        public PartDataConfigControl()
        {
            InitializeComponent();
            InitComboBox();
            dgvPartInfo.Controls.Add(_cb1);
        }

        /// <summary>
        /// Sets up the shared combo's closing logic; both closing the list and leaving the box
        /// commit the choice to the grid and to the part.
        /// </summary>
        private void InitComboBox()
        {
            _cb1.DropDownStyle = ComboBoxStyle.DropDownList; //combox下拉列表
            _cb1.Visible = false;
            // Applies the combo's choice to the member in _flagRow and returns the text for its
            // value cell. For a value choice the picked number is converted into the member's
            // current unit; for a unit choice UnitProcess.RefreshVal updates the member for the
            // new unit.
            Func<ComboBox, string> getVal = c =>
            {
                // 转换单位
                var part = GetPartMember(_flagRow);
                if (_flagCol == 1)
                {
                    var val = c.GetCombBoxItemDoubleValue(c.Text);
                    part.Val = UnitProcess.DataConversion(val, part.Unit, part.UnitType); //这个value不太清楚			
                }
                else
                {
                    UnitProcess.RefreshVal(part, c.SelectedItem.ToString());
                }
                // ForceDomain values are shown by name from _forceRangeStructs (Val 1 shows the
                // second entry); all others are rounded to UnitProcess.FractionalPrecision and
                // written with invariant culture so the decimal point is always '.'.
                return part.UnitType != UnitProcess.UnitType.ForceDomain
                    ? Math.Round(part.Val, UnitProcess.FractionalPrecision).ToString(CultureInfo.InvariantCulture)
                    : _forceRangeStructs[(int) part.Val].Name;
            };

            Action<object, EventArgs> dropDownClosed = (sender, e) =>
            {
                var cb = sender as ComboBox;
                if (cb != null)
                {
                    cb.Visible = false;
                    //更新网格数据显示
                    var cell = cb.Tag as DataGridViewCell;
                    // The value cell is rewritten even for a unit choice, since changing the unit
                    // changes the shown number.
                    dgvPartInfo[1, _flagRow].Value = getVal(cb);
                    if (_flagCol == 2)
                    {
                        // Only a unit choice also writes into the unit cell, which is the cell
                        // stored in Tag by CellBeginEdit.
                        if (cell != null) cell.Value = cb.SelectedItem;
                    }
                }
                // Recalculate before redrawing so the calculated rows show values based on the new
                // input.
                _mPart.CalculationFormula();
                RefreshCalcResult();
                MotorProject.IsChange = _isChange;
            };
            _cb1.DropDownClosed += new EventHandler(dropDownClosed.Invoke);
            _cb1.LostFocus += (sender, e) => dropDownClosed(sender, e);
        }

        #region DataGridView操作
        //dataGridView的CellBeginEdit事件，根据单元格的状态确定数据如何显示
        private void dgvPartInfo_CellBeginEdit(object sender, DataGridViewCellCancelEventArgs e)
        {
            // Header clicks (index -1) are ignored.
            if (e.ColumnIndex < 0 || e.RowIndex < 0) return;
            _cb1.Items.Clear(); //每次更换下拉菜单显示之前，将数据清除
            // Unit cells on member and calculated rows open the unit combo; the grid's own editor
            // is cancelled so only the combo is shown.
            if (e.ColumnIndex == 2 && IsAllowChangeUnit(e.RowIndex)) //如果是"单位"那一列
            {
                UnitProcess.InitUnit(_cb1, GetPartMember(e.RowIndex).UnitType);
                //如果该单位没有对应的下拉菜单项，则退出
                if (_cb1.Items.Count == 0) return;
                var p = GetPartMember(e.RowIndex);
                _flagRow = e.RowIndex;
                _flagCol = e.ColumnIndex;

                _cb1.Tag = dgvPartInfo.CurrentCell;
                Rectangle rect = dgvPartInfo.GetCellDisplayRectangle(e.ColumnIndex, e.RowIndex, true);
                UtilityControl.ShowControlInDg(rect, p.Unit, _cb1);
                e.Cancel = true;
            }
            else if (e.ColumnIndex == 1 && IsAllowChangeVal(e.RowIndex) 
                && !dgvPartInfo[e.ColumnIndex, e.RowIndex].ReadOnly) //如果是第一列"参数"那列
            {
                var p = GetPartMember(e.RowIndex);
                _currentdata = p.Val; //记录初始值
                _flagRow = e.RowIndex;
                _flagCol = e.ColumnIndex;
                // Other unit types return here and are typed into the grid's text box; only
                // Density and ForceDomain get a fixed list.
                if (p.UnitType != UnitProcess.UnitType.Density && p.UnitType != UnitProcess.UnitType.ForceDomain)
                    return;
                _cb1.InitCombox(p.UnitType == UnitProcess.UnitType.Density ? _densityStructs : _forceRangeStructs);
                _cb1.Tag = dgvPartInfo.CurrentCell;
                Rectangle rect = dgvPartInfo.GetCellDisplayRectangle(e.ColumnIndex, e.RowIndex, true);
                UtilityControl.ShowControlInDg(rect, p.GetVal().ToString(), _cb1);  //对网格中第某行第某列的文本进行修改
                e.Cancel = true;
            }
        }

        //刷新数据
        //dataGridView的CellEndEdit事件,单元格的值已经修改，根据修改值进行刷新
        private void dgvPartInfo_CellEndEdit(object sender, DataGridViewCellEventArgs e)
        {
            if (e.ColumnIndex == 1 && IsAllowChangeVal(e.RowIndex)) //如果是第一列"参数"那列
            {
                //如果为空，返回原来值
                if (string.IsNullOrEmpty(Convert.ToString(dgvPartInfo[e.ColumnIndex, e.RowIndex].Value)))
                {
                    dgvPartInfo[e.ColumnIndex, e.RowIndex].Value = _currentdata;
                    return;
                }
                object temp = dgvPartInfo[e.ColumnIndex, e.RowIndex].Value ?? _currentdata;

                double d;
                // Members[e.RowIndex - 1] because row 0 is the header. Text that does not parse as
                // a double leaves the member with the saved value instead.
                _mPart.Component.Members[e.RowIndex - 1].Val = double.TryParse(temp.ToString(), out d)
                    ? d
                    : double.Parse(_currentdata.ToString()); //不清楚，为什么要这样赋值
                _mPart.CalculationFormula();

                //参数变化，刷新参数计算后的结果
                RefreshCalcResult();
            }

            // Row Members.Count + 1 (RowCount minus the calculated rows minus one) is the comment
            // row; its text is stored as the component's comment.
            if (e.ColumnIndex == 1 && e.RowIndex == dgvPartInfo.RowCount - _mPart.Component.CalcMembers.Count - 1)
            {
                object q = dgvPartInfo[e.ColumnIndex, e.RowIndex].Value;
                if (q == null) return;
                _mPart.Component.Comment = q.ToString();
            }
            MotorProject.IsChange = _isChange;
        }

        //dataGridView的EditingControlShowing事件,判断文本框输入值,单元格进入编辑模式时，触发该事件
        private void dgvPartInfo_EditingControlShowing(object sender, DataGridViewEditingControlShowingEventArgs e)
        {
            #region 限制输入值
            //限制输入类型
            if (_cb1.Visible || dgvPartInfo.CurrentCellAddress.X != 1) return;
            // Removing before adding keeps a single subscription when the grid hands back an
            // editing control that was already hooked.
            e.Control.KeyPress -= PartInfo_KeyPress;
            e.Control.KeyPress += PartInfo_KeyPress;
            #endregion
        }
        #endregion

        /// <summary>
        /// Filters keys typed into the value column. The comment row takes any key; other rows take
        /// only digits, backspace (8), '.' and '-'.
        /// </summary>
        private void PartInfo_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Same comment-row index as in CellEndEdit.
            if (dgvPartInfo.CurrentCell.RowIndex == dgvPartInfo.RowCount - _mPart.Component.CalcMembers.Count - 1)
            {
                e.Handled = false;
                return;
            }
            //不允许输入英文字母
            if ((e.KeyChar < '0' || e.KeyChar > '9') && (e.KeyChar != 8 && e.KeyChar != '.') && e.KeyChar != '-')
                e.Handled = true;

            if ((sender as TextBox).Text == "-" && e.KeyChar == '.')
                e.Handled = true;

            //不输入连续负号
            if (e.KeyChar == '-' && (sender as TextBox).SelectionLength != (sender as TextBox).Text.Length &&
                ((sender as TextBox).SelectionStart != 0 || (sender as TextBox).Text.IndexOf("-", StringComparison.Ordinal) >= 0))
                e.Handled = true;

            //小数位没小数时不允许输入小数点
            if (e.KeyChar == '.' && (sender as TextBox).Text == "")
                e.Handled = true;
            //不输入连续小数点
            if (e.KeyChar == '.' && (sender as TextBox).Text.IndexOf('.') != -1)
                e.Handled = true;
            //小数点只允许输入3位
            if (e.KeyChar != 8 && (sender as TextBox).SelectionStart > (sender as TextBox).Text.LastIndexOf('.') + 4 &&
                (sender as TextBox).Text.IndexOf(".", StringComparison.Ordinal) >= 0)
                e.Handled = true;
            //光标在小数点前时，不允许粘贴数字
            if (e.KeyChar != 8 && (sender as TextBox).SelectionStart >= (sender as TextBox).Text.LastIndexOf('.') &&
                (sender as TextBox).Text.IndexOf(".", StringComparison.Ordinal) >= 0)
                if ((sender as TextBox).SelectionStart == (sender as TextBox).Text.LastIndexOf('.') + 1 ||
                        (sender as TextBox).SelectionStart == (sender as TextBox).Text.LastIndexOf('.') + 2 ||
                        (sender as TextBox).SelectionStart == (sender as TextBox).Text.LastIndexOf('.') + 3 ||
                        (sender as TextBox).SelectionStart == (sender as TextBox).Text.LastIndexOf('.') + 4)
                    if ((sender as TextBox).Text.Length == (sender as TextBox).Text.IndexOf(".", StringComparison.Ordinal) + 5 &&
                        (sender as TextBox).SelectionLength == 0)
                        e.Handled = true;
        }

        //修改完参数会影响方程计算值，从而刷新参数
        private void RefreshCalcResult()
        {
            // Calculated members occupy the last CalcMembers.Count rows, so row i is RowCount -
            // CalcMembers.Count + i; this holds only while the layout from RefreshPartInfo is
            // unchanged.
            for (int i = 0; i < _mPart.Component.CalcMembers.Count; i++)
            {
                dgvPartInfo[0, dgvPartInfo.RowCount - _mPart.Component.CalcMembers.Count + i].Value =
                    _mPart.Component.CalcMembers[i].ShowName;
                dgvPartInfo[1, i + dgvPartInfo.RowCount - _mPart.Component.CalcMembers.Count].Value =
                    Math.Round(_mPart.Component.CalcMembers[i].Val, UnitProcess.FractionalPrecision);
                dgvPartInfo[2, i + dgvPartInfo.RowCount - _mPart.Component.CalcMembers.Count].Value = _mPart.Component.CalcMembers[i].Unit;
            }
        }

        //根据零件信息对表格中的数据进行刷新
        public void RefreshPartInfo(PartInfo part, bool isChange)
        {
            dgvPartInfo.Rows.Clear(); //刷新前先将网格内容清空
            if (part == null) return;
            _mPart = part;
            if (_mPart.Component == null || _mPart.Component.Num == 0) return; //未选择零件,退出方法
            _isChange = isChange;
            _mPart.CalculationFormula();
            // One header row, Members, one comment row, then CalcMembers; for 3 members and 2
            // calculated members that is 7 rows, with the comment row at index 4.
            dgvPartInfo.RowCount = _mPart.Component.Members.Count + 2 + _mPart.Component.CalcMembers.Count;

            //只读或评估风格
            dgvPartInfo.Columns[0].DefaultCellStyle.BackColor = SystemColors.Control;
            dgvPartInfo.Rows[0].DefaultCellStyle.BackColor = SystemColors.Control;

            //参数名	参数	单位
            dgvPartInfo[1, 0].Value = string.Format("{0}{1}", Lang.Tr(Regex.Replace(_mPart.Component.PartName, @"\d", "")),
                Regex.Replace(_mPart.Component.PartName, "[^\\d]*", "")); //从0,0开始赋值,对部件图号进行赋值
            dgvPartInfo.Rows[0].ReadOnly = true; //dataGridView中对第0行进行禁止编辑

            for (int i = 0; i < _mPart.Component.Members.Count; i++) //rowcount从1开始增加
            {
                PartMember p = _mPart.Component.Members[i];
                dgvPartInfo[0, i + 1].Value = p.ShowName; //从第1,0开始赋值
                dgvPartInfo[1, i + 1].Value = p.UnitType != UnitProcess.UnitType.ForceDomain
                    ? Math.Round(p.Val, UnitProcess.FractionalPrecision).ToString(CultureInfo.InvariantCulture)
                    : _forceRangeStructs[(int) p.Val].Name;
                dgvPartInfo[2, i + 1].Value = p.Unit;
                // Members with no unit type cannot have their unit cell edited.
                dgvPartInfo[2, i + 1].ReadOnly = p.UnitType == UnitProcess.UnitType.None;
            }

            dgvPartInfo[0, _mPart.Component.Members.Count + 1].Value = Lang.Tr("备注"); //rowcount+1行赋值
            dgvPartInfo[1, _mPart.Component.Members.Count + 1].Value = _mPart.Component.Comment != null
                ? Lang.Tr(_mPart.Component.Comment)
                : "";
            dgvPartInfo[2, _mPart.Component.Members.Count + 1].ReadOnly = true;

            for (int i = 0; i < _mPart.Component.CalcMembers.Count; i++) //方程成员，rownum+2
            {
                dgvPartInfo[0, i + _mPart.Component.Members.Count + 2].Value = _mPart.Component.CalcMembers[i].ShowName;
                dgvPartInfo[1, i + _mPart.Component.Members.Count + 2].Value =
                    Math.Round(_mPart.Component.CalcMembers[i].Val, UnitProcess.FractionalPrecision);
                // Calculated values cannot be typed in; they change only through
                // RefreshCalcResult.
                dgvPartInfo[1, i + _mPart.Component.Members.Count + 2].ReadOnly = true;

                dgvPartInfo[2, i + _mPart.Component.Members.Count + 2].Value = _mPart.Component.CalcMembers[i].Unit;
                if (_mPart.Component.CalcMembers[i].UnitType == UnitProcess.UnitType.None)
                    dgvPartInfo[2, i + _mPart.Component.Members.Count + 2].ReadOnly = true;
            }
        }

        //获取指定行对应的零件成员
        private PartMember GetPartMember(int index)
        {
            if (index > 0 && index < _mPart.Component.Members.Count + 1)
            {
                return _mPart.Component.Members[index - 1];
            }
            if (index < dgvPartInfo.RowCount && index >= _mPart.Component.Members.Count + 2)
            {
                return _mPart.Component.CalcMembers[index - _mPart.Component.Members.Count - 2];
            }
            return null;
        }

        //不同的参数，允许使用不同的单位
        //函数名“IsAllowChangeUnit”反映的是“改变单位数据是否允许改变”
        private bool IsAllowChangeUnit(int index) //index是电机参数的行数值
        {
            // Accepts the same rows for which GetPartMember returns a member.
            if (index > 0 && index < _mPart.Component.Members.Count + 1) return true;
            if (index < dgvPartInfo.RowCount && index >= _mPart.Component.Members.Count + 2) return true;
            return false;
        }

        /// <summary>
        /// Only input member rows; calculated rows are derived and cannot be edited.
        /// </summary>
        private bool IsAllowChangeVal(int index)
        {
            return index > 0 && index < _mPart.Component.Members.Count + 1;
        }


        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }


        /// <summary>
        /// The grid does not allow adding, deleting or resizing rows, which keeps the row layout
        /// built by RefreshPartInfo. The name column is read-only.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(PartDataConfigControl));
            this.dgvPartInfo = new System.Windows.Forms.DataGridView();
            this.Column1 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Column2 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Column3 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            ((System.ComponentModel.ISupportInitialize)(this.dgvPartInfo)).BeginInit();
            this.SuspendLayout();
            // 
            // dgvPartInfo
            // 
            resources.ApplyResources(this.dgvPartInfo, "dgvPartInfo");
            this.dgvPartInfo.AllowUserToAddRows = false;
            this.dgvPartInfo.AllowUserToDeleteRows = false;
            this.dgvPartInfo.AllowUserToResizeColumns = false;
            this.dgvPartInfo.AllowUserToResizeRows = false;
            this.dgvPartInfo.BackgroundColor = System.Drawing.Color.White;
            this.dgvPartInfo.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgvPartInfo.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.Column1,
            this.Column2,
            this.Column3});
            this.dgvPartInfo.Name = "dgvPartInfo";
            this.dgvPartInfo.RowHeadersVisible = false;
            this.dgvPartInfo.RowTemplate.Height = 23;
            this.dgvPartInfo.CellBeginEdit += new System.Windows.Forms.DataGridViewCellCancelEventHandler(this.dgvPartInfo_CellBeginEdit);
            this.dgvPartInfo.CellEndEdit += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgvPartInfo_CellEndEdit);
            this.dgvPartInfo.EditingControlShowing += new System.Windows.Forms.DataGridViewEditingControlShowingEventHandler(this.dgvPartInfo_EditingControlShowing);
            // 
            // Column1
            // 
            this.Column1.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            resources.ApplyResources(this.Column1, "Column1");
            this.Column1.Name = "Column1";
            this.Column1.ReadOnly = true;
            this.Column1.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            this.Column1.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // Column2
            // 
            this.Column2.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            resources.ApplyResources(this.Column2, "Column2");
            this.Column2.Name = "Column2";
            this.Column2.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            this.Column2.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // Column3
            // 
            this.Column3.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            resources.ApplyResources(this.Column3, "Column3");
            this.Column3.Name = "Column3";
            this.Column3.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            this.Column3.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // PartDataConfigControl
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.dgvPartInfo);
            this.Name = "PartDataConfigControl";
            ((System.ComponentModel.ISupportInitialize)(this.dgvPartInfo)).EndInit();
            this.ResumeLayout(false);

        }

        /// <summary>
        /// Grid holding the part's rows; its columns are name, value and unit, in that order.
        /// </summary>
        private DataGridView dgvPartInfo;
        private DataGridViewTextBoxColumn Column1;
        private DataGridViewTextBoxColumn Column2;
        private DataGridViewTextBoxColumn Column3;
    }
}
