/*
 * Offsets a Point by a vector or by coordinates.
 */
using Microsoft.Xna.Framework;
using System;

namespace Bradario.Framework.GDK.Extensions
{
    public static class PointExtensions
    {
        #region Overloaded Members

        public static Vector2 Add(this Point p, Vector2 v)
        {
            return new Vector2(v.X + p.X, v.Y + p.Y);
        }

        public static Point Add(this Point p, int x, int y)
        {
            return new Point(x + p.X, y + p.Y);
        }

        public static Point Add(this Point p, float x, float y)
        {
            // Math.Round rounds halves to even by default, so 2.5 adds 2 while 3.5 adds 4.
            return new Point((int)Math.Round(x, 0) + p.X, (int)Math.Round(y, 0) + p.Y);
        }

        #endregion
    }
}
