/*
 * Two-value enum marking an animation as either Playing or Stopped.
 */
namespace Bradario.Framework.GDK.Animation
{
    public enum AnimationStatus
    {
        Playing,
        Stopped
    }
}
