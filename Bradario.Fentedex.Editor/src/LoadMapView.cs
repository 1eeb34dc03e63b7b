/*
 * Shows the editor's map-loading screen: a menu whose first entry creates a new map and whose
 * other entries list maps read from .map files in the storage device's PackagedMaps folder.
 * Activate builds the menu and the map list together, so menu index i+1 refers to LoadedMaps[i].
 * Each Update turns the menu selection into SelectedMap and a fresh MiniMapView. Draw then renders
 * them beside the menu as the map's name, dimensions, wrapped description and mini-map. Choosing
 * or creating a map saves it through MapAdapter, opens a MapComponentSelectionView on it and
 * deactivates this view; closing the menu returns to StartMenuView.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Bradario.Common.Controls;
using Bradario.Common.Extensions;
using Bradario.Framework.GDK.Adapters;
using Bradario.Fentedex.Adapters;
using Bradario.Fentedex.Model;
using Bradario.Framework.GDK.Constants;
using Bradario.Framework.GDK.Controls.Views;
using Bradario.Framework.GDK.Extensions;

namespace Bradario.Fentedex.Editor;

public class LoadMapView : SelectionView
{
    /// <summary>
    /// Screen size that Activate applies to the game window and that the new-map keyboard prompt is
    /// laid out within.
    /// </summary>
    private sealed class Constants
    {
        public const int ScreenWidth = 700;
        public const int ScreenHeight = 600;
    }

    /// <summary>
    /// The static initializers read GlobalObjects.Fonts the first time Defaults is touched. The
    /// public constructor touches it, so the SmallMenuFont entry must already be loaded when a
    /// LoadMapView is created.
    /// </summary>
    private sealed class Defaults
    {
        public Defaults()
        { }

        public static Color TitleColor = Color.Gold;
        public static Color TextColor = Color.DarkGray;
        public static Color SelectedTextColor = new Color(75, 0, 150);
        public static Rectangle Bounds = new Rectangle(10, 0, 275, 700);
        public static SpriteFont Font = GlobalObjects.Fonts["SmallMenuFont"];

        /// <summary>
        /// Right-hand panel for the selected map's details; its X of 290 starts just past the menu
        /// bounds, which end at 10 + 275 = 285.
        /// </summary>
        public static Rectangle MapDetailsBounds = new Rectangle(290, 0, 400, 600);

        public const string mapsFolder = "Maps";
    }

    public LoadMapView() : this(Defaults.Font, Defaults.Bounds, Defaults.TextColor, Defaults.SelectedTextColor)
    { }

    private LoadMapView(SpriteFont font, Rectangle bounds, Color textColor, Color selectedTextColor) : base(font, bounds, textColor, selectedTextColor)
    {
        this.LoadedMaps = new List<Map>();
        this.SelectedMapIndex = null;
    }

    /// <summary>
    /// Rebuilt in Update on every frame a map is selected; Draw only uses it after SelectedMap is
    /// set, which Update does in the same branch.
    /// </summary>
    private MiniMapView MiniMapView { get; set; }
    private int? SelectedMapIndex { get; set; }
    private Map SelectedMap { get; set; }
    private List<Map> LoadedMaps { get; set; }
    private List<string> MapDescriptionLines { get; set; }

    /// <summary>
    /// Asks for a name with an on-screen keyboard placed in the lower half of the 700 x 600 screen.
    /// The callback builds a 20 x 20 map from a Tile("grass1") argument, fills it, and hands it to
    /// LoadMap just as a picked map would be.
    /// </summary>
    private void Menu_CreateNewMap(object sender, EventArgs e)
    {
        Game.ActiveViews.Add(Game.GetKeyboardView(new Rectangle(0, 0, Constants.ScreenWidth, Constants.ScreenHeight).GetLowerHalf(),
                                                  "Enter new world name",
                                                  string.Empty,
                                                  (string newMapName) =>
                                                  {
                                                      var newMap = new Map(20, 20, new Tile("grass1")) { Name = newMapName, Description = string.Empty };
                                                      newMap.Fill(20, 20);
                                                      LoadMap(newMap);
                                                  }));
    }

    /// <summary>
    /// Writes the map under MapFiles before handing it to the editor, then deactivates this screen.
    /// The World uses 32-pixel tiles, the same size the mini-map preview uses.
    /// </summary>
    private void LoadMap(Map map)
    {
        MapAdapter.ToDirectory(map, Game.StorageDevice, "MapFiles");

        var world = new World
        {
            Map = map,
            TileSize = 32
        };

        this.Game.ActiveViews.Add(new MapComponentSelectionView(world));
        this.Deactivate();
    }

    /// <summary>
    /// Relies on Update having already turned the highlighted menu entry into SelectedMap; the
    /// handler itself ignores sender.
    /// </summary>
    private void Menu_MapSelected(object sender, EventArgs e)
    {
        LoadMap(SelectedMap); 
    }

    private void Menu_Closed(object sender, EventArgs e)
    {
        this.Game.ActiveViews.Add(new StartMenuView());

        this.Deactivate();
    }

    /// <summary>
    /// The screen size is set first so the view lays out against 700 x 600. The Create entry is
    /// added before any map so that the offset of one used in Update holds.
    /// </summary>
    public override void Activate()
    {
        this.Game.SetScreenSize(Constants.ScreenWidth, Constants.ScreenHeight);

        var menuOptions = MenuOptions.Empty;
        menuOptions.Add(new MenuOption("Create new Map", true, new EventHandler(Menu_CreateNewMap)));

        // Only files whose extension is exactly ".map" (a case-sensitive string comparison) are
        // parsed; each is read whole as JSON and appended to LoadedMaps in folder order.
        var fileNames = Game.StorageDevice.GetFilesInFolder("PackagedMaps");
        foreach (var fileName in fileNames)
        {
            if (Path.GetExtension(fileName) == ".map")
            {
                using var stream = new StreamReader(Game.StorageDevice.OpenFile(fileName, FileMode.Open, FileAccess.Read));
                LoadedMaps.Add(MapAdapter.FromJSON(stream.ReadToEnd()));
            }
        }

        for (var i = 0; i < LoadedMaps.Count; i++)
        {
            var map = LoadedMaps[i];
            // Entries are numbered from 1, e.g. the third map shows as "3. " followed by its name
            // passed through TruncateToLength(20, "...").
            menuOptions.Add(new MenuOption(string.Concat((i + 1).ToString(), ". " + map.Name.TruncateToLength(20, "...")), true, new EventHandler(Menu_MapSelected)));
        }

        this.Menu = new Menu("Load Screen Menu", menuOptions, Menu_Closed);

        // Starts on the Create entry, so no map details show until the user moves down the menu.
        this.Menu.SelectedIndex = 0;

        base.Activate();
    }

    public override void Update(GameTime gameTime, IList<KeyType> pressedKeys, IList<KeyType> releasedKeys)
    {
        base.Update(gameTime, pressedKeys, releasedKeys);

        // Index 0 is the Create entry; any higher index maps back to LoadedMaps by subtracting
        // one, e.g. menu index 3 selects LoadedMaps[2].
        if (Menu.SelectedIndex > 0)
        {
            SelectedMapIndex = Menu.SelectedIndex - 1;
            SelectedMap = LoadedMaps[SelectedMapIndex.Value];

            var sizeOfDescription = Defaults.Font.MeasureString("Description:  ");
            var remainingWidthForDescription = (int)(Defaults.MapDetailsBounds.X - sizeOfDescription.X);
            // The mini-map starts below six label-height rows plus 4 pixels and fills the rest of
            // the 600-pixel panel. With a 20-pixel label height it gets Y = 124 and height 600 -
            // 124 = 476.
            var miniMapBounds = new Rectangle(Defaults.MapDetailsBounds.X, Defaults.MapDetailsBounds.Y + (int)(sizeOfDescription.Y * 6) + 4, Defaults.MapDetailsBounds.Width, Defaults.MapDetailsBounds.Height - (Defaults.MapDetailsBounds.Y + (int)(sizeOfDescription.Y * 6) + 4));
            this.MapDescriptionLines = SelectedMap.Description.FitToSpace(Defaults.Font, new Rectangle(0, 0, remainingWidthForDescription, 50), "...");
            this.MiniMapView = new MiniMapView(miniMapBounds, new World { Map = SelectedMap, TileSize = 32 });
        }
        else
        {
            // Clearing SelectedMap makes Draw skip the whole details panel, including the
            // MiniMapView left over from the last selection.
            SelectedMapIndex = null;
            SelectedMap = null;
        }
    }

    public override void Draw(SpriteBatch spriteBatch)
    {
        base.Draw(spriteBatch);

        if (SelectedMap != null)
        {
            // Draw Map Info on the Right Side of the Screen
            var cursor = new Point(Defaults.MapDetailsBounds.X, Defaults.MapDetailsBounds.Y);

            // Every value is offset right by this label's width and every row steps down by its
            // height, so all values line up in one column after the widest label.
            var detailsLabelSize = Defaults.Font.MeasureString("Description:  ");

            // Name
            spriteBatch.DrawString(Defaults.Font, "Name: ", cursor.ToVector2(), Defaults.TextColor);
            spriteBatch.DrawString(Defaults.Font, SelectedMap.Name, cursor.Add((int)detailsLabelSize.X, 0).ToVector2(), Defaults.TextColor);

            // Dimensions
            var dimensionsCursor = cursor.Add(0, (int)detailsLabelSize.Y);
            spriteBatch.DrawString(Defaults.Font, "Dimensions: ", dimensionsCursor.ToVector2(), Defaults.TextColor);
            // Map counts use integer division by 20, so a 45 x 60 map reads "45 X 60 tiles (2 X 3
            // maps)".
            var dimensions =
                String.Format("{0} X {1} tiles ({2} X {3} maps)",
                              SelectedMap.Width,
                              SelectedMap.Height,
                              SelectedMap.Width / 20,
                              SelectedMap.Height / 20);
            spriteBatch.DrawString(Defaults.Font, dimensions, dimensionsCursor.Add((int)detailsLabelSize.X, 0).ToVector2(), Defaults.TextColor);

            // Description
            var descCursor = dimensionsCursor.Add(0, (int)detailsLabelSize.Y);
            spriteBatch.DrawString(Defaults.Font, "Description:  ", descCursor.ToVector2(), Defaults.TextColor);

            var remainingWidthForDescription = Defaults.MapDetailsBounds.Width - (int)detailsLabelSize.X;
            // Wrapped into the panel width left after the label, within a 50-pixel-high box;
            // FitToSpace is given "..." for text that does not fit. The resulting lines are drawn
            // one label height apart.
            var descriptionLines = SelectedMap.Description.FitToSpace(Defaults.Font, new Rectangle(0, 0, remainingWidthForDescription, 50), "...");
            var descListCursor = descCursor.Add(detailsLabelSize.X, 0);
            for (var i = 0; i < descriptionLines.Count; i++)
            {
                spriteBatch.DrawString(Defaults.Font, descriptionLines[i], new Vector2(descListCursor.X, descListCursor.Y + (int)(i * detailsLabelSize.Y)), Defaults.TextColor);
            }

            // Mini-map
            MiniMapView.Draw(spriteBatch);
        }
    }
}
