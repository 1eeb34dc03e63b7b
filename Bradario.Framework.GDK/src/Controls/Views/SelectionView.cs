/*
 * Shows a menu as a wrapped title with its options below it, either stacked or in a row, and turns
 * pressed keys into menu actions. The constructor maps ButtonA to Select and ButtonB to Back in
 * the control scheme. Assigning Menu wraps the title to the width of Bounds using Font. Each
 * Update takes one branch: close on Back, select on Select, or step the selection once per
 * direction key. Draw then paints the title and colors the selected option differently.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Graphics;
using Bradario.Common.Constants;
using Bradario.Common.Controls;
using Bradario.Framework.GDK.Architecture;
using Bradario.Framework.GDK.Constants;

namespace Bradario.Framework.GDK.Controls.Views;

public class SelectionView : View
{
    /// <summary>
    /// Backing field for Menu, so every assignment goes through the setter that rewraps the title.
    /// </summary>
    private Menu _menu;
    /// <summary>
    /// Chains to the main constructor with a default font, so SpacerLength starts at 0 unless a
    /// subclass sets it.
    /// </summary>
    protected SelectionView() : this(Menu.Empty, default(SpriteFont), Rectangle.Empty, new Color(), new Color())
    {
    }

    protected SelectionView(SpriteFont font, Rectangle bounds, Color textColor, Color selectedTextColor) : this(
        Menu.Empty, font, bounds, textColor, selectedTextColor)
    {
    }

    public SelectionView(Menu menu, SpriteFont font, Rectangle bounds, Color textColor, Color selectedTextColor)
    {
        Bounds = bounds;
        Font = font;
        TextColor = textColor;
        SelectedTextColor = selectedTextColor;

        CloseOnBack = true;
        CloseOnSelect = false;
        Orientation = Orientation.Vertical;
        // The gap between options in a horizontal row is the width of two spaces in this font, or
        // 0 when there is no font.
        SpacerLength = Font?.MeasureString("  ").X ?? 0;
        MenuVolume = 1.0f;
        // Assigned last because the setter wraps the title with Font and Bounds.Width, so both
        // must already be set.
        Menu = menu;

        // Adding or overwriting makes ButtonA mean Select and ButtonB mean Back whatever the
        // scheme held before, without throwing on a key that already exists.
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
    /// Title text with line breaks inserted by wrapText; Draw uses this instead of Menu.Title.
    /// </summary>
    private string FormattedTitle { get; set; }

    protected Rectangle Bounds { get; private set; }
    protected Menu Menu
    {
        get => _menu;
        set
        {
            _menu = value;
            FormattedTitle = wrapText(_menu.Title);
        }
    }

    protected Orientation Orientation { get; set; }
    protected float SpacerLength { get; set; }

    #region Publicly Settable Properties
    public SpriteFont Font { get; set; }
    public Color TextColor { get; set; }
    public Color SelectedTextColor { get; set; }
    public bool CloseOnBack { get; set; }
    public bool CloseOnSelect { get; set; }
    public SoundEffect MenuChangeSound { get; set; }
    public SoundEffect MenuSelectedSound { get; set; }
    public float MenuVolume { get; set; }
    #endregion

    /// <summary>
    /// Greedy word wrap: a line grows one character at a time, measured with Font, until it is
    /// wider than Bounds.Width - 23 pixels or the text ends. It then breaks at the last space seen,
    /// or mid-word if there is none. Explicit newlines also force breaks, and an empty line before
    /// a newline becomes a single space so it still takes up height. Lines are joined with '\n',
    /// and null or empty input returns an empty string.
    /// </summary>
    private string wrapText(string input)
    {
        IList<string> list = new List<string>();

        if (!string.IsNullOrEmpty(input))
        {
            do
            {
                int textLengthLocation = 0;
                int textLengthPixels;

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

                // True when the inner loop stopped because the line grew too wide, not because the
                // text ran out.
                if (textLengthLocation < input.Length || textLengthPixels > Bounds.Width - 23)
                {
                    // Example: with Bounds.Width 200 the limit is 177 pixels. If the prefix first
                    // exceeds it at 15 characters and the last space within them is at index 12,
                    // characters 0 to 11 become the line and the text resumes at index 13,
                    // dropping the space.
                    int lastSpace = input.Substring(0, textLengthLocation).LastIndexOf(' ');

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
                    list.Add(input);
                    input = string.Empty;
                }
            }
            while (!string.IsNullOrEmpty(input));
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

    /// <summary>
    /// Rewraps the title so it follows the current Font and Menu.Title at the moment of activation.
    /// </summary>
    public override void Activate()
    {
        IsActive = true;
        FormattedTitle = wrapText(Menu.Title);
    }

    public override void Update(GameTime gameTime, IList<KeyType> pressedKeys, IList<KeyType> releasedKeys)
    {
        // Back takes priority over Select, and either one skips navigation for that frame; Back
        // acts only while CloseOnBack is set.
        if (pressedKeys.Contains(KeyType.Back) && CloseOnBack)
        {
            Menu.CloseMenu();
            Deactivate();
        }
        else if (pressedKeys.Contains(KeyType.Select))
        {
            Menu.SelectedOption.Select(true);
            PlayMenuSelectedSound();

            if (CloseOnSelect)
            {
                Deactivate();
            }
        }
        else
        {
            // Keys are handled in list order, and each direction key steps the selection and plays
            // the change sound once.
            foreach (KeyType key in pressedKeys)
            {
                switch (key)
                {
                    case KeyType.Up:
                    case KeyType.Left:
                        Menu.Advance(-1);
                        PlayMenuChangeSound();
                        break;
                    case KeyType.Down:
                    case KeyType.Right:
                        Menu.Advance(1);
                        PlayMenuChangeSound();
                        break;
                }
            }
        }
    }

    public override void Draw(SpriteBatch spriteBatch)
    {
        // The title sits 12 pixels in from the left of Bounds and 10 from its top; options start
        // directly under the title's measured height.
        Vector2 titlePosition = new Vector2(Bounds.X + 12, Bounds.Y + 10);
        float titleHeight = Font.MeasureString(FormattedTitle).Y;
        spriteBatch.DrawString(Font, FormattedTitle, titlePosition, TextColor);

        float offsetX = 0;

        foreach (MenuOption option in Menu.Options)
        {
            Color optionColor = option.IsSelected ? SelectedTextColor : TextColor;
            Vector2 optionPosition = new Vector2(0, 0);

            switch (Orientation)
            {
                case Orientation.Horizontal:
                    // In a row, each option starts after the measured widths of the options before
                    // it, plus SpacerLength for each of them.
                    optionPosition = new Vector2(titlePosition.X + offsetX, titlePosition.Y + titleHeight);
                    offsetX += Font.MeasureString(option.Text).X + SpacerLength;
                    break;
                case Orientation.Vertical:
                    // In a column, the row comes from the option's Index times the font's line
                    // spacing, not from its position in Options.
                    optionPosition = new Vector2(titlePosition.X, titlePosition.Y + titleHeight + (option.Index * Font.LineSpacing));
                    break;
            }
            spriteBatch.DrawString(Font, option.Text, optionPosition, optionColor);
        }
    }

    public override void Deactivate()
    {
        IsActive = false;
    }
}
