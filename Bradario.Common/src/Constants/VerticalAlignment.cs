/*
 * Lists vertical alignment options; None is zero, so an unset field defaults to it.
 */
namespace Bradario.Common.Constants
{
    public enum VerticalAlignment
    {
        None,
        Top,
        Middle,
        Bottom
    }
}
