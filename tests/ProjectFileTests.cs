using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using MotorSelection.ComponentSelection;
using MotorSelection.Definition.Class;
using MotorSelection.Definition.Enum;
using Xunit;

namespace MotorSelection.Tests
{
    /// <summary>
    /// Checks project files and the save prompt. A project written with XmlFile reads back with its
    /// parts, motion rows, search settings and level sets. A file of the wrong content or type, or
    /// a missing file, leaves Read's output as it was. New and Close ask to save a changed project
    /// and act on the answer given.
    /// </summary>
    public class ProjectFileTests
    {
        [Fact]
        public void SavedProjectReadsBackWithItsPartsRowsSearchAndLevelSets()
        {
            Ui.Start(MotorSelectionToolType.Servo);
            Project project = Ui.NewProject(1, 2);
            // Members[2] of the coupling is its outer diameter, so the JL compared after reading
            // includes an edited member.
            project.PartInfos[1].Component.Members[2].Val = 40;
            Ui.Profile(false, new[] { 1, 500, 0.1, 0.1 }, new[] { 0.5, 0, 0, 0 });
            project.MotorSearchInfo = new MotorSearch { OilSeal = 1, EncoderType = 4, UseVoltage = 2 };
            project.LevelSets[0].Val = 10;
            // Taken before writing so that it can be compared with the shaft data recomputed from
            // the project read back.
            RotatingData shaft = project.MotorShaftData;
            string path = Path.GetTempFileName();
            XmlFile.Write(project, path);

            // Read deserializes as output's runtime type, so output must start as a Project.
            object output = new Project();
            Assert.True(XmlFile.Read(ref output, path));
            File.Delete(path);
            Project read = (Project)output;
            // As Open does: the file leaves out each part's calculation and pictures.
            new InstitutionalLink().RefreshForm(read.PartInfos);
            Assert.Equal(new[] { "电机", "联轴器", "台车" }, read.PartInfos.Select(item => item.Component.PartName));
            Assert.Equal(shaft.JL, read.MotorShaftData.JL, 9);
            Assert.Equal(shaft.V, read.MotorShaftData.V, 9);
            // The trolley's picture path matches the library's only because RefreshForm has filled
            // it in again.
            Assert.Equal(DataInteraction.PartsInfoList[2].PicFilePath, read.PartInfos[2].PicFilePath);
            // Load speeds come straight from the file, and the motor speed read back must match
            // the original to nine places.
            Assert.Equal(new[] { 500.0, 0 }, read.MotionInfos.Select(item => item.LoadSpeed));
            Assert.Equal(project.MotionInfos[0].MotorSpeed, read.MotionInfos[0].MotorSpeed, 9);
            Assert.Equal(new[] { 1, 4, 2 }, new[] { read.MotorSearchInfo.OilSeal, read.MotorSearchInfo.EncoderType, read.MotorSearchInfo.UseVoltage });
            Assert.Equal(project.LevelSets.Select(item => item.Name + item.Val), read.LevelSets.Select(item => item.Name + item.Val));
        }

        [Fact]
        public void FileThatIsNotAProjectLeavesTheOutputUntouched()
        {
            string path = Path.GetTempFileName();
            object output = new Project();
            object before = output;
            File.WriteAllText(path, "not a project");
            Assert.False(XmlFile.Read(ref output, path));
            // Well-formed XML of another type, a list of LevelSet, fails as well, because the
            // serializer is built for Project.
            XmlFile.Write(new List<LevelSet>(), path);
            Assert.False(XmlFile.Read(ref output, path));
            File.Delete(path);
            Assert.False(XmlFile.Read(ref output, path));
            // None of the three failures replaced the Project instance held in output.
            Assert.Same(before, output);
        }

        [Fact]
        public void AChangedProjectAsksToBeSavedBeforeNewAndClose()
        {
            // The five message boxes take the answers in order: Cancel, Yes and No for the three
            // New clicks, then Cancel and Yes for Close.
            List<string> shown = Ui.Run(() =>
            {
                MotorSelectionForm form = Ui.Start(MotorSelectionToolType.Servo);
                form.Show();
                ToolStripItem tsbtnNew = form.Controls.OfType<ToolStrip>().Single().Items["tsbtnNew"];
                Project kept = MotorProject.CurProject;
                MotorProject.IsChange = true;
                // Cancel on the save prompt keeps the current project.
                tsbtnNew.PerformClick();
                Assert.Same(kept, MotorProject.CurProject);
                // Yes, then cancelling the save dialog, keeps the project too.
                tsbtnNew.PerformClick();
                Assert.Same(kept, MotorProject.CurProject);

                // No discards the changes and starts a new project holding only the motor part, in
                // the speed model, with the default search settings.
                tsbtnNew.PerformClick();
                Project project = MotorProject.CurProject;
                Assert.NotSame(kept, project);
                Assert.False(MotorProject.IsChange);
                Assert.Single(project.PartInfos);
                Assert.True(project.IsSpeedModel);
                Assert.Equal(new[] { 1, 4, 2 }, new[] { project.MotorSearchInfo.OilSeal, project.MotorSearchInfo.EncoderType, project.MotorSearchInfo.UseVoltage });

                MotorProject.IsChange = true;
                form.Close();
                Assert.False(form.IsDisposed);
                // Yes opens the save dialog, which Ui.Run cancels, so the form stays open here
                // too.
                form.Close();
                Assert.False(form.IsDisposed);
                MotorProject.IsChange = false;
                // With no change the form closes without asking, which is why only five texts are
                // recorded.
                form.Close();
            }, DialogResult.Cancel, DialogResult.Yes, DialogResult.No, DialogResult.Cancel, DialogResult.Yes);
            Assert.Equal(Enumerable.Repeat("当前配置已修改，是否保存？", 5), shown);
        }
    }
}
