/*
 * Joins the items of a sequence, collection or NameValueCollection into one delimited string,
 * returning defaultValue when the input is null or has no elements; each two-argument form passes
 * an empty string as that default. The string overloads drop null and empty items before joining,
 * while the other overloads call ToString on every item. Overload resolution picks the most
 * specific parameter type, so a List<string> binds to the ICollection<string> form and a List<int>
 * to the ICollection<int> form.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;

namespace Bradario.Common.Adapters
{
    public static class ListAdapter
    {
        #region IEnumerable<T>

        public static string ToString<T>(IEnumerable<T> values, string separator)
        {
            return ToString(values, separator, string.Empty);
        }

        public static string ToString<T>(IEnumerable<T> values, string separator, string defaultValue)
        {
            var output = defaultValue;

            // Count() enumerates the sequence once and the join does so again, so a lazy sequence
            // runs twice.
            if ((null != values) && (0 < values.Count()))
            {
                // A null reference element makes the ToString call throw.
                output = string.Join(separator, values.Select(i => i.ToString()));
            }

            return output;
        }

        public static string ToString(IEnumerable<string> values, string separator)
        {
            return ToString(values, separator, string.Empty);
        }

        public static string ToString(IEnumerable<string> values, string separator, string defaultValue)
        {
            var output = defaultValue;

            // The default only covers null or zero items: {"a", "", "b"} with "," gives "a,b", but
            // {"", null} gives an empty string, not defaultValue.
            if ((null != values) && (0 < values.Count()))
            {
                output = string.Join(separator,
                    values
                        .Where(b => !string.IsNullOrEmpty(b))
                        .Select(i => i.ToString())
                        .ToArray());
            }

            return output;
        }
        #endregion 

        #region ICollection<T>

        #region int
        public static string ToString(ICollection<int> values, string separator)
        {
            return ToString(values, separator, string.Empty);
        }

        public static string ToString(ICollection<int> values, string separator, string defaultValue)
        {
            var result = defaultValue;

            if ((null != values) && (0 < values.Count))
            {
                result = string.Join(separator, values.Select(i => i.ToString()).ToArray());
            }

            return result;
        }
        #endregion 

        public static string ToString<T>(ICollection<T> values, string separator)
        {
            return ToString<T>(values, separator, string.Empty);
        }

        public static string ToString<T>(ICollection<T> values, string separator, string defaultValue)
        {
            var result = defaultValue;

            if ((null != values) && (0 < values.Count))
            {
                result = string.Join(separator, values.Select(i => i.ToString()).ToArray());
            }

            return result;
        }

        public static string ToString(ICollection<string> values, string separator)
        {
            return ToString(values, separator, string.Empty);
        }

        public static string ToString(ICollection<string> values, string separator, string defaultValue)
        {
            var result = defaultValue;

            // Same filtering as the sequence form: an input made only of null or empty strings
            // yields an empty string.
            if ((null != values) && (0 < values.Count))
            {
                result = string.Join(separator,
                    values
                        .Where(b => !string.IsNullOrEmpty(b))
                        .ToArray());
            }

            return result;
        }
        #endregion 

        #region NameValueCollection

        public static string ToString(NameValueCollection values, string pairSeparator, string nameValueSeparator)
        {
            return ToString(values, pairSeparator, nameValueSeparator, string.Empty);
        }

        public static string ToString(NameValueCollection values
            , string pairSeparator
            , string nameValueSeparator
            , string defaultValue)
        {
            string output = defaultValue;

            if ((null != values) && 0 < values.Count)
            {
                var pairs = new string[values.Count];

                for (var index = 0; index < values.Count; index++)
                {
                    // values[index] holds all values of that key joined by commas, and a null key
                    // becomes empty text in the concatenation.
                    pairs[index] = values.GetKey(index) + nameValueSeparator + values[index];
                }

                // With {a=1, b=2}, pairSeparator "&" and nameValueSeparator "=", the result is
                // "a=1&b=2".
                output = string.Join(pairSeparator, pairs);
            }

            return output;
        }
        #endregion 
    }
}
