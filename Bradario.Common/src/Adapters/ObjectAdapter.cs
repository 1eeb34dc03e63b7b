using System;

namespace Bradario.Common.Adapters
{
  /// <summary>
  /// This static adapter class converts an object to a standard .NET type - int, double, string, enums, etc.
  /// </summary>
  public static class ObjectAdapter
  {
    /// <summary>
    /// Messages take the offending value as the single {0} argument of String.Format.
    /// </summary>
    private static class ErrorMessages
    {
      public const string InvalidInteger = "The passed in value is not an integer. (Value={0})";
      public const string InvalidDouble = "The passed in value is not a double. (Value={0})";
      public const string InvalidDecimal = "The passed in value is not a decimal. (Value={0})";
      public const string InvalidBool = "The passed in value is not a boolean. (Value={0})";
      public const string InvalidDateTime = "The passed in value is not a DateTime. (Value={0})";
      public const string InvalidGuid = "The passed in value is not a Guid. (Value={0})";
    }

    /// <summary>
    /// Converts an Object to a string.
    /// </summary>
    /// <param name="value">Is an Object</param>
    /// <returns>Returns a string. <para />If value is null or DbNull then the default is string.Empty</returns>
    public static string ToString(Object value)
    {
      return ToString(value, string.Empty);
    }

    /// <summary>
    /// Converts an Object to a string. You can provide the default value to be used.
    /// </summary>
    /// <param name="value">Is an Object</param>
    /// <param name="defaultValue">Is a string that will be used if the value cannot be converted. (null or DBNull)</param>
    /// <returns>Returns a string. <para />If value is null or DbNull then the defaultValue is used.</returns>
    public static string ToString(Object value, String defaultValue)
    {
      string returnValue = defaultValue;

      if (value != null && value != DBNull.Value)
      {
        returnValue = value.ToString();
      }

      return returnValue;
    }

    /// <summary>
    /// Converts the value to an integer. An Exception is thrown if the value cannot be converted.
    /// </summary>
    /// <param name="value">Is an value to convert to an integer.</param>
    /// <returns>Returns an integer.</returns>
    public static int ToInt(this Object value)
    {
      // A null value throws NullReferenceException on ToString rather than the FormatException
      // below.
      int returnValue = 0;

      if (!Int32.TryParse(value.ToString(), out returnValue))
      {
        throw new FormatException(String.Format(ErrorMessages.InvalidInteger, value));
      }

      return returnValue;
    }

    /// <summary>
    /// Converts the value to an integer. If error during conversion then the default value is used.
    /// </summary>
    /// <param name="value">Is an value to convert to an integer.</param>
    /// <param name="defaultValue">Is an integer used when the value cannot be converted.</param>
    /// <returns>Returns an integer.</returns>
    public static int ToInt(Object value, int defaultValue)
    {
      // Any exception from the strict overload, including a null value, falls back to
      // defaultValue.
      int returnValue = 0;

      try
      {
        returnValue = ObjectAdapter.ToInt(value);
      }
      catch
      {
        returnValue = defaultValue;
      }

      return returnValue;
    }

    /// <summary>
    /// Null or unparsable input yields defaultValue, because every exception from the strict
    /// overload is swallowed.
    /// </summary>
    public static double ToDouble(object value, double defaultValue)
    {
      double returnValue = 0;

      try
      {
        returnValue = ObjectAdapter.ToDouble(value);
      }
      catch
      {
        returnValue = defaultValue;
      }

      return returnValue;
    }

    /// <summary>
    /// Null or unparsable input yields defaultValue, because every exception from the strict
    /// overload is swallowed.
    /// </summary>
    public static decimal ToDecimal(object value, decimal defaultValue)
    {
      decimal returnValue = 0m;

      try
      {
        returnValue = ObjectAdapter.ToDecimal(value);
      }
      catch
      {
        returnValue = defaultValue;
      }

      return returnValue;
    }

    /// <summary>
    /// Only "true" or "false" text parses, ignoring case and surrounding spaces; "1" or "yes"
    /// yields defaultValue.
    /// </summary>
    public static bool ToBool(object value, bool defaultValue)
    {
      bool returnValue = defaultValue;

      try
      {
        returnValue = ObjectAdapter.ToBool(value);
      }
      catch
      {
        returnValue = defaultValue;
      }

      return returnValue;
    }

    /// <summary>
    /// Parsing uses the current culture, so "1,5" and "1.5" can give different results on different
    /// machines.
    /// </summary>
    public static double ToDouble(object value)
    {
      double returnValue = 0;

      if (!Double.TryParse(value.ToString(), out returnValue))
      {
        throw new FormatException(String.Format(ErrorMessages.InvalidDouble, value));
      }

      return returnValue;
    }

    public static decimal ToDecimal(object value)
    {
      decimal returnValue = 0m;

      if (!decimal.TryParse(value.ToString(), out returnValue))
      {
        throw new FormatException(String.Format(ErrorMessages.InvalidDecimal, value));
      }

      return returnValue;
    }

    public static bool ToBool(object value)
    {
      bool returnValue = false;

      if (!Boolean.TryParse(value.ToString(), out returnValue))
      {
        throw new FormatException(String.Format(ErrorMessages.InvalidBool, value));
      }

      return returnValue;
    }

    /// <summary>
    /// Matching ignores case, and numeric text such as "3" is accepted even when no member has that
    /// value.
    /// </summary>
    public static T ToEnum<T>(this object value) where T : struct
    {
      return (T)Enum.Parse(typeof(T), value.ToString(), true);
    }

    public static T ToEnum<T>(object value, T defaultValue) where T : struct
    {
      T returnValue;

      // Null and DBNull are checked first so they return defaultValue instead of throwing.
      if (value != null && value != DBNull.Value && Enum.TryParse(value.ToString(), true, out returnValue))
      {
        return returnValue;
      }

      return defaultValue;
    }

    public static DateTime ToDateTime(object value)
    {
      DateTime returnValue;

      if (!DateTime.TryParse(value.ToString(), out returnValue))
      {
        throw new FormatException(String.Format(ErrorMessages.InvalidDateTime, value.ToString()));
      }

      return returnValue;
    }

    /// <summary>
    /// The nullable local lets an empty catch fall through to defaultValue without a second flag.
    /// </summary>
    public static DateTime ToDateTime(object value, DateTime defaultValue)
    {
      DateTime? returnValue = null;

      try
      {
        returnValue = ObjectAdapter.ToDateTime(value);
      }
      catch
      {
      }

      return returnValue ?? defaultValue;
    }

    public static Guid ToGuid(object value)
    {
      Guid returnValue;

      if (!Guid.TryParse(value.ToString(), out returnValue))
      {
        throw new FormatException(String.Format(ErrorMessages.InvalidGuid, value.ToString()));
      }

      return returnValue;
    }

    /// <summary>
    /// Like the other defaulting overloads, a null value yields defaultValue.
    /// </summary>
    public static Guid ToGuid(object value, Guid defaultValue)
    {
      Guid returnValue;

      if (!Guid.TryParse(value?.ToString(), out returnValue))
      {
        returnValue = defaultValue;
      }

      return returnValue;
    }
  }
}
