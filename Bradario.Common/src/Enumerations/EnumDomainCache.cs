/*
 * Caches enum domains keyed by their SourceType in a static dictionary created once by the static
 * constructor. Each closed TEnum gets its own dictionary, since static state belongs to the
 * constructed generic type.
 */
using System;
using System.Collections.Generic;

namespace Bradario.Common.Enumerations
{

    public static class EnumDomainCache<TEnum> where TEnum : struct
    {
        static EnumDomainCache()
        {
            Domains = new Dictionary<Type, IEnumDomain<TEnum>>();
        }

        #region Properties

        public static Dictionary<Type, IEnumDomain<TEnum>> Domains { get; private set; }
        #endregion

        #region Cache Operations
        public static void Add(IEnumDomain<TEnum> domain)
        {
            if (null == domain)
            {
                throw new Exception("domain cannot be null");
            }

            // Empty domains are not stored; adding a second domain for the same type throws from
            // Dictionary.Add.
            if (!domain.IsEmpty)
            {
                Domains.Add(domain.SourceType, domain);
            }
        }

        public static bool Contains(Type enumType)
        {
            if (null == enumType)
            {
                throw new Exception("enumType cannot be null");
            }

            return Domains.ContainsKey(enumType);
        }

        public static IEnumDomain<TEnum> Lookup(Type enumType)
        {
            if (null == enumType)
            {
                throw new Exception("enumType cannot be null");
            }

            IEnumDomain<TEnum> domain = null;

            if (!Domains.TryGetValue(enumType, out domain))
            {

                // A miss yields a new empty domain, so callers test IsEmpty rather than null.
                domain = EnumDomain<TEnum>.Empty;
            }

            return domain;
        }
        #endregion 

    }
}
