/*
 * Draws filled rectangles with borders by stretching a one-pixel area of a dot texture. Overloads
 * without a texture use a cached one loaded from the embedded Dot image, and single-color
 * overloads use that color for both border and fill, giving a solid rectangle.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Bradario.Common.Logging;
using Bradario.Common.Resources;
using Bradario.Framework.GDK.Controls.Views;
using System.Reflection;

namespace Bradario.Framework.GDK.Extensions
{
    public static class SpriteBatchExtensions
    {
        #region Overloaded Members

        public static void DrawRectangle(this SpriteBatch spriteBatch, Rectangle bounds, int thickness, Color color)
        {
            DrawRectangle(spriteBatch, bounds, thickness, color, color);
        }

        private static Texture2D DotTexture { get; set; }

        /// <summary>
        /// The texture from the embedded Dot image is loaded on the first call and kept for the
        /// calls after it, until its graphics device is disposed.
        /// </summary>
        public static void DrawRectangle(this SpriteBatch spriteBatch, Rectangle bounds, int thickness, Color borderColor, Color backgroundColor)
        {
            if (DotTexture == null || DotTexture.IsDisposed)
            {
                // The resource is looked up in the assembly that defines WindowView, and the
                // stream is disposed once the texture is created.
                var resourceProvider = new ResourceProvider(Assembly.GetAssembly(typeof(WindowView)), LogManager.EmptyLogWriter);
                using var stream = resourceProvider.GetStream(ResourceNames.Dot);
                DotTexture = Texture2D.FromStream(spriteBatch.GraphicsDevice, stream);
            }

            DrawRectangle(spriteBatch, DotTexture, bounds, thickness, borderColor, backgroundColor);
        }

        public static void DrawRectangle(this SpriteBatch spriteBatch, Texture2D dotTexture, Rectangle bounds, int thickness, Color color)
        {
            DrawRectangle(spriteBatch, dotTexture, bounds, thickness, color, color);
        }

        public static void DrawRectangle(this SpriteBatch spriteBatch, Texture2D dotTexture, Rectangle bounds, int thickness, Color borderColor, Color backgroundColor)
        {
            // Each border strip lies inside bounds: (10, 10, 100, 50) with thickness 2 gives top
            // (10, 10, 100, 2), left (10, 10, 2, 50), right (108, 10, 2, 50) and bottom (10, 58,
            // 100, 2).
            var top = new Rectangle(bounds.X, bounds.Y, bounds.Width, thickness);
            var left = new Rectangle(bounds.X, bounds.Y, thickness, bounds.Height);
            var right = new Rectangle(bounds.X + bounds.Width - thickness, bounds.Y, thickness, bounds.Height);
            var bottom = new Rectangle(bounds.X, bounds.Y + bounds.Height - thickness, bounds.Width, thickness);

            // Used to stretch the texture to fill the spaces
            var stretchTextureDefinition = new Rectangle(0, 0, 1, 1);

            // The background covers all of bounds and is drawn first, so the border strips paint
            // over its edges; corners are covered twice.
            spriteBatch.Draw(dotTexture, bounds, stretchTextureDefinition, backgroundColor);
            spriteBatch.Draw(dotTexture, top, stretchTextureDefinition, borderColor);
            spriteBatch.Draw(dotTexture, left, stretchTextureDefinition, borderColor);
            spriteBatch.Draw(dotTexture, right, stretchTextureDefinition, borderColor);
            spriteBatch.Draw(dotTexture, bottom, stretchTextureDefinition, borderColor);
        }

        #endregion
    }
}
