/*
 * Groups the sprite batch, location, color, layer and horizontal flip settings into one mutable
 * struct with public fields.
 */
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework;

namespace Bradario.Framework.GDK.Animation;

public struct AnimatedImageDrawOptions(
    SpriteBatch spriteBatch, 
    Point location, 
    Color color, 
    int layer, 
    bool flipHorizontally)
{
    public SpriteBatch SpriteBatch = spriteBatch;
    public Point Location = location;
    public Color Color = color;
    public int Layer = layer;
    public bool FlipHorizontally = flipHorizontally;

    /// <summary>
    /// Each access builds a new copy with a null SpriteBatch, white color and layer 1.
    /// </summary>
    public static AnimatedImageDrawOptions Empty => new(null, Point.Zero, Color.White, 1, false);

}
