/*
 * Holds serializable parameter data for one drive-train component and its named values. Part looks
 * up members by name: it reads inputs from Members converted to standard units, and writes
 * intermediate results into CalcMembers converted back to each member's own unit through
 * UnitProcess.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using MotorSelection.Definition.Enum;

namespace MotorSelection.Definition.Class
{
    [Serializable]
    public class Part
    {
        /// <summary>
        /// 组成部分类型
        /// </summary>
        public PartType Type;
        /// <summary>
        /// 标签名
        /// </summary>
        public string PartName;
        /// <summary>
        /// 备注
        /// </summary>
        public string Comment;
        /// <summary>
        /// 个数
        /// </summary>
        public int Num;
        /// <summary>
        /// 参数成员
        /// </summary>
        public List<PartMember> Members;
        /// <summary>
        /// 中间计算结果成员
        /// </summary>
        public List<PartMember> CalcMembers;

         /// <summary>
        /// 获得成员值
        /// </summary>
        /// <param name="name"></param>
        /// <returns></returns>
        public double GetVal(string name)
        { 
            // Searches only Members, not CalcMembers, and returns the value in standard units
            // rather than the stored unit.
            return Members.Find(item => item.Name == name).GetVal();
        }

        public void SetVal(string name, double val)
        {
            // Writes only into CalcMembers, so the name must be one of the intermediate-result
            // members.
            CalcMembers.Find(item => item.Name == name).SetVal(val); 
        }

        /// <summary>
        /// Motor is grouped with the rotating component types.
        /// </summary>
        public bool IsRotateType()
        {
            return Type == PartType.RotateToRotate ||
                    Type == PartType.LinearMotionToRotate ||
                    Type == PartType.RotatingLoad ||
                    Type == PartType.Motor;
        }
        public bool IsLinearMotion()
        {
            return Type == PartType.LinearMotionLoad ||
                    Type == PartType.RotateToLinearMotion;
        }

    }

    [Serializable]
    public class PartMember
    {
        public string Name;
        public double Val;
        public UnitProcess.UnitType UnitType;
        public string Unit;


        //返回带注释的文字，需要注释的就在字符串内添加
        public string ShowName
        {
            get
            {
                switch (Name)
                {
                    // Only the gear-ratio label gets an input hint added before translation; every
                    // other name is translated as it stands.
                    case "减速比": return Lang.Tr("减速比（1:10，则输入10）");
                    default: return Lang.Tr(Name);
                }
            }
            
        }

        public double GetVal()
        {
            // Val is stored in the member's Unit, so it is converted to the standard value when
            // read.
            return UnitProcess.GetStandardVal(Val, Unit, UnitType);
        }
        public void SetVal(double val)
        {
            // The reverse of GetVal: a standard-unit value is converted into Unit before being
            // stored.
            Val = UnitProcess.DataConversion(val, Unit, UnitType);
        }
    }
}
