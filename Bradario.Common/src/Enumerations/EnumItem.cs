/*
 * Pairs an enum member with a description and a value object. Member is nullable so the
 * parameterless instance behind Empty reports IsEmpty, while any constructed item holds a member
 * and is never empty.
 */
using System;

namespace Bradario.Common.Enumerations
{
    [Serializable]
    public class EnumItem<TEnum> : IEnumItem<TEnum> where TEnum : struct
    {
        EnumItem()
        {

        }

        public EnumItem(TEnum member, string description, object value)
            : this()
        {
            Member = member;
            Description = description;
            Value = value;
        }

        public static EnumItem<TEnum> Empty
        {
            get { return new EnumItem<TEnum>(); }
        }

        #region IEnumItem<TEnum>

        public bool IsEmpty
        {
            get { return (null == Member); }
        }

        public TEnum? Member { get; private set; }

        public string Description { get; private set; }

        public object Value { get; private set; }

        #endregion 
    }
}
