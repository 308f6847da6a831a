using System.Collections.Generic;
using MotorSelection.Definition.Class;

namespace MotorSelection.MotorSelect
{
    /// <summary>
    /// Tab 3: the search conditions, the level sets and the motors that can drive the project.
    /// </summary>
    internal interface IMotorSelect
    {
        /// <summary>
        /// 编辑后的预设
        /// </summary>
        List<LevelSet> LevelSets { get; }

        void InitForm(List<LevelSet> levelSets);

        void RefreshForm(MotorSearch search, List<LevelSet> levelSets);

        MotorSearch GetSearch();
    }
}
