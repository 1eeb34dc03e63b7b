/*
 * Ways a pattern changes between steps; Repeating is 0, the default.
 */
using Bradario.Common.Enumerations;
using Bradario.Common.Extensions;

namespace Bradario.Common.Constants
{
    public enum PatternChangeType
    {
        Repeating,
        Growing,
        Shrinking
    }
}
