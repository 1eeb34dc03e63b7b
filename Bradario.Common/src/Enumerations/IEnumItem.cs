/*
 * One enum member with its description and an object value; Member is nullable, so an item may
 * carry no member.
 */
using System;
namespace Bradario.Common.Enumerations
{
    public interface IEnumItem<TEnum> where TEnum : struct
    {
        bool IsEmpty { get; }

        Nullable<TEnum> Member { get; }
        string Description { get; }
        Object Value { get; }
    }
}
