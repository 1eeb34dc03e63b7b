/*
 * Holds the settings for a keyboard view: the normal and shifted character sets, placeholder text
 * and color, text and key colors, bounds and font, with nullable members left unset until
 * assigned.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Bradario.Framework.GDK.Controls.Views;

public class KeyboardViewOptions
{
    public string? NormalCharacters { get; set; }

    public string? ShiftCharacters { get; set; }

    public string? Placeholder { get; set; }

    public Color? PlaceholderColor { get; set; }

    public Color? TextColor { get; set; }

    public Rectangle Bounds { get; set; }

    public SpriteFont Font { get; set; }

    public Color? KeyBorderColor { get; set; }

    public Color? KeyBackgroundColor { get; set; }

    public Color? KeyTextColor { get; set; }
}
