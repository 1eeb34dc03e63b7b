/*
 * Lets the user choose a new map width and height in steps of 20, then resizes the map after a
 * YES/NO confirmation. The menu has four rows: width, height, SAVE and CANCEL. Left and Right
 * change only the width and height rows. The width and height row texts are rewritten from the
 * proposed values in the constructor and again after every Update. SAVE opens a confirmation
 * window, and its YES handler calls Map.Resize and closes this view. Back or CANCEL closes the
 * view without resizing.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Bradario.Common.Constants;
using Bradario.Common.Controls;
using Bradario.Fentedex.Model;
using Bradario.Framework.GDK.Constants;
using Bradario.Framework.GDK.Controls.Views;
using System;
using System.Collections.Generic;

namespace Bradario.Fentedex.Editor
{
    public class ResizeMapView : WindowView
    {
        #region Constructors

        private ResizeMapView()
        {
        }

        /// <summary>
        /// Both proposed sizes start at the map's current values, which do not have to be multiples
        /// of 20.
        /// </summary>
        public ResizeMapView(Rectangle bounds, Map map) :
            base(bounds, Defaults.BorderColor, Defaults.BackgroundColor)
        {
            Map = map;

            ProposedWidth = map.Width;
            ProposedHeight = map.Height;

            // Arrow keys are mapped here because Update reads MenuUp, MenuDown, MenuLeft and
            // MenuRight.
            ControlScheme[Key.A] = KeyType.MenuSelect;
            ControlScheme[Key.B] = KeyType.Back;
            ControlScheme[Key.Up] = KeyType.MenuUp;
            ControlScheme[Key.Down] = KeyType.MenuDown;
            ControlScheme[Key.Left] = KeyType.MenuLeft;
            ControlScheme[Key.Right] = KeyType.MenuRight;


            // The first two rows start empty and get their text from UpdateOptionTexts. Update's
            // switch statements rely on width being index 0 and height index 1.
            MenuOptions menuOptions = MenuOptions.Empty;
            menuOptions.Add(new MenuOption(string.Empty, isSelectable: true));
            menuOptions.Add(new MenuOption(string.Empty, isSelectable: true));
            menuOptions.Add(new MenuOption("SAVE", isSelectable: true, Menu_SaveSelected));
            menuOptions.Add(new MenuOption("CANCEL", isSelectable: true, Menu_CloseSelected));

            Menu = new Menu(menuOptions)
            {
                SelectedIndex = 0
            };

            UpdateOptionTexts();
        }

        #endregion

        #region Private Constants

        private sealed class Constants
        {
            public static int SpacerLength = (int)Defaults.TextFont.MeasureString("  ").X;
        }

        private sealed class Defaults
        {
            public static SpriteFont TextFont = GlobalObjects.Fonts["MenuFont"];
            public static Color TextColor = Color.White;
            public static Color SelectedTextColor = new(75, 0, 150);
            public static Color BorderColor = Color.White;
            public static Color BackgroundColor = Color.Black;
        }

        #endregion

        #region Private Properties

        private Map Map { get; set; }
        private Menu Menu { get; set; }
        private int ProposedWidth { get; set; }
        private int ProposedHeight { get; set; }

        #endregion

        #region Private Methods

        /// <summary>
        /// Integer division gives the map count, so 250 shows "250 (12 MAPS)" and 10 shows "10 (0
        /// MAPS)".
        /// </summary>
        private void UpdateOptionTexts()
        {
            Menu.Options[0].Text = $"WIDTH:  {ProposedWidth} ({ProposedWidth / 20} MAPS)";
            Menu.Options[1].Text = $"HEIGHT: {ProposedHeight} ({ProposedHeight / 20} MAPS)";
        }

        /// <summary>
        /// Falls back to a new "grass1" tile when the map has no FillTile. Resize takes the height
        /// first and the width second.
        /// </summary>
        private void ConfirmationMenu_YesSelected(object sender, EventArgs e)
        {
            Tile fillTile = this.Map?.FillTile ?? new Tile("grass1");
            Map.Resize(ProposedHeight, ProposedWidth, fillTile);
            Deactivate();
        }

        /// <summary>
        /// Resizing needs a second step: this opens a YES/NO window, and only YES has a handler
        /// that resizes.
        /// </summary>
        private void Menu_SaveSelected(object sender, EventArgs e)
        {
            MenuOptions options = MenuOptions.Empty;
            options.Add(new MenuOption("YES", true, ConfirmationMenu_YesSelected));
            options.Add(new MenuOption("NO", true));

            // SelectedIndex 1 starts the cursor on NO.
            Menu confirmationMenu = new Menu("ARE YOU SURE?", options)
            {
                SelectedIndex = 1
            };

            WindowedSelectionView view = new
                (confirmationMenu,
                Defaults.TextFont,
                new Rectangle(324, 117, 400, 100),
                Defaults.BorderColor,
                Defaults.BackgroundColor,
                Defaults.TextColor,
                Defaults.SelectedTextColor, true, true)
            {
                Orientation = Orientation.Vertical
            };

            // Only A and B are mapped on the confirmation window.
            view.ControlScheme[Key.A] = KeyType.MenuSelect;
            view.ControlScheme[Key.B] = KeyType.Back;

            Game.ActiveViews.Add(view);
        }

        /// <summary>
        /// Closing drops the proposed sizes; the map is left unchanged.
        /// </summary>
        private void Menu_CloseSelected(object sender, EventArgs e)
        {
            Deactivate();
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// base.Update runs first. Back does not return early, so the rest of the keys are still
        /// handled in the same frame.
        /// </summary>
        public override void Update(GameTime gameTime, IList<KeyType> pressedKeys, IList<KeyType> releasedKeys)
        {
            base.Update(gameTime, pressedKeys, releasedKeys);

            if (pressedKeys.Contains(KeyType.Back))
            {
                Deactivate();
            }

            if (pressedKeys.Contains(KeyType.MenuSelect))
            {
                // On the width and height rows this calls Select on an option that has no handler.
                // On SAVE or CANCEL it runs that row's handler.
                Menu.SelectedOption.Select(true);
            }

            // Up and Down are handled before Left and Right, so pressing Down and Right together
            // moves the cursor first and then changes the newly selected row.
            if (pressedKeys.Contains(KeyType.MenuUp))
            {
                Menu.Advance(-1);
            }

            if (pressedKeys.Contains(KeyType.MenuDown))
            {
                Menu.Advance(1);
            }

            if (pressedKeys.Contains(KeyType.MenuLeft))
            {
                switch (Menu.SelectedIndex)
                {
                    case 0:
                        // A size is lowered only from 40 upward, so 40 becomes 20 and 20 stays
                        // put. A starting value of 30 can't be lowered at all.
                        if (ProposedWidth >= 40)
                        {
                            ProposedWidth -= 20;
                        }
                        break;

                    case 1:
                        if (ProposedHeight >= 40)
                        {
                            ProposedHeight -= 20;
                        }
                        break;
                }
            }

            if (pressedKeys.Contains(KeyType.MenuRight))
            {
                switch (Menu.SelectedIndex)
                {
                    case 0:
                        // A size is raised only up to 380, so 380 becomes 400 and 400 stays put. A
                        // starting value of 390 can't be raised.
                        if (ProposedWidth <= 380)
                        {
                            ProposedWidth += 20;
                        }
                        break;
                    case 1:
                        if (ProposedHeight <= 380)
                        {
                            ProposedHeight += 20;
                        }
                        break;
                }
            }

            // Runs every frame, so the labels always match the current proposed sizes.
            UpdateOptionTexts();
        }

        public override void Draw(SpriteBatch spriteBatch)
        {
            base.Draw(spriteBatch);

            // Positions are offset from Bounds itself rather than from a content area.
            Vector2 startPosition = new(Bounds.X + 12, Bounds.Y + 10);
            // The rows start two title-line heights below the title, which leaves one blank line
            // between them.
            float spacerY = Defaults.TextFont.MeasureString("RESIZE MAP").Y * 2;

            spriteBatch.DrawString(Defaults.TextFont, "RESIZE MAP", startPosition, Defaults.TextColor);

            foreach (MenuOption option in Menu.Options)
            {
                Color optionColor = option.IsSelected ? Defaults.SelectedTextColor : Defaults.TextColor;
                
                // Each row is placed by its own Index times the font's LineSpacing, not by its
                // position in the loop.
                Vector2 position = new(startPosition.X, startPosition.Y + spacerY + (option.Index * Defaults.TextFont.LineSpacing));
                spriteBatch.DrawString(Defaults.TextFont, option.Text, position, optionColor);
            }
        }

        #endregion
    }
}
