/*
 * Widens an integer Point's X and Y into a float Vector2, unscaled.
 */
using Microsoft.Xna.Framework;

namespace Bradario.Framework.GDK.Adapters
{
    public static class PointAdapter
    {
        public static Vector2 ToVector2(Point p)
        {
            return new Vector2(p.X, p.Y);
        }
    }
}
