/*
 * Holds process-wide static state: the current project, tool type and an unsaved-changes flag.
 */
using MotorSelection.Definition.Class;
using MotorSelection.Definition.Enum;

namespace MotorSelection
{
    internal class MotorProject
    {
        public static bool IsChange = false;

        public static MotorSelectionToolType Type;

        public static Project CurProject;
    }
}
