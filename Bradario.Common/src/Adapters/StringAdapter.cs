using System;
using System.Collections.Generic;
using System.Collections.Specialized;

namespace Bradario.Common.Adapters
{
  /// <summary>
  /// This static adapter class converts a string to a standard .NET type - int, double, string, enums, etc.
  /// </summary>
  public static class StringAdapter
  {
    /// <summary>
    /// Removes every character that is not a letter or digit; "a-1 b" becomes "a1b". Null throws.
    /// </summary>
    public static string ToAlphaNumeric(string value)
    {
      return new string(Array.FindAll<char>(value.ToCharArray(), delegate(char c) { return (char.IsLetterOrDigit(c)); }));
    }

    /// <summary>
    /// Converts a string value to a display value.
    /// </summary>
    /// <param name="value">Is a value to be displayed.</param>
    /// <returns>Returns the value if it is not null or empty, otherwise [null] if null or [Ø] if empty.</returns>
    public static string ToDisplay(string value)
    {
      return StringAdapter.ToDisplay(value, "[null]", "[Ø]");
    }

    /// <summary>
    /// Converts a string value to a display value that uses a display value if the
    /// value is null or empty.
    /// </summary>
    /// <param name="value">Is a value to be displayed.</param>
    /// <param name="defaultDisplayForNullOrEmpty">Is a display value used when the value is null or empty.</param>
    /// <returns>Returns the value if it is not null or empty, otherwise the defaultDisplayForNullOrEmpty
    /// if null.</returns>
    public static string ToDisplay(string value, string defaultDisplayForNullOrEmpty)
    {
      if (!String.IsNullOrEmpty(value))
      {
        return value;
      }

      return defaultDisplayForNullOrEmpty;
    }

    /// <summary>
    /// Converts a string value to a display value. You can specify default display
    /// values for null and empty values.
    /// </summary>
    /// <param name="value">Is a value to be displayed.</param>
    /// <param name="defaultDisplayForNull">Is a display value used when the value is null.</param>
    /// <param name="defaultDisplayForEmpty">Is a display value used when the value is empty.</param>
    /// <returns>Returns the value if it is not null or empty, otherwise the defaultDisplayForNull
    /// if null or defaultDisplayForEmpty if empty.</returns>
    public static string ToDisplay(string value, string defaultDisplayForNull, string defaultDisplayForEmpty)
    {
      // Null is replaced first; the empty check then applies to the result, so an empty
      // defaultDisplayForNull is also replaced by defaultDisplayForEmpty.
      string returnValue = value ?? defaultDisplayForNull;
      returnValue = (returnValue == String.Empty ? defaultDisplayForEmpty : returnValue);

      return returnValue;
    }

    /// <summary>
    /// Converts a string to a boolean. If the value cannot be convert then very value is false.
    /// </summary>
    /// <param name="value">Is a string.</param>
    /// <returns>Returns a boolean value.</returns>
    public static bool ToBool(string value)
    {
      return StringAdapter.ToBool(value, default(bool));
    }

    /// <summary>
    /// Converts a string to a boolean. If the value cannot be convert then the default value is returned.
    /// </summary>
    /// <param name="value">Is a string.</param>
    /// <param name="defaultValue">Is the default boolean value.</param>
    /// <returns>Returns a boolean value.</returns>
    public static bool ToBool(string value, bool defaultValue)
    {
      bool returnValue = defaultValue;

      if (!String.IsNullOrEmpty(value))
      {
        // TryParse overwrites returnValue with false on failure, so the ternary restores
        // defaultValue.
        returnValue = (Boolean.TryParse(value, out returnValue) ? returnValue : defaultValue);
      }

      return returnValue;
    }

    /// <summary>
    /// Converts a string to a byte array. An empty string returns an empty byte array.
    /// </summary>
    /// <param name="value">Is a string.</param>
    /// <returns>Returns a byte[].</returns>
    public static byte[] ToBytes(string value)
    {
      return StringAdapter.ToBytes(value, new byte[0]);
    }

    /// <summary>
    /// Converts a string to a byte array. The default value is used when the value is null or empty.
    /// </summary>
    /// <param name="value">Is a string.</param>
    /// <param name="defaultValue">Is a byte[] used when the value cannot be converted.</param>
    /// <returns>Returns a byte[] of the passed in value.</returns>
    public static byte[] ToBytes(string value, byte[] defaultValue)
    {
      byte[] returnValue = defaultValue;

      // The string is read as hexadecimal pairs; "0AFF" gives {0x0A, 0xFF}. An odd length throws
      // on the last Substring, and non-hex characters throw FormatException.
      if (!String.IsNullOrEmpty(value))
      {
        int byteCount = value.Length;
        // Two hex characters make one byte, so 4 characters give a 2-byte array.
        returnValue = new byte[byteCount / 2];
        for (int loopCount = 0; loopCount < byteCount; loopCount += 2)
        {
          returnValue[loopCount / 2] = System.Convert.ToByte(value.Substring(loopCount, 2), 16);
        }
      }

      return returnValue;
    }

    /// <summary>
    /// Converts a string to a char array of characters.
    /// </summary>
    /// <param name="value">Is a string.</param>
    /// <returns>Returns an char[].</returns>
    public static char[] ToChars(string value)
    {
      return StringAdapter.ToChars(value, new char[0]);
    }

    /// <summary>
    /// Converts a string to an char[]. The default value is used when the value is null or empty.
    /// </summary>
    /// <param name="value">Is an string.</param>
    /// <param name="defaultValue">Is an string used when the value cannot be converted.</param>
    /// <returns>Returns an string.</returns>
    public static char[] ToChars(string value, char[] defaultValue)
    {
      char[] returnValue = defaultValue;

      if (!String.IsNullOrEmpty(value))
      {
        returnValue = value.ToCharArray();
      }

      return returnValue;
    }

    /// <summary>
    /// Converts a string to a DateTime. The minimum DateTime value is used when the value is null or empty.
    /// </summary>
    /// <param name="value">Is a string.</param>
    /// <returns>Returns a DateTime.</returns>
    public static DateTime ToDateTime(string value)
    {
      // The parameterless default is DateTime.MinValue, so callers must compare against it to
      // detect missing input.
      return StringAdapter.ToDateTime(value, DateTime.MinValue);
    }

    /// <summary>
    /// Converts a string to a DateTime. The default value is used when the value is null or empty.
    /// </summary>
    /// <param name="value">Is a string.</param>
    /// <param name="defaultValue">Is a DateTime used when the value cannot be converted.</param>
    /// <returns>Returns a DateTime.</returns>
    public static DateTime ToDateTime(string value, DateTime defaultValue)
    {
      DateTime returnValue = defaultValue;

      if (!String.IsNullOrEmpty(value))
      {
        returnValue = (DateTime.TryParse(value, out returnValue) ? returnValue : defaultValue);
      }

      return returnValue;
    }

    /// <summary>
    /// Converts a string to a DateTime. The minimum DateTime value is used when the value is null or empty.
    /// </summary>
    /// <param name="value">Is a string.</param>
    /// <returns>Returns a DateTime.</returns>
    public static DateTime ToDateTime(string value, DateTimeKind kind)
    {
      return StringAdapter.ToDateTime(value, DateTime.MinValue, kind);
    }

    /// <summary>
    /// Converts a string to a DateTime. The default value is used when the value is null or empty.
    /// </summary>
    /// <param name="value">Is a string.</param>
    /// <param name="defaultValue">Is a DateTime used when the value cannot be converted.</param>
    /// <returns>Returns a DateTime.</returns>
    public static DateTime ToDateTime(string value, DateTime defaultValue, DateTimeKind kind)
    {
      DateTime returnValue = defaultValue;

      if (!String.IsNullOrEmpty(value))
      {
        // The kind is only relabelled, not converted; 10:00 stays 10:00 whether marked Utc or
        // Local. Null or empty input keeps defaultValue's own kind.
        returnValue = DateTime.SpecifyKind(DateTime.TryParse(value, out returnValue) ? returnValue : defaultValue,kind);
      }

      return returnValue;
    }

    /// <summary>
    /// Converts a string to a decimal. The minimum decimal value is used when the value is null or empty.
    /// </summary>
    /// <param name="value">Is a string.</param>
    /// <returns>Returns a decimal.</returns>
    public static decimal ToDecimal(string value)
    {
      // The parameterless default is decimal.MinValue, not zero.
      return StringAdapter.ToDecimal(value, decimal.MinValue);
    }

    /// <summary>
    /// Converts a string to a decimal. The default value is used when the value is null or empty.
    /// </summary>
    /// <param name="value">Is a string.</param>
    /// <param name="defaultValue">Is a decimal used when the value cannot be converted.</param>
    /// <returns>Returns a decimal.</returns>
    public static decimal ToDecimal(string value, decimal defaultValue)
    {
      decimal returnValue = defaultValue;

      if (!String.IsNullOrEmpty(value))
      {
        returnValue = (Decimal.TryParse(value.ToString(), out returnValue) ? returnValue : defaultValue);
      }

      return returnValue;
    }

    /// <summary>
    /// Converts a string to a double. The minimum double value is used when the value is null or empty.
    /// </summary>
    /// <param name="value">Is a string.</param>
    /// <returns>Returns a double.</returns>
    public static double ToDouble(string value)
    {
      // The parameterless default is double.MinValue, not zero.
      return StringAdapter.ToDouble(value, double.MinValue);
    }

    /// <summary>
    /// Converts a string to a double. The default value is used when the value is null or empty.
    /// </summary>
    /// <param name="value">Is a string.</param>
    /// <param name="defaultValue">Is a double used when the value cannot be converted.</param>
    /// <returns>Returns a double.</returns>
    public static double ToDouble(string value, double defaultValue)
    {
      double returnValue = defaultValue;

      if (!String.IsNullOrEmpty(value))
      {
        returnValue = (Double.TryParse(value.ToString(), out returnValue) ? returnValue : defaultValue);
      }

      return returnValue;
    }

    /// <summary>
    /// Converts a string to an integer. The minimum integer value is used when the value is null or empty.
    /// </summary>
    /// <param name="value">Is a string.</param>
    /// <returns>Returns an integer.</returns>
    public static int ToInt(this string value)
    {
      // The parameterless default is int.MinValue, so a result of 0 does mean the text was "0".
      return StringAdapter.ToInt(value, int.MinValue);
    }

    /// <summary>
    /// Converts a string to an integer. The default value is used when the value is null or empty.
    /// </summary>
    /// <param name="value">Is a string.</param>
    /// <param name="defaultValue">Is an integer used when the value cannot be converted.</param>
    /// <returns>Returns an integer.</returns>
    public static int ToInt(string value, int defaultValue)
    {
      int returnValue = defaultValue;

      if (!String.IsNullOrEmpty(value))
      {
        returnValue = (Int32.TryParse(value, out returnValue) ? returnValue : defaultValue);
      }

      return returnValue;
    }

    /// <summary>
    /// Empty entries are skipped, but Int32.Parse throws on any non-numeric or out-of-range item;
    /// "1,,2" with ',' gives [1, 2].
    /// </summary>
    public static List<int> ToIntList(string value, params char[] separators)
    {
      List<int> outbound = new List<int>();
      if (!String.IsNullOrEmpty(value))
      {
        string[] valueArray = value.Split(separators, StringSplitOptions.RemoveEmptyEntries);

        foreach (string item in valueArray)
        {
          outbound.Add(Int32.Parse(item));
        }
      }
      return outbound;
    }

    /// <summary>
    /// Converts a string to a Long (Int64). The minimum Int64 value is used when the value is null or empty.
    /// </summary>
    /// <param name="value">Is a string.</param>
    /// <returns>Returns a Long (Int64).</returns>
    public static long ToLong(string value)
    {
      // The parameterless default is long.MinValue, not zero.
      return StringAdapter.ToLong(value, long.MinValue);
    }

    /// <summary>
    /// Converts a string to a Long (Int64). The default value is used when the value is null or empty.
    /// </summary>
    /// <param name="value">Is a string.</param>
    /// <param name="defaultValue">Is an Int64 used when the value cannot be converted.</param>
    /// <returns>Returns a Long (Int64).</returns>
    public static long ToLong(string value, long defaultValue)
    {
      long returnValue = defaultValue;

      if (!String.IsNullOrEmpty(value))
      {
        returnValue = (Int64.TryParse(value, out returnValue) ? returnValue : defaultValue);
      }

      return returnValue;
    }

    public static NameValueCollection ToNameValuePairs(string value, char pairSeparator, char nameValueSeparator)
    {
      NameValueCollection returnValue = new NameValueCollection();

      // Empty pairs are dropped, so "a=1;;b" with ';' and '=' gives a=1 and b="".
      foreach (string item in StringAdapter.ToStringList(value, pairSeparator))
      {
        string[] nameValueArray = item.Split(nameValueSeparator);

        // A pair with more than one nameValueSeparator splits into three or more parts and is
        // silently skipped, so "a=b=c" adds nothing.
        switch (nameValueArray.Length)
        {
          case 1:
            {
              returnValue.Add(nameValueArray[0], String.Empty);
              break;
            }
          case 2:
            {
              // NameValueCollection keeps duplicate names by joining their values with commas.
              returnValue.Add(nameValueArray[0], nameValueArray[1]);
              break;
            }
        }
      }

      return returnValue;
    }

    /// <summary>
    /// Converts a string of separated strings to a List of strings.
    /// </summary>
    /// <param name="value">Is a string.</param>
    /// <param name="separators">Is a Char. value.</param>
    /// <returns></returns>
    public static List<string> ToStringList(string value, params char[] separators)
    {
      List<string> outbound = new List<string>();

      if (!String.IsNullOrEmpty(value))
      {
        outbound.AddRange(value.Split(separators, StringSplitOptions.RemoveEmptyEntries));
      }

      return outbound;
    }

    /// <summary>
    /// Converts a string of separated strings to a StringCollection.
    /// </summary>
    /// <param name="value">Is a string.</param>
    /// <param name="separators">Is a Char. value.</param>
    /// <returns></returns>
    public static StringCollection ToStringCollection(string value, params char[] separators)
    {
      // Unlike ToStringList, a null value throws here.
      StringCollection outbound = new StringCollection();
      outbound.AddRange(value.Split(separators, StringSplitOptions.RemoveEmptyEntries));

      return outbound;
    }

    /// <summary>
    /// Converts a string to a TimeSpan. TimeSpan.Zero value is used when the value is null or empty.
    /// </summary>
    /// <param name="value">Is a string.</param>
    /// <returns>Returns a TimeSpan.</returns>
    public static TimeSpan ToTimeSpan(string value)
    {
      return StringAdapter.ToTimeSpan(value, TimeSpan.Zero);
    }

    /// <summary>
    /// Converts a string to a TimeSpan. The default value is used when the value is null or empty.
    /// </summary>
    /// <param name="value">Is a string.</param>
    /// <param name="defaultValue">Is a TimeSpan used when the value cannot be converted.</param>
    /// <returns>Returns a TimeSpan.</returns>
    public static TimeSpan ToTimeSpan(string value, TimeSpan defaultValue)
    {
      TimeSpan returnValue = defaultValue;

      if (!String.IsNullOrEmpty(value))
      {
        returnValue = (TimeSpan.TryParse(value, out returnValue) ? returnValue : defaultValue);
      }

      return returnValue;
    }

    public static List<TimeSpan> ToTimeSpanList(string value, params char[] separators)
    {
      List<TimeSpan> returnValue = new List<TimeSpan>();
      // A null value throws. Unparsable items become TimeSpan.Zero rather than being dropped, so
      // positions line up with the input.
      string[] dayTimeValueArray = value.Split(separators, StringSplitOptions.RemoveEmptyEntries);

      foreach (string dayTimeValue in dayTimeValueArray)
      {
        returnValue.Add(StringAdapter.ToTimeSpan(dayTimeValue, TimeSpan.Zero));
      }

      return returnValue;
    }

    /// <summary>
    /// Converts a string to a Enum of T. An Exception is throw when the value cannot be converted.
    /// </summary>
    /// <param name="value">Is a string.</param>
    /// <returns>Returns a Enum T.</returns>
    public static T ToEnum<T>(this string value) where T : struct
    {
      // Case is ignored; null throws ArgumentNullException and unknown names throw
      // ArgumentException.
      return (T)Enum.Parse(typeof(T), value, true);
    }

    /// <summary>
    /// Converts a string to a Enum of T. The default value is used when the value is null or empty.
    /// </summary>
    /// <param name="value">Is a string.</param>
    /// <param name="defaultValue">Is a Enum T used when the value cannot be converted.</param>
    /// <returns>Returns a Enum T.</returns>
    public static T ToEnum<T>(string value, T defaultValue) where T : struct
    {
      T returnValue = defaultValue;

      if (!String.IsNullOrEmpty(value))
      {
        returnValue = (Enum.TryParse(value, true, out returnValue) ? returnValue : defaultValue);
      }

      return returnValue;
    }

    public static T? ToNullableEnum<T>(string value) where T : struct
    {
      // With no default, unparsable or empty input gives null, which the non-nullable ToEnum
      // cannot express.
      return StringAdapter.ToNullableEnum<T>(value, default(T?));
    }

    public static T? ToNullableEnum<T>(string value, T? defaultValue) where T : struct
    {
      T? returnValue = defaultValue;

      if (!String.IsNullOrEmpty(value))
      {
        T enumResult;
        // A separate out variable is needed because Enum.TryParse cannot write into a T?.
        returnValue = (Enum.TryParse(value, true, out enumResult) ? new T?(enumResult) : returnValue);
      }

      return returnValue;
    }

    /// <summary>
    /// Converts a string to a Guid. An exception is throw when the value cannot be converted.
    /// </summary>
    /// <param name="value">Is a string</param>
    /// <returns>Return a Guid.</returns>
    public static Guid ToGuid(this string value)
    {
      // Null throws ArgumentNullException; malformed text throws FormatException.
      return Guid.Parse(value);
    }

    /// <summary>
    /// Keeps only the text before the first '&lt;' after line breaks become spaces; "Hi&lt;br
    /// /&gt;there&lt;b&gt;x" gives "Hi there". Null returns null.
    /// </summary>
    public static string StripXml(string value)
    {
      string returnValue = null;

      if (value != null)
      {
        value = value.Replace("<br />", " ");
        int htmlNdx = value.IndexOf('<');
        returnValue = value.Substring(0, htmlNdx >= 0 ? htmlNdx : value.Length);
      }

      return returnValue;
    }
  }
}
