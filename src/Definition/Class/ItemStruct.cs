using System;

namespace MotorSelection.Definition.Class
{
    /// <summary>
    /// 下拉框的选项：显示名称和对应的值
    /// </summary>
    [Serializable]
    public struct ItemStruct
    {
        public string Name;
        public object Value;

        public ItemStruct(string name, object value)
        {
            Name = name;
            Value = value;
        }

        /// <summary>
        /// The combo boxes show the name, and lookups compare their text with it.
        /// </summary>
        public override string ToString()
        {
            return Name;
        }
    }
}
