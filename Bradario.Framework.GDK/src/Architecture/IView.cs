using System.Collections.Generic;
using Bradario.Framework.GDK.Constants;
using Bradario.Framework.GDK.Controls;
using Bradario.Common.Model;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Bradario.Framework.GDK.Architecture
{
    /// <summary>
    /// Contract for a screen the game updates, draws and routes key actions to.
    /// </summary>
    public interface IView
    {
        GraphicsDevice GraphicsDevice { get; }

        ControlScheme ControlScheme { get; }

        /// <summary>
        /// Whether this view is active or not.  When a view is not active
        /// it will not be updated or drawn by the game
        /// </summary>
        bool IsActive { get; }

        /// <summary>
        /// Whether to queue up key presses and releases when view is not
        /// in the focus
        /// </summary>
        bool QueueKeyPressesWhenNotFront { get; }

        /// <summary>
        /// Whether to update the view when it is not in the focus
        /// </summary>
        bool UpdateWhenNotFront { get; }
        
        /// <summary>
        /// Make this the foreground view, or most important view
        /// </summary>
        void Activate();

        /// <summary>
        /// Update the state of this view
        /// </summary>
        /// <param name="elapsedTime">The elapsed time since last update.  To be used for animations.  It is NOT real time.</param>
        /// <param name="pressedKeys">Keys that were pressed this update frame.</param>
        /// <param name="releasedKeys">Keys that were released this update frame.</param>
        void Update(GameTime elapsedTime, IList<KeyType> pressedKeys, IList<KeyType> releasedKeys);

        /// <summary>
        /// Draw the view
        /// </summary>
        /// <param name="spriteBatch">The spriteBatch use to draw the view</param>
        void Draw(SpriteBatch spriteBatch);

        /// <summary>
        /// Make this the background view.
        /// </summary>
        void Deactivate();

        /// <summary>
        /// Use this to queue up keys that should later be run during
        /// the next update when ths view is active
        /// </summary>
        void UpdateQueuedKeyEvents(IList<KeyType> pressedKeys, IList<KeyType> releasedKeys);
        
        /// <summary>
        /// Run the pending queued key events
        /// </summary>
        void RunQueuedKeyEvents(GameTime gameTime);

        /// <summary>
        /// Supplies the device the view draws with.
        /// </summary>
        void WithGraphicsDevice(GraphicsDevice graphics);

        void WithGame(Game game);

        /// <summary>
        /// Draws the view into an off-screen texture of the given size.
        /// </summary>
        Texture2D RenderTexture(Size renderSurfaceSize);

        Texture2D RenderTexture(Size renderSurfaceSize, Color clearColor);
    }
}
