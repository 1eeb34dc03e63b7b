/*
 * Holds an enum source type and a sorted dictionary of items keyed by member, ordered by the
 * enum's underlying values. A domain built through Empty has no source type and reports IsEmpty;
 * the public constructor rejects a null type with a plain Exception.
 */
using System;
using System.Collections.Generic;

namespace Bradario.Common.Enumerations
{
    public class EnumDomain<TEnum> : IEnumDomain<TEnum> where TEnum : struct
    {
        EnumDomain()
        {
            Items = new SortedDictionary<TEnum, IEnumItem<TEnum>>();
        }

        public EnumDomain(Type sourceType)
            : this()
        {
            if (null == sourceType)
            {
                throw new Exception("sourceType cannot be null");
            }

            SourceType = sourceType;
        }

        #region Properties
        public static EnumDomain<TEnum> Empty
        {
            get { return new EnumDomain<TEnum>(); }
        }

        #endregion 

        #region IEnumDomain

        public bool IsEmpty
        {
            get { return (null == SourceType); }
        }

        public Type SourceType { get; private set; }
        
        public IDictionary<TEnum, IEnumItem<TEnum>> Items { get; private set; }

        #endregion
    }
}
