/*
 * Shows a bordered, scrollable-free form that lists editable properties under a centered title,
 * with an optional row of labeled actions beneath them. The constructor measures the font once to
 * fix the title position, row spacing and spacer widths, and Update and Draw share the selection
 * state it sets up. Update moves a single cursor down through the property rows and then onto the
 * action row, uses left and right to step numeric or selection values or to move between actions,
 * and on select either runs the chosen action or opens a keyboard view for text. Draw renders the
 * title, right-aligned labels, values and the action row from that same state.
 */
using System.Collections.Generic;
using System.Linq;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Bradario.Framework.GDK.Constants;
using Bradario.Framework.GDK.Extensions;
using Bradario.Framework.GDK.Model;

namespace Bradario.Framework.GDK.Controls.Views;

public class EditorView : WindowView
{
    private EditorView() { }

    /// <summary>
    /// Uses the Defaults colors for border, background, text and selected text.
    /// </summary>
    public EditorView(
        Rectangle bounds,
        SpriteFont font,
        string title,
        List<PropertyDefinition> properties,
        List<EditorViewAction> actions
    )
        : this(bounds, Defaults.BorderColor, Defaults.BackgroundColor, font, Defaults.TextColor, Defaults.SelectedTextColor, title, properties, actions) { }

    /// <summary>
    /// Passes an empty action list, so the action row has nothing to draw or invoke and left or
    /// right on it leaves the action index at 0.
    /// </summary>
    public EditorView(
        Rectangle bounds,
        Color borderColor,
        Color backgroundColor,
        SpriteFont font,
        Color textColor,
        Color selectedTextColor,
        string title,
        List<PropertyDefinition> properties
    )
        : this(bounds, borderColor, backgroundColor, font, textColor, selectedTextColor, title, properties, new List<EditorViewAction>()) { }

    public EditorView(
        Rectangle bounds,
        Color borderColor,
        Color backgroundColor,
        SpriteFont font,
        Color textColor,
        Color selectedTextColor,
        string title,
        List<PropertyDefinition> properties,
        List<EditorViewAction> actions
    )
        : base(bounds, borderColor, backgroundColor)
    {
        // Each property is cloned into a new list, so edits go to Properties and the caller's list
        // itself is not changed by this view.
        Properties = new(properties.Select(p => p.Clone()));

        TextColor = textColor;
        SelectedTextColor = selectedTextColor;
        // Horizontal middle of the content area; labels end here and the title and action row are
        // centered on it.
        CenterX = ContentBounds.X + (ContentBounds.Width / 2);
        TextFont = font;
        Title = title;

        var titleSize = TextFont.MeasureString(Title);
        // Centers the title by subtracting half its measured width, one Padding below the top of
        // the content area.
        TitleOrigin = new Point(CenterX - (int)titleSize.X / 2, ContentBounds.Y + Constants.Padding);
        FontHeight = (int)titleSize.Y;
        // Vertical step between rows: the title's measured height plus 4 pixels of Padding.
        TextPadding = FontHeight + Constants.Padding;
        ArrowSymbolWidth = (int)TextFont.MeasureString("< ").X;
        TextSpacerWidth = (int)TextFont.MeasureString("  ").X;
        SaveOptionXPosition = CenterX - (int)TextFont.MeasureString("SAVE").X / 2 - TextSpacerWidth;
        CancelOptionXPosition = CenterX + TextSpacerWidth;
        SelectedIndex = 0;
        // Requires at least one property, since indexing an empty list here throws.
        SelectedProperty = Properties[SelectedIndex];

        // Default for if there are no actions.
        ActionRowXOrigin = 0;

        Actions = actions;

        // Default Mappings.
        ControlScheme[Key.DPadLeft] = KeyType.Left;
        ControlScheme[Key.DPadRight] = KeyType.Right;
        ControlScheme[Key.DPadUp] = KeyType.Up;
        ControlScheme[Key.DPadDown] = KeyType.Down;
        ControlScheme[Key.ButtonA] = KeyType.Select;
        ControlScheme[Key.ButtonB] = KeyType.Back;
        ControlScheme[Key.ButtonSelect] = KeyType.None;
    }

    private int ArrowSymbolWidth { get; set; }

    private int CancelOptionXPosition { get; set; }

    private int CenterX { get; set; }

    private int FontHeight { get; set; }

    private int TextPadding { get; set; }

    private bool? SaveSelected { get; set; }

    private int SaveOptionXPosition { get; set; }

    /// <summary>
    /// Ranges from 0 to Properties.Count inclusive; the value Properties.Count stands for the
    /// action row.
    /// </summary>
    private int SelectedIndex { get; set; }

    /// <summary>
    /// Null while the action row is selected, which routes left and right to action navigation.
    /// </summary>
    private PropertyDefinition SelectedProperty { get; set; }

    private Color SelectedTextColor { get; set; }

    private SpriteFont TextFont { get; set; }

    private Color TextColor { get; set; }

    private int TextSpacerWidth { get; set; }

    private string Title { get; set; }

    private Point TitleOrigin { get; set; }

    private bool AreActionsSelected { get; set; }

    private int SelectedActionIndex { get; set; }

    private int ActionRowXOrigin { get; set; }

    protected List<EditorViewAction> Actions { get; set; }

    public List<PropertyDefinition> Properties { get; private set; }

    // If the SelectedIndex is set to "Properties.Count", then the action row is selected.
    public override void Update(GameTime gameTime, IList<KeyType> pressedKeys, IList<KeyType> releasedKeys)
    {
        // Set Action Positions.
        if (Actions != null && Actions.Count > 0)
        {
            // With labels 40 and 60 pixels wide and an 8-pixel spacer, the row is 40 + 60 + 8 =
            // 108 wide; with CenterX 100 the origin is 100 - 54 = 46.
            var totalActionWidth = Actions.Select(a => (int)TextFont.MeasureString(a.ActionLabel).X).Sum();
            var additionalSpace = (Actions.Count - 1) * TextSpacerWidth;
            ActionRowXOrigin = CenterX - (totalActionWidth + additionalSpace) / 2;
        }
        else
        {
            // With no actions the origin moves one spacer in from the content's left edge.
            ActionRowXOrigin = ContentBounds.X + TextSpacerWidth;
        }

        // Navigate Properties.
        var propertySelectionChanged = false;
        // Down can go one past the last property, which lands on the action row.
        if (pressedKeys.Contains(KeyType.Down) && SelectedIndex < Properties.Count)
        {
            SelectedIndex++;
            propertySelectionChanged = true;
        }

        if (pressedKeys.Contains(KeyType.Up) && SelectedIndex > 0)
        {
            SelectedIndex--;
            propertySelectionChanged = true;
        }

        if (propertySelectionChanged)
        {
            // Entering the action row always restarts at the first action.
            if (SelectedIndex == Properties.Count)
            {
                AreActionsSelected = true;
                SelectedActionIndex = 0;
                SelectedProperty = null;
            }
            else
            {
                AreActionsSelected = false;
                SelectedProperty = Properties[SelectedIndex];
            }
        }

        // Modify Property Values.
        var leftPressed = pressedKeys.Contains(KeyType.Left);
        var rightPressed = pressedKeys.Contains(KeyType.Right);
        if (leftPressed || rightPressed)
        {
            // A null property maps to None, which is how the action row is handled here; Text
            // properties are not changed by left or right.
            switch (SelectedProperty?.Type ?? PropertyDefinitionType.None)
            {
                case PropertyDefinitionType.Number:
                case PropertyDefinitionType.Selection:
                    var value = SelectedProperty.Value;

                    // Left and right are checked separately, so pressing both in one frame can
                    // cancel out; Minimum and Maximum bound the value inclusively.
                    if (leftPressed && value > SelectedProperty.Minimum)
                    {
                        value--;
                    }

                    if (rightPressed && value < SelectedProperty.Maximum)
                    {
                        value++;
                    }

                    SelectedProperty.Value = value;
                    break;

                case PropertyDefinitionType.None:
                    var selectedActionIndex = SelectedActionIndex;

                    if (leftPressed && selectedActionIndex > 0)
                    {
                        selectedActionIndex--;
                    }

                    if (rightPressed && selectedActionIndex < (Actions.Count - 1))
                    {
                        selectedActionIndex++;
                    }

                    SelectedActionIndex = selectedActionIndex;
                    break;
            }
        }

        if (pressedKeys.Contains(KeyType.Select))
        {
            // The range check keeps an empty action list from being indexed.
            if (AreActionsSelected && SelectedActionIndex >= 0 && SelectedActionIndex < Actions.Count)
            {
                Actions[SelectedActionIndex].Action.Invoke();
            }
            else if (SelectedProperty?.Type == PropertyDefinitionType.Text)
            {
                // The callback reads SelectedProperty when it runs, so the returned text goes to
                // whichever property is selected at that time.
                Game.ActiveViews.Add(Game.GetKeyboardView(ContentBounds.GetLowerHalf(), SelectedProperty.Label, SelectedProperty.Text, text =>
                {
                    SelectedProperty.Text = text;
                }));
            }
        }
    }

    public override void Draw(SpriteBatch spriteBatch)
    {
        base.Draw(spriteBatch);

        // Draw Title
        spriteBatch.DrawString(TextFont, Title, TitleOrigin.ToVector2(), TextColor);

        // Draw Properties
        var propertyStartPosition = TitleOrigin.Y + TextPadding;

        for (int i = 0; i < Properties.Count; i++)
        {
            var property = Properties[i];
            // Subtracting the label's width right-aligns every label against CenterX.
            var labelPosition = new Vector2(CenterX - TextFont.MeasureString(property.Label).X, propertyStartPosition + (i * TextPadding));

            spriteBatch.DrawString(TextFont, property.Label, labelPosition, TextColor);

            var valueColor = TextColor;
            var value = string.Empty;

            switch (property.Type)
            {
                case PropertyDefinitionType.Number:
                    value = property.Value.ToString();
                    break;

                case PropertyDefinitionType.Selection:
                    // For Selection properties, Value is an index into Selections.
                    value = property.Selections[property.Value];
                    break;

                case PropertyDefinitionType.Text:
                    if (string.IsNullOrEmpty(property.Text))
                    {
                        value = "\"[None]\"";
                    }
                    else if (property.Text.Length > 10)
                    {
                        // A 12-character text shows as its first 7 characters plus "...", keeping
                        // the shown text at 10 characters inside the quotes.
                        value = "\"" + property.Text.Substring(0, 7) + "...\"";
                    }
                    else
                    {
                        value = "\"" + (property.Text ?? string.Empty) + "\"";
                    }

                    break;
            }

            if (SelectedIndex == i)
            {
                // Arrows appear only on the side where the value can still move; otherwise two
                // spaces keep the width steady.
                value = (property.Value > property.Minimum ? "< " : "  ") + value + (property.Value < property.Maximum ? " >" : "  ");
                valueColor = SelectedTextColor;
            }
            else
            {
                value = "  " + value + "  ";
            }

            var valueSize = TextFont.MeasureString(value);
            // Centers the value, padded by two spacers, on the point a quarter of the content
            // width right of CenterX.
            var valuePosition = new Vector2(CenterX + ContentBounds.Width / 4 - (valueSize.X + (2 * TextSpacerWidth)) / 2, labelPosition.Y);

            spriteBatch.DrawString(TextFont, value, valuePosition, valueColor);
        }

        // Draw Actions.
        var actionStartPosition = propertyStartPosition + ((Properties.Count + 1) * TextPadding);
        // Actions sit one blank row below the last property, starting at the origin computed in
        // Update; before the first Update it is 0.
        var xPosition = ActionRowXOrigin;

        for (var i = 0; i < Actions.Count; i++)
        {
            var action = Actions[i];

            // The action highlight uses the Defaults colors rather than the instance colors passed
            // to the constructor.
            spriteBatch.DrawString(TextFont, action.ActionLabel, new Vector2(xPosition, actionStartPosition), AreActionsSelected && i == SelectedActionIndex ? Defaults.SelectedTextColor : Defaults.TextColor);
            xPosition += (int)TextFont.MeasureString(action.ActionLabel).X + TextSpacerWidth;
        }
    }

    private sealed class Constants
    {
        /// <summary>
        /// Pixel gap used above the title and added to the font height for each row.
        /// </summary>
        public const int Padding = 4;
    }

    private sealed class Defaults
    {
        public static readonly Color TextColor = Color.White;
        public static readonly Color SelectedTextColor = new Color(75, 0, 150);
        public static readonly Color BorderColor = Color.White;
        public static readonly Color BackgroundColor = Color.Black;
    }
}
