using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Bradario.Common.Constants;
using Bradario.Framework.GDK.Architecture;
using System;
using System.Collections.Generic;
using Bradario.Framework.GDK.Constants;

namespace SpaceSomething.Views
{
    /// <summary>
    /// View that executes a passed in action and deactivates.
    /// </summary>
    public class ActionView : View
    {
        /// <summary>
        /// Constructs a new ActionView
        /// </summary>
        public ActionView(Action<ActionView> action)
        {
            // A null action is allowed; Activate then only deactivates.
            Action = action;
        }

        /// <summary>
        /// Gets or sets the action to execute during activation
        /// </summary>
        public Action<ActionView> Action { get; set; }

        /// <summary>
        /// Runs the action and then deactivates the view
        /// </summary>
        public override void Activate()
        {
            // The view passes itself so the action can inspect or change it before it closes.
            Action?.Invoke(this);

            // Deactivates right after the action, so the view never lives to be updated or drawn.
            Deactivate();
        }

        /// <summary>
        /// Draw nothing
        /// </summary>
        /// <param name="spriteBatch"></param>
        public override void Draw(SpriteBatch spriteBatch)
        {
        }

        /// <summary>
        /// Update nothing
        /// </summary>
        /// <param name="gameTime"></param>
        /// <param name="pressedKeys"></param>
        /// <param name="releasedKeys"></param>
        public override void Update(GameTime gameTime, IList<KeyType> pressedKeys, IList<KeyType> releasedKeys)
        {
        }

    }
}
