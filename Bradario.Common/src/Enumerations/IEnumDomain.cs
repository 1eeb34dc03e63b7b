/*
 * Describes an enum type as a dictionary from each member to its IEnumItem, along with the source
 * Type.
 */
using System;
using System.Collections.Generic;
namespace Bradario.Common.Enumerations
{
    public interface IEnumDomain<TEnum> where TEnum : struct
    {
        bool IsEmpty { get; }

        Type SourceType { get; }
        IDictionary<TEnum, IEnumItem<TEnum>> Items { get; }
    }
}
