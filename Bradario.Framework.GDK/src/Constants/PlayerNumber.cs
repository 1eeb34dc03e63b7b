/*
 * Player slots One to Four, with None as the default.
 */
namespace Bradario.Framework.GDK.Constants
{
    public enum PlayerNumber
    {
        None,
        One,
        Two,
        Three,
        Four
    }
}
