/*
 * Chooses the UI language once and translates texts through a fixed Chinese-to-English table.
 * Every text that is not in the table, and every text in Chinese mode, comes back as it was passed
 * in.
 */
using System.Collections.Generic;
using System.Globalization;

namespace MotorSelection
{
    /// <summary>
    /// UI language: Chinese, the language of the texts in the code, unless the UI culture is
    /// English.
    /// </summary>
    internal static class Lang
    {
        /// <summary>
        /// Read once, when the type is first used, so a later change of UI culture has no effect.
        /// Any culture other than English, for example German, counts as Chinese here and shows the
        /// texts as written.
        /// </summary>
        public static readonly bool IsChinese = CultureInfo.CurrentUICulture.TwoLetterISOLanguageName != "en";

        /// <summary>
        /// English for the texts passed to Tr and the names in the shipped data.
        /// </summary>
        private static readonly Dictionary<string, string> English = new Dictionary<string, string>
        {
            { "提示", "Prompt" },
            { "错误", "Error" },
            { "询问", "Question" },
            { "没有找到", "Not found: " },
            { "未实现的控件赋值", "Setting this control is not implemented" },
            { "当前配置已修改，是否保存？", "The configuration has changed. Save it?" },
            { "无法识别该文件，请重新选择文件", "The file is not recognised. Please choose another file." },
            { "时间间隔不能为0", "The time interval cannot be 0" },
            { "加速时间不能为0", "The acceleration time cannot be 0" },
            { "减速时间不能为0", "The deceleration time cannot be 0" },
            { "惯量（倍）", "Inertia ratio (times)" },
            { "最大转速（r/min）", "Max speed (r/min)" },
            { "平均负载（%）", "Average load (%)" },
            { "摩擦转矩（%）", "Friction torque (%)" },
            { "最大转矩（%）", "Max torque (%)" },
            { "保持转矩（%）", "Holding torque (%)" },
            { "惯量比", "Inertia ratio" },
            { "备注", "Remark" },
            { "减速比（1:10，则输入10）", "Reduction ratio (enter 10 for 1:10)" },
            { "删除", "Delete" },
            { "是否删除该部件？", "Delete this part?" },
            { "旋转-旋转", "Rotary to rotary" },
            { "旋转-直线运动", "Rotary to linear" },
            { "直线运动-旋转", "Linear to rotary" },
            { "旋转负载", "Rotary load" },
            { "直线运动负载", "Linear load" },
            { "电机", "Motor" },
            { "联轴器", "Coupling" },
            { "台车", "Trolley" },
            { "密度", "Density" },
            { "长度", "Length" },
            { "外径", "Outer diameter" },
            { "内径", "Inner diameter" },
            { "联轴器质量", "Coupling mass" },
            { "联轴器惯量", "Coupling inertia" },
            { "台车总质量", "Trolley mass" },
            { "车轮总质量", "Wheel mass" },
            { "车轮外径", "Wheel diameter" },
            { "车轴总质量", "Axle mass" },
            { "车轴外径", "Axle diameter" },
            { "摩擦系数", "Friction coefficient" },
            { "传输效率", "Efficiency" },
            { "台车惯量", "Trolley inertia" },
            { "车轮总惯量", "Wheel inertia" },
            { "车轴总惯量", "Axle inertia" },
            { "速度模式", "Speed mode" },
            { "添加", "Add" },
            { "时间间隔(s)", "Time interval (s)" },
            { "负载速度", "Load speed" },
            { "加速时间(s)", "Acceleration time (s)" },
            { "减速时间(s)", "Deceleration time (s)" },
            { "电机转速(r/min)", "Motor speed (r/min)" },
            { "选型", "Select" },
            { "预设", "Level set" },
            { "值", "Value" },
            { "型号", "Model" },
            { "全部", "All" },
            { "系列", "Series" },
            { "标准型", "Standard" },
            { "高性能型", "High performance" },
            { "惯量类型", "Inertia" },
            { "低惯量", "Low" },
            { "中惯量", "Medium" },
            { "高惯量", "High" },
            { "抱闸", "Brake" },
            { "无抱闸", "Without brake" },
            { "带抱闸", "With brake" },
            { "油封", "Oil seal" },
            { "带油封", "With oil seal" },
            { "无油封", "Without oil seal" },
            { "编码器", "Encoder" },
            { "2500线增量式", "2500-line incremental" },
            { "17位绝对值", "17-bit absolute" },
            { "20位绝对值", "20-bit absolute" },
            { "23位绝对值", "23-bit absolute" },
            { "法兰", "Flange" },
            { "电压", "Voltage" },
            { "电缆接口", "Cable" },
            { "引线式", "Lead wire" },
            { "连接器式", "Connector" },
            { "驱动器系列", "Driver series" },
            { "驱动器", "Driver" },
            { "电压(V)", "Voltage (V)" },
            { "保持转矩(N·m)", "Holding torque (N·m)" },
            { "判定", "Result" },
            { "转", "rev" },
            { "度", "deg" },
        };

        /// <summary>
        /// Translation is a lookup by exact string. A key that differs even in spacing or bracket
        /// style, such as "（" versus "(", finds nothing, and the Chinese text is shown even in
        /// English mode.
        /// </summary>
        public static string Tr(string text)
        {
            string english;
            // The lookup runs only in English mode. In Chinese mode the text is returned without
            // touching the table, so a null text comes back as null. In English mode, TryGetValue
            // on a Dictionary throws on a null key.
            return !IsChinese && English.TryGetValue(text, out english) ? english : text;
        }
    }
}
