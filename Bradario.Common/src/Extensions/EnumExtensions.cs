/*
 * Reads the Description or DefaultValue attribute on the enum member named by value.ToString(),
 * looking it up on the explicitly given TEnum rather than on value's own type; unlike the
 * EnumAdapter methods, these return null when no attribute is found.
 */
using System;
using System.ComponentModel;
using System.Reflection;

namespace Bradario.Common.Extensions
{
    public static class EnumExtensions
    {
        public static string ToDescription<TEnum>(this Enum value)
            where TEnum : struct
        {
            string description = null;

            // TEnum cannot be inferred, so callers write x.ToDescription<MyEnum>(); an undefined
            // value or a combined flags value such as "A, B" names no member and yields null.
            var memberInfo = typeof(TEnum).GetMember(value.ToString());

            if (null != memberInfo && memberInfo.Length > 0)
            {
                var descriptionAttribute = memberInfo[0].GetCustomAttributes(typeof(DescriptionAttribute), false)
                    as DescriptionAttribute[];

                if (null != descriptionAttribute && descriptionAttribute.Length > 0)
                {
                    description = descriptionAttribute[0].Description;
                }
            }

            return description;
        }

        public static object ToDefaultValue<TEnum>(this Enum value)
            where TEnum : struct
        {
            object defaultValue = null;

            var memberInfo = typeof(TEnum).GetMember(value.ToString());

            if (null != memberInfo && memberInfo.Length > 0)
            {
                var defaultValueAttribute = memberInfo[0].GetCustomAttributes(typeof(DefaultValueAttribute), false)
                    as DefaultValueAttribute[];

                if (null != defaultValueAttribute && defaultValueAttribute.Length > 0)
                {
                    defaultValue = defaultValueAttribute[0].Value;
                }
            }

            return defaultValue;
        }
    }
}
