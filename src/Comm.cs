using System;
using System.Collections.Generic;
using MotorSelection.Definition.Class;

namespace MotorSelection
{
    /// <summary>
    /// What the host of the tool hands in: the program version and the loader of the parts library.
    /// </summary>
    internal static class Comm
    {
        public static Func<string> GetVer;

        public static Func<List<Part>> GetInstComponentFunc;
    }
}
