/*
 * Converts a Vector2 to a Point by rounding each component with Math.Round, so 2.5 gives 2 and 3.5
 * gives 4.
 */
using System;
using Microsoft.Xna.Framework;

namespace Bradario.Framework.GDK.Adapters
{
    public static class Vector2Adapter
    {
        public static Point ToPoint(Vector2 v)
        {
            return new Point((int) Math.Round(v.X), (int) Math.Round(v.Y));
        }
    }
}
