/*
 * Helpers for ComboBoxes whose items are ItemStruct values. One finds an item by its name and
 * returns its value as text. The other lays a combo box over a grid cell, selects the item that
 * matches the cell's text and drops its list open.
 */
using System.Drawing;
using System.Windows.Forms;
using MotorSelection.Definition.Class;

namespace MotorSelection
{
    /// <summary>
    /// 控件工具
    /// </summary>
    internal static class UtilityControl
    {
        /// <summary>
        /// 通过Item的Name得到Value值(字符串)
        /// </summary>
        /// <param name="cb">ComboBox控件</param>
        /// <param name="name">Item对象名称</param>
        /// <returns>Value值</returns>
        public static string GetCombBoxItemStringValue(ComboBox cb, string name)
        {
            // Every item is cast to ItemStruct, and the first item whose Name equals name wins.
            foreach (ItemStruct item in cb.Items)
            {
                if (item.Name.Equals(name)) return item.Value.ToString();
            }
            // A missing name raises an exception rather than returning an empty string; the
            // message is the translated prefix followed by the name.
            throw new System.Exception(Lang.Tr("没有找到") + name);
        }

        /// <summary>
        /// 在网格单元格上显示下拉框：选中名称或值等于text的项(否则第一项)，并展开列表
        /// </summary>
        /// <param name="rect">单元格的显示区域</param>
        /// <param name="text">当前值</param>
        /// <param name="cb">ComboBox控件</param>
        public static void ShowControlInDg(Rectangle rect, string text, ComboBox cb)
        {
            cb.Location = rect.Location;
            cb.Width = rect.Width;
            // Index 0 is set first as the selection kept when no item matches, and it needs the
            // box to hold at least one item.
            cb.SelectedIndex = 0;
            MotorUtility.SetCombBoxIndex<ItemStruct>(cb, it => it.Name == text || it.Value.ToString() == text);
            cb.Visible = true;
            cb.Focus();
            cb.DroppedDown = true;
        }
    }
}
