/*
 * Quarter-turn steps that RotationAdapter turns into 0, 90, 180 or 270 degrees.
 */
namespace Bradario.Framework.GDK.Constants
{
    public enum Rotation
    {
        None,
        OneQuarter,
        Half,
        ThreeQuarters
    }
}
