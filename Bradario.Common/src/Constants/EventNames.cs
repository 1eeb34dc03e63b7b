/*
 * Lower-case event name strings shared as compile-time constants.
 */
namespace Bradario.Common.Constants
{
    public sealed class EventNames
    {
        public const string CloseClick = "closeclick";
        public const string KeyPause = "keypause";
        public const string KeyUp = "keyup";
    }
}
