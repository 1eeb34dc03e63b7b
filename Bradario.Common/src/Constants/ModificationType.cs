/*
 * Kinds of change applied to a value; None is 0 and so the default.
 */
using Bradario.Common.Enumerations;
using Bradario.Common.Extensions;

namespace Bradario.Common.Constants
{
    public enum ModificationType
    {
        None,
        Additive,
        Multiplicative,
        Replacing
    }
}
