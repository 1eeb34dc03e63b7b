/*
 * Converts between rectangles and their location and size parts, and derives shifted, widened or
 * lower-part rectangles.
 */
using Microsoft.Xna.Framework;
using Bradario.Common.Model;

namespace Bradario.Framework.GDK.Extensions
{
    public static class RectangleExtensions
    {
        #region Rectangle Methods

        public static Point GetLocation(this Rectangle r) => new(r.X, r.Y);

        public static Size GetSize(this Rectangle r) => new(r.Width, r.Height);

        public static Rectangle FromParts(this Rectangle rectangle, Point location, Size size)
        {
            return new Rectangle(location.X, location.Y, size.Width, size.Height);
        }

        public static Rectangle StretchByAmount(this Rectangle rectangle, Vector2 amount)
        {
            int x = rectangle.X;
            int y = rectangle.Y;
            int w = rectangle.Width;
            int h = rectangle.Height;

            // A negative amount shifts the origin back and keeps the size, while a positive one
            // grows the size: (10, 10, 20, 20) with (-5, 10) gives (5, 10, 20, 30). Fractions are
            // truncated toward zero.
            if (amount.X < 0)
            {
                x += (int)amount.X;
            }
            else
            {
                w += (int)amount.X;
            }

            if (amount.Y < 0)
            {
                y += (int)amount.Y;
            }
            else
            {
                h += (int)amount.Y;
            }

            return new Rectangle(x, y, w, h);
        }

        public static Rectangle GetLowerHalf(this Rectangle rectangle)
        {
            // Add 20% to cover recessed value
            var h = (int)((rectangle.Height / 2) * 1.2);

            // With Height 100, h is 60, so the result starts 40 below the top; halving is integer
            // division first, so Height 7 gives h 3.
            return new Rectangle(rectangle.X, rectangle.Y + (rectangle.Height - h), rectangle.Width, h);
        }

        #endregion
    }
}
