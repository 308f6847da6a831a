using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using MotorSelection.Definition.Class;
using MotorSelection.Definition.Enum;

namespace MotorSelection.ComponentSelection
{
    /// <summary>
    /// Tab 1: the mechanism as a chain of part pictures that starts with the motor, and the
    /// selected part's parameters beneath.
    /// </summary>
    internal class InstitutionalLink : UserControl
    {
        /// <summary>
        /// 部件类别的名称
        /// </summary>
        private static readonly Dictionary<PartType, string> PartTypeNames = new Dictionary<PartType, string>
        {
            { PartType.RotateToRotate, "旋转-旋转" },
            { PartType.RotateToLinearMotion, "旋转-直线运动" },
            { PartType.LinearMotionToRotate, "直线运动-旋转" },
            { PartType.RotatingLoad, "旋转负载" },
            { PartType.LinearMotionLoad, "直线运动负载" },
        };

        private readonly FlowLayoutPanel _chain = new FlowLayoutPanel
        {
            Dock = DockStyle.Top,
            Height = 130,
            AutoScroll = true,
            WrapContents = false,
            BackColor = Color.White,
        };

        private readonly PartDataConfigControl _partData = new PartDataConfigControl { Dock = DockStyle.Fill };

        private readonly ContextMenuStrip _partMenu = new ContextMenuStrip();

        private List<PartInfo> _partInfos;

        private int _selectedIndex = -1;

        public InstitutionalLink()
        {
            Controls.Add(_partData);
            Controls.Add(_chain);
            // The menu sits on every part but the motor; it removes the part it was opened on.
            _partMenu.Items.Add(Lang.Tr("删除"), null, (sender, e) => DeletePart(_chain.Controls.IndexOf(_partMenu.SourceControl)));
        }

        /// <summary>
        /// Shows the project's part list, which starts with the motor.
        /// </summary>
        public void InitForm(List<PartInfo> list)
        {
            _partInfos = list;
            if (_partInfos.Count == 0) _partInfos.Add(DataInteraction.PartsInfoList[0].DeepClone());
            ShowChain();
        }

        /// <summary>
        /// Gives each part of a project read from a file back what the file leaves out, then shows
        /// the list.
        /// </summary>
        public void RefreshForm(List<PartInfo> list)
        {
            foreach (PartInfo part in list)
            {
                PartInfo library = DataInteraction.PartsInfoList[part.Component.Num];
                part.Calculation = library.Calculation;
                part.PicFilePath = library.PicFilePath;
                part.PicSelectedFilePath = library.PicSelectedFilePath;
            }
            InitForm(list);
        }

        /// <summary>
        /// One picture per part, then the add picture while the last part turns: nothing can
        /// follow a linear part.
        /// </summary>
        private void ShowChain()
        {
            _chain.Controls.Clear();
            _selectedIndex = -1;
            for (int i = 0; i < _partInfos.Count; i++)
            {
                int index = i;
                Label label = NewPicture(Image.FromFile(_partInfos[i].PicFilePath), Lang.Tr(_partInfos[i].Component.PartName));
                label.MouseDown += (sender, e) => SelectPart(index);
                if (i > 0) label.ContextMenuStrip = _partMenu;
            }
            if (_partInfos[_partInfos.Count - 1].Component.IsRotateType())
            {
                Label add = NewPicture(MotorUtility.AddImage, "");
                add.MouseEnter += (sender, e) => add.Image = MotorUtility.AddOnImage;
                add.MouseLeave += (sender, e) => add.Image = MotorUtility.AddImage;
                add.Click += (sender, e) => AddPart();
            }
            _partData.RefreshPartInfo(null, true);
        }

        private Label NewPicture(Image image, string text)
        {
            Label label = new Label
            {
                Image = image,
                Text = text,
                ImageAlign = ContentAlignment.TopCenter,
                TextAlign = ContentAlignment.BottomCenter,
                Size = new Size(100, 110),
            };
            _chain.Controls.Add(label);
            return label;
        }

        private void SelectPart(int index)
        {
            if (_selectedIndex >= 0)
                ((Label)_chain.Controls[_selectedIndex]).Image = Image.FromFile(_partInfos[_selectedIndex].PicFilePath);
            _selectedIndex = index;
            ((Label)_chain.Controls[index]).Image = Image.FromFile(_partInfos[index].PicSelectedFilePath);
            _partData.RefreshPartInfo(_partInfos[index], true);
        }

        /// <summary>
        /// Offers one category per part type of the library other than the motor.
        /// </summary>
        private void AddPart()
        {
            List<ItemStruct> items = new List<ItemStruct>();
            foreach (PartInfo part in DataInteraction.PartsInfoList)
            {
                string folder = part.Component.Type.ToString();
                if (part.Component.Type != PartType.Motor && !items.Exists(item => folder.Equals(item.Value)))
                    items.Add(new ItemStruct(Lang.Tr(PartTypeNames[part.Component.Type]), folder));
            }
            using (ComponentSelectionForm form = new ComponentSelectionForm(items))
            {
                if (form.ShowDialog(this) != DialogResult.OK || form.SelectedPart == null) return;
                _partInfos.Add(form.SelectedPart.DeepClone());
            }
            MotorProject.IsChange = true;
            ShowChain();
        }

        private void DeletePart(int index)
        {
            if (MotorUtility.ShowAskMsg(Lang.Tr("是否删除该部件？")) != DialogResult.OK) return;
            _partInfos.RemoveAt(index);
            MotorProject.IsChange = true;
            ShowChain();
        }
    }
}
