using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace SpaceSomething.Common.Entities
{
    /// <summary>
    /// A background star that falls from the top of the screen
    /// </summary>
    public class Star
    {
        /// <summary>
        /// Constructs a new Star at a random X along the top, no larger than its texture and in a
        /// random shade of grey.
        /// </summary>
        /// <param name="texture"></param>
        /// <param name="screenWidth"></param>
        public Star(Texture2D texture, int screenWidth)
        {
            Size = Random.Shared.Next(1, texture.Width + 1);
            Position = new Point(Random.Shared.Next(0, screenWidth), 0);

            int shade = Random.Shared.Next(128, 256);
            Color = new Color(shade, shade, shade);
        }

        /// <summary>
        /// Gets or sets the top left corner of the star
        /// </summary>
        public Point Position { get; set; }

        /// <summary>
        /// Gets or sets the width and height of the star
        /// </summary>
        public int Size { get; set; }

        /// <summary>
        /// Gets or sets the tint of the star
        /// </summary>
        public Color Color { get; set; }

        /// <summary>
        /// Moves the star down by its size, so larger stars fall faster
        /// </summary>
        public void Tick()
        {
            Position = new Point(Position.X, Position.Y + Size);
        }
    }
}
