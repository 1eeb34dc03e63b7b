/*
 * Keeps two parallel sets of string constants for character sprites: identifiers whose values
 * equal their own names through nameof, and backslash-separated locations under Characters.
 */
namespace Bradario.Fentedex.Content;

public static class CharacterTextureNames
{
    public const string FighterLeft = nameof(FighterLeft);
    public const string FighterRight = nameof(FighterRight);
    public const string Guy1Sprites = nameof(Guy1Sprites);
    public const string Guy2Sprites = nameof(Guy2Sprites);
    public const string Guy3Sprites = nameof(Guy3Sprites);
}

public static class CharacterTexturePaths
{
    /// <summary>
    /// Path tails cannot be derived from the identifiers by a rule: FighterLeft maps to
    /// fighter-left, while Guy1Sprites maps to Guy1-Sprites.
    /// </summary>
    public const string FighterLeft = "Characters\\fighter-left";
    public const string FighterRight = "Characters\\fighter-right";
    public const string Guy1Sprites = "Characters\\Guy1-Sprites";
    public const string Guy2Sprites = "Characters\\Guy2-Sprites";
    public const string Guy3Sprites = "Characters\\Guy3-Sprites";
}
