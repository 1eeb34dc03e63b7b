#region REFERENCES
using System.Collections.Generic;
using System.Reflection;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Bradario.Framework.GDK.Architecture;
using Bradario.Framework.GDK.Constants;
using Bradario.Common.Logging;
using Bradario.Common.Resources;
#endregion

namespace Bradario.Framework.GDK.Controls.Views
{
    /// <summary>
    /// WindowView provides a base for defining a window to be used for scene layers. It doesn't contain anything other than beginners borders and
    /// a transparent interior, but the WindowView can be extended to provide text view, scroller, menus, rich text views, etc.
    /// </summary>
    public class WindowView
        : View
    {
        /// <summary>
        /// Thickness of every border edge and corner in pixels. The 20 subtracted in several places
        /// is this value twice.
        /// </summary>
        public const int BorderWidth = 10;

        #region CONSTRUCTOR

        /// <summary>
        /// Default constructor. Does not assume a bounds rectangle or border style.
        /// </summary>
        public WindowView()
            : base()
        {
        }

        /// <summary>
        /// Creates a new WindowView with the given bounds as a transparent window.
        /// </summary>
        /// <param name="bounds"></param>
        public WindowView(Rectangle bounds)
            : this(bounds, Color.Transparent, Color.Transparent)
        {
        }

        /// <summary>
        /// Creates a new window view with the given bounds and border and background colors.
        /// </summary>
        /// <param name="bounds"></param>
        /// <param name="borderColor"></param>
        /// <param name="backgroundColor"></param>
        public WindowView(Rectangle bounds, Color borderColor, Color backgroundColor)
            : this()
        {
            this.Bounds = bounds;
            // The 20 is BorderWidth on both sides.
            this.ContentBounds = new Rectangle(this.Bounds.X + WindowView.BorderWidth, this.Bounds.Y + WindowView.BorderWidth, this.Bounds.Width - 20, this.Bounds.Height - 20);
            this.BorderColor = borderColor;
            this.BackgroundColor = backgroundColor;
            this.CloseOnBack = false;
        }
        #endregion

        #region PROPERTIES
        protected Texture2D SliverTexture { get; private set; }
        protected Texture2D CornerTexture { get; private set; }
        protected Texture2D BackgroundDotTexture { get; private set; }

        /// <summary>
        /// The total size of the window on the virtual screen, including borders.
        /// </summary>
        public Rectangle Bounds { get; set; }

        /// <summary>
        /// The inner area of the window view that can be drawn to.
        /// </summary>
        public Rectangle ContentBounds { get; set; }

        /// <summary>
        /// The color of the window view's borders.
        /// </summary>
        public Color BorderColor { get; set; }

        /// <summary>
        /// The color of the window view's interior.
        /// </summary>
        public Color BackgroundColor { get; set; }

        /// <summary>
        /// Whether the window deactivates itself when the back key is pressed.
        /// </summary>
        public bool CloseOnBack { get; set; }
        #endregion

        #region METHODS _08_INTERFACE_OVERRIDE_ CLASS_PUBLIC 09_GAME_STATE_LOGIC

        /// <summary>
        /// Sets the IsActive property of the window to true.
        /// </summary>
        public override void Activate()
        {
            this.IsActive = true;
        }

        /// <summary>
        /// Default method to implement the base Update. Only does an check for active auto close via back key press. 
        /// </summary>
        /// <param name="gameTime"></param>
        /// <param name="pressedKeys"></param>
        /// <param name="releasedKeys"></param>
        public override void Update(GameTime gameTime, IList<KeyType> pressedKeys, IList<KeyType> releasedKeys)
        {
            if (pressedKeys.Contains(KeyType.Back) && this.CloseOnBack)
            {
                this.Deactivate();
            }
        }

        /// <summary>
        /// Default method to implement the base Draw, drawing the visible border and background of the window.
        /// </summary>
        /// <param name="spriteBatch"></param>
        public override void Draw(SpriteBatch spriteBatch)
        {
            // Textures load on first draw because a GraphicsDevice is only reachable through the
            // SpriteBatch. They load again after Deactivate sets them back to null.
            if (this.CornerTexture == null)
            {
                var resourceProvider = new ResourceProvider(Assembly.GetAssembly(typeof(WindowView)), LogManager.EmptyLogWriter);
                using var cornerStream = resourceProvider.GetStream(ResourceNames.WindowViewCorner);
                using var sliverStream = resourceProvider.GetStream(ResourceNames.WindowViewSliver);
                using var dotStream = resourceProvider.GetStream(ResourceNames.Dot);
                this.CornerTexture = Texture2D.FromStream(spriteBatch.GraphicsDevice, cornerStream);
                this.SliverTexture = Texture2D.FromStream(spriteBatch.GraphicsDevice, sliverStream);
                this.BackgroundDotTexture = Texture2D.FromStream(spriteBatch.GraphicsDevice, dotStream);
            }

            // Each sliver and corner is one texture rotated into place. Rotation turns around the
            // top-left of the destination rectangle, which is why the rotated pieces are anchored
            // at the far x or y edge.
            if (this.BorderColor != Color.Transparent)
            {
                // top
                spriteBatch.Draw(this.SliverTexture, new Rectangle(this.Bounds.X + WindowView.BorderWidth, this.Bounds.Y, this.Bounds.Width - (WindowView.BorderWidth * 2), WindowView.BorderWidth), this.BorderColor);

                // left
                spriteBatch.Draw(this.SliverTexture, new Rectangle(this.Bounds.X + WindowView.BorderWidth, this.Bounds.Y + WindowView.BorderWidth, this.Bounds.Height - (WindowView.BorderWidth * 2), WindowView.BorderWidth), null, this.BorderColor, MathHelper.ToRadians(90), new Vector2(0, 0), SpriteEffects.None, 0);

                // bottom
                spriteBatch.Draw(this.SliverTexture, new Rectangle(this.Bounds.X + WindowView.BorderWidth, this.Bounds.Y + this.Bounds.Height - WindowView.BorderWidth, this.Bounds.Width - (WindowView.BorderWidth * 2), WindowView.BorderWidth), this.BorderColor);

                // right
                spriteBatch.Draw(this.SliverTexture, new Rectangle(this.Bounds.X + this.Bounds.Width, this.Bounds.Y + WindowView.BorderWidth, this.Bounds.Height - (WindowView.BorderWidth * 2), WindowView.BorderWidth), null, this.BorderColor, MathHelper.ToRadians(90), new Vector2(0, 0), SpriteEffects.None, 0);

                // top left
                spriteBatch.Draw(this.CornerTexture, new Rectangle(this.Bounds.X, this.Bounds.Y, WindowView.BorderWidth, WindowView.BorderWidth), this.BorderColor);

                // bottom left
                spriteBatch.Draw(this.CornerTexture, new Rectangle(this.Bounds.X, this.Bounds.Y + this.Bounds.Height, WindowView.BorderWidth, WindowView.BorderWidth), null, this.BorderColor, MathHelper.ToRadians(270), new Vector2(0, 0), SpriteEffects.None, 0);

                // bottom right
                spriteBatch.Draw(this.CornerTexture, new Rectangle(this.Bounds.X + this.Bounds.Width, this.Bounds.Y + this.Bounds.Height, WindowView.BorderWidth, WindowView.BorderWidth), null, this.BorderColor, MathHelper.ToRadians(180), new Vector2(0, 0), SpriteEffects.None, 0);

                // top right
                spriteBatch.Draw(this.CornerTexture, new Rectangle(this.Bounds.X + this.Bounds.Width, this.Bounds.Y, WindowView.BorderWidth, WindowView.BorderWidth), null, this.BorderColor, MathHelper.ToRadians(90), new Vector2(0, 0), SpriteEffects.None, 0);
            }

            // A Transparent color on either border or background skips drawing that part, so
            // WindowView(bounds) draws nothing.
            if (this.BackgroundColor != Color.Transparent)
            {
                spriteBatch.Draw(this.BackgroundDotTexture, new Rectangle(this.Bounds.X + WindowView.BorderWidth, this.Bounds.Y + WindowView.BorderWidth, this.Bounds.Width - (WindowView.BorderWidth * 2), this.Bounds.Height - (WindowView.BorderWidth * 2)), this.BackgroundColor);
            }
        }

        /// <summary>
        /// Deactivates the window.
        /// </summary>
        public override void Deactivate()
        {
            this.IsActive = false;
            if (this.CornerTexture != null && this.CornerTexture.IsDisposed == false)
            {
                this.CornerTexture.Dispose();
            }

            if (this.SliverTexture != null && this.SliverTexture.IsDisposed == false)
            {
                this.SliverTexture.Dispose();
            }

            if (this.BackgroundDotTexture != null && this.BackgroundDotTexture.IsDisposed == false)
            {
                this.BackgroundDotTexture.Dispose();
            }

            this.CornerTexture = null;
            this.SliverTexture = null;
            this.BackgroundDotTexture = null;
        }
        #endregion
    }
}
