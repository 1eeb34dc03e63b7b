/*
 * Turns a quarter-turn Rotation into radians. None and any unlisted value give 0, while
 * OneQuarter, Half and ThreeQuarters give 90, 180 and 270 degrees, which are about 1.571, 3.142
 * and 4.712 radians.
 */
using Bradario.Framework.GDK.Constants;
using Microsoft.Xna.Framework;

namespace Bradario.Framework.GDK.Adapters
{
    public static class RotationAdapter
    {
        public static float ToRadians(Rotation rotation)
        {
            var degrees = 0f;
            switch (rotation)
            {
                case Rotation.OneQuarter:
                    degrees = 90f;
                    break;
                case Rotation.Half:
                    degrees = 180f;
                    break;
                case Rotation.ThreeQuarters:
                    degrees = 270f;
                    break;
            }

            return MathHelper.ToRadians(degrees);
        }
    }
}
