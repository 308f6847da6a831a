using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using MotorSelection.Definition.Class;
using MotorSelection.Definition.Enum;

namespace MotorSelection.Plugin
{
    /// <summary>
    /// The start: does what a host of this tool would, then shows the main window.
    /// </summary>
    internal static class Program
    {
        /// <summary>
        /// args[0] is the tool type: Servo when absent, or StepDriver.
        /// </summary>
        [STAThread]
        private static void Main(string[] args)
        {
            Init();
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(MotorSelectionForm.GetInstance(args.Length == 0
                ? MotorSelectionToolType.Servo
                : (MotorSelectionToolType)System.Enum.Parse(typeof(MotorSelectionToolType), args[0], true)));
        }

        /// <summary>
        /// Hands in the program version and the loader of the shipped parts file.
        /// </summary>
        internal static void Init()
        {
            Comm.GetVer = () => Application.ProductVersion;
            Comm.GetInstComponentFunc = () =>
            {
                object output = new List<Part>();
                XmlFile.Read(ref output, Path.Combine(Application.StartupPath, "Data", "Parts.xml"));
                return (List<Part>)output;
            };
        }
    }
}
