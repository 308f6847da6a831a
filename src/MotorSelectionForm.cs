/*
 * Runs the motor selection window, which holds three tabs: mechanism parts, motion model, and a
 * motor selection control picked by tool type (servo or step driver). Working data lives in the
 * static MotorProject.CurProject. It is built empty on Load, replaced by New and Open, and filled
 * from the child controls on each tab switch and before Save. MotorProject.IsChange is cleared
 * only once a project has been written or freshly loaded. The close, New and Open paths call
 * tsbtnSave_Click and then check that flag to tell a completed save from a cancelled save dialog.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using MotorSelection.ComponentSelection;
using MotorSelection.Definition.Class;
using MotorSelection.Definition.Enum;
using MotorSelection.MotionModel;
using MotorSelection.MotorSelect;
using MotorSelection.MotorSelect.Servo;
using MotorSelection.MotorSelect.StepDriver;

namespace MotorSelection
{
    public partial class MotorSelectionForm : Form
    {
        private readonly IMotorSelect _motorSelect;

        /// <summary>
        /// The one cached form, rebuilt only when it is null or has been disposed.
        /// </summary>
        private static MotorSelectionForm _mInstance;

        /// <summary>
        /// The type argument matters only when a new form is built: while a live instance exists,
        /// it is returned as it is, even if a different type is requested.
        /// </summary>
        public static MotorSelectionForm GetInstance(MotorSelectionToolType type)
        {
            if (_mInstance == null || _mInstance.IsDisposed)
                _mInstance = new MotorSelectionForm(type);
            return _mInstance;
        }

        public MotorSelectionForm(MotorSelectionToolType type)
        {
            // Servo gets MotorSelectControl, and any other tool type gets SdMotorSelectControl.
            MotorProject.Type = type;
            if (type == MotorSelectionToolType.Servo)
                _motorSelect = new MotorSelectControl();
            else
                _motorSelect = new SdMotorSelectControl();
            InitializeComponent();
            // The designer's contents of the third tab are replaced by the selection control, so
            // Controls[0] below is that control. The cast requires every IMotorSelect used here to
            // be a WinForms Control.
            tabPage3.Controls.Clear();
            tabPage3.Controls.Add((Control)_motorSelect);
            tabPage3.Controls[0].Dock = DockStyle.Fill;
            // The shared data is read again each time a new form instance is constructed, and
            // motor data is read for the chosen tool type.
            DataInteraction.InstComponent.ReadInfoFromXml();
            MotorInformation.MotorInfos.ReadFromXml(type);
            DataInteraction.InitPartsInfoList();
            MotorInformation.Init();
        }

        private void MotorSelectionForm_Load(object sender, EventArgs e)
        {
            // MotionInfos is not set here, so it keeps whatever Project gives it by default. The
            // New handler sets it explicitly.
            MotorProject.CurProject = new Project()
            {
                PartInfos = new List<PartInfo>(),
                MotorSearchInfo = new MotorSearch(),
            };
            MotorProject.CurProject.InitLevelSet();
            institutionalLink1.InitForm(MotorProject.CurProject.PartInfos);
            motionModelControl1.InitForm();
            _motorSelect.InitForm(MotorProject.CurProject.LevelSets);
            // Cleared after the three controls are initialised, so the starting project counts as
            // unmodified.
            MotorProject.IsChange = false;
        }

        /// <summary>
        /// Yes saves and then closes, Cancel or a cancelled save keeps the form open, and any other
        /// answer closes without saving.
        /// </summary>
        private void MotorSelectionForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            // No prompt when nothing has changed, and the close goes ahead.
            if (!MotorProject.IsChange) return;
            DialogResult dialogResult = MotorUtility.ShowPromptCancelMsg(Lang.Tr("当前配置已修改，是否保存？"));
            switch (dialogResult)
            {
                case DialogResult.Yes:
                    tsbtnSave_Click(sender, e);
                    // IsChange stays true if the save dialog was cancelled, which keeps the form
                    // open.
                    e.Cancel = MotorProject.IsChange;
                    break;
                case DialogResult.Cancel:
                    e.Cancel = true;
                    return;
            }
        }

        private void tabControl1_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Each tab switch copies the motion model and the selection control's search settings
            // into the project. LevelSets is copied only on Save.
            MotorProject.CurProject.MotionInfos = motionModelControl1.MotionInfos;
            MotorProject.CurProject.IsSpeedModel = motionModelControl1.IsSpeedModel;
            MotorProject.CurProject.MotorSearchInfo = _motorSelect.GetSearch();
            motionModelControl1.RefreshByInstitutional();
        }

        private void tabControl1_Deselecting(object sender, TabControlCancelEventArgs e)
        {
            // Index 1 is the motion model tab. Leaving it is refused while CheckMotionConfig
            // reports an invalid configuration.
            if (tabControl1.SelectedIndex == 1)
            {
                e.Cancel = !MotorProject.CurProject.CheckMotionConfig();
            }
        }

        #region ToolStrip

        /// <summary>
        /// Cancel or a cancelled save aborts creating the new project, and Yes saves the current one
        /// first.
        /// </summary>
        private void tsbtnNew_Click(object sender, EventArgs e)
        {
            if (MotorProject.IsChange)
            {
                var dialogResult = MotorUtility.ShowPromptCancelMsg(Lang.Tr("当前配置已修改，是否保存？"));
                if (dialogResult == DialogResult.Yes)
                {
                    tsbtnSave_Click(sender, e);
                    // A save cancelled in its dialog leaves IsChange true, so the current project
                    // is kept.
                    if (MotorProject.IsChange) return;
                }
                else if (dialogResult == DialogResult.Cancel)
                {
                    return;
                }
            }

            // Unlike the project built in MotorSelectionForm_Load, a new project sets these search
            // defaults and speed mode explicitly.
            MotorProject.CurProject = new Project
            {
                PartInfos = new List<PartInfo>(),
                MotionInfos = new List<MotionInfo>(),
                MotorSearchInfo = new MotorSearch()
                {
                    OilSeal = 1,
                    MotorSerial = 0,
                    InertiaType = 0,
                    Brake = 0,
                    EncoderType = 4,
                    Flange = 0,
                    UseVoltage = 2,
                    CableInterfaceType = 0,
                },
                IsSpeedModel = true,
            };
            MotorProject.CurProject.InitLevelSet();
            institutionalLink1.InitForm(MotorProject.CurProject.PartInfos);
            // The motion and selection controls get RefreshForm here, because Load has already run
            // InitForm on them.
            motionModelControl1.RefreshForm(MotorProject.CurProject.MotionInfos, MotorProject.CurProject.IsSpeedModel);
            _motorSelect.RefreshForm(MotorProject.CurProject.MotorSearchInfo, MotorProject.CurProject.LevelSets);
            MotorProject.IsChange = false;
        }

        private void tsbtnOpen_Click(object sender, EventArgs e)
        {
            if (MotorProject.IsChange)
            {
                DialogResult dialogResult = MotorUtility.ShowPromptCancelMsg(Lang.Tr("当前配置已修改，是否保存？"));
                if (dialogResult == DialogResult.Yes)
                {
                    tsbtnSave_Click(sender, e);
                    if (MotorProject.IsChange) return;
                }
                else if (dialogResult == DialogResult.Cancel)
                {
                    return;
                }
            }

            OpenFileDialog openFileDialog = new OpenFileDialog()
            {
                Filter = "XML|*.xml",
            };
            if (openFileDialog.ShowDialog() != DialogResult.OK) return;
            // Read fills the object passed by reference. It is cast to Project only when Read
            // reports success.
            object output = new Project();
            if (XmlFile.Read(ref output, openFileDialog.FileName))
            {
                MotorProject.CurProject = (Project)output;
                institutionalLink1.RefreshForm(MotorProject.CurProject.PartInfos);
                motionModelControl1.RefreshForm(MotorProject.CurProject.MotionInfos, MotorProject.CurProject.IsSpeedModel);
                // A file with missing or empty level sets gets the default levels, so the
                // selection control always receives a set.
                if (MotorProject.CurProject.LevelSets == null || MotorProject.CurProject.LevelSets.Count == 0)
                    MotorProject.CurProject.InitLevelSet();
                _motorSelect.RefreshForm(MotorProject.CurProject.MotorSearchInfo, MotorProject.CurProject.LevelSets);
                MotorProject.IsChange = false;
            }
            else
            {
                // On failure, CurProject and IsChange stay as they were.
                MotorUtility.ShowInfoMsg(Lang.Tr("无法识别该文件，请重新选择文件"));
            }
        }

        private void tsbtnSave_Click(object sender, EventArgs e)
        {
            SaveFileDialog saveFileDialog = new SaveFileDialog()
            {
                Filter = "XML|*.xml",
                FileName = $@"MotorConfig_{Comm.GetVer.Invoke()}_{DateTime.Now:yyyyMMddHHmmss}",
            };
            if (saveFileDialog.ShowDialog() != DialogResult.OK) return;
            string filePath = saveFileDialog.FileName;
            // Any existing file at the chosen path is deleted before XmlFile.Write runs.
            if (File.Exists(filePath))
                File.Delete(filePath);
            // The latest state is taken from the controls first, because the project only holds
            // what was copied at the last tab switch.
            MotorProject.CurProject.MotionInfos = motionModelControl1.MotionInfos;
            MotorProject.CurProject.IsSpeedModel = motionModelControl1.IsSpeedModel;
            MotorProject.CurProject.MotorSearchInfo = _motorSelect.GetSearch();
            MotorProject.CurProject.LevelSets = _motorSelect.LevelSets;

            XmlFile.Write(MotorProject.CurProject, filePath);
            // Cleared only after writing. Returning early from a cancelled dialog leaves it set,
            // which is what the close, New and Open handlers rely on.
            MotorProject.IsChange = false;
        }

        #endregion
    }
}
