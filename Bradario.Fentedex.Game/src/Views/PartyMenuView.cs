/*
 * Shows a three-by-three action menu drawn around the party's cell, with every other cell of a 20
 * by 20 tile grid covered in shadow tiles. Update builds a set of held arrow directions from key
 * presses and releases. Interact or Enter then turns that set into a row and column offset and
 * runs the action stored in that cell of the menu grid. Draw works out the same offset to put the
 * selection overlay on the cell that would be chosen. Only the status entry builds a further view:
 * a windowed list of party members pushed onto the game's active views.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Bradario.Fentedex.Model;
using Bradario.Framework.GDK.Architecture;
using Bradario.Framework.GDK.Constants;
using Bradario.Common.Constants;
using Bradario.Common.Controls;
using Bradario.Common.Extensions;
using Bradario.Framework.GDK.Controls.Views;

namespace Bradario.Fentedex.Game.Views
{
    /// <summary>
    /// A view placed over the map, in which arrow keys pick one of the eight cells around the party
    /// and Interact or Enter runs that cell's action.
    /// </summary>
    public class PartyMenuView : View
    {
        /// <summary>
        /// partyPosition is a cell of the 20 by 20 grid that Draw walks, not a map coordinate, and
        /// tileSize is the pixel width and height of each cell.
        /// </summary>
        public PartyMenuView(Party party, Point partyPosition, int tileSize)
        {
            this.Party = party;
            this.PartyPosition = partyPosition;
            // Outer index is the row (up, centre, down) and inner index is the column (left,
            // centre, right), so offsets of -1, 0 and 1 map to indices 0, 1 and 2; both centre
            // cells and the bottom-right cell carry the shadow texture and close the menu.
            this.menuOptions = [
                [
                    (GlobalObjects.TileTextures["load"], () => {
                        this.LoadMenu();
                    }),
                    (GlobalObjects.TileTextures["item"], () => {
                        this.ItemMenu();
                    }),
                    (GlobalObjects.TileTextures["save"], () => {
                        this.SaveMenu();
                    })
                ],
                [
                    (GlobalObjects.TileTextures["equip"], () => {
                        this.EquipMenu();
                    }),
                    (GlobalObjects.TileTextures["shadow"], () => {
                        this.CloseMenu();
                    }),
                    (GlobalObjects.TileTextures["magic"], () => {
                        this.MagicMenu();
                    })
                ],
                [
                    (GlobalObjects.TileTextures["log"], () => {
                        this.LogMenu();
                    }),
                    (GlobalObjects.TileTextures["status"], () => {
                        this.StatusMenu();
                    }),
                    (GlobalObjects.TileTextures["shadow"], () => {
                        this.CloseMenu();
                    })
                ]
                ];
            this.TileSize = tileSize;
        }

        /// <summary>
        /// Reached from the shadow cells of the grid, which includes the centre cell chosen when no
        /// direction is held.
        /// </summary>
        private void CloseMenu()
        {
            Deactivate();
        }

        private void LoadMenu()
        {
        }

        private void ItemMenu()
        {
        }

        private void SaveMenu()
        {
        }

        private void EquipMenu()
        {
        }

        private void MagicMenu()
        {
        }

        private void LogMenu()
        {
        }

        /// <summary>
        /// Builds one selectable line per party member, in the order of Party.Members, and opens it
        /// in a new windowed selection view above this one.
        /// </summary>
        private void StatusMenu()
        {
            var menuOptions = MenuOptions.Empty;
            foreach(var partyMember in this.Party.Members)
            {
                // Each label holds current over maximum HP, then current over maximum MP, e.g. "
                // Fighter (12/20) (3/5)"; the lambda captures the foreach variable, so each entry
                // alerts with its own member's name.
                menuOptions.Add(new MenuOption($"  {partyMember.Name} ({partyMember.HP}/{partyMember.MaxHP}) ({partyMember.MP}/{partyMember.MaxMP})", true,
                    (s, e) =>
                    {
                        this.Game.ShowAlert($"{partyMember.Name} selected!");
                    }));
            }

            // Starting with SelectedIndex at 0 puts the pointer on the first member; the window is
            // fixed at 300 by 300 pixels at (100, 100) whatever the party size.
            var menu = new Menu("Whose status would you like to view?", menuOptions, null);
            menu.SelectedIndex = 0;
            this.Game.ActiveViews.Add(new WindowedSelectionView(menu, GlobalObjects.Fonts["SmallMenuFont"],
                new Rectangle(100, 100, 300, 300), Color.Blue, Color.Black, Color.White, Color.Purple)
            {
                PointerTexture = GlobalObjects.UtilityTextures["HandCursor"]
            });
        }

        /// <summary>
        /// Read only by StatusMenu to list the members.
        /// </summary>
        private Party Party { get; set; }

        private int TileSize { get; set; }

        /// <summary>
        /// The grid cell that the three-by-three menu is centred on in Draw.
        /// </summary>
        private Point PartyPosition { get; set; }

        /// <summary>
        /// Flag set of arrows currently held; Update adds and removes bits, and both Update and
        /// Draw derive the selected cell from it.
        /// </summary>
        private Direction CurrentlyHeldDirection { get; set; }

        private Point SelectedDirection { get; set; }

        /// <summary>
        /// Menu grid built in the constructor, holding each cell's texture and the action run when
        /// that cell is chosen.
        /// </summary>
        private List<List<(Texture2D, Action)>> menuOptions;

        /// <summary>
        /// Back closes the menu at once; the arrow presses and releases of this frame are still
        /// applied afterwards, so the held set stays in step with the keyboard.
        /// </summary>
        public override void Update(GameTime gameTime, IList<KeyType> pressedKeys, IList<KeyType> releasedKeys)
        {
            if (pressedKeys.Contains(KeyType.Back))
            {
                Deactivate();
            }
            // Presses are applied before releases, so a key pressed and released within one frame
            // ends up not held.
            if (pressedKeys.Contains(KeyType.Right))
            {
                this.CurrentlyHeldDirection |= Direction.Right;
            }
            if (pressedKeys.Contains(KeyType.Left))
            {
                this.CurrentlyHeldDirection |= Direction.Left;
            }
            if (pressedKeys.Contains(KeyType.Up))
            {
                this.CurrentlyHeldDirection |= Direction.Up;
            }
            if (pressedKeys.Contains(KeyType.Down))
            {
                this.CurrentlyHeldDirection |= Direction.Down;
            }
            if (releasedKeys.Contains(KeyType.Right))
            {
                this.CurrentlyHeldDirection &= ~Direction.Right;
            }
            if (releasedKeys.Contains(KeyType.Left))
            {
                this.CurrentlyHeldDirection &= ~Direction.Left;
            }
            if (releasedKeys.Contains(KeyType.Up))
            {
                this.CurrentlyHeldDirection &= ~Direction.Up;
            }
            if (releasedKeys.Contains(KeyType.Down))
            {
                this.CurrentlyHeldDirection &= ~Direction.Down;
            }
            // Choosing an option uses only the directions held at that moment; after the action
            // runs the held set is emptied, so the next choice needs fresh presses.
            if (pressedKeys.Contains(KeyType.Interact) || pressedKeys.Contains(KeyType.Enter))
            {
                int northSouthOffset = 0;
                int eastWestOffset = 0;

                // Left is checked before Right and Up before Down, so when both keys of an axis
                // are held the first wins; e.g. Up plus Right gives row offset -1 and column
                // offset 1, which selects menuOptions[0][2], the save cell.
                if (this.CurrentlyHeldDirection != Direction.None)
                {
                    //Calculate the current selected direction.
                    if (this.CurrentlyHeldDirection.Contains(Direction.Left))
                    {
                        eastWestOffset = -1;
                    }
                    else if (this.CurrentlyHeldDirection.Contains(Direction.Right))
                    {
                        eastWestOffset = 1;
                    }
                    if (this.CurrentlyHeldDirection.Contains(Direction.Up))
                    {
                        northSouthOffset = -1;
                    }
                    else if (this.CurrentlyHeldDirection.Contains(Direction.Down))
                    {
                        northSouthOffset = 1;
                    }
                }
                else
                {
                    // With nothing held both offsets stay 0, so the centre cell, whose action is
                    // CloseMenu, runs after this call as well.
                    Deactivate();
                }

                //Take the option with the currently selected direction.
                menuOptions[northSouthOffset + 1][eastWestOffset + 1].Item2();
                // Emptying the set here also hides the selection overlay in Draw until an arrow is
                // pressed again.
                this.CurrentlyHeldDirection = Direction.None;
            }
        }

        /// <summary>
        /// Draws a full 20 by 20 grid of TileSize cells starting at the screen origin, so the menu
        /// is placed by PartyPosition alone.
        /// </summary>
        public override void Draw(SpriteBatch spriteBatch)
        {
            int northSouthOffset = 0;
            int eastWestOffset = 0;

            // Same offset rule as Update, with Left over Right and Up over Down, so the
            // highlighted cell is the one Interact would run.
            if (this.CurrentlyHeldDirection != Direction.None)
            {
                //Calculate the current selected direction.
                if (this.CurrentlyHeldDirection.Contains(Direction.Left))
                {
                    eastWestOffset = -1;
                }
                else if (this.CurrentlyHeldDirection.Contains(Direction.Right))
                {
                    eastWestOffset = 1;
                }
                if (this.CurrentlyHeldDirection.Contains(Direction.Up))
                {
                    northSouthOffset = -1;
                }
                else if (this.CurrentlyHeldDirection.Contains(Direction.Down))
                {
                    northSouthOffset = 1;
                }
            }

            for (int y = 0; y < 20; y++)
            {
                for (int x = 0; x < 20; x++)
                {
                    // Row and column offsets relative to the party cell; only cells with both
                    // offsets within -1 to 1 belong to the menu, e.g. with PartyPosition (5, 5)
                    // the menu covers cells 4 to 6 on each axis.
                    int rowOffset = y - PartyPosition.Y;
                    int columnOffset = x - PartyPosition.X;
                    if (rowOffset >= -1 && rowOffset <= 1 && columnOffset >= -1 && columnOffset <= 1)
                    {
                        var (texture, action) = menuOptions[rowOffset + 1][columnOffset + 1];
                        // A cell whose texture is null is left undrawn, so nothing covers whatever
                        // lies beneath it.
                        if (texture != null)
                        {
                            spriteBatch.Draw(texture, new Vector2(x * TileSize, y * TileSize), new Rectangle(0, 0, this.TileSize, this.TileSize), Color.White);
                        }
                        // The overlay needs at least one held direction, so the centre cell is
                        // never highlighted even though it is the one chosen when nothing is held.
                        if (this.CurrentlyHeldDirection != Direction.None && rowOffset == northSouthOffset && columnOffset == eastWestOffset)
                        {
                            spriteBatch.Draw(GlobalObjects.TileTextures["selection"], new Vector2(x * TileSize, y * TileSize), new Rectangle(0, 0, this.TileSize, this.TileSize), Color.White);
                        }
                    }
                    else
                    {
                        // Every cell outside the menu gets the shadow tile, covering the view
                        // beneath it.
                        spriteBatch.Draw(GlobalObjects.TileTextures["shadow"], new Vector2(x * TileSize, y * TileSize), new Rectangle(0, 0, this.TileSize, this.TileSize), Color.White);
                    }
                }
            }
        }
    }
}
