/*
 * Lists horizontal alignment options; None comes first, so it is the zero default.
 */
namespace Bradario.Common.Constants
{
    public enum HorizontalAlignment
    {
        None,
        Left,
        Center,
        Right,
        Justified
    }
}
