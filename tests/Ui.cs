using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Threading;
using System.Windows.Forms;
using MotorSelection.ComponentSelection;
using MotorSelection.Definition.Class;
using MotorSelection.Definition.Enum;
using MotorSelection.MotionModel;
using MotorSelection.Plugin;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace MotorSelection.Tests
{
    /// <summary>
    /// Starts the tool as Program does, builds projects as the tabs do, and runs UI code on a
    /// foreground STA thread where each message box is read and answered.
    /// </summary>
    internal static class Ui
    {
        /// <summary>
        /// The main window of the tool type: its constructor loads the parts and the catalogue.
        /// </summary>
        public static MotorSelectionForm Start(MotorSelectionToolType type)
        {
            Program.Init();
            return new MotorSelectionForm(type);
        }

        /// <summary>
        /// The current project: the motor, then the library parts numbered, as tab 1 adds them.
        /// </summary>
        public static Project NewProject(params int[] parts)
        {
            Project project = new Project
            {
                PartInfos = new List<PartInfo>(),
                MotorSearchInfo = new MotorSearch(),
            };
            project.InitLevelSet();
            new InstitutionalLink().InitForm(project.PartInfos);
            foreach (int num in parts) project.PartInfos.Add(DataInteraction.PartsInfoList[num].DeepClone());
            MotorProject.CurProject = project;
            return project;
        }

        /// <summary>
        /// Enters the rows on tab 2 (time interval, load speed, acceleration and deceleration
        /// times) and derives their motor speeds, as coming back to the tab does.
        /// </summary>
        public static MotionModelControl Profile(bool isSpeedModel, params double[][] rows)
        {
            MotionModelControl motion = new MotionModelControl();
            List<MotionInfo> infos = rows.Select(r => new MotionInfo
            {
                TimeInterval = r[0], LoadSpeed = r[1], AccelerationTime = r[2], DecelerationTime = r[3],
            }).ToList();
            motion.RefreshForm(infos, isSpeedModel);
            MotorProject.CurProject.MotionInfos = motion.MotionInfos;
            MotorProject.CurProject.IsSpeedModel = motion.IsSpeedModel;
            motion.RefreshByInstitutional();
            return motion;
        }

        /// <summary>
        /// Shows the control filling a window, so that its buttons can be clicked.
        /// </summary>
        public static Form Show(Control control)
        {
            Form form = new Form();
            control.Dock = DockStyle.Fill;
            form.Controls.Add(control);
            form.Show();
            return form;
        }

        /// <summary>
        /// The control's children, their children and so on.
        /// </summary>
        public static IEnumerable<Control> Descendants(Control parent)
        {
            return parent.Controls.Cast<Control>().SelectMany(child => new[] { child }.Concat(Descendants(child)));
        }

        /// <summary>
        /// Runs act; returns the texts of the message boxes it showed, answered in turn with
        /// answers (OK when none are left). File dialogs are cancelled.
        /// </summary>
        public static List<string> Run(Action act, params DialogResult[] answers)
        {
            List<string> texts = new List<string>();
            Exception error = null;
            Thread thread = new Thread(() =>
            {
                FieldInfo text = typeof(MessageBox).GetNestedType("MessageBoxForm", BindingFlags.NonPublic)
                    .GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance);
                Type fileDialog = typeof(FileDialog).GetField("form", BindingFlags.NonPublic | BindingFlags.Instance).FieldType;
                using (System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer { Interval = 50 })
                {
                    timer.Tick += (sender, e) =>
                    {
                        foreach (Form form in Application.OpenForms.Cast<Form>().ToList())
                        {
                            if (form.GetType() == fileDialog && form.Visible) form.DialogResult = DialogResult.Cancel;
                            if (form.GetType() != text.DeclaringType || !form.Visible) continue;
                            texts.Add((string)text.GetValue(form));
                            form.DialogResult = texts.Count <= answers.Length ? answers[texts.Count - 1] : DialogResult.OK;
                        }
                    };
                    timer.Start();
                    try { act(); }
                    catch (Exception ex) { error = ex; }
                }
            });
            thread.SetApartmentState(ApartmentState.STA);
            thread.Start();
            thread.Join();
            if (error != null) ExceptionDispatchInfo.Capture(error).Throw();
            return texts;
        }
    }
}
