/*
 * Provides shared WinForms helpers for the selection tool: localized help texts for the check
 * results, status icons chosen by comparing a ratio against thresholds, message boxes marshalled
 * to the UI thread, setters and lookups for control values, and an XML-based deep copy. The status
 * icons are loaded once from a picture folder next to the executable when the class is first used,
 * and the GetImage overloads choose among them. The ComboBox lookups expect ItemStruct items, as
 * filled through InitCombox by UnitProcess.InitUnit. The 80% servo threshold and 85% threshold for
 * other tool types appear in both the description texts and GetImage, and the two places have to
 * agree.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;
using System.Xml.Serialization;
using System.IO;
using MotorSelection.Definition.Class;
using MotorSelection.Definition.Enum;

namespace MotorSelection
{
    /// <summary>
    /// 实用工具
    /// </summary>
    public static class MotorUtility
    {
        /// <summary>
        /// Each description checks Lang.IsChinese on every read, so a language switch shows up the
        /// next time the text is fetched.
        /// </summary>
        internal static string InertiaRatioDescription
        {
            get
            {
                return Lang.IsChinese ?
                "电机轴的负载惯量和转子惯量的比值。\r\n推荐惯量比为判定基准。判定基准以下用○，超过判定基准用△。"
            : "The ratio of the load inertia of the motor shaft to the rotor inertia. \r\nRecommended inertia ratio is the criterion. Use ○ for the following criteria and exceed △ for the criteria.";
            }
        }
        internal static string MaxSpeedDescription
        {
            get
            {
                return  Lang.IsChinese ?
                "额定转速以下用○，超过额定转速但在容许最高转速以下用△，超过最高转速用×表示。"
            : "Use ○ below the rated speed, △ above the rated speed but below the allowable maximum speed, and × if it exceeds the maximum speed.";
            }
        }
        internal static string AverageLoadDescription
        {
            get
            {
                // The threshold in the text is 80% for the servo tool and 85% otherwise. This must
                // match the rate used in GetImage(double, MotorSelectionToolType).
                string ratio = MotorProject.Type == MotorSelectionToolType.Servo ? "80" : "85";

                return string.Format(Lang.IsChinese ?
                "将平均负载和额定转矩的比列以％表示。\r\n判定基准是{0}%以下为○，超过{0}%未超过100%的为△，超过100%的为×。"
            : "The ratio of average load to rated torque is expressed in %. \r\nThe judgment criterion is ○ below {0}%, △ over {0}% but not over 100%, and × over 100%.", ratio);
            }
        }
        internal static string FrictionTorqueDescription
        {
            get
            {
                // Uses the same 80% for servo and 85% otherwise as AverageLoadDescription; {0}
                // appears twice in each format string, and both occurrences take this value.
                string ratio = MotorProject.Type == MotorSelectionToolType.Servo ? "80" : "85";

                return string.Format(Lang.IsChinese ?
                "将摩擦转矩和额定转矩的比例以％表示。\r\n判定基准是{0}%以下为○，超过{0}%未超过100%为△，超过100%为×。"
            : "The ratio of friction torque and rated torque is expressed in %. \r\nThe judgment criterion is ○ below {0}%, △ over {0}% but not over 100%, and × over 100%.", ratio);
            }
        }
        internal static string MaxTorqueDescription
        {
            get
            {
                // Uses the same threshold choice, but here the ratio is measured against the
                // allowable maximum torque rather than the rated torque.
                string ratio = MotorProject.Type == MotorSelectionToolType.Servo ? "80" : "85";

                return string.Format(Lang.IsChinese ?
                "将最大转矩和允许最大转矩的比例以％表示。\r\n判定基准是{0}%以下为○，超过{0}%未超过100%为△，超过100%为×。"
            : "The ratio of the maximum torque to the allowable maximum torque is expressed in %. \r\nThe judgment criterion is ○ below {0}%, △ over {0}% but not over 100%, and × over 100%.", ratio);
            }
        }
        internal static string HoldingTorqueDescription
        {
            get
            {
                // Uses the same 80% or 85% threshold text as the other torque descriptions,
                // measured against the rated torque.
                string ratio = MotorProject.Type == MotorSelectionToolType.Servo ? "80" : "85";

                return string.Format(Lang.IsChinese ?
                "将停止保持转矩和额定转矩的比例以％表示。\r\n判定基准是{0}%以下为○，超过{0}%未超过100%为△，超过100%为×。"
            : "The ratio of stop holding torque to rated torque is expressed in %. \r\nThe judgment criterion is ○ below {0}%, △ over {0}% but not over 100%, and × over 100%.", ratio);
            }
        }
        #region 公共方法
        #region 图片对象
        /// <summary>
        /// Static field initializers run in textual order, so this path has to stay declared above
        /// the image fields that use it. The images are read during type initialization. A missing
        /// file makes Image.FromFile throw, and that failure surfaces as a
        /// TypeInitializationException on the first use of any MotorUtility member.
        /// </summary>
        internal static string PathPicture = Path.Combine(Application.StartupPath, "picture");

        /// <summary>
        /// ok 图片对象
        /// </summary>
        internal static Image OkImage = Image.FromFile(
            Path.Combine(PathPicture, "OK.png")
            );

        /// <summary>
        /// 报警 图片对象
        /// </summary>
        internal static Image AlarmImage = Image.FromFile(
            Path.Combine(PathPicture, "Alarm.png")
            );

        /// <summary>
        /// 错误 图片对象
        /// </summary>
        internal static Image ErrImage = Image.FromFile(
            Path.Combine(PathPicture, "Err.png")
            );
        /// <summary>
        /// 添加图片对象
        /// </summary>
        internal static Image AddImage = Image.FromFile(
            Path.Combine(PathPicture, "Add.png")
            );
        /// <summary>
        /// 添加图片对象
        /// </summary>
        internal static Image AddOnImage = Image.FromFile(
            Path.Combine(PathPicture, "Add-on.png")
            );
        /// <summary>
        /// 设置图片
        /// </summary>
        /// <param name="data">图片参数</param>
        /// <param name="type">工具类型</param>
        /// <returns>图片对象</returns>
        internal static Image GetImage(double data, MotorSelectionToolType type)
        {
            // data is a ratio in which 1.0 means 100%. Example: 0.82 gives AlarmImage for Servo
            // but OkImage for other tool types, and 1.05 gives ErrImage for both.
            double rate = type == MotorSelectionToolType.Servo ? 0.8 : 0.85;
            // A NaN ratio fails every comparison and falls through to ErrImage.
            return data <= rate ? OkImage : (data > rate && data <= 1.0) ? AlarmImage : ErrImage;
        }

        /// <summary>
        /// 设置图片
        /// </summary>
        /// <param name="data">参考值</param>
        /// <param name="rate">第一规则</param>
        /// <param name="max">第二规则</param>
        /// <returns>图片对象</returns>
        internal static Image GetImage(double data, double rate, double max)
        {
            // Uses three bands: up to rate, above rate up to max, and above max. If max is below
            // rate, every value above rate gets ErrImage.
            return data <= rate ? OkImage :
                (data > rate && data <= max) ? AlarmImage : ErrImage;
        }
        /// <summary>
        /// 设置图片
        /// </summary>
        /// <param name="data">参考值</param>
        /// <param name="rate">规则</param>
        /// <returns>图片对象</returns>
        internal static Image GetImage(double data, double rate)
        {
            // Uses only two bands, so this overload never returns ErrImage.
            return data <= rate ? OkImage : AlarmImage;
        }
        #endregion
        /// <summary>
        /// 在界面线程调用
        /// </summary>
        /// <param name="act">执行的委托</param>
        internal static void Invoke(MethodInvoker act)
        {
            // The first open form is the marshalling target. Control.Invoke blocks the caller
            // until act has finished on the UI thread. With no open forms, or when already on the
            // UI thread, act runs directly on the calling thread.
            if (Application.OpenForms.Count > 0 && Application.OpenForms[0].InvokeRequired)
            {
                // The two-element array fills the sender and e arguments of the EventHandler. Both
                // are null and are not read by the wrapper.
                Application.OpenForms[0].Invoke(new EventHandler((s, e) => { act(); }), new object[2]);
            }
            else
                act();
        }

        /// <summary>
        /// 提示信息
        /// </summary>
        /// <param name="info">信息</param>
        internal static void ShowInfoMsg(string info)
        {
            // Null or empty text shows nothing.
            if (string.IsNullOrEmpty(info)) return;

            Invoke(delegate
            {
                // Because this goes through Invoke, a caller on a worker thread waits until the
                // box is dismissed.
                MessageBox.Show(info, Lang.Tr("提示"),
                       MessageBoxButtons.OK, MessageBoxIcon.Information);
            });
        }
        /// <summary>
        /// 错误信息
        /// </summary>
        /// <param name="info">信息</param>
        internal static void ShowErrMsg(string info)
        {
            if (string.IsNullOrEmpty(info)) return;

            Invoke(delegate
            {
                MessageBox.Show(info, Lang.Tr("错误"),
                       MessageBoxButtons.OK, MessageBoxIcon.Error);
            });
        }
        /// <summary>
        /// 询问信息
        /// </summary>
        /// <param name="mStr">信息</param>
        internal static DialogResult ShowAskMsg(string mStr)
        {
            // Unlike ShowInfoMsg and ShowErrMsg, this calls MessageBox.Show directly without
            // Invoke, so the box opens on whichever thread calls it. The caller gets OK or Cancel
            // back.
            return MessageBox.Show(mStr, Lang.Tr("询问"),
                MessageBoxButtons.OKCancel, MessageBoxIcon.Question);
        }
        /// <summary>
        /// 询问信息
        /// </summary>
        /// <param name="mStr">信息</param>
        internal static DialogResult ShowPromptCancelMsg(string mStr)
        {
            // Offers a three-way choice: the result is Yes, No or Cancel, and it also skips
            // Invoke.
            return MessageBox.Show(mStr, Lang.Tr("提示"),
                MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);
        }

        /// <summary>
        /// 初始化Combobox
        /// </summary>
        /// <typeparam name="T">泛型</typeparam>
        /// <param name="comb">ComboBox控件</param>
        /// <param name="lst">数据列表</param>
        internal static void InitCombox<T>(this ComboBox comb, IEnumerable<T> lst)
        {
            // Existing items are removed first, so calling this again replaces the list instead of
            // appending to it.
            comb.Items.Clear();
            foreach (T i in lst)
            {
                comb.Items.Add(i);
            }
        }
        /// <summary>
        /// 设置combox的值
        /// </summary>
        /// <param name="comb">combox对象</param>
        /// <param name="index">序号</param>
        private static void SetCombox(ComboBox comb, int index)
        {
            // An index below 0 or past the last item falls back to the first item. This needs at
            // least one item, because setting SelectedIndex to 0 on an empty ComboBox throws
            // ArgumentOutOfRangeException.
            if (index < 0)
                comb.SelectedIndex = 0;
            else if (!(index < comb.Items.Count))
                comb.SelectedIndex = 0;
            else
                comb.SelectedIndex = index;
        }

        /// <summary>
        /// 将添加的数据与下拉选择的数相一致
        /// </summary>
        /// <typeparam name="T">最好是可转换成实数类型</typeparam>
        /// <param name="cb">下拉框控件</param>
        /// <param name="func">条件委托</param>
        internal static void SetCombBoxIndex<T>(ComboBox cb, Func<T, bool> func)
        {
            // Selects the first item for which func returns true; if nothing matches, the
            // selection stays as it was. Each item is cast to T, so an item of another type throws
            // InvalidCastException.
            for (int i = 0; i < cb.Items.Count; i++)
            {
                if (func((T)cb.Items[i]))
                {
                    cb.SelectedIndex = i;
                    break;
                }
            }
        }
        /// <summary>
        /// 设置界面控件中的显示值
        /// </summary>
        /// <param name="c">界面控件对象</param>
        /// <param name="val">显示值</param>
        internal static void SetUiControl(Control c, int val)
        {
            // ItemStruct lists are matched by comparing Value text with val, and other lists by
            // position. Example: val 2 selects the ItemStruct whose Value prints as "2", wherever
            // it sits in the list.
            if (c is ComboBox)
            {
                ComboBox cbx = (c as ComboBox);
                // Reads the first item to decide what kind of list this is, so the ComboBox must
                // hold at least one item.
                if (cbx.Items[0] is ItemStruct)
                {
                    SetCombBoxIndex<ItemStruct>(cbx, it => it.Value.ToString().Equals(val.ToString()));
                }
                else
                    SetCombox(cbx, val);
            }
            else if (c is NumericUpDown)
            {
                // Out-of-range values are clamped instead of raising the control's range
                // exception.
                SetNumericUpDown((NumericUpDown)c, val);
            }
            else if (c is CheckBox)
            {
                ((CheckBox)c).Checked = val != 0;
            }
            else if (c is TextBox)
            {
                ((TextBox)c).Text = val.ToString();
            }
            else if (c is TrackBar)
            {
                ((TrackBar)c).Value = val;
            }
            else
                throw new Exception(Lang.Tr("未实现的控件赋值"));
        }
        /// <summary>
        /// 边界处理并赋值给NumericUpDown
        /// </summary>
        /// <param name="num">NumericUpDown控件</param>
        /// <param name="val">处理赋值值</param>
        private static void SetNumericUpDown(NumericUpDown num, int val)
        {
            // val is widened to decimal for the comparisons. Example: val 150 with Maximum 100
            // sets 100.
            if (val < num.Minimum) num.Value = num.Minimum;
            else if (val > num.Maximum) num.Value = num.Maximum;
            else num.Value = val;
        }
        /// <summary>
        /// 通过Item的Name得到Value值
        /// </summary>
        /// <param name="cb">ComboBox控件</param>
        /// <param name="name">Item对象名称</param>
        /// <returns>Value值</returns>
        internal static int GetCombBoxItemValue(ComboBox cb, string name)
        {
            // Searches linearly by Name, and the first match wins. Every item up to the match is
            // cast to ItemStruct, so a list holding any other item type throws.
            for (int i = 0; i < cb.Items.Count; i++)
            {
                ItemStruct lit = (ItemStruct)cb.Items[i];
                if (lit.Name.Equals(name))
                {
                    // Value must print as an integer, or int.Parse throws FormatException.
                    return int.Parse(lit.Value.ToString());
                }
            }
            // Reaching this line means no item has this name; the message is the translated prefix
            // followed by the name.
            throw new Exception(Lang.Tr("没有找到") + name);
        }
        /// <summary>
        /// 通过Item的Name得到Value值
        /// </summary>
        /// <param name="cb">ComboBox控件</param>
        /// <param name="name">Item对象名称</param>
        /// <returns>Value值</returns>
        internal static double GetCombBoxItemDoubleValue(this ComboBox cb, string name)
        {
            // Works like GetCombBoxItemValue but parses Value as a double.
            for (int i = 0; i < cb.Items.Count; i++)
            {
                ItemStruct lit = (ItemStruct)cb.Items[i];
                if (lit.Name.Equals(name))
                {
                    // double.Parse uses the current culture, so the Value text must use that
                    // culture's decimal separator.
                    return double.Parse(lit.Value.ToString());
                }
            }
            throw new Exception(Lang.Tr("没有找到") + name);
        }
        #region 深拷贝
        /// <summary>
        /// 序列化进行深拷贝
        /// </summary>
        /// <typeparam name="T">对象类型(类类型)</typeparam>
        /// <param name="obj">原来对象</param>
        /// <returns>复制对象</returns>
        internal static T DeepCopyByXml<T>(T obj)
        {
            // Works only for types XmlSerializer can handle: T needs a public parameterless
            // constructor, and only public fields and public read-write properties are copied, so
            // other state takes its default value in the copy.
            using (MemoryStream ms = new MemoryStream())
            {
                // The serializer is built for the static type T, not for the runtime type of obj.
                XmlSerializer xml = new XmlSerializer(typeof(T));
                xml.Serialize(ms, obj);
                // Writing leaves the stream position at the end; rewinding lets Deserialize read
                // the XML that was just written.
                ms.Seek(0, SeekOrigin.Begin);
                return (T)xml.Deserialize(ms);
            }
        }
        #endregion
        #endregion
    }
}
