/*
 * Joins a Point position and a Size into one XNA Rectangle.
 */
using Microsoft.Xna.Framework;
using Bradario.Common.Model;

namespace Bradario.Framework.GDK.Adapters;

public static class RectangleAdapter
{
    public static Rectangle FromParts(Point location, Size size) => new(location.X, location.Y, size.Width, size.Height);    

}
