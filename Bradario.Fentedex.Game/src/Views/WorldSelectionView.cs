/*
 * Lists the worlds stored as .world files in the Maps folder and shows the highlighted world's
 * name, size, description and a minimap beside the list. Activate parses the files, builds the
 * numbered menu and selects the first world. Update calls SelectWorld whenever the menu index
 * moves away from the cached one; SelectWorld recomputes the layout and renders a fresh minimap
 * texture, which Draw then scales into place. Choosing an entry runs LoadWorld, which queues a map
 * view and the character creation views around a shared Party. Closing the menu returns to the
 * start menu.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Bradario.Framework.GDK.Constants;
using Bradario.Common.Controls;
using Bradario.Common.Extensions;
using Bradario.Fentedex.Common.Views;
using Bradario.Fentedex.Model;
using Bradario.Framework.GDK.Controls.Views;
using Bradario.Framework.GDK.Extensions;
using System;
using System.Collections.Generic;
using System.IO;

namespace Bradario.Fentedex.Game.Views
{
    public class WorldSelectionView : WindowedSelectionView
    {
        /// <summary>
        /// Fixed layout, colours and font for the view. Font is read from GlobalObjects.Fonts when
        /// this class is initialised, so that font must already be loaded before the view is first
        /// built.
        /// </summary>
        private sealed class Defaults
        {
            public const string mapsFolder = "Maps";
            public static Color TitleColor = Color.Gold;
            public static Color TextColor = Color.DarkGray;
            public static Color SelectedTextColor = new(75, 0, 150);
            public static Rectangle Bounds = new(10, 0, 275, 700);
            public static SpriteFont Font = GlobalObjects.Fonts["SmallMenuFont"];

            /// <summary>
            /// Area to the right of the menu that holds the text details and, below them, the
            /// minimap.
            /// </summary>
            public static Rectangle MapDetailsBounds = new(290, 0, 350, 600);
        }
        #region Constructors

        public WorldSelectionView()
            : this(Defaults.Font, Defaults.Bounds, Defaults.TextColor, Defaults.SelectedTextColor)
        {
        }

        private WorldSelectionView(SpriteFont font, Rectangle bounds, Color textColor, Color selectedTextColor)
            : base(font, bounds, new Color(), Color.Black, textColor, selectedTextColor)
        {
            LoadedWorlds = new List<World>();
            ControlScheme[Key.B] = KeyType.Action;
            ControlScheme[Key.C] = KeyType.Cancel;
        }
        #endregion
        #region Event Handlers

        /// <summary>
        /// Rendered minimap of the selected world. This view owns it and disposes the old texture
        /// each time a new one is made.
        /// </summary>
        private Texture2D MiniMapTexture { get; set; }
        /// <summary>
        /// Index last passed to SelectWorld. Update compares it with Menu.SelectedIndex, so the
        /// details and minimap are rebuilt only when the highlight moves.
        /// </summary>
        private int SelectedWorldIndex { get; set; }
        private World SelectedWorld { get; set; }
        private List<World> LoadedWorlds { get; set; }
        private List<string> WorldDescriptionLines { get; set; }

        private Rectangle MiniMapBounds { get; set; }

        /// <summary>
        /// Adds a map view for the selected world around a new Party, then one
        /// CharacterCreationView per starting member, then deactivates this menu. A MapSize of 0
        /// falls back to 7 for smooth scrolling and to 20 for tiled maps.
        /// </summary>
        private void LoadWorld(World world)
        {
            var party = new Party();
            if (SelectedWorld.IsSmoothScrolling)
            {
                Game.ActiveViews.Add(new ScrollingMapView(party, SelectedWorld, SelectedWorld.Maps[0].MapSize == 0 ? 7 : SelectedWorld.Maps[0].MapSize, SelectedWorld.StartingPoint));
            }
            else
            {
                Game.ActiveViews.Add(new TiledMapView(party, SelectedWorld, SelectedWorld.Maps[0].MapSize == 0 ? 20 : SelectedWorld.Maps[0].MapSize, SelectedWorld.StartingPoint));
            }
            // Counts down, so the first view is titled with StartingPartySize and the last with 1.
            // A party size of 0 or less adds no creation views.
            for (var i = SelectedWorld.StartingPartySize; i > 0; --i)
            {
                // The for variable is shared by every iteration, so each lambda needs its own
                // copy. Without it, every alert would show the value left after the loop, 0.
                var characterNumber = i;
                // Declared before it is assigned so the callback can refer to the view it belongs
                // to.
                CharacterCreationView characterCreationView = null;
                characterCreationView = new CharacterCreationView($"Character Creator {i}", SelectedWorld, () =>
                {
                    PartyMember character = characterCreationView.GetCharacter();
                    // A valid character joins the party and closes its own creation view.
                    // Otherwise the view stays open and an alert names the character number.
                    if (character.IsValid)
                    {
                        party.Members.Add(character);
                        characterCreationView.Deactivate();
                    }
                    else
                    {
                        Game.ShowAlert($"Please enter a name and select a Race for character {characterNumber}");
                    }
                });
                Game.ActiveViews.Add(characterCreationView);
            }

            Deactivate();
        }


        /// <summary>
        /// Handler for every world entry. It uses SelectedWorld, which already follows the
        /// highlighted item.
        /// </summary>
        private void Menu_WorldSelected(object sender, EventArgs e)
        {
            LoadWorld(SelectedWorld);
        }

        /// <summary>
        /// Returns to the start menu and removes this view.
        /// </summary>
        private void Menu_Closed(object sender, EventArgs e)
        {
            Game.ActiveViews.Add(new StartMenuView());
            Deactivate();
        }
        #endregion

        #region Instance Methods

        /// <summary>
        /// Moves the selection to worldIndex and rebuilds everything derived from it: the
        /// description lines, the minimap's place on screen and a newly rendered minimap texture.
        /// </summary>
        private void SelectWorld(int worldIndex)
        {
            SelectedWorldIndex = Menu.SelectedIndex = worldIndex;
            SelectedWorld = LoadedWorlds[SelectedWorldIndex];

            var stringSize = Defaults.Font.MeasureString("Description:  ");
            var stringsWidth = (int)(Defaults.MapDetailsBounds.X - stringSize.X);
            // The minimap is a square no wider than the details area and no taller than the height
            // left below six text lines plus 4 pixels. With a line height of 20, 600 - (0 + 120 +
            // 4) = 476, so the side is min(350, 476) = 350, placed at (290, 124).
            var miniMapSide = Defaults.MapDetailsBounds.Width < (Defaults.MapDetailsBounds.Height - (Defaults.MapDetailsBounds.Y + (int)(stringSize.Y * 6) + 4)) ? Defaults.MapDetailsBounds.Width : (Defaults.MapDetailsBounds.Height - (Defaults.MapDetailsBounds.Y + (int)(stringSize.Y * 6) + 4));
            MiniMapBounds = new Rectangle(Defaults.MapDetailsBounds.X,
                                     Defaults.MapDetailsBounds.Y + ((int)(stringSize.Y * 6) + 4),
                                     miniMapSide,
                                     miniMapSide);

            WorldDescriptionLines = SelectedWorld.Description.FitToSpace(Defaults.Font, new Rectangle(0, 0, stringsWidth, 50), "...");
            Rectangle mapBounds = Rectangle.Empty;
            Rectangle miniMapBounds = Rectangle.Empty;
            if (SelectedWorld.IsSmoothScrolling)
            {
                // For smooth scrolling only a window around the start is shown: MapSize tiles each
                // way plus the centre, so MapSize 7 gives 15 by 15 tiles. A MapSize of 0 plays as 7.
                var mapSize = SelectedWorld.Maps[0].MapSize == 0 ? 7 : SelectedWorld.Maps[0].MapSize;
                mapBounds = new Rectangle(SelectedWorld.StartingPoint.X - mapSize,
                                          SelectedWorld.StartingPoint.Y - mapSize,
                                          (mapSize * 2) + 1,
                                          (mapSize * 2) + 1);
                // The texture holds the displayed tiles plus a one-tile border on each side. For
                // example, 15 tiles with TileSize 32 give (15 + 2) * 32 = 544 pixels.
                miniMapBounds = new Rectangle(0,
                                              0,
                                              (mapBounds.Width + 2) * SelectedWorld.TileSize,
                                              (mapBounds.Height + 2) * SelectedWorld.TileSize);
            }
            else
            {
                // Tiled worlds render the whole first map with the same border, and
                // DisplayedRegion stays Rectangle.Empty.
                miniMapBounds = new Rectangle(0,
                                              0,
                                              (SelectedWorld.Maps[0].Width + 2)* SelectedWorld.TileSize,
                                              (SelectedWorld.Maps[0].Height + 2) * SelectedWorld.TileSize);
            }
            var miniMapView = new MiniMapView(new MiniMapView.MiniMapViewOptions()
            {
                Bounds = miniMapBounds,
                Tiles = GlobalObjects.TileTextures,
                Map = SelectedWorld.Maps[0],
                TileSize = SelectedWorld.TileSize,
                DisplayedRegion = mapBounds
            });

            miniMapView.Activate();
            // Frees the previous world's texture before replacing it, since a new one is made on
            // every selection change.
            if (MiniMapTexture != null)
            {
                MiniMapTexture.Dispose();
                MiniMapTexture = null;
            }
            MiniMapTexture = miniMapView.GetTexture(GraphicsDevice);
        }


        /// <summary>
        /// Reads every file in the Maps folder whose extension is exactly ".world", parses each
        /// from JSON and appends it to LoadedWorlds. It then lists them as numbered entries, for
        /// example "1. " plus the name cut to 20 characters with "...".
        /// </summary>
        public override void Activate()
        {
            var menuOpts = MenuOptions.Empty;
            var sd = Game.StorageDevice;
            foreach (var f in Game.StorageDevice.GetFilesInFolder(Defaults.mapsFolder))
            {
                if (Path.GetExtension(f) == ".world")
                {
                    using var fs = new StreamReader(sd.OpenFile(f, FileMode.Open, FileAccess.Read));
                    LoadedWorlds.Add(Bradario.Fentedex.Adapters.WorldAdapter.FromJSON(fs.ReadToEnd()));

                }
            }

            for (var i = 0; i < LoadedWorlds.Count; ++i)
            {
                var thisWorld = LoadedWorlds[i];
                menuOpts.Add(new MenuOption($"{i + 1}. " + thisWorld.Name.TruncateToLength(20, "..."), true, Menu_WorldSelected));
            }

            // The menu must exist before SelectWorld runs, because SelectWorld writes
            // Menu.SelectedIndex.
            Menu = new Menu("Load Screen Menu", menuOpts, Menu_Closed);

            // Selects the first world straight away, so the details and minimap are ready on the
            // first draw. With no world loaded nothing is selected and the list stays empty.
            if (LoadedWorlds.Count > 0)
            {
                SelectWorld(0);
            }
            base.Activate();
        }

        /// <summary>
        /// The base view handles input first, so a moved highlight is seen in the same frame. The
        /// minimap is rebuilt only when the highlight changes, not every frame.
        /// </summary>
        public override void Update(GameTime gameTime, IList<KeyType> pressedKeys, IList<KeyType> releasedKeys)
        {
            base.Update(gameTime, pressedKeys, releasedKeys);

            if (SelectedWorldIndex != Menu.SelectedIndex)
            {
                SelectWorld(Menu.SelectedIndex);
            }
        }

        public override void Draw(SpriteBatch spriteBatch)
        {
            base.Draw(spriteBatch);
            // Nothing beside the menu is drawn until a world is selected. SelectWorld sets the
            // minimap texture at the same time, so the texture is present here.
            if (SelectedWorld != null)
            {
                var stringsStart = new Point(Defaults.MapDetailsBounds.X, Defaults.MapDetailsBounds.Y);
                // Labels sit in one column and values start at the width of the longest label, so
                // they line up.
                var stringSize = Defaults.Font.MeasureString("Description:  ");
                spriteBatch.DrawString(Defaults.Font, "Name: ", stringsStart.ToVector2(), Defaults.TextColor);
                spriteBatch.DrawString(Defaults.Font, SelectedWorld.Name, stringsStart.Add((int)stringSize.X, 0).ToVector2(), Defaults.TextColor);

                var dimsStart = stringsStart.Add(0, (int)stringSize.Y);
                spriteBatch.DrawString(Defaults.Font, "Dimensions: ", dimsStart.ToVector2(), Defaults.TextColor);
                // Tile counts divided by 20 with integer division give whole maps, so 60 by 45
                // tiles reads "60 X 45 tiles (3 X 2 maps)".
                var dimsString = $"{SelectedWorld.Maps[0].Width} X {SelectedWorld.Maps[0].Height} tiles ({SelectedWorld.Maps[0].Width / 20} X {SelectedWorld.Maps[0].Height / 20} maps)";
                spriteBatch.DrawString(Defaults.Font, dimsString, dimsStart.Add((int)stringSize.X, 0).ToVector2(), Defaults.TextColor);

                var descStart = dimsStart.Add(0, (int)stringSize.Y);
                spriteBatch.DrawString(Defaults.Font, "Description:  ", descStart.ToVector2(), Defaults.TextColor);
                var descDims = Defaults.MapDetailsBounds.Width - (int)stringSize.X;
                // The text is fitted to the width left after the label and to 50 pixels of height,
                // ending with "..." when cut. Each line is then drawn one line height below the
                // last.
                List<string> descLines = SelectedWorld.Description.FitToSpace(Defaults.Font, new Rectangle(0, 0, descDims, 50), "...");
                var descLinesStart = descStart.Add(stringSize.X, 0);
                for (int i = 0; i < descLines.Count; ++i)
                {
                    string desc = descLines[i];
                    spriteBatch.DrawString(Defaults.Font, desc, new Vector2(descLinesStart.X, descLinesStart.Y + (int)(i * stringSize.Y)), Defaults.TextColor);
                }

                // The whole minimap is drawn, its longer side fitted to the square MiniMapBounds.
                spriteBatch.Draw(MiniMapTexture,
                             new Vector2(MiniMapBounds.X, MiniMapBounds.Y),
                             new Rectangle(0, 0, MiniMapTexture.Width, MiniMapTexture.Height),
                             Color.White,
                             0.0f,
                             Vector2.Zero,
                             MiniMapBounds.Width / (float)Math.Max(MiniMapTexture.Width, MiniMapTexture.Height),
                             SpriteEffects.None,
                             1.0f);
            }
        }

        #endregion
    }
}
