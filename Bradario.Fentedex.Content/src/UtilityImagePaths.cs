/*
 * Holds the HandCursor location under Utilities, sharing its identifier with UtilityImageNames.
 */
namespace Bradario.Fentedex.Content;

public sealed class UtilityImagePaths
{
    public const string HandCursor = "Utilities\\HandCursor";

}
