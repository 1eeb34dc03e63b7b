/*
 * Turns optional values into database parameter values. Each overload returns DBNull.Value when
 * the value is absent and the value itself otherwise. The overloads share no state and can be
 * called in any order.
 */
using System;

namespace Bradario.Common.Adapters
{
  public static class ParameterAdapter
  {
    public static object ToDbParameter(bool? value)
    {
      object returnValue = System.DBNull.Value;

      if (value.HasValue)
      {
        // Boxing a bool? that has a value yields a boxed bool, not a boxed nullable, so this
        // matches the value.Value form used in the float overload.
        returnValue = value;
      }

      return returnValue;
    }

    public static object ToDbParameter(int? value)
    {
      object returnValue = System.DBNull.Value;

      if (value.HasValue)
      {
        returnValue = value;
      }

      return returnValue;
    }

    public static object ToDbParameter(string value)
    {
      object returnValue = System.DBNull.Value;

      // An empty string counts as absent here, so "" is stored as DBNull rather than as an empty
      // string.
      if (string.IsNullOrEmpty(value) == false)
      {
        returnValue = value;
      }

      return returnValue;
    }

    public static object ToDbParameter(DateTime? value)
    {
      object returnValue = System.DBNull.Value;

      if (value.HasValue)
      {
        returnValue = value;
      }

      return returnValue;
    }

    public static object ToDbParameter(float? value)
    {
      object returnValue = System.DBNull.Value;

      if (value.HasValue)
      {
        returnValue = value.Value;
      }

      return returnValue;
    }

    public static object ToDbParameter(decimal? value)
    {
      object returnValue = System.DBNull.Value;

      if (value.HasValue)
      {
        returnValue = value.Value;
      }

      return returnValue;
    }

    public static object ToDbParameter(double? value)
    {
      object returnValue = System.DBNull.Value;

      if (value.HasValue)
      {
        returnValue = value.Value;
      }

      return returnValue;
    }

    public static object ToDbParameter(byte[] value)
    {
      object returnValue = System.DBNull.Value;

      // Unlike the string overload, an empty array is not treated as absent: a zero-length byte[]
      // is returned as is.
      if (value != null)
      {
        returnValue = value;
      }

      return returnValue;
    }
  }
}
