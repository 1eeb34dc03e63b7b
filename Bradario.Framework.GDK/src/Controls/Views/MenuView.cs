/*
 * A menu screen on WindowedSelectionView that moves the Menu's selection with arrow keys, opens
 * submenus as further MenuView instances on the game's active view list, and runs an option on
 * Select. Each view keeps the submenu view it opened, so CloseMenu deactivates the chain from the
 * deepest view outward.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Bradario.Common.Controls;
using Bradario.Framework.GDK.Architecture;
using Bradario.Framework.GDK.Constants;
using System.Collections.Generic;

namespace Bradario.Framework.GDK.Controls.Views
{
    public class MenuView : WindowedSelectionView
    {
        public MenuView(SpriteFont font, Rectangle bounds, Color textColor, Color selectedTextColor) : base(font, bounds, Color.Transparent, Color.Black, textColor, selectedTextColor)
        {
        }

        public MenuView(Menu menu, SpriteFont font, Rectangle bounds, Color textColor, Color selectedTextColor) : base(menu, font, bounds, Color.Transparent, Color.Black, textColor, selectedTextColor)
        {
        }

        protected MenuView SubMenuView { get; set; }

        public void CloseMenu()
        {
            if (SubMenuView != null)
            {
                SubMenuView.CloseMenu();
            }
            this.Deactivate();
        }

        public override void Update(GameTime gameTime, IList<KeyType> pressedKeys, IList<KeyType> releasedKeys)
        {
            // With CloseOnBack set, Back closes the Menu and this view and ignores other keys this
            // call.
            if (pressedKeys.Contains(KeyType.Back) && this.CloseOnBack)
            {
                this.Menu.CloseMenu();
                this.Deactivate();
                return;
            }

            if (pressedKeys.Contains(KeyType.Select) && this.Menu.SelectedOption.IsSelectable)
            {
                var subMenu = this.Menu.SelectedOption.SubMenu;
                // Opens the submenu in a new view with the same font, bounds and colors,
                // highlighting its first selectable option if any.
                if (subMenu != null && subMenu.Options.Count > 0)
                {
                    for (int i = 0; i < subMenu.Options.Count; i++)
                    {
                        if (subMenu.Options[i].IsSelectable)
                        {
                            subMenu.SelectedIndex = i;
                            break;
                        }
                    }
                    this.SubMenuView = new MenuView(subMenu, this.Font, this.Bounds, this.TextColor, this.SelectedTextColor);
                    this.Game.ActiveViews.Add(this.SubMenuView);
                    return;
                }

                // Options without a non-empty submenu are run directly.
                this.Menu.SelectedOption.Select(true);
                return;
            }

            // Each pressed arrow moves by one, so several in one call add up.
            for (int i = 0; i < pressedKeys.Count; i++)
            {
                switch (pressedKeys[i])
                {
                    case KeyType.Up:
                    case KeyType.Left:
                        {
                            this.Menu.Advance(-1);
                            break;
                        }
                    case KeyType.Down:
                    case KeyType.Right:
                        {
                            this.Menu.Advance(1);
                            break;
                        }
                }
            }
        }

        public override void Draw(SpriteBatch spriteBatch)
        {
            Game.ClearScreen(spriteBatch, Color.Black);
            base.Draw(spriteBatch);
        }
    }
}
