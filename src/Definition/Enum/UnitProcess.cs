/*
 * Converts physical quantities between the units a user can pick and one fixed calculation unit
 * per quantity. InitUnit fills a ComboBox with the unit labels for a UnitType, and those same
 * label strings are what the conversion helpers compare against, so changing a label in one place
 * means changing it in the other. GetStandardVal turns a value in a chosen unit into the
 * calculation unit, and DataConversion turns a calculation-unit value back into a chosen unit.
 * RefreshVal rewrites a PartMember's value and unit in place when the unit changes. Each quantity
 * has a region of three private helpers for these three directions, and a unit string that matches
 * none of a helper's labels is treated as the calculation unit itself.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using MotorSelection.Definition.Class;

namespace MotorSelection.Definition.Enum
{
    /// <summary>
    /// 单位处理
    /// </summary>
    public class UnitProcess
    {
        public static readonly int FractionalPrecision = 4;

        /// <summary>
        /// 单位类型
        /// </summary>
        public enum UnitType
        {
            /// <summary>
            /// 长度，距离
            /// </summary>
            LengthDistance,
            /// <summary>
            /// 时间
            /// </summary>
            Time,
            /// <summary>
            /// 力
            /// </summary>
            Force,
            /// <summary>
            /// 矢量
            /// </summary>
            Vector,
            /// <summary>
            /// 角度
            /// </summary>
            AmountRotation,
            /// <summary>
            /// 转矩
            /// </summary>
            Torque,
            /// <summary>
            /// 速度
            /// </summary>
            Speed,
            /// <summary>
            /// 惯量
            /// </summary>
            Inertia,
            /// <summary>
            /// 转速
            /// </summary>
            SpeedRevolutions,
            /// <summary>
            /// 密度
            /// </summary>
            Density,
            /// <summary>
            /// 加速度
            /// </summary>
            Acceleration,
            /// <summary>
            /// 角加速度
            /// </summary>
            AngularAcceleration,
            /// <summary>
            /// 次数
            /// </summary>
            Count,
            /// <summary>
            /// 无单位
            /// </summary>
            None,
            /// <summary>
            /// 力领域处理
            /// </summary>
            ForceDomain,
        }

        /// <summary>
        /// 单位初始化
        /// </summary>
        /// <param name="cbx">ComboBox</param>
        /// <param name="type">类型</param>
        public static void InitUnit(ComboBox cbx, UnitType type)
        {
            // Starts as an empty list so that a type with no case below, such as None or
            // ForceDomain, still reaches InitCombox and leaves the ComboBox cleared with no items
            // instead of keeping its previous entries.
            List<ItemStruct> lineItems = new List<ItemStruct>();
            switch (type)
            {
                // g/cm^3 is the calculation unit for density, so only kg/m^3 has a branch in the
                // density helpers, scaled by 1000.
                case UnitType.Density: /* Density */
                    lineItems = new List<ItemStruct>
                                    {
                                        new ItemStruct("g/cm^3", "g/cm^3"),
                                        new ItemStruct("kg/m^3", "kg/m^3"),
                                    };
                    break;
                // cm is the calculation unit for lengths, and mm and m are scaled from it by 10
                // and 100 in the length helpers; cm itself has no branch there.
                case UnitType.LengthDistance: /* LengthDistance */
                    lineItems = new List<ItemStruct>
                                    {
                                        new ItemStruct("mm", "mm"),
                                        new ItemStruct("cm", "cm"),
                                        new ItemStruct("m", "m"),
                                    };

                    break;
                // kg is the calculation unit here, and g is scaled by 1000 in the vector helpers.
                case UnitType.Vector: /* Vector(矢量) */
                    lineItems = new List<ItemStruct>
                                    {
                                        new ItemStruct("g", "g"),
                                        new ItemStruct("kg", "kg"),
                                    };
                    break;
                // kg·cm^2 is the calculation unit and kg·m^2 is scaled by 10^4. The middle dot is
                // part of the label and must match the helper comparisons character for character.
                case UnitType.Inertia: /* Inertia */
                    lineItems = new List<ItemStruct>
                                    {
                                        new ItemStruct("kg·cm^2", "kg·cm^2"),
                                        new ItemStruct("kg·m^2", "kg·m^2"),
                                    };

                    break;
                // Count and AngularAcceleration offer a single unit each, and every conversion
                // entry point returns their values unchanged.
                case UnitType.Count: /* Count */
                    lineItems = new List<ItemStruct>
                                    {
                                        new ItemStruct("个", "个"),
                                    };

                    break;
                // mm/s^2 is the calculation unit, so it has no branch in the acceleration helpers.
                case UnitType.Acceleration: /* Acceleration */
                    lineItems = new List<ItemStruct>
                                    {
                                        new ItemStruct("m/s^2", "m/s^2"),
                                        new ItemStruct("cm/s^2", "cm/s^2"),
                                        new ItemStruct("mm/s^2", "mm/s^2"),
                                    };

                    break;
                case UnitType.AngularAcceleration:/* Angular acceleration */
                    lineItems = new List<ItemStruct>
                                    {
                                        new ItemStruct("rad/s^2", "rad/s^2"),
                                    };
                    break;
                // The first two entries are passed through Lang.Tr, and the conversion methods
                // compare against the same translated "转".
                case UnitType.AmountRotation: /* Amount of rotation */
                    lineItems = new List<ItemStruct>
                                    {
                                        new ItemStruct(Lang.Tr("转"), Lang.Tr("转")),
                                        new ItemStruct(Lang.Tr("度"), Lang.Tr("度")),
                                        new ItemStruct("rad", "rad"),
                                    };
                    break;
                // N is the calculation unit; mN is scaled by 1000, and kgf and gf are scaled
                // through DataInteraction.G in the force helpers.
                case UnitType.Force: /* Force */
                    lineItems = new List<ItemStruct>
                                    {
                                        new ItemStruct("N", "N"),
                                        new ItemStruct("mN", "mN"),
                                        new ItemStruct("kgf", "kgf"),
                                        new ItemStruct("gf", "gf"),
                                    };

                    break;
                // mm/s is the calculation unit; the other three labels are converted to and from
                // it in the speed helpers.
                case UnitType.Speed: /* Speed */
                    lineItems = new List<ItemStruct>
                                    {
                                        new ItemStruct("mm/s", "mm/s"),
                                        new ItemStruct("cm/s", "cm/s"),
                                        new ItemStruct("m/s", "m/s"),
                                        new ItemStruct("m/min", "m/min"),
                                    };
                    break;
                // r/min is the calculation unit. "度/s" is a plain literal here, not passed through
                // Lang.Tr, and the revolution-speed helpers compare that same literal, so the two
                // stay matched.
                case UnitType.SpeedRevolutions:
                    lineItems = new List<ItemStruct>
                                    {
                                        new ItemStruct("r/s", "r/s"),
                                        new ItemStruct("rad/s", "rad/s"),
                                        new ItemStruct("r/min", "r/min"),
                                        new ItemStruct("度/s", "度/s"),
                                    };

                    break;
                // s is the calculation unit; ms and min are scaled by 1000 and 60.
                case UnitType.Time: /* Time */
                    lineItems = new List<ItemStruct>
                                    {
                                        new ItemStruct("ms", "ms"),
                                        new ItemStruct("s", "s"),
                                        new ItemStruct("min", "min"),
                                    };

                    break;
                // N·m is the calculation unit; the other four labels are converted to and from it
                // in the torque helpers.
                case UnitType.Torque: /* Torque */
                    lineItems = new List<ItemStruct>
                                    {
                                        new ItemStruct("N·mm", "N·mm"),
                                        new ItemStruct("N·m", "N·m"),
                                        new ItemStruct("kgf·cm", "kgf·cm"),
                                        new ItemStruct("kgf·m", "kgf·m"),
                                        new ItemStruct("gf·cm^2", "gf·cm^2"),
                                    };

                    break;
            }


            // The items added are ItemStruct objects, and the lookup helpers in MotorUtility cast
            // the ComboBox items back to ItemStruct.
            MotorUtility.InitCombox(cbx, lineItems);
        }

        /// <summary>
        /// 数据转换器
        /// </summary>
        /// <param name="val">数</param>
        /// <param name="unit">单位</param>
        /// <param name="type">类型</param>
        /// <returns>转换结果</returns>
        public static double DataConversion(double val, string unit, UnitType type)
        {
            // Defaults to the input, so Count, AngularAcceleration and any type without a case
            // return val unchanged.
            double result = val;

            // Each branch maps a value in the calculation unit into unit, the inverse of
            // GetStandardVal for the same unit and type. Example: 2500 with "m/s" and Speed gives
            // 2500 / 1000 = 2.5.
            switch (type)
            {
                case UnitType.Density:
                    result = DensityConversion(val, unit);
                    break;
                case UnitType.LengthDistance:
                    result = LengthDistanceConversion(val, unit);
                    break;
                case UnitType.Vector:
                    result = VectorConversion(val, unit);
                    break;
                case UnitType.Inertia:
                    result = InertiaConversion(val, unit);
                    break;
                case UnitType.AmountRotation:
                    result = AmountRotationConversion(val, unit);
                    break;
                case UnitType.Force:
                    result = ForceConversion(val, unit);
                    break;
                case UnitType.Speed:
                    result = SpeedConversion(val, unit);
                    break;
                case UnitType.SpeedRevolutions:
                    result = SpeedRevolutionsConversion(val, unit);
                    break;
                case UnitType.Time:
                    result = TimeConversion(val, unit);
                    break;
                case UnitType.Torque:
                    result = TorqueConversion(val, unit);
                    break;
                case UnitType.Count:
                    break;
                case UnitType.AngularAcceleration:
                    break;
                case UnitType.Acceleration:
                    result = AccelerationConversion(val, unit);
                    break;
            }
            return result;
        }

        /// <summary>
        /// 刷新值
        /// </summary>
        /// <param name="p">手动输入的部件参数</param>
        /// <param name="newUnit">新的单位</param>
        public static void RefreshVal(PartMember p, string newUnit)
        {
            // A null part is ignored.
            if (p == null) return;
            // p.Val and p.Unit are passed by ref, so the helper rewrites both on the part
            // directly. When the old and new units are equal, neither field changes.
            switch (p.UnitType)
            {
                case UnitType.Density:
                    DensityConversion(ref p.Val, ref p.Unit, newUnit);
                    break;
                case UnitType.LengthDistance:
                    LengthDistanceConversion(ref p.Val, ref p.Unit, newUnit);
                    break;
                case UnitType.Vector:
                    VectorConversion(ref p.Val, ref p.Unit, newUnit);
                    break;
                case UnitType.Inertia:
                    InertiaConversion(ref p.Val, ref p.Unit, newUnit);
                    break;
                case UnitType.AmountRotation:
                    AmountRotationConversion(ref p.Val, ref p.Unit, newUnit);
                    break;
                case UnitType.Force:
                    ForceConversion(ref p.Val, ref p.Unit, newUnit);
                    break;
                case UnitType.Speed:
                    SpeedConversion(ref p.Val, ref p.Unit, newUnit);
                    break;
                case UnitType.SpeedRevolutions:
                    SpeedRevolutionsConversion(ref p.Val, ref p.Unit, newUnit);
                    break;
                case UnitType.Time:
                    TimeConversion(ref p.Val, ref p.Unit, newUnit);
                    break;
                case UnitType.Torque:
                    TorqueConversion(ref p.Val, ref p.Unit, newUnit);
                    break;
                case UnitType.Count:
                    break;
                case UnitType.AngularAcceleration:
                    break;
                case UnitType.Acceleration:
                    AccelerationConversion(ref p.Val, ref p.Unit, newUnit);
                    break;
            }
        }

        /// <summary>
        /// 介绍标准值用于计算
        /// </summary>
        /// <param name="val">当前值</param>
        /// <param name="unit">单位</param>
        /// <param name="type">类型</param>
        /// <returns>返回计算单位</returns>
        public static double GetStandardVal(double val, string unit, UnitType type)
        {
            // Maps val from unit into the calculation unit of type. Example: 3 with "min" and Time
            // gives 3 * 60 = 180; DataConversion with "min" reverses it back to 3.
            switch (type)
            {
                case UnitType.Density:
                    return DensityStandardConversion(val, unit);
                case UnitType.LengthDistance:
                    return LengthDistanceStandardConversion(val, unit);
                case UnitType.Vector:
                    return VectorStandardConversion(val, unit);
                case UnitType.Inertia:
                    return InertiaStandardConversion(val, unit);
                case UnitType.AmountRotation:
                    return AmountRotationStandardConversion(val, unit);
                case UnitType.Force:
                    return ForceStandardConversion(val, unit);
                case UnitType.Speed:
                    return SpeedStandardConversion(val, unit);
                case UnitType.SpeedRevolutions:
                    return SpeedRevolutionsStandardConversion(val, unit);
                case UnitType.Time:
                    return TimeStandardConversion(val, unit);
                case UnitType.Torque:
                    return TorqueStandardConversion(val, unit);
                case UnitType.Count:
                    return val;
                case UnitType.AngularAcceleration:
                    return val;
                case UnitType.Acceleration:
                    return AccelerationStandardConversion(val, unit);
                default:
                    return val;
            }
        }

        #region 密度
        /// <summary>
        /// In-place helpers work in two steps: first the old unit is turned into the calculation
        /// unit g/cm^3, then that value is turned into the new unit, and finally the new unit is
        /// recorded. Example: 2 g/cm^3 to kg/m^3 skips the first step and multiplies by 1000 to
        /// give 2000.
        /// </summary>
        private static void DensityConversion(ref double val, ref string oldUnit, string newUnit)
        {
            // Identical units mean no scaling and no change to oldUnit.
            if (oldUnit == newUnit) return;
            if (oldUnit == "kg/m^3")
            {
                val /= Math.Pow(10, 3);
            }
            if (newUnit == "kg/m^3")
            {
                val *= Math.Pow(10, 3);
            }

            // The caller's unit is updated only after scaling, so the value and its label match
            // for the next switch.
            oldUnit = newUnit;
        }

        /// <summary>
        /// kg/m^3 values are divided by 1000; any other label is taken as already g/cm^3.
        /// </summary>
        private static double DensityStandardConversion(double val, string unit)
        {
            if (unit == "kg/m^3")
            {
                val /= Math.Pow(10, 3);
            }
            return val;
        }
        /// <summary>
        /// Inverse of DensityStandardConversion: a g/cm^3 value is multiplied by 1000 for kg/m^3.
        /// </summary>
        private static double DensityConversion(double val, string unit)
        {
            if (unit == "kg/m^3")
            {
                val *= Math.Pow(10, 3);
            }
            return val;
        }
        #endregion

        #region 长度

        /// <summary>
        /// Passes through cm. Example: 25 mm to m becomes 25 / 10 = 2.5 cm, then 2.5 / 100 = 0.025
        /// m.
        /// </summary>
        private static void LengthDistanceConversion(ref double val, ref string oldUnit, string newUnit)
        {
            if (oldUnit == newUnit) return;
            if (oldUnit == "m")
            {
                val *= 100;
            }
            if (oldUnit == "mm")
            {
                val /= 10;
            }
            if (newUnit == "m")
            {
                val /= 100;
            }
            if (newUnit == "mm")
            {
                val *= 10;
            }
            oldUnit = newUnit;
        }
        /// <summary>
        /// m is multiplied by 100 and mm is divided by 10, giving cm; cm and unknown labels pass
        /// through unchanged.
        /// </summary>
        private static double LengthDistanceStandardConversion(double val, string unit)
        {
            if (unit == "m")
            {
                val *= 100;
            }
            if (unit == "mm")
            {
                val /= 10;
            }
            return val;
        }
        /// <summary>
        /// Inverse direction: a value of 150 in cm becomes 1.5 for "m" or 1500 for "mm".
        /// </summary>
        private static double LengthDistanceConversion(double val, string unit)
        {
            if (unit == "m")
            {
                val /= 100;
            }
            if (unit == "mm")
            {
                val *= 10;
            }
            return val;
        }
        #endregion

        #region 矢量
        /// <summary>
        /// Passes through kg. Example: 500 g to kg is divided by 1000 to give 0.5, and switching
        /// back multiplies by 1000 to restore 500.
        /// </summary>
        private static void VectorConversion(ref double val, ref string oldUnit, string newUnit)
        {
            if (oldUnit == newUnit) return;
            if (oldUnit == "g")
            {
                val /= Math.Pow(10, 3);
            }
            if (newUnit == "g")
            {
                val *= Math.Pow(10, 3);
            }
            oldUnit = newUnit;
        }
        /// <summary>
        /// g is divided by 1000 to give kg.
        /// </summary>
        private static double VectorStandardConversion(double val, string unit)
        {
            if (unit == "g")
            {
                val /= Math.Pow(10, 3);
            }
            return val;
        }
        /// <summary>
        /// A kg value is multiplied by 1000 for g.
        /// </summary>
        private static double VectorConversion(double val, string unit)
        {
            if (unit == "g")
            {
                val *= Math.Pow(10, 3);
            }
            return val;
        }
        #endregion

        #region 惯量
        /// <summary>
        /// Passes through kg·cm^2, since 1 m^2 is 10^4 cm^2. Example: 0.002 kg·m^2 becomes 20
        /// kg·cm^2.
        /// </summary>
        private static void InertiaConversion(ref double val, ref string oldUnit, string newUnit)
        {
            if (oldUnit == newUnit) return;
            if (oldUnit == "kg·m^2")
                val *= Math.Pow(10, 4);
            if (newUnit == "kg·m^2")
                val /= Math.Pow(10, 4);

            oldUnit = newUnit;
        }
        /// <summary>
        /// kg·m^2 is multiplied by 10^4 to give kg·cm^2.
        /// </summary>
        private static double InertiaStandardConversion(double val, string unit)
        {
            if (unit == "kg·m^2")
                val *= Math.Pow(10, 4);
            return val;
        }
        /// <summary>
        /// A kg·cm^2 value is divided by 10^4 for kg·m^2.
        /// </summary>
        private static double InertiaConversion(double val, string unit)
        {
            if (unit == "kg·m^2")
                val /= Math.Pow(10, 4);

            return val;
        }
        #endregion

        #region 角度(标准值：度)
        /// <summary>
        /// Passes through degrees. Example: 0.5 of the translated "转" label becomes 0.5 * 360 = 180
        /// degrees, and 180 degrees to rad is divided by 180 / π to give π.
        /// </summary>
        private static void AmountRotationConversion(ref double val, ref string oldUnit, string newUnit)
        {
            if (oldUnit == newUnit) return;
            // This compares against the translated "转", the label that InitUnit fills.
            if (oldUnit == Lang.Tr("转"))
                val *= 360;
            // The assignment form converts radians to degrees; 1 rad becomes about 57.2958.
            if (oldUnit == "rad")
                val = val * 180 / Math.PI;

            if (newUnit == Lang.Tr("转"))
                val /= 360;
            // 180 / Math.PI is evaluated first, so this divides by the number of degrees per
            // radian, the inverse of the rad branch above.
            if (newUnit == "rad")
                val /= 180 / Math.PI;
            oldUnit = newUnit;
        }
        /// <summary>
        /// The result is in degrees: the translated "转" label is multiplied by 360 and rad is
        /// multiplied by 180 / π.
        /// </summary>
        private static double AmountRotationStandardConversion(double val, string unit)
        {
            if (unit == Lang.Tr("转"))
                val *= 360;
            if (unit == "rad")
                val = val * 180 / Math.PI;
            return val;
        }
        /// <summary>
        /// A degree value is divided by 360 for the translated "转" label, or by 180 / π for rad.
        /// </summary>
        private static double AmountRotationConversion(double val, string unit)
        {
            if (unit == Lang.Tr("转"))
                val /= 360;
            if (unit == "rad")
                val /= 180 / Math.PI;
            return val;
        }
        #endregion

        #region 力 (标准值：N)
        /// <summary>
        /// Passes through N. mN is divided by 1000, kgf is multiplied by DataInteraction.G and gf
        /// by DataInteraction.G / 1000. Example: 500 mN becomes 0.5 N, and switching to mN again
        /// gives 500.
        /// </summary>
        private static void ForceConversion(ref double val, ref string oldUnit, string newUnit)
        {
            if (oldUnit == newUnit) return;
            if (oldUnit == "mN")
                val /= 1000.0;
            if (oldUnit == "kgf")
                val *= DataInteraction.G;
            if (oldUnit == "gf")
                val = val * DataInteraction.G / 1000;
            if (newUnit == "mN")
                val *= 1000.0;
            if (newUnit == "kgf")
                val /= DataInteraction.G;
            // Dividing by DataInteraction.G / 1000 is the inverse of the gf branch above, which
            // multiplies by G and divides by 1000.
            if (newUnit == "gf")
                val /= DataInteraction.G / 1000;

            oldUnit = newUnit;
        }
        /// <summary>
        /// The result is in N, using the same factors as the first half of ForceConversion with
        /// ref.
        /// </summary>
        private static double ForceStandardConversion(double val, string unit)
        {
            if (unit == "mN")
                val /= 1000.0;
            if (unit == "kgf")
                val *= DataInteraction.G;
            if (unit == "gf")
                val = val * DataInteraction.G / 1000;
            return val;
        }
        /// <summary>
        /// An N value is mapped into unit using the inverses of the ForceStandardConversion
        /// factors.
        /// </summary>
        private static double ForceConversion(double val, string unit)
        {
            if (unit == "mN")
                val *= 1000.0;
            if (unit == "kgf")
                val /= DataInteraction.G;
            if (unit == "gf")
                val /= DataInteraction.G / 1000;
            return val;
        }
        #endregion

        #region 速度 (标准值：mm/s)
        /// <summary>
        /// Passes through mm/s. Example: 1.2 m/min becomes 1.2 * 1000 / 60 = 20 mm/s, then 20 /
        /// 1000 = 0.02 for m/s.
        /// </summary>
        private static void SpeedConversion(ref double val, ref string oldUnit, string newUnit)
        {
            if (oldUnit == newUnit) return;
            if (oldUnit == "m/s")
                val *= 1000;
            if (oldUnit == "cm/s")
                val *= 10;
            if (oldUnit == "m/min")
                val = val * 1000 / 60;
            if (newUnit == "m/s")
                val /= 1000;
            if (newUnit == "cm/s")
                val /= 10;
            if (newUnit == "m/min")
                val = val * 60 / 1000;
            oldUnit = newUnit;
        }
        /// <summary>
        /// The result is in mm/s; m/min is multiplied by 1000 mm and divided by 60 s.
        /// </summary>
        private static double SpeedStandardConversion(double val, string unit)
        {
            if (unit == "m/s")
                val *= 1000;
            if (unit == "cm/s")
                val *= 10;
            if (unit == "m/min")
                val = val * 1000 / 60;
            return val;
        }
        /// <summary>
        /// An mm/s value is mapped into unit; m/min multiplies by 60 and divides by 1000.
        /// </summary>
        private static double SpeedConversion(double val, string unit)
        {
            if (unit == "m/s")
                val /= 1000;
            if (unit == "cm/s")
                val /= 10;
            if (unit == "m/min")
                val = val * 60 / 1000;
            return val;
        }
        #endregion

        #region 转速 (标准值：r/min)
        /// <summary>
        /// Passes through r/min. Example: 360 度/s becomes 360 / 6 = 60 r/min, then 60 / 60 = 1 for
        /// r/s.
        /// </summary>
        private static void SpeedRevolutionsConversion(ref double val, ref string oldUnit, string newUnit)
        {
            if (oldUnit == newUnit) return;
            if (oldUnit == "r/s")
                val *= 60.0;
            // 1 rad/s is 60 / (2π) = 30 / π revolutions per minute.
            if (oldUnit == "rad/s")
                val = val * 30 / Math.PI;
            // One revolution is 360 degrees and a minute is 60 s, so a value in degrees per second
            // is divided by 6.
            if (oldUnit == "度/s")
                val /= 6;
            if (newUnit == "r/s")
                val /= 60;
            if (newUnit == "rad/s")
                val = val * Math.PI / 30;
            if (newUnit == "度/s")
                val *= 6;
            oldUnit = newUnit;
        }
        /// <summary>
        /// The result is in r/min, using the same factors as the first half of
        /// SpeedRevolutionsConversion with ref.
        /// </summary>
        private static double SpeedRevolutionsStandardConversion(double val, string unit)
        {
            if (unit == "r/s")
                val *= 60.0;
            if (unit == "rad/s")
                val = val * 30 / Math.PI;
            if (unit == "度/s")
                val /= 6;
            return val;
        }
        /// <summary>
        /// An r/min value is mapped into unit; rad/s multiplies by π / 30 and 度/s multiplies by 6.
        /// </summary>
        private static double SpeedRevolutionsConversion(double val, string unit)
        {
            if (unit == "r/s")
                val /= 60;
            if (unit == "rad/s")
                val = val * Math.PI / 30;
            if (unit == "度/s")
                val *= 6;
            return val;
        }
        #endregion

        #region 时间(标准值：s)
        /// <summary>
        /// Passes through seconds. Example: 1500 ms becomes 1.5 s, then 1.5 / 60 = 0.025 for min.
        /// </summary>
        private static void TimeConversion(ref double val, ref string oldUnit, string newUnit)
        {
            if (oldUnit == newUnit) return;
            if (oldUnit == "ms")
                val /= 1000.0;
            if (oldUnit == "min")
                val *= 60;
            if (newUnit == "ms")
                val *= 1000.0;
            if (newUnit == "min")
                val /= 60;
            oldUnit = newUnit;
        }
        /// <summary>
        /// The result is in seconds.
        /// </summary>
        private static double TimeStandardConversion(double val, string unit)
        {
            if (unit == "ms")
                val /= 1000.0;
            if (unit == "min")
                val *= 60;
            return val;
        }
        /// <summary>
        /// A seconds value is multiplied by 1000 for ms or divided by 60 for min.
        /// </summary>
        private static double TimeConversion(double val, string unit)
        {
            if (unit == "ms")
                val *= 1000.0;
            if (unit == "min")
                val /= 60;
            return val;
        }
        #endregion

        #region 转矩 (标准值：N·m)
        /// <summary>
        /// Passes through N·m. N·mm is divided by 1000, kgf·m is multiplied by DataInteraction.G,
        /// kgf·cm by G / 100, and the gf·cm^2 label by G / 100000. Example: 250 N·mm becomes 0.25
        /// N·m, and switching back to N·mm restores 250.
        /// </summary>
        private static void TorqueConversion(ref double val, ref string oldUnit, string newUnit)
        {
            if (oldUnit == newUnit) return;
            if (oldUnit == "N·mm")
                val /= 1000.0;
            if (oldUnit == "kgf·cm")
                val = val * DataInteraction.G / 100;
            if (oldUnit == "kgf·m")
                val *= DataInteraction.G;
            if (oldUnit == "gf·cm^2")
                val = val * DataInteraction.G / 100000;
            if (newUnit == "N·mm")
                val *= 1000.0;
            // The parenthesized divisor makes this the exact inverse of the kgf·cm branch above;
            // without the parentheses it would divide by G and then by 100.
            if (newUnit == "kgf·cm")
                val /= (DataInteraction.G / 100);
            if (newUnit == "kgf·m")
                val /= DataInteraction.G;
            if (newUnit == "gf·cm^2")
                val /= (DataInteraction.G / 100000);

            oldUnit = newUnit;
        }
        /// <summary>
        /// The result is in N·m, using the same factors as the first half of TorqueConversion with
        /// ref.
        /// </summary>
        private static double TorqueStandardConversion(double val, string unit)
        {
            if (unit == "N·mm")
                val /= 1000.0;
            if (unit == "kgf·cm")
                val = val * DataInteraction.G / 100;
            if (unit == "kgf·m")
                val *= DataInteraction.G;
            if (unit == "gf·cm^2")
                val = val * DataInteraction.G / 100000;
            return val;
        }
        /// <summary>
        /// An N·m value is mapped into unit; each divisor is parenthesized so it inverts the
        /// matching TorqueStandardConversion factor.
        /// </summary>
        private static double TorqueConversion(double val, string unit)
        {
            if (unit == "N·mm")
                val *= 1000.0;
            if (unit == "kgf·cm")
                val /= (DataInteraction.G / 100);
            if (unit == "kgf·m")
                val /= DataInteraction.G;
            if (unit == "gf·cm^2")
                val /= (DataInteraction.G / 100000);
            return val;
        }
        #endregion

        #region 加速度
        /// <summary>
        /// The scale factors are 1000 for m/s^2 and 10 for cm/s^2, and mm/s^2 is passed through
        /// unchanged. The two directions use the same factors, so a round trip returns the original
        /// value.
        /// </summary>
        private static void AccelerationConversion(ref double val, ref string oldUnit, string newUnit)
        {
            // Passes through mm/s^2. Example: 2 m/s^2 to cm/s^2 becomes 2000 mm/s^2, then 2000 /
            // 10 = 200.
            if (oldUnit == newUnit) return;
            if (oldUnit == "m/s^2")
                val *= 1000;
            if (oldUnit == "cm/s^2")
                val *= 10;
            if (newUnit == "m/s^2")
                val /= 1000;
            if (newUnit == "cm/s^2")
                val /= 10;
            oldUnit = newUnit;
        }
        /// <summary>
        /// The result is in mm/s^2; an mm/s^2 label and any unknown label pass through unchanged.
        /// </summary>
        private static double AccelerationStandardConversion(double val, string unit)
        {
            if (unit == "m/s^2")
                val *= 1000;
            if (unit == "cm/s^2")
                val *= 10;
            return val;
        }
        /// <summary>
        /// An mm/s^2 value is mapped into unit, so 500 becomes 0.5 for "m/s^2" or 50 for "cm/s^2".
        /// </summary>
        private static double AccelerationConversion(double val, string unit)
        {
            if (unit == "m/s^2")
                val /= 1000;
            if (unit == "cm/s^2")
                val /= 10;
            return val;
        }
        #endregion
    }
}
