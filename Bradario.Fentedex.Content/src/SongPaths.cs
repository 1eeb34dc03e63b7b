/*
 * Pairs the Intro song identifier with Music\dream, whose path lacks the name.
 */
namespace Bradario.Fentedex.Content;

public sealed class SongNames
{
    public const string Intro = nameof(Intro);
}

public sealed class SongPaths
{
    public const string Intro = "Music\\dream";
}
