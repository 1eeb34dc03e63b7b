/*
 * Converts loosely typed values to nullable numbers or enums by parsing their ToString text,
 * returning null, or the caller's default, when the value is null or does not parse.
 */
using System;

namespace Bradario.Common.Adapters
{
    public static class NullObjectAdapter
    {
        public static int? ToInt(object value)
        {
            int? output = null;

            if (null != value)
            {
                var convert = 0;

                if (int.TryParse(value.ToString(), out convert))
                {
                    output = convert;
                }
            }

            return output;
        }

        public static int? ToInt(object value, int? defaultValue)
        {
            var result = ToInt(value);

            return (!result.HasValue) ? defaultValue : result;
        }

        public static double? ToDouble(object value)
        {
            double? output = null;

            double convert = 0;

            if ((null != value) && double.TryParse(value.ToString(), out convert))
            {
                output = convert;
            }

            return output;
        }

        public static double? ToDouble(object value, double? defaultValue)
        {
            var result = ToDouble(value);

            return (!result.HasValue) ? defaultValue : result;
        }

        public static T? ToEnum<T>(object value) where T : struct
        {
            return ToEnum<T>(value, null);
        }

        public static T? ToEnum<T>(object value, T? defaultValue)
            where T : struct
        {
            // DBNull is tested so a database null goes straight to the default.
            if ((null != value) && !(value is DBNull))
            {
                T tValue;

                // Matching ignores case, and a numeric string such as "7" parses even if no member
                // has that value.
                var parsed = Enum.TryParse<T>(value.ToString(), true, out tValue);

                if (parsed)
                {
                    return tValue;
                }
            }

            return defaultValue;
        }

    }
}
