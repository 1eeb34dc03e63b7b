/*
 * Shows the editor's opening menu, offering LOAD MAP and QUIT through a SelectionView. The public
 * constructor passes fixed font, bounds and colors to a private one that builds the menu and its
 * key bindings. LOAD MAP hands control to LoadMapView and deactivates this view, while QUIT only
 * deactivates it. A separate handler serializes a fixed set of tile groups to a JSON file and then
 * deactivates the view.
 */
using System.Text.Json;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Bradario.Common.Controls;
using Bradario.Framework.GDK.Constants;
using Bradario.Framework.GDK.Controls.Views;

namespace Bradario.Fentedex.Editor
{
    public class StartMenuView : SelectionView
    {
        /// <summary>
        /// The public constructor supplies the same bounds and colors that
        /// MapComponentSelectionView uses for its menu.
        /// </summary>
        public StartMenuView() : this(
            GlobalObjects.Fonts["MenuFont"],
            new Rectangle(125, 100, 350, 0), Color.DarkGray, new Color(75, 0, 150))
        { }

        private StartMenuView(
            SpriteFont font, Rectangle bounds, Color textColor, Color selectedTextColor) 
            : base(font, bounds, textColor, selectedTextColor)
        {
            MenuOptions options = MenuOptions.Empty;

            options.Add(new MenuOption("LOAD MAP", true, this.Menu_LoadMapSelected));
            options.Add(new MenuOption("QUIT", true, this.Menu_QuitSelected));

            this.Menu = new Menu("    WELCOME TO THE\nPROJECT FENTEDEX MAP EDITOR\n", options);

            // The first option is marked selected directly on the option rather than through
            // SelectedIndex.
            this.Menu.Options[0].IsSelected = true;

            // B moves up and N moves down, matching the other editor menus.
            this.ControlScheme[Key.B] = KeyType.SingleKeyUp;
            this.ControlScheme[Key.N] = KeyType.SingleKeyDown;
            this.Rand = new Random();

            this.CloseOnBack = false;
        }

        protected void Menu_LoadMapSelected(object sender, EventArgs e)
        {

            // LoadMapView is added before this view deactivates, so another view is active when
            // this one steps down.
            this.Game.ActiveViews.Add(new LoadMapView());

            this.Deactivate();
        }

        protected void Menu_QuitSelected(object sender, EventArgs e)
        {
            this.Deactivate();
        }

        protected void Menu_GenerateTileGroupings(object sender, EventArgs e)
        {
            // Each group has a display name, a ModelTile and the list of tile names it contains.
            // Empty strings are kept as list entries and are serialized like any other name.
            string tileGroupingJson = JsonSerializer.Serialize(new List<TileGroup>
            {
                new TileGroup { Name = "Grass Tiles", Description = "", ModelTile="grass1", Tiles = new List<string> { "grass1", "grass2", "grass3", "grass4", "grass5", "grass6", "grass7", "grass8" } },
                new TileGroup { Name = "Tree Tiles", Description = "", ModelTile="tree1", Tiles = new List<string> { "tree1", "tree2" } },
                new TileGroup { Name = "Desert Tiles", Description = "", ModelTile="desert2", Tiles = new List<string> { "desert1", "desert2" } },
                new TileGroup { Name = "Mountain Tiles", Description = "", ModelTile="mountain1", Tiles = new List<string> { "mountain1" } },
                new TileGroup { Name = "Sea Tiles", Description = "", ModelTile="sea12", Tiles = new List<string> { "sea1", "sea2", "sea3", "sea4", "sea5", "sea6", "sea7", "sea8", "sea9", "sea10", "sea11", "sea12", "sea13", "sea14" } },
                new TileGroup { Name = "Beach Tiles", Description = "", ModelTile="beach1", Tiles = new List<string> { "beach1", "beach2", "beach3", "beach4", "beach5", "beach6", "beach7", "beach8", "beach9" } },
                new TileGroup { Name = "Lava Tiles", Description = "", ModelTile="lava1", Tiles = new List<string> { "lava1", "lava2", "lava3", "lava4", "lava5", "lava6", "lava7" } },
                new TileGroup { Name = "Color Tiles", Description = "", ModelTile="blue", Tiles = new List<string> { "green", "blue", "red", "black", "white" } },
                new TileGroup { Name = "Civilization Tiles", Description = "", ModelTile="town1", Tiles = new List<string> { "town1", "sign", "well" } },
                new TileGroup { Name = "Building Tiles", Description = "", ModelTile="wallTop1", Tiles = 
                    new List<string> {
                        "wallTopLeft1", "wallTop1", "wallTopRight1", "door1", "window1", "", "wallTopLeft2Floor1", "wallTopRight2Floor1", "wallTopLeft2Floor2", "wallTopRight2Floor2", "wallTopT1", "wallTopT2", "", "", "", "", "wallLeft1", "", "wallRight1", "picture1", "bed1", "", "wallLeft2Floor1", "wallRight2Floor1", "wallLeft2Floor2", "wallRight2Floor2", "wallBottomT1", "wallDoubleSide1", "", "", "", "", "wallBottomLeftCorner1", "wall1", "wallBottomRightCorner1", "", "", "", "", "", "", "", "", "", "", "", "", "", 
                    } },
                new TileGroup { Name = "", Description = "", ModelTile="", Tiles = new List<string> { "" } },
                new TileGroup { Name = "", Description = "", ModelTile="", Tiles = new List<string> { "" } },
            });

            // FileMode.Create overwrites an existing TileSections.json, and the path is resolved
            // against the process's working directory.
            using (var outputFile = new StreamWriter(File.Open("./TileSections.json", FileMode.Create)))
            {
                outputFile.Write(tileGroupingJson);
            }

            this.Deactivate();
        }

        private Random Rand { get; set; }
        
        public override void Activate()
        {
            // The window is set to 500x500 before the base activation, which is smaller than the
            // 700x600 used by the map menu.
            this.Game.SetScreenSize(500, 500);

            base.Activate();
        }

        public override void Update(GameTime gameTime, IList<KeyType> pressedKeys, IList<KeyType> releasedKeys)
        {
            // Input handling is left to the base SelectionView.
            base.Update(gameTime, pressedKeys, releasedKeys);
        }

        public override void Draw(SpriteBatch spriteBatch)
        {
            // Drawing is left to the base SelectionView.
            base.Draw(spriteBatch);
        }
    }
}
