/*
 * A View whose activation, update, drawing and deactivation all do nothing, for use wherever a
 * View instance is needed but no behavior or output is wanted.
 */
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Bradario.Framework.GDK.Constants;

namespace Bradario.Framework.GDK.Architecture
{
    public class EmptyView : View
    {
        public override void Activate()
        {
            // no activation needed.
        }

        public override void Update(GameTime gameTime, IList<KeyType> pressedKeys, IList<KeyType> releasedKeys)
        {
            // no update
        }

        public override void Draw(SpriteBatch spriteBatch)
        {
            // no draw
        }

        public override void Deactivate()
        {
            // no deactivation activity
        }
    }
}
