/*
 * Holds the HandCursor identifier, whose value equals its name through nameof.
 */
namespace Bradario.Fentedex.Content;

public sealed class UtilityImageNames
{
    public const string HandCursor = nameof(HandCursor);
}
