/*
 * Shows a menu inside a bordered window drawn by WindowView: a wrapped title, a gap, then options
 * stacked or in a row, with an optional pointer texture beside the selected one. It maps ButtonA
 * to Select and ButtonB to Back, and it wraps the title only when it is activated from an inactive
 * state. During navigation it skips options whose IsSelectable is false and draws those options in
 * a faded color. Update handles Back, then Select, then direction keys, taking one branch per
 * frame.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Graphics;
using Bradario.Common.Constants;
using Bradario.Common.Controls;
using Bradario.Framework.GDK.Constants;
using Bradario.Framework.GDK.Extensions;

namespace Bradario.Framework.GDK.Controls.Views;

public class WindowedSelectionView : WindowView
{
    /// <summary>
    /// Parameterless construction goes through the full constructor with an empty menu, no font,
    /// and empty bounds and colors.
    /// </summary>
    private WindowedSelectionView() : this(Menu.Empty, default(SpriteFont), Rectangle.Empty, new Color(), new Color(), new Color(), new Color())
    {
    }

    protected WindowedSelectionView(SpriteFont font, Rectangle bounds, Color borderColor, Color backgroundColor, Color textColor, Color selectedTextColor)
        : this(Menu.Empty, font, bounds, borderColor, backgroundColor, textColor, selectedTextColor)
    {
    }

    /// <summary>
    /// Defaults to closing on Back and staying open after a selection.
    /// </summary>
    public WindowedSelectionView(
        Menu menu, SpriteFont font, Rectangle bounds, Color borderColor,
        Color backgroundColor, Color textColor, Color selectedTextColor)
        : this(menu, font, bounds, borderColor, backgroundColor, textColor, selectedTextColor, true, false)
    {
    }

    public WindowedSelectionView(
        Menu menu, SpriteFont font, Rectangle bounds, Color borderColor, Color backgroundColor, Color textColor,
        Color selectedTextColor, bool closeOnBack, bool closeOnSelect) : base(bounds, borderColor, backgroundColor)
    {
        // Menu is a plain property here, so no wrapping happens until Activate.
        Menu = menu;
        Font = font;
        TextColor = textColor;
        SelectedTextColor = selectedTextColor;

        CloseOnBack = closeOnBack;
        CloseOnSelect = closeOnSelect;
        Orientation = Orientation.Vertical;
        // SpacerLength is not set, so options in a row touch unless a subclass assigns a gap.
        MenuVolume = 1.0f;

        // Adding or overwriting makes ButtonA mean Select and ButtonB mean Back whatever the
        // scheme held before.
        if (!ControlScheme.ContainsKey(Key.ButtonA))
        {
            ControlScheme.Add(Key.ButtonA, KeyType.Select);
        }
        else
        {
            ControlScheme[Key.ButtonA] = KeyType.Select;
        }

        if (!ControlScheme.ContainsKey(Key.ButtonB))
        {
            ControlScheme.Add(Key.ButtonB, KeyType.Back);
        }
        else
        {
            ControlScheme[Key.ButtonB] = KeyType.Back;
        }
    }

    /// <summary>
    /// Wrapped title, set by Activate and drawn by Draw.
    /// </summary>
    private string FormattedTitle { get; set; }

    #region Publicly Settable Properties
    protected Menu Menu { get; set; }
    protected float SpacerLength { get; set; }
    public Orientation Orientation { get; set; }
    public SpriteFont Font { get; set; }
    public Color TextColor { get; set; }
    public Color SelectedTextColor { get; set; }

    /// <summary>
    /// Drawn beside the selected option, one line high; none is drawn while it is null.
    /// </summary>
    public Texture2D PointerTexture { get; set; }
    public bool CloseOnSelect { get; set; }
    public SoundEffect MenuChangeSound { get; set; }
    public SoundEffect MenuSelectedSound { get; set; }
    public float MenuVolume { get; set; }
    #endregion

    /// <summary>
    /// Greedy wrap: a line grows one character at a time until it is wider than Bounds.Width - 23
    /// pixels, then breaks at its last space, or mid-word when there is none. Explicit newlines
    /// also break lines, and an empty line becomes a single space.
    /// </summary>
    private string wrapText(string input)
    {
        IList<string> list = new List<string>();

        if (!string.IsNullOrEmpty(input))
        {
            do
            {
                int textLengthLocation = 0;
                int textLengthPixels = 0;

                do
                {
                    // Newline characters breaks any text into a new line.
                    if (input[textLengthLocation] == '\n')
                    {
                        string line = input.Remove(textLengthLocation);
                        list.Add(string.IsNullOrEmpty(line) ? " " : line);
                        // Removes the line and its newline, so a newline at position 0 cannot
                        // loop forever.
                        input = input.Remove(0, textLengthLocation + 1);
                        textLengthLocation = 0;
                        textLengthPixels = 0;
                    }
                    else
                    {
                        textLengthLocation++;
                        textLengthPixels = (int)Font.MeasureString(input.Remove(textLengthLocation, input.Length - textLengthLocation)).X;
                    }
                }
                while (textLengthLocation < input.Length && textLengthPixels <= Bounds.Width - 23);

                // Reached either by running out of width before the text ended or by the final
                // character overflowing; both cases need a break.
                if (textLengthLocation < input.Length || textLengthPixels > Bounds.Width - 23)
                {
                    int lastSpace = input.Substring(0, textLengthLocation).LastIndexOf(' ');

                    // Example: if "Save your game" overflows at 10 characters, the last space
                    // within "Save your " is at index 9. So "Save your" becomes the line and
                    // "game" continues.
                    if (lastSpace >= 0)
                    {
                        list.Add(input.Remove(lastSpace));
                        input = input.Remove(0, lastSpace + 1);
                    }
                    else
                    {
                        // The last character measured overflowed, so it starts the next line; a
                        // line keeps at least one character.
                        textLengthLocation = Math.Max(textLengthLocation - 1, 1);
                        list.Add(input.Remove(textLengthLocation));
                        input = input.Remove(0, textLengthLocation);
                    }
                }
                else
                {
                    // The remaining text fits on one line, which ends the wrap.
                    list.Add(input);
                    input = string.Empty;
                }
            } while (!string.IsNullOrEmpty(input));
        }

        return string.Join("\n", list.ToArray());
    }

    private void PlayMenuChangeSound()
    {
        if (MenuChangeSound != null)
        {
            MenuChangeSound.Play(MenuVolume, 0, 0);
        }
    }

    private void PlayMenuSelectedSound()
    {
        if (MenuSelectedSound != null)
        {
            MenuSelectedSound.Play(MenuVolume, 0, 0);
        }
    }

    public override void Activate()
    {
        // Guarded so that activating an already-active view neither rewraps the title nor repeats
        // the base activation.
        if (!IsActive)
        {
            base.Activate();
            FormattedTitle = wrapText(Menu.Title);
        }
    }

    public override void Update(GameTime gameTime, IList<KeyType> pressedKeys, IList<KeyType> releasedKeys)
    {
        // Back takes priority over Select, and either one skips navigation for this frame.
        if (pressedKeys.Contains(KeyType.Back) && CloseOnBack)
        {
            Menu.CloseMenu();
            Deactivate();
        }
        else if (pressedKeys.Contains(KeyType.Select))
        {
            // The selected sound plays before the option's Select is called.
            PlayMenuSelectedSound();
            Menu.SelectedOption.Select(true);

            if (CloseOnSelect)
            {
                Deactivate();
            }
        }
        else
        {
            foreach (KeyType key in pressedKeys)
            {
                switch (key)
                {
                    case KeyType.Up:
                    case KeyType.Left:
                        // The change sound plays once per key press, however many unselectable
                        // options are skipped.
                        PlayMenuChangeSound();
                        Menu.Advance(-1);

                        // Keeps stepping in the same direction until a selectable option is
                        // reached. A menu with no selectable option keeps its selection.
                        while (Menu.Options.Any(o => o.IsSelectable) && !Menu.Options[Menu.SelectedIndex].IsSelectable)
                        {
                            Menu.Advance(-1);
                        }
                        break;
                    case KeyType.Down:
                    case KeyType.Right:
                        PlayMenuChangeSound();
                        Menu.Advance(1);

                        // If the first Advance(1) lands on an unselectable option, the loop calls
                        // it again until SelectedIndex refers to a selectable one. For example,
                        // from A past an unselectable B on to a selectable C.
                        while (Menu.Options.Any(o => o.IsSelectable) && !Menu.Options[Menu.SelectedIndex].IsSelectable)
                        {
                            Menu.Advance(1);
                        }
                        break;
                }
            }
        }
    }

    public override void Draw(SpriteBatch spriteBatch)
    {
        // The window frame is drawn first so the text lands on top of it.
        base.Draw(spriteBatch);

        Vector2 titlePosition = new Vector2(Bounds.X + 12, Bounds.Y + 10);
        // Twice the wrapped title's height, which leaves a gap as tall as the title before the
        // options. A one-line title 20 pixels tall puts the options 40 pixels below the title's
        // top.
        float titleHeight = Font.MeasureString(FormattedTitle).Y * 2;
        spriteBatch.DrawString(Font, FormattedTitle, titlePosition, TextColor);

        float offsetX = 0;

        foreach (MenuOption option in Menu.Options)
        {
            Color optionColor = option.IsSelected ? SelectedTextColor : TextColor;
            Vector2 optionPosition = new Vector2(0, 0);

            switch (Orientation)
            {
                case Orientation.Horizontal:
                    optionPosition = new Vector2(titlePosition.X + offsetX, titlePosition.Y + titleHeight);
                    offsetX += Font.MeasureString(option.Text).X + SpacerLength;
                    break;
                case Orientation.Vertical:
                    optionPosition = new Vector2(titlePosition.X, titlePosition.Y + titleHeight + (option.Index * Font.LineSpacing));
                    break;
            }
            // Unselectable options keep their selected or normal color, but in faded form.
            spriteBatch.DrawString(Font, option.Text, optionPosition, option.IsSelectable ? optionColor : optionColor.GetFadedColor());
            if (option.IsSelected && PointerTexture != null)
            {
                // A square LineSpacing pixels wide, placed immediately left of the option text and
                // top-aligned with it.
                spriteBatch.Draw(PointerTexture, new Rectangle((int)optionPosition.X - Font.LineSpacing, (int)optionPosition.Y, Font.LineSpacing, Font.LineSpacing), Color.White);
            }
        }
    }

    public override void Deactivate()
    {
        base.Deactivate();
    }

    private sealed class Defaults
    {
        public static readonly Color BorderColor = Color.Blue;
        public static readonly Color BackgroundColor = Color.Black;
        public static readonly Color TextColor = Color.DarkGray;
        public static readonly Color SelectedTextColor = new Color(75, 0, 150);
    }
}
