/*
 * A view that edits one tile action and exposes the result.
 */
using Bradario.Fentedex.Model;
using Bradario.Framework.GDK.Architecture;

namespace Bradario.Fentedex.Editor.Components;

public interface ITileActionEditor : IView {
	TileAction TileAction { get; }
}
