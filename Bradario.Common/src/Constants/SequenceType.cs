/*
 * Kinds of sequence, Finite, Infinite or Fibonocci; Finite is 0, the default.
 */
using Bradario.Common.Enumerations;
using Bradario.Common.Extensions;

namespace Bradario.Common.Constants
{
    public enum SequenceType
    {
        Finite,
        Infinite,
        Fibonocci
    }
}
