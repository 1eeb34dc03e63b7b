/*
 * Layout direction, with None as 0 and thus the default value.
 */
using Bradario.Common.Enumerations;
using Bradario.Common.Extensions;

namespace Bradario.Common.Constants
{
    public enum Orientation
    {
        None,
        Horizontal,
        Vertical
    }
}
