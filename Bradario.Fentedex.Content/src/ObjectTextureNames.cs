/*
 * Pairs identifier Tree1, through nameof, with a lowercase images\objects path.
 */
namespace Bradario.Fentedex.Content;

public static class ObjectTexturePaths
{
    public const string Tree1 = "images\\objects\\tree1";
}

public static class ObjectTextureNames
{
    public const string Tree1 = nameof(Tree1);
}
