/*
 * Declares an empty TileActionEditor class in the editor model namespace.
 */
using Bradario.Fentedex.Editor.Components;

namespace Bradario.Fentedex.Editor.Model;

public class TileActionEditor {
}
