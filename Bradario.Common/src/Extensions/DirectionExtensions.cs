/*
 * True when both values are equal or share any set bit, e.g. 3 and 2.
 */
using Bradario.Common.Constants;

namespace Bradario.Common.Extensions
{
    public static class DirectionExtensions
    {
        public static bool Contains(this Direction e, Direction other)
        {
            return e == other || (e & other) > 0;
        }
    }
}
