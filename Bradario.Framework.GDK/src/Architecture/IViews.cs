/*
 * Contract for a list of views with extra members to add views in bulk, pass on a graphics device
 * or game, and deactivate all views at once.
 */
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Bradario.Framework.GDK.Architecture
{
    public interface IViews : IList<IView>
    {
        IList<IView> Items { get; }

        void AddRange(IEnumerable<IView> views);

        void WithGraphicsDevice(GraphicsDevice graphics);

        void WithGame(Game game);

        void DeactivateAll();
    }
}
