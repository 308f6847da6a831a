using System.ComponentModel;
using System.Windows.Forms;
using MotorSelection.ComponentSelection;
using MotorSelection.MotionModel;

namespace MotorSelection
{
    partial class MotorSelectionForm
    {
        private IContainer components = null;

        private ToolStrip toolStrip1;
        private ToolStripButton tsbtnNew;
        private ToolStripButton tsbtnOpen;
        private ToolStripButton tsbtnSave;
        private TabControl tabControl1;
        private TabPage tabPage1;
        private InstitutionalLink institutionalLink1;
        private TabPage tabPage2;
        private MotionModelControl motionModelControl1;
        private TabPage tabPage3;

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(MotorSelectionForm));
            this.toolStrip1 = new ToolStrip();
            this.tsbtnNew = new ToolStripButton();
            this.tsbtnOpen = new ToolStripButton();
            this.tsbtnSave = new ToolStripButton();
            this.tabControl1 = new TabControl();
            this.tabPage1 = new TabPage();
            this.institutionalLink1 = new InstitutionalLink();
            this.tabPage2 = new TabPage();
            this.motionModelControl1 = new MotionModelControl();
            this.tabPage3 = new TabPage();
            this.toolStrip1.SuspendLayout();
            this.tabControl1.SuspendLayout();
            this.tabPage1.SuspendLayout();
            this.tabPage2.SuspendLayout();
            this.SuspendLayout();
            // 
            // toolStrip1
            // 
            resources.ApplyResources(this.toolStrip1, "toolStrip1");
            this.toolStrip1.Items.AddRange(new ToolStripItem[] {
            this.tsbtnNew,
            this.tsbtnOpen,
            this.tsbtnSave});
            this.toolStrip1.LayoutStyle = ToolStripLayoutStyle.HorizontalStackWithOverflow;
            this.toolStrip1.Name = "toolStrip1";
            // 
            // tsbtnNew
            // 
            resources.ApplyResources(this.tsbtnNew, "tsbtnNew");
            this.tsbtnNew.DisplayStyle = ToolStripItemDisplayStyle.Text;
            this.tsbtnNew.Name = "tsbtnNew";
            this.tsbtnNew.Click += new System.EventHandler(this.tsbtnNew_Click);
            // 
            // tsbtnOpen
            // 
            resources.ApplyResources(this.tsbtnOpen, "tsbtnOpen");
            this.tsbtnOpen.DisplayStyle = ToolStripItemDisplayStyle.Text;
            this.tsbtnOpen.Name = "tsbtnOpen";
            this.tsbtnOpen.Click += new System.EventHandler(this.tsbtnOpen_Click);
            // 
            // tsbtnSave
            // 
            resources.ApplyResources(this.tsbtnSave, "tsbtnSave");
            this.tsbtnSave.DisplayStyle = ToolStripItemDisplayStyle.Text;
            this.tsbtnSave.Name = "tsbtnSave";
            this.tsbtnSave.Click += new System.EventHandler(this.tsbtnSave_Click);
            // 
            // tabControl1
            // 
            resources.ApplyResources(this.tabControl1, "tabControl1");
            this.tabControl1.Controls.Add(this.tabPage1);
            this.tabControl1.Controls.Add(this.tabPage2);
            this.tabControl1.Controls.Add(this.tabPage3);
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.SelectedIndexChanged += new System.EventHandler(this.tabControl1_SelectedIndexChanged);
            this.tabControl1.Deselecting += new TabControlCancelEventHandler(this.tabControl1_Deselecting);
            // 
            // tabPage1
            // 
            resources.ApplyResources(this.tabPage1, "tabPage1");
            this.tabPage1.BorderStyle = BorderStyle.Fixed3D;
            this.tabPage1.Controls.Add(this.institutionalLink1);
            this.tabPage1.Name = "tabPage1";
            this.tabPage1.UseVisualStyleBackColor = true;
            // 
            // institutionalLink1
            // 
            resources.ApplyResources(this.institutionalLink1, "institutionalLink1");
            this.institutionalLink1.Name = "institutionalLink1";
            // 
            // tabPage2
            // 
            resources.ApplyResources(this.tabPage2, "tabPage2");
            this.tabPage2.BorderStyle = BorderStyle.Fixed3D;
            this.tabPage2.Controls.Add(this.motionModelControl1);
            this.tabPage2.Name = "tabPage2";
            this.tabPage2.UseVisualStyleBackColor = true;
            // 
            // motionModelControl1
            // 
            resources.ApplyResources(this.motionModelControl1, "motionModelControl1");
            this.motionModelControl1.Name = "motionModelControl1";
            // 
            // tabPage3
            // 
            resources.ApplyResources(this.tabPage3, "tabPage3");
            this.tabPage3.BorderStyle = BorderStyle.Fixed3D;
            this.tabPage3.Name = "tabPage3";
            this.tabPage3.UseVisualStyleBackColor = true;
            // 
            // MotorSelectionForm
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.tabControl1);
            this.Controls.Add(this.toolStrip1);
            this.FormBorderStyle = FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.Name = "MotorSelectionForm";
            this.FormClosing += new FormClosingEventHandler(this.MotorSelectionForm_FormClosing);
            this.Load += new System.EventHandler(this.MotorSelectionForm_Load);
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            this.tabControl1.ResumeLayout(false);
            this.tabPage1.ResumeLayout(false);
            this.tabPage2.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
