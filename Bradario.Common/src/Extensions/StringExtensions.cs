/*
 * TruncateToLength cuts to length characters and then appends the ellipsis, so "abcdef" with 3
 * gives "abc...", six characters; a null value throws on .Length.
 */
namespace Bradario.Common.Extensions
{
    public static class StringExtensions
    {
        public static string TruncateToLength(this string value, int length, string ellipsisString = "...")
        {
            var result = value;

            if (value.Length > length)
            {
                result = value.Substring(0, length) + ellipsisString;
            }
            return result;
        }

        public static string Append(this string value, string toAppend)
        {
            return value + toAppend;
        }
    }
}
