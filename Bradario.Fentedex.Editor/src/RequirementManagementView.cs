/*
 * Shows a window that lists a tile's walkable requirements and lets the user move through them,
 * open one, or start adding a new one. Each requirement is cloned from the tile when the view is
 * built. CurrentRequirementIndex drives the cursor: -1 is the "Add New Requirement" row, and 0 or
 * more is a list row. The add row exists only while there are fewer than eight requirements.
 * Update moves the cursor with wrap-around, opens a type-selection window or picks a requirement
 * on select, and uses Back to clear a selection or close the view. Draw renders the title, the add
 * row, and the numbered list, or "- None".
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Bradario.Common.Adapters;
using Bradario.Common.Constants;
using Bradario.Common.Controls;
using Bradario.Fentedex.Constants;
using Bradario.Fentedex.Interfaces;
using Bradario.Fentedex.Model;
using Bradario.Framework.GDK.Constants;
using Bradario.Framework.GDK.Controls.Views;
using System;
using System.Collections.Generic;

namespace Bradario.Fentedex.Editor
{
    public class RequirementManagementView : WindowView
    {
        #region Private Constants

        /// <summary>
        /// These are static fields, so TextHeight is measured once with the Defaults font when the
        /// class is first used.
        /// </summary>
        private sealed class Constants
        {
            public const int Padding = 3;
            public const int ComponentWidth = 360;
            public const int ComponentHeight = 450;

            /// <summary>
            /// Takes the rendered height of a single capital letter as the line height for every
            /// row.
            /// </summary>
            public static readonly int TextHeight = (int)Defaults.TextFont.MeasureString("A").Y;
        }

        private sealed class Defaults
        {
            public static readonly Color BorderColor = Color.White;
            public static readonly Color BackgroundColor = Color.Black;
            public static readonly SpriteFont TextFont = GlobalObjects.Fonts["MenuFont"];
            public static readonly Color TextColor = Color.White;
            public static readonly Color SelectedTextColor = new(75, 0, 150);
        }

        #endregion

        #region Constructors

        /// <summary>
        /// Private, so the view can only be built with bounds and a tile.
        /// </summary>
        private RequirementManagementView()
        {
        }

        /// <summary>
        /// The tile must not be null, because its WalkableRequirements are enumerated straight
        /// away.
        /// </summary>
        public RequirementManagementView(Rectangle bounds, Tile selectedTile) :
            base(bounds, Defaults.BorderColor, Defaults.BackgroundColor)
        {
            SelectedTile = selectedTile;
            Requirements = [];

            // Stores the result of Clone() for each requirement instead of the tile's own
            // instances.
            foreach (IRequirement requirement in SelectedTile.WalkableRequirements) 
            {
                Requirements.Add(requirement.Clone());
            }

            // Maps A to select, B to back, and S to advance for this view.
            ControlScheme[Key.A] = KeyType.MenuSelect;
            ControlScheme[Key.B] = KeyType.Back;
            ControlScheme[Key.S] = KeyType.MenuAdvance;

            // With no requirements the cursor starts on the "Add New Requirement" row.
            CurrentRequirementIndex = Requirements.Count > 0 ? 0 : -1;
        }

        #endregion

        #region Public Properties

        public static Bradario.Common.Model.Size Size { get => new(Constants.ComponentWidth, Constants.ComponentHeight); }

        #endregion

        #region Private Properties

        private Tile SelectedTile { get; set; }
        private List<IRequirement> Requirements { get; set; }
        /// <summary>
        /// A value of -1 means the "Add New Requirement" row; 0 to Count-1 points into
        /// Requirements.
        /// </summary>
        private int CurrentRequirementIndex { get; set; }
        /// <summary>
        /// Non-null while a requirement is opened. This turns off cursor movement, hides the list
        /// in Draw, and makes Back clear the selection instead of closing.
        /// </summary>
        private IRequirement SelectedRequirement { get; set; }
        private Menu NewRequirementsMenu { get; set; }

        #endregion

        #region Private Methods

        private void NewRequirementMenu_TypeSelected(object sender, EventArgs e)
        {

        }

        #endregion

        #region Public Methods

        public override void Update(GameTime gameTime, IList<KeyType> pressedKeys, IList<KeyType> releasedKeys)
        {
            // The lowest reachable index. It is -1 while the add row is shown, and 0 once there
            // are eight or more requirements, so the cursor can't rest on a hidden row.
            int minValue = Requirements.Count < 8 ? -1 : 0;

            if (SelectedRequirement == null && pressedKeys.Contains(KeyType.MenuUp))
            {
                // Moving up from the lowest index wraps to the last row. With three requirements,
                // -1 goes to 2. With none, Count-1 is also -1, so the cursor stays on the add row.
                if (CurrentRequirementIndex > minValue)
                {
                    CurrentRequirementIndex -= 1;
                }
                else
                {
                    CurrentRequirementIndex = Requirements.Count - 1;
                }
            }

            if (SelectedRequirement == null && pressedKeys.Contains(KeyType.MenuDown))
            {
                // Moving down from the last row wraps to minValue. With three requirements, 2 goes
                // back to -1. With eight, 7 goes back to 0.
                if (CurrentRequirementIndex < Requirements.Count - 1)
                {
                    CurrentRequirementIndex += 1;
                }
                else
                {
                    CurrentRequirementIndex = minValue;
                }
            }

            if (pressedKeys.Contains(KeyType.MenuSelect))
            {
                if (SelectedRequirement == null)
                {
                    if (CurrentRequirementIndex == -1)
                    {
                        // Builds the choices for the pop-up that picks a requirement type.
                        MenuOptions options = MenuOptions.Empty;

                        var requirementTypes = EnumAdapter.ToList<RequirementType>();
                        // Drops the first value that EnumAdapter returns for RequirementType, so
                        // it is never offered.
                        requirementTypes.RemoveAt(0);

                        foreach (RequirementType requirementType in requirementTypes)
                        {
                            options.Add(new MenuOption(requirementType.ToString(), true, NewRequirementMenu_TypeSelected));
                        }

                        // A blank row that can't be selected separates the type choices from
                        // Cancel.
                        options.Add(new MenuOption(string.Empty, false));
                        options.Add(new MenuOption("Cancel", true, NewRequirementMenu_TypeSelected));

                        NewRequirementsMenu = new Menu("Select New Requirement Type", options);
                        NewRequirementsMenu.SelectedIndex = 0;

                        // Opens at a fixed screen rectangle with the same 360x450 size as this
                        // view. It is set to close on both back and select.
                        WindowedSelectionView windowedSelectionView =
                            new(NewRequirementsMenu,
                            Defaults.TextFont,
                            new Rectangle(344, 92, 360, 450),
                            Defaults.BorderColor,
                            Defaults.BackgroundColor,
                            Defaults.TextColor,
                            Defaults.SelectedTextColor)
                            {
                                CloseOnBack = true,
                                CloseOnSelect = true,
                                Orientation = Orientation.Vertical
                            };

                        // The pop-up needs its own key mapping; it does not share this view's
                        // scheme.
                        windowedSelectionView.ControlScheme[Key.A] = KeyType.MenuSelect;
                        windowedSelectionView.ControlScheme[Key.B] = KeyType.Back;
                        windowedSelectionView.ControlScheme[Key.S] = KeyType.MenuAdvance;

                        Game.ActiveViews.Add(windowedSelectionView);
                    }
                    else
                    {
                        // The index is known to be valid here: -1 was handled above, and
                        // navigation keeps it within 0 to Count-1.
                        SelectedRequirement = Requirements[CurrentRequirementIndex];
                    }
                }
            }

            // This is checked after select. If Select and Back are pressed in the same frame, the
            // requirement just opened is cleared again.
            if (pressedKeys.Contains(KeyType.Back))
            {
                if (SelectedRequirement == null)
                {
                    Deactivate();
                }
                else
                {
                    SelectedRequirement = null;
                }
            }
        }

        public override void Draw(SpriteBatch spriteBatch)
        {
            base.Draw(spriteBatch);

            // All text is inset by Padding from the content area.
            var startPosition = new Point(
                this.ContentBounds.X + Constants.Padding,
                this.ContentBounds.Y + Constants.Padding);

            spriteBatch.DrawString(Defaults.TextFont, "Manage Requirements", startPosition.ToVector2(), Color.White);

            if (SelectedRequirement == null)
            {
                // The add row sits one line plus padding below the title.
                Point addRequirementPosition = new(startPosition.X, startPosition.Y + Constants.TextHeight + Constants.Padding);

                // At eight or more requirements the add row is not drawn, which matches minValue
                // in Update.
                if (Requirements.Count < 8)
                {
                    Color addTextColor = CurrentRequirementIndex == -1 ? Defaults.SelectedTextColor : Defaults.TextColor;
                    spriteBatch.DrawString(Defaults.TextFont, "Add New Requirement", addRequirementPosition.ToVector2(), addTextColor);
                }

                // The list always starts below the add row's slot, so a full list keeps a blank
                // line where that row would be.
                Point requirementsPosition = new(startPosition.X, addRequirementPosition.Y + Constants.TextHeight + Constants.Padding);

                if (Requirements.Count > 0)
                {
                    for (int i = 0; i < Requirements.Count; i++)
                    {
                        // Numbers are 1-based. Row i is drawn i × (TextHeight + 3) below the list
                        // start, so the third row (i = 2) sits 2 × (TextHeight + 3) down.
                        string requirementText = string.Format("{0}. {1}", i + 1, Requirements[i].ToString());
                        Color textColor = CurrentRequirementIndex == i ? Defaults.SelectedTextColor : Defaults.TextColor;
                        spriteBatch.DrawString(Defaults.TextFont, requirementText, new Vector2(requirementsPosition.X, requirementsPosition.Y + ((Constants.TextHeight + Constants.Padding) * i)), textColor);
                    }
                }
                else
                {
                    spriteBatch.DrawString(Defaults.TextFont, "- None", requirementsPosition.ToVector2(), Defaults.TextColor);
                }
            }
        }

        #endregion
    }
}
