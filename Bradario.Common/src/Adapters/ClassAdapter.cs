/*
 * Reads a type's public constant fields by reflection and returns the values whose runtime type is
 * exactly T, as a new list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace Bradario.Common.Adapters
{
    public static class ClassAdapter
    {
        public static List<T> ProperitesToList<T>(this Type sourceType)
        {
            // Static readonly fields are dropped, and an int constant is skipped when T is long.
            var constants = sourceType
                .GetFields(BindingFlags.Public | BindingFlags.Static)
                .Where(fi => fi.IsLiteral && !fi.IsInitOnly)
                .Select(fi => fi.GetRawConstantValue())
                .Where(cv => cv.GetType().Equals(typeof(T)))
                .Cast<T>()
                .ToArray();

            return constants.ToList();
        }
    }
}
