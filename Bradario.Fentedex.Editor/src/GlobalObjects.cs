/*
 * Process-wide font and tile texture lookups keyed by name, filled in Game.Load and read by the
 * editor views.
 */
using Microsoft.Xna.Framework.Graphics;
using System.Collections.Generic;

namespace Bradario.Fentedex.Editor
{
    static class GlobalObjects
    {
        public static Dictionary<string, SpriteFont> Fonts = new Dictionary<string, SpriteFont>();
        public static Dictionary<string, Microsoft.Xna.Framework.Graphics.Texture2D> Tiles = new Dictionary<string, Microsoft.Xna.Framework.Graphics.Texture2D>();
    }
}
