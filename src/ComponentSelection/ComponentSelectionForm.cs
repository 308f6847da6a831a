/*
 * Dialog for picking a part by clicking its picture. On load, ten reusable picture boxes are
 * stacked in a scrolling panel, and the part-type combo is filled. Choosing a type loads the base
 * pictures from a folder under MotorUtility.PathPicture. Clicking a picture swaps in its
 * highlighted image and restores the previous one. The part number is parsed from the file name to
 * set SelectedPart and fill the detail controls. A double-click or the OK button closes the dialog
 * with OK.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using MotorSelection.Definition.Class;
using System.IO;
using System.Text.RegularExpressions;

namespace MotorSelection.ComponentSelection
{
    internal class ComponentSelectionForm : Form
    {
        /// <summary>
        /// Stays null until a picture is clicked. After that it holds the entry from
        /// DataInteraction.PartsInfoList.
        /// </summary>
        public PartInfo SelectedPart;
        /// <summary>
        /// A fixed pool of ten boxes, reused for every part type. Index i matches _picPath[i].
        /// </summary>
        private readonly List<PictureBox> _partPics = new List<PictureBox>();
        private readonly List<ItemStruct> _itemStructs;
        /// <summary>
        /// File names, not full paths, of the base pictures shown, in box order.
        /// </summary>
        private readonly List<string> _picPath = new List<string>();
        /// <summary>
        /// -1 means no picture is highlighted. It is reset whenever the part type changes.
        /// </summary>
        private int _lastClickIndex = -1;
        private int _lastPanelVerticalScrollValue;
        public ComponentSelectionForm(List<ItemStruct> items)
        {
            InitializeComponent();
            _itemStructs = items;
            panel1.MouseWheel += new MouseEventHandler(panel1_MouseWheel);
        }

        /// <summary>
        /// Called once from Load. Clear empties only the list, not panel1.Controls.
        /// </summary>
        private void InitPictureBox()
        {
            _partPics.Clear();
            for (int i = 0; i < 10; i++)
            {
                var p = new PictureBox { SizeMode = PictureBoxSizeMode.AutoSize };
                p.Click += picture_Click;
                p.DoubleClick += picture_DoubleClick;
                _partPics.Add(p);
            }
            _partPics.ForEach(panel1.Controls.Add);
        }

        private void panel1_MouseWheel(object sender, MouseEventArgs e)
        {
            // The wheel is ignored when no scrollbar shows, or when at the top and rolling up. It
            // is also ignored when rolling down while the value equals the one recorded after the
            // last wheel step.
            if (!panel1.VerticalScroll.Visible || panel1.VerticalScroll.Value == 0 && e.Delta > 0 || (panel1.VerticalScroll.Value == _lastPanelVerticalScrollValue && e.Delta < 0))
                return;
            // Moves 10 units per notch. Going up is clamped at Minimum.
            panel1.VerticalScroll.Value = e.Delta > 0
                ? Math.Max(panel1.VerticalScroll.Minimum, panel1.VerticalScroll.Value - 10)
                : panel1.VerticalScroll.Value + 10;
            _lastPanelVerticalScrollValue = panel1.VerticalScroll.Value;
            // Repaints the panel right away at the new scroll position.
            panel1.Refresh();
            panel1.Invalidate();
            panel1.Update();
        }

        private void picture_DoubleClick(object sender, EventArgs e)
        {
            // Setting DialogResult closes the modal form. The first click of the double-click has
            // already run picture_Click.
            DialogResult = DialogResult.OK;
        }

        private void ComponentSelectionForm_Load(object sender, EventArgs e)
        {

            // The boxes must exist before SelectedIndex is set, because that raises
            // cbxPartType_SelectedIndexChanged, which fills them.
            InitPictureBox();
            MotorUtility.InitCombox(cbxPartType, _itemStructs);
            cbxPartType.SelectedIndex = 0;
        }

        private void cbxPartType_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The folder name is the selected item's string value, not its displayed text.
            var path = Path.Combine(MotorUtility.PathPicture,
                                                UtilityControl.GetCombBoxItemStringValue(cbxPartType, cbxPartType.Text));
            var folder = new DirectoryInfo(path);
            var files = folder.GetFiles();
            _partPics.ForEach(p =>
                                {
                                    // Disposing old images releases the files that Image.FromFile
                                    // keeps open.
                                    if (p.Image != null) p.Image.Dispose();
                                    p.Image = null;
                                    p.BorderStyle = BorderStyle.None;
                                });
            _picPath.Clear();
            // Names containing "on" are treated as highlighted variants and are not shown.
            FileInfo[] basePictures = Array.FindAll(files, (FileInfo f) => !f.Name.Contains("on"));
            for (int i = 0; i < basePictures.Length; i++)
            {
                // Only boxes that get a picture have a border, so empty boxes stay invisible on
                // the white panel.
                _partPics[i].BorderStyle = BorderStyle.FixedSingle;
                _partPics[i].Image = Image.FromFile(basePictures[i].FullName);
                _picPath.Add(basePictures[i].Name);
            }
            PictureLayOut(_partPics);
            _lastClickIndex = -1;
        }

        private void picture_Click(object sender, EventArgs e)
        {
            // Focus moves to the panel so later wheel events reach panel1_MouseWheel.
            panel1.Focus();
            var index = _partPics.IndexOf((PictureBox)sender);

            // Clicking the already highlighted picture, or an empty box, does nothing.
            if (_lastClickIndex == index) return;
            if (index == -1 || index >= _picPath.Count) return;
            var path = Path.Combine(MotorUtility.PathPicture,
                                                UtilityControl.GetCombBoxItemStringValue(cbxPartType, cbxPartType.Text));
            // The highlighted file has "-on" inserted after the first two characters, so "xy5.bmp"
            // becomes "xy-on5.bmp".
            var selectedPath = Path.Combine(path, _picPath[index].Insert(2, "-on"));
            _partPics[index].Image.Dispose();
            _partPics[index].Image = Image.FromFile(selectedPath);
            // The previously highlighted box is reloaded from its base file.
            if (_lastClickIndex != -1)
            {
                var lastPath = Path.Combine(path, _picPath[_lastClickIndex]);
                _partPics[_lastClickIndex].Image.Dispose();
                _partPics[_lastClickIndex].Image = Image.FromFile(lastPath);
            }
            _lastClickIndex = index;

            // All digits in the file name are joined, so "xy5.bmp" gives 5. That number is the
            // index into PartsInfoList and the Num looked up in Parts.
            var digits = Regex.Replace(_picPath[index], @"[^0-9]+", "");
            SelectedPart = DataInteraction.PartsInfoList[int.Parse(digits)];
            partDataConfigControl1.RefreshPartInfo(SelectedPart, false);

            txtPartMenu.Text = cbxPartType.Text;
            txtPartName.Text = Lang.Tr(DataInteraction.InstComponent.Parts.Find(item => item.Num == int.Parse(digits)).PartName);
        }

        /// <summary>
        /// Stacks the boxes top to bottom from (2,2), each placed below the previous box's height.
        /// </summary>
        private void PictureLayOut(List<PictureBox> picList)
        {
            Point start = new Point(2, 2);
            for (int i = 0; i < picList.Count; i++)
            {
                picList[i].Location = start;
                start.Y += picList[i].Height;
            }
        }

        private IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout. button1 returns OK and button2 returns Cancel, and only the combo's
        /// change event and the form's Load event are wired here.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ComponentSelectionForm));
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.tableLayoutPanel2 = new System.Windows.Forms.TableLayoutPanel();
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.txtPartMenu = new System.Windows.Forms.TextBox();
            this.txtPartName = new System.Windows.Forms.TextBox();
            this.partDataConfigControl1 = new MotorSelection.ComponentSelection.PartDataConfigControl();
            this.button1 = new System.Windows.Forms.Button();
            this.button2 = new System.Windows.Forms.Button();
            this.cbxPartType = new System.Windows.Forms.ComboBox();
            this.panel1 = new System.Windows.Forms.Panel();
            this.tableLayoutPanel1.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.tableLayoutPanel2.SuspendLayout();
            this.SuspendLayout();
            // 
            // tableLayoutPanel1
            // 
            resources.ApplyResources(this.tableLayoutPanel1, "tableLayoutPanel1");
            this.tableLayoutPanel1.Controls.Add(this.groupBox1, 1, 0);
            this.tableLayoutPanel1.Controls.Add(this.button1, 2, 2);
            this.tableLayoutPanel1.Controls.Add(this.button2, 3, 2);
            this.tableLayoutPanel1.Controls.Add(this.cbxPartType, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.panel1, 0, 1);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            // 
            // groupBox1
            // 
            this.tableLayoutPanel1.SetColumnSpan(this.groupBox1, 3);
            this.groupBox1.Controls.Add(this.tableLayoutPanel2);
            resources.ApplyResources(this.groupBox1, "groupBox1");
            this.groupBox1.Name = "groupBox1";
            this.tableLayoutPanel1.SetRowSpan(this.groupBox1, 2);
            this.groupBox1.TabStop = false;
            // 
            // tableLayoutPanel2
            // 
            resources.ApplyResources(this.tableLayoutPanel2, "tableLayoutPanel2");
            this.tableLayoutPanel2.Controls.Add(this.label1, 0, 0);
            this.tableLayoutPanel2.Controls.Add(this.label2, 0, 1);
            this.tableLayoutPanel2.Controls.Add(this.txtPartMenu, 1, 0);
            this.tableLayoutPanel2.Controls.Add(this.txtPartName, 1, 1);
            this.tableLayoutPanel2.Controls.Add(this.partDataConfigControl1, 0, 2);
            this.tableLayoutPanel2.Name = "tableLayoutPanel2";
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            // 
            // txtPartMenu
            // 
            resources.ApplyResources(this.txtPartMenu, "txtPartMenu");
            this.txtPartMenu.Name = "txtPartMenu";
            this.txtPartMenu.ReadOnly = true;
            // 
            // txtPartName
            // 
            resources.ApplyResources(this.txtPartName, "txtPartName");
            this.txtPartName.Name = "txtPartName";
            this.txtPartName.ReadOnly = true;
            // 
            // partDataConfigControl1
            // 
            this.tableLayoutPanel2.SetColumnSpan(this.partDataConfigControl1, 2);
            resources.ApplyResources(this.partDataConfigControl1, "partDataConfigControl1");
            this.partDataConfigControl1.Name = "partDataConfigControl1";
            // 
            // button1
            // 
            this.button1.DialogResult = System.Windows.Forms.DialogResult.OK;
            resources.ApplyResources(this.button1, "button1");
            this.button1.Name = "button1";
            this.button1.UseVisualStyleBackColor = true;
            // 
            // button2
            // 
            this.button2.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            resources.ApplyResources(this.button2, "button2");
            this.button2.Name = "button2";
            this.button2.UseVisualStyleBackColor = true;
            // 
            // cbxPartType
            // 
            resources.ApplyResources(this.cbxPartType, "cbxPartType");
            this.cbxPartType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbxPartType.FormattingEnabled = true;
            this.cbxPartType.Items.AddRange(new object[] {
            resources.GetString("cbxPartType.Items")});
            this.cbxPartType.Name = "cbxPartType";
            this.cbxPartType.SelectedIndexChanged += new System.EventHandler(this.cbxPartType_SelectedIndexChanged);
            // 
            // panel1
            // 
            resources.ApplyResources(this.panel1, "panel1");
            this.panel1.BackColor = System.Drawing.Color.White;
            this.panel1.Name = "panel1";
            // 
            // ComponentSelectionForm
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.tableLayoutPanel1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ComponentSelectionForm";
            this.Load += new System.EventHandler(this.ComponentSelectionForm_Load);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.groupBox1.ResumeLayout(false);
            this.tableLayoutPanel2.ResumeLayout(false);
            this.tableLayoutPanel2.PerformLayout();
            this.ResumeLayout(false);

        }

        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel2;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.TextBox txtPartMenu;
        private System.Windows.Forms.TextBox txtPartName;
        private System.Windows.Forms.Button button1;
        private System.Windows.Forms.Button button2;
        private System.Windows.Forms.ComboBox cbxPartType;
        private System.Windows.Forms.Panel panel1;
        private PartDataConfigControl partDataConfigControl1;
    }
}
