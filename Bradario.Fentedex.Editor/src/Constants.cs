/*
 * Defines two relative folder names for world files; nothing else here.
 */
namespace Bradario.Fentedex.Editor;

internal sealed class Constants
{
    public const string PackagedWorldFileBasePath = "PackagedWorlds";
    public const string ExpandedWorldDirectoryPath = "WorldFiles";
}
