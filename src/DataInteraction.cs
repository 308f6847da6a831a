/*
 * Builds the parts library from the parts in InstComponent. Each part is stored at the index equal
 * to its Num, and its picture paths point into a folder named after its type. Only the parts named
 * 联轴器 and 台车 get a calculation object; the rest get null.
 */
using System.Collections.Generic;
using System.IO;
using MotorSelection.ComponentCalculation;
using MotorSelection.Definition.Class;

namespace MotorSelection
{
    /// <summary>
    /// 部件库：从部件文件读出的部件及其计算公式和图片
    /// </summary>
    internal static class DataInteraction
    {
        /// <summary>
        /// 重力加速度，kgf 换算为 N
        /// </summary>
        public static readonly double G = 9.8;

        /// <summary>
        /// Source of the library: InitPartsInfoList reads its Parts list.
        /// </summary>
        public static InstitutionalComponent InstComponent = new InstitutionalComponent();

        /// <summary>
        /// 部件库，序号等于部件的 Num
        /// </summary>
        public static List<PartInfo> PartsInfoList = new List<PartInfo>();

        public static void InitPartsInfoList()
        {
            // A new list is made, so each call starts empty and nothing from an earlier call is
            // left.
            PartsInfoList = new List<PartInfo>();
            foreach (Part part in InstComponent.Parts)
            {
                while (PartsInfoList.Count <= part.Num) PartsInfoList.Add(null);
                string folder = Path.Combine(MotorUtility.PathPicture, part.Type.ToString());
                // The list is padded with nulls up to Num, so numbers that are skipped stay null.
                // For example, an empty list and a part with Num 3 gives nulls at 0 to 2 and the
                // part at 3. A later part with the same Num overwrites the earlier one. That
                // part's pictures are pt3.png and pt-on3.png.
                PartsInfoList[part.Num] = new PartInfo
                {
                    Component = part,
                    Calculation = part.PartName == "联轴器" ? new Coupling()
                        : part.PartName == "台车" ? (IDataProcess)new RunningTrolley() : null,
                    PicFilePath = Path.Combine(folder, "pt" + part.Num + ".png"),
                    PicSelectedFilePath = Path.Combine(folder, "pt-on" + part.Num + ".png"),
                };
            }
        }
    }
}
