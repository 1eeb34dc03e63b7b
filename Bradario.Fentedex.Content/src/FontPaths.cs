/*
 * Pairs font identifiers, whose values equal their names through nameof, with backslash-separated
 * locations under Fonts.
 */
namespace Bradario.Fentedex.Content;

public sealed class FontNames
{
    public const string TextFont = nameof(TextFont);
    public const string MenuFont = nameof(MenuFont);
    public const string SmallMenuFont = nameof(SmallMenuFont);
    public const string TinyMenuFont = nameof(TinyMenuFont);
    public const string KeyboardFont = nameof(KeyboardFont);
}

public sealed class FontPaths
{
    /// <summary>
    /// Path tails do not contain the identifiers, and the declaration order differs from FontNames,
    /// which has no effect on values.
    /// </summary>
    public const string MenuFont = "Fonts\\Terminal-Bold-10";
    public const string SmallMenuFont = "Fonts\\Miramonte-Bold-10";
    public const string TinyMenuFont = "Fonts\\Miramonte-Bold-8";
    public const string TextFont = "Fonts\\Pericles";
    public const string KeyboardFont = "Fonts\\Miramonte-Bold-14";
}
