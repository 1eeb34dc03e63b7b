using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace Bradario.Common.Adapters
{
    public static class EnumAdapter
    {
        /// <summary>
        /// Returns a string representation of a DefaultValueAttribute in a Enum.
        /// If no default value is found, it casts the Enum to its string value. 
        /// </summary>
        /// <param name="value"> Enum Types</param>
        /// <returns> Default Value or String Representation of the Enum </returns>
        public static string ToDefaultValue(Enum value)
        {
            string output = null;

            // Only values that match one declared field are supported. Combined flags or undefined
            // numbers have no field here.
            var valueInfo = value.GetType().GetField(value.ToString());
            var valueAttributes = (DefaultValueAttribute[])valueInfo.GetCustomAttributes(typeof(DefaultValueAttribute), false);

            if ((null != valueAttributes) && (0 < valueAttributes.Length))
            {
                output = valueAttributes[0].Value.ToString();
            }
            else
            {
                output = value.ToString();
            }

            return output;
        }

        /// <summary>
        /// Returns a string representation of a DescriptionAttribute in a Enum.
        /// If no description is found, it casts the Enum to its string value. 
        /// </summary>
        /// <param name="value"> Enum Types</param>
        /// <returns> Description or String Representation of the Enum </returns>
        public static string ToDescription(this Enum value)
        {
            string output = null;

            var valueInfo = value.GetType().GetField(value.ToString());
            var valueAttributes = (DescriptionAttribute[])valueInfo.GetCustomAttributes(typeof(DescriptionAttribute), false);

            if ((null != valueAttributes) && (0 < valueAttributes.Length))
            {
                output = valueAttributes[0].Description;
            }
            else
            {
                output = value.ToString();
            }


            return output;
        }

        /// <summary>
        /// T must be an enum type, or ArgumentException is thrown. Values come back in
        /// Enum.GetValues order.
        /// </summary>
        public static IList<T> ToList<T>() where T : struct
        {
            var enumType = typeof(T);
        
            if (!enumType.BaseType.Equals(typeof(Enum)))
            {
                throw new ArgumentException();
            }

            var list = new List<T>(0);

            if (enumType.BaseType == typeof(Enum))
            {
                var values = Enum.GetValues(enumType);
                
                list = new List<T>(values.Length);

                // Unboxing each value as int requires an enum whose underlying type is int. Other
                // underlying types throw InvalidCastException.
                foreach (int value in values)
                {
                    // Parsing the number text gives the member with that number, so aliases with
                    // the same number appear once for each.
                    var member = (T)Enum.Parse(enumType, value.ToString());

                    list.Add(member);
                }
            }

            return list;
        }
    }
}
