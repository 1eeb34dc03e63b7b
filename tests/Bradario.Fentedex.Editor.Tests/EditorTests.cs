/*
 * Drives the Fentedex map editor from its start menu. EditorFixture builds a single Game with its
 * storage under a temporary folder. Before each test, the constructor deletes the editor and game
 * folders and makes a new StartMenuView the only view. Helpers pass keys to the front view and run
 * one frame after each key. Tests then check maps, worlds, files on disk, and non-public view
 * state read through reflection. Parallel runs are turned off because every test shares this Game
 * and process-wide state.
 */
using System.Reflection;
using Microsoft.Xna.Framework;
using Bradario.Common.Constants;
using Bradario.Common.Controls;
using Bradario.Common.Model;
using Bradario.Fentedex.Adapters;
using Bradario.Fentedex.Editor.Components;
using Bradario.Fentedex.Interfaces;
using Bradario.Fentedex.Model;
using Bradario.Framework.GDK.Adapters;
using Bradario.Framework.GDK.Architecture;
using Bradario.Framework.GDK.Constants;
using Bradario.Framework.GDK.Controls.Views;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Bradario.Fentedex.Editor.Tests;

/// <summary>
/// The editor keeps its fonts and textures in static dictionaries that its views read once, so
/// one Game (storage under a temporary XDG_DATA_HOME) serves every test.
/// </summary>
public sealed class EditorFixture : IDisposable
{
    /// <summary>
    /// XDG_DATA_HOME is set before the Game is built, so the folders the tests use
    /// (Root/WeltaBex/...) are created under the temporary root.
    /// </summary>
    public EditorFixture()
    {
        Root = Directory.CreateTempSubdirectory("fentedex-editor").FullName;
        Environment.SetEnvironmentVariable("XDG_DATA_HOME", Root);
        Game = new Game();
        Game.RunOneFrame();
        Game.IsFixedTimeStep = false;
    }

    public string Root { get; }
    public Game Game { get; }

    public void Dispose()
    {
        // The game is disposed before its storage folder is deleted.
        Game.Dispose();
        Directory.Delete(Root, true);
    }
}

public class EditorTests : IClassFixture<EditorFixture>
{
    private readonly Game game;
    private readonly string editorFolder;
    private readonly string gameFolder;

    /// <summary>
    /// xUnit builds a new instance for every test. Deleting both folders keeps maps stored by
    /// earlier tests out of the map list, which some tests expect to hold exactly one map.
    /// </summary>
    public EditorTests(EditorFixture fixture)
    {
        game = fixture.Game;
        editorFolder = Path.Combine(fixture.Root, "WeltaBex", "FentedexEditor");
        gameFolder = Path.Combine(fixture.Root, "WeltaBex", "Fentedex");
        foreach (var folder in new[] { editorFolder, gameFolder })
        {
            if (Directory.Exists(folder))
            {
                Directory.Delete(folder, true);
            }
        }
        // Existing views are deactivated and removed, so the new StartMenuView becomes both the
        // front view and the only view.
        game.ActiveViews.DeactivateAll();
        game.ActiveViews.Items.Clear();
        game.ActiveViews.Add(new StartMenuView());
        game.RunOneFrame();
    }

    /// <summary>
    /// The view added last is the one in front, and it receives the keys.
    /// </summary>
    private IView Front => game.ActiveViews.Items[^1];

    /// <summary>
    /// Reads a property by name, public or not. GetProperty returns null for a name that does not
    /// exist, so a typo fails on the GetValue call.
    /// </summary>
    private static T Get<T>(object view, string name) =>
        (T)view.GetType().GetProperty(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).GetValue(view);

    private static Menu MenuOf(IView view) => Get<Menu>(view, "Menu");

    /// <summary>
    /// Hands keys to the front view through its own control scheme, as the game does, then runs
    /// one frame.
    /// </summary>
    private void Keys(Key[] pressed, Key[] released)
    {
        var view = Front;
        // Converting through the view's own ControlScheme gives a key whatever meaning that view
        // binds to it.
        view.Update(new GameTime(), KeyAdapter.ToKeyTypeList(view.ControlScheme, pressed), KeyAdapter.ToKeyTypeList(view.ControlScheme, released));
        game.RunOneFrame();
    }

    private void Press(params Key[] keys)
    {
        foreach (var key in keys)
        {
            // The key counts as both pressed and released within a single Update, followed by one
            // frame.
            Keys([key], [key]);
        }
    }

    /// <summary>
    /// Presses and releases in two frames, as the map view needs for scrolling, painting and
    /// blocking.
    /// </summary>
    private void Hold(params Key[] keys)
    {
        foreach (var key in keys)
        {
            // The press and the release fall in separate frames.
            Keys([key], []);
            Keys([], [key]);
        }
    }

    /// <summary>
    /// Moves the front menu down until the option is selected, then confirms it.
    /// </summary>
    private void Choose(string option)
    {
        var menu = MenuOf(Front);
        // The loop is limited to the number of options, so an option that is not found stops it,
        // and the assertion below then fails with the text that is selected.
        for (var i = 0; menu.SelectedOption.Text != option && i < menu.Options.Count; i++)
        {
            Press(Key.Down);
        }
        Assert.Equal(option, menu.SelectedOption.Text);
        Press(Key.Enter);
    }

    private void CloseAlert(string text)
    {
        // Fails unless the front view is an alert with exactly this text; Enter then closes the
        // alert.
        Assert.Equal(text, Assert.IsType<WindowedTextView>(Front).Text);
        Press(Key.Enter);
    }

    /// <summary>
    /// Maps stored in PackagedMaps are the ones that appear in the editor's map list.
    /// </summary>
    private void StoreMap(Map map) => MapAdapter.ToFile(map, game.StorageDevice, "PackagedMaps");

    /// <summary>
    /// Stores a 40 by 40 map and opens it from the map list, leaving the map menu in front.
    /// </summary>
    private World OpenStoredMap(string name)
    {
        StoreMap(new Map(40, 40, new Tile("grass1")) { Name = name, Description = "A test map" });
        // Enter opens the map list, Down moves past "Create new Map" to the only stored map, and
        // Enter opens it.
        Press(Key.Enter, Key.Down, Key.Enter);
        return Get<World>(Assert.IsType<MapComponentSelectionView>(Front), "SelectedWorld");
    }

    private ViewMapView OpenMapView(string name)
    {
        var world = OpenStoredMap(name);
        // Enter on the map menu's first option opens the map view for the selected world.
        Press(Key.Enter);
        var mapView = Assert.IsType<ViewMapView>(Front);
        Assert.Same(world, mapView.World);
        return mapView;
    }

    [Fact]
    public void StartMenuMovesWithBAndNOpensTheMapListAndQuits()
    {
        var start = Assert.IsType<StartMenuView>(Front);
        // A single N moves the selection from its starting option to QUIT, and B moves it back.
        Press(Key.N);
        Assert.Equal("QUIT", MenuOf(start).SelectedOption.Text);
        Press(Key.B, Key.Enter);
        // Opening the map list replaces the start menu instead of stacking on top of it.
        Assert.IsType<LoadMapView>(Assert.Single(game.ActiveViews.Items));

        Press(Key.Escape);
        start = Assert.IsType<StartMenuView>(Assert.Single(game.ActiveViews.Items));
        Press(Key.N);
        start.Update(new GameTime(), KeyAdapter.ToKeyTypeList(start.ControlScheme, [Key.Enter]), []);
        // No view is left, so the next frame exits the editor; that frame is left to the program
        // run, since the other tests share this game.
        Assert.False(start.IsActive);
        // The start view stays in the list, inactive, because the frame that would act on it is
        // never run.
        Assert.Single(game.ActiveViews.Items);
    }

    [Fact]
    public void MapListShowsStoredMapsCreatesAGrassMapAndOpensOne()
    {
        // The map has 40 rows and 20 columns: the first argument is the height, as the assertion
        // at 624 shows.
        StoreMap(new Map(40, 20, new Tile("sea1")) { Name = "Harbour", Description = "Boats" });
        Press(Key.Enter);
        var list = Assert.IsType<LoadMapView>(Front);
        // The first row of the list creates a map, and stored maps follow, numbered from 1.
        Assert.Equal(["Create new Map", "1. Harbour"], MenuOf(list).Options.Select(o => o.Text));
        Press(Key.Down);
        // Moving onto a map loads its description and builds a minimap for it.
        Assert.Equal("Boats", Get<Map>(list, "SelectedMap").Description);
        Assert.NotNull(Get<MiniMapView>(list, "MiniMapView"));

        Press(Key.Up, Key.Enter);
        Assert.IsType<KeyboardView>(Front);
        // These keys type the name "q" and confirm it.
        Press(Key.Down, Key.NumPad0, Key.Enter, Key.Enter);
        var created = Get<World>(Assert.IsType<MapComponentSelectionView>(Front), "SelectedWorld").Map;
        // A new map is 20 by 20 and filled with grass1, and its tiles are written under MapFiles
        // in the editor folder.
        Assert.Equal(("q", 20, 20), (created.Name, created.Height, created.Width));
        Assert.All(created.Tiles.SelectMany(r => r), t => Assert.Equal("grass1", t.FloorTextureName));
        Assert.True(File.Exists(Path.Combine(editorFolder, "MapFiles", "q", "tiles.json")));

        Choose("CLOSE MAP WITHOUT SAVING");
        Press(Key.Down, Key.Enter);
        var opened = Get<World>(Assert.IsType<MapComponentSelectionView>(Front), "SelectedWorld").Map;
        // Tiles are indexed by row and then column, so [39][19] is the last tile of the 40-row,
        // 20-column map.
        Assert.Equal(("Harbour", 40, 20, "sea1"), (opened.Name, opened.Height, opened.Width, opened.Tiles[39][19].FloorTextureName));
    }

    [Fact]
    public void MapMenuAddsAndEditsRacesAndClassesOnTheWorld()
    {
        var world = OpenStoredMap("Races");
        Choose("RACES");
        Press(Key.Enter);
        // Name (typed "q" on the keyboard), then STR 2 and LUC 1, then SAVE.
        Press(Key.Enter, Key.Down, Key.NumPad0, Key.Enter, Key.Enter);
        Press(Key.Down, Key.Right, Key.Right, Key.Down, Key.Down, Key.Down, Key.Down, Key.Down, Key.Down, Key.Down, Key.Right, Key.Down, Key.Enter);
        // Exactly one race is added to the world, and 638 shows it as the first row of the race
        // list.
        var race = Assert.Single(world.Races);
        Assert.Equal(("q", 2, 1), (race.Name, race.Statistics["STR"].Value, race.Statistics["LUC"].Value));
        Assert.Equal("q", MenuOf(Front).Options[0].Text);

        // Editing the race replaces it: AGI 1.
        Press(Key.Enter, Key.Down, Key.Down, Key.Right);
        for (var i = 0; i < 7; i++)
        {
            Press(Key.Down);
        }
        Press(Key.Enter);
        // Single confirms that editing replaced the race instead of adding a second one. STR keeps
        // its value of 2, and AGI becomes 1.
        Assert.Equal((2, 1), (Assert.Single(world.Races).Statistics["STR"].Value, world.Races[0].Statistics["AGI"].Value));
        Choose("BACK");

        Choose("CLASSES");
        // The class editor is opened directly, without a list in between.
        Assert.IsType<ClassEditor>(Front);
        // Name "q", description "w", WIS 3, then SAVE.
        Press(Key.Enter, Key.Enter, Key.Down, Key.NumPad0, Key.Enter, Key.Enter);
        Press(Key.Down, Key.Enter, Key.Down, Key.Right, Key.NumPad0, Key.Enter, Key.Enter);
        Press(Key.Down, Key.Down, Key.Down, Key.Down, Key.Down, Key.Right, Key.Right, Key.Right);
        for (var i = 0; i < 4; i++)
        {
            Press(Key.Down);
        }
        Press(Key.Enter);
        // Exactly one class is added, with the typed name and description and WIS set to 3.
        var characterClass = Assert.Single(world.Classes);
        Assert.Equal(("q", "w", 3), (characterClass.Name, characterClass.Description, characterClass.Statistics["WIS"].Value));
        Choose("BACK");
        Assert.IsType<MapComponentSelectionView>(Front);
    }

    [Fact]
    public void MapMenuSetsPropertiesStartingPointAndReloadsTextScripts()
    {
        var map = OpenStoredMap("Props").Map;
        Choose("EDIT MAP PROPERTIES");
        // Smooth scrolling YES, map size 7, walking speed 3, fill tile one after grass1.
        Press(Key.Left, Key.Down, Key.Right, Key.Right, Key.Down, Key.Right, Key.Right, Key.Down, Key.Right, Key.Down, Key.Enter);
        CloseAlert("MAP PROPERTIES SAVED");
        // "One after grass1" resolves to grass2 as the fill tile.
        Assert.Equal((true, 7, 3, "grass2"), (map.IsSmoothScrolling, map.MapSize, map.WalkingSpeed, map.FillTile.FloorTextureName));
        Assert.IsType<MapComponentSelectionView>(Front);

        // The option text must match the menu's text exactly, as it stands.
        Choose("SET STARING POINT");
        Press(Key.Right, Key.Right, Key.Down, Key.Right, Key.Down, Key.Enter);
        // The presses set X to 2 and Y to 1, and the alert reports them in that order.
        CloseAlert("STARTING POINT SAVED AS (2, 1)");
        Assert.Equal(new Point(2, 1), map.StartingPoint);

        var scriptsFolder = Path.Combine(editorFolder, "MapFiles", "Props", "TextScripts");
        // The file name is in lower case, while the script inside is named "Sign".
        File.WriteAllText(Path.Combine(scriptsFolder, "sign.TextScript"), "{\"Name\":\"Sign\",\"Content\":\"Hello\"}");
        Choose("RELOAD MAP OBJECTS");
        CloseAlert("MAP OBJECTS HAVE BEEN RELOADED");
        var script = Assert.Single(map.TextScripts);
        Assert.Equal(("Sign", "Hello"), (script.Name, script.Content));
        Assert.NotEqual(Guid.Empty, script.ID);
        // After the reload, the folder holds only a file named after the script's Name, and the
        // script has received a non-empty ID.
        Assert.Equal([Path.Combine(scriptsFolder, "Sign.TextScript")], Directory.GetFiles(scriptsFolder));
    }

    [Fact]
    public void MapMenuSavesRenamesDeletesAndCloses()
    {
        var map = OpenStoredMap("Old").Map;
        var packagedMaps = Path.Combine(editorFolder, "PackagedMaps");
        map.Tiles[3][4].FloorTextureName = "lava1";
        Choose("SAVE/EXPORT MAP");
        // B, B then Enter picks the save to PackagedMaps; 739 shows that B then Enter exports to
        // the game folder instead.
        Press(Key.B, Key.B, Key.Enter);
        Assert.Equal("lava1", MapAdapter.FromFile("Old", game.StorageDevice, "PackagedMaps").Tiles[3][4].FloorTextureName);

        Choose("RENAME MAP");
        Press(Key.Right, Key.NumPad0, Key.Enter, Key.Enter);
        // The rename leaves only Old2.map among the packaged maps, and 706 shows that the old
        // MapFiles folder is removed as well.
        Assert.Equal(["Old2.map"], Directory.GetFiles(packagedMaps).Select(Path.GetFileName));
        Assert.False(Directory.Exists(Path.Combine(editorFolder, "MapFiles", "Old")));

        Choose("DELETE MAP");
        // The alert names the map in upper case.
        CloseAlert("OLD2 has been deleted.");
        Assert.Empty(Directory.GetFiles(packagedMaps));

        map.Tiles[0][0].FloorTextureName = "sea1";
        // Save and close writes the map back even though it was deleted, so the list shows it
        // again and is the only view.
        Choose("SAVE & CLOSE MAP");
        var list = Assert.IsType<LoadMapView>(Assert.Single(game.ActiveViews.Items));
        Assert.Equal(["Create new Map", "1. Old2"], MenuOf(list).Options.Select(o => o.Text));

        Press(Key.Down, Key.Enter);
        Get<World>(Front, "SelectedWorld").Map.Tiles[0][0].FloorTextureName = "lava2";
        Choose("CLOSE MAP WITHOUT SAVING");
        Assert.IsType<LoadMapView>(Assert.Single(game.ActiveViews.Items));
        // The change to lava2 is dropped on close, so the stored tile is still sea1.
        Assert.Equal("sea1", MapAdapter.FromFile("Old2", game.StorageDevice, "PackagedMaps").Tiles[0][0].FloorTextureName);
    }

    [Fact]
    public void ExportToGameWritesAWorldWithTheMapItsSettingsRacesAndClasses()
    {
        var world = OpenStoredMap("Export");
        var sign = new TextScript { ID = Guid.NewGuid(), Name = "Sign", Content = "Hello" };
        world.Map.TextScripts.Add(sign);
        world.Map.Tiles[1][2].TileActions.Add(new ShowTextTileAction { TextScript = sign });
        world.Map.StartingPoint = new Point(3, 4);
        world.Map.IsSmoothScrolling = true;
        world.Map.WalkingSpeed = 6;
        world.Map.MapSize = 7;
        world.Races.Add(new Race { Name = "Elf" });
        world.Classes.Add(new Class { Name = "Mage", Description = "Casts" });

        Choose("SAVE/EXPORT MAP");
        Press(Key.B, Key.Enter);

        // The export is written to Maps/<name>.world under the game's folder, not the editor's.
        var exported = WorldAdapter.FromJSON(File.ReadAllText(Path.Combine(gameFolder, "Maps", "Export.world")));
        // TileSize is not set by the test, so the 32 comes from the export. The name and
        // description come from the stored map.
        Assert.Equal(("Export", "A test map", new Point(3, 4), true, 6, 32), (exported.Name, exported.Description, exported.StartingPoint, exported.IsSmoothScrolling, exported.WalkingSpeed, exported.TileSize));
        Assert.Equal((40, 40, 7), (exported.Map.Height, exported.Map.Width, exported.Map.MapSize));
        Assert.Equal("Elf", Assert.Single(exported.Races).Name);
        Assert.Equal(("Mage", "Casts"), (Assert.Single(exported.Classes).Name, exported.Classes[0].Description));
        Assert.Equal("Hello", Assert.Single(exported.TextScripts).Content);
        var action = Assert.IsType<ShowTextTileAction>(Assert.Single(exported.Map.Tiles[1][2].TileActions));
        // After the round trip, the tile action still refers to the script through the script's
        // ID.
        Assert.Equal(sign.ID, action.TextScript.ID);
    }

    [Fact]
    public void MapViewScrollsPaintsRotatesBlocksAndOpensActionsAndMenu()
    {
        var mapView = OpenMapView("View");
        var map = mapView.World.Map;
        // S adds 1 to Y and D adds 1 to X, so two S presses and one D give (1, 2), and W then
        // takes Y back to 1.
        Hold(Key.S, Key.S, Key.D);
        Assert.Equal(new Point(1, 2), Get<Point>(mapView, "Position"));
        Hold(Key.W);
        Assert.Equal(new Point(1, 1), Get<Point>(mapView, "Position"));
        // The minimap marks the 20 by 20 tile area that the view shows, starting at the view's
        // position.
        Assert.Equal(new Rectangle(1, 1, 20, 20), Get<MiniMapView>(mapView, "MiniMapView").SelectedRegion);

        // The cursor: the Tree group, its second tile, then the tile right of the cursor's start.
        Press(Key.Space, Key.Right, Key.Down);
        Hold(Key.D);
        Assert.Equal(new Point(2, 1), Get<TileDetailsView>(mapView, "TileDetailsView").Coordinates);
        // P paints the tile that was picked, R turns it a quarter, and B blocks it with an
        // ImpossibleRequirement; pressing B again at 770 removes the block.
        Hold(Key.P, Key.R, Key.B);
        var tile = map.Tiles[1][2];
        Assert.Equal(("tree2", Rotation.OneQuarter), (tile.FloorTextureName, tile.RotationAmount));
        Assert.IsType<ImpossibleRequirement>(Assert.Single(tile.WalkableRequirements));
        Hold(Key.B);
        Assert.Empty(tile.WalkableRequirements);
        // The tile next to the cursor keeps its grass1 floor, so painting changes only the tile
        // under the cursor.
        Assert.Equal("grass1", map.Tiles[1][1].FloorTextureName);

        Press(Key.E);
        var actions = Assert.IsType<ActionManagementView>(Front);
        Assert.Equal(ActionManagementView.Size.Height, actions.Bounds.Height);
        // Choosing the third row closes the actions view and returns to the map view.
        Press(Key.Down, Key.Down, Key.Enter);
        Assert.Same(mapView, Front);

        Press(Key.Escape);
        Assert.IsType<MainMenuView>(Front);
    }

    private static Tile TileWithAMoveAndAWait()
    {
        // A wait of 30 is listed as "Wait for 1.0 seconds", as 808 shows.
        var tile = new Tile("grass1");
        tile.TileActions.Add(new MoveTileAction(Direction.Up, 1));
        tile.TileActions.Add(new WaitTileAction(30));
        return tile;
    }

    private ActionManagementView OpenActions(Tile tile)
    {
        // The view fills its fixed Size at the origin and is given an empty list as its third
        // argument.
        game.ActiveViews.Add(new ActionManagementView(new Rectangle(0, 0, ActionManagementView.Size.Width, ActionManagementView.Size.Height), tile, []));
        return Assert.IsType<ActionManagementView>(Front);
    }

    [Fact]
    public void TileActionsAreAddedEditedReorderedRemovedAndSavedOrDropped()
    {
        var tile = TileWithAMoveAndAWait();
        var view = OpenActions(tile);
        // Only the rows above the add row are taken, so the result lists just the actions.
        List<string> Listed() => MenuOf(view).Options.Select(o => o.Text).TakeWhile(t => t != " - Add New Action").ToList();

        // The move goes below the wait with MOVE DOWN, then its direction is set to DOWN and saved.
        Press(Key.Enter, Key.Down, Key.Down, Key.Right, Key.Right, Key.Enter);
        Press(Key.Right, Key.Down, Key.Down, Key.Enter);
        Assert.Equal([" - Wait for 1.0 seconds", " - Move Down 1"], Listed());

        // The wait is removed; a MoveTo (3, 0) and a Step are added.
        Press(Key.Enter, Key.Down, Key.Right, Key.Enter);
        Press(Key.Down, Key.Enter, Key.Right, Key.Down, Key.Enter, Key.Right, Key.Right, Key.Right, Key.Down, Key.Down, Key.Enter);
        Press(Key.Down, Key.Down, Key.Enter, Key.Up, Key.Right, Key.Right, Key.Right, Key.Down, Key.Enter);
        Assert.Equal([" - Move Down 1", " - Move to (3,0)", " - Step None"], Listed());
        // The list shows three actions while the tile still holds two, so the view keeps its
        // changes until they are saved.
        Assert.Equal(2, tile.TileActions.Count);

        Press(Key.Up, Key.Up, Key.Enter);
        Assert.False(view.IsActive);
        Assert.Equal(["Move Down 1", "Move to (3,0)", "Step None"], tile.TileActions.Select(a => a.Description));
        var map = new Map(1, 1, null);
        map.Tiles[0][0] = tile;
        // A JSON round trip keeps the third action as a StepTileAction.
        Assert.IsType<StepTileAction>(MapAdapter.FromJSON(MapAdapter.ToJSON(map)).Tiles[0][0].TileActions[2]);

        view = OpenActions(tile);
        Press(Key.Enter, Key.Down, Key.Down, Key.Right, Key.Enter);
        // Removing an action shortens the list, but closing without saving leaves the tile's three
        // actions unchanged, as 829 shows.
        Assert.Equal(2, Listed().Count);
        Press(Key.Up, Key.Enter);
        Assert.False(view.IsActive);
        Assert.Equal(3, tile.TileActions.Count);
    }

    [Fact]
    public void TileActionMoveUpAndDownKeepTheEditorsUnsavedValues()
    {
        var tile = TileWithAMoveAndAWait();
        var view = OpenActions(tile);
        List<string> Listed() => MenuOf(view).Options.Select(o => o.Text).TakeWhile(t => t != " - Add New Action").ToList();

        // The move's direction is set to DOWN, then MOVE DOWN, then SAVE in the editor it reopens.
        Press(Key.Enter, Key.Right, Key.Down, Key.Down, Key.Right, Key.Right, Key.Enter);
        Press(Key.Down, Key.Down, Key.Enter);
        Assert.Equal([" - Wait for 1.0 seconds", " - Move Down 1"], Listed());

        // Its direction is set to LEFT, then MOVE UP, then SAVE.
        Press(Key.Down, Key.Enter, Key.Right, Key.Down, Key.Down, Key.Right, Key.Right, Key.Enter);
        Press(Key.Down, Key.Down, Key.Enter);
        // Each editor's unsaved direction survives the move, so the reordered row shows it.
        Assert.Equal([" - Move Left 1", " - Wait for 1.0 seconds"], Listed());
    }

    [Fact]
    public void MapViewOpensAndEditsWithoutTheTileSectionsFile()
    {
        var world = OpenStoredMap("NoPalette");
        var folder = Directory.GetCurrentDirectory();
        // During the Enter that opens the map view, the working directory is set to a folder
        // without the tile sections file. The finally block restores the directory so that later
        // tests find their files again.
        Directory.SetCurrentDirectory(Path.GetDirectoryName(editorFolder));
        try
        {
            Press(Key.Enter);
        }
        finally
        {
            Directory.SetCurrentDirectory(folder);
        }
        var mapView = Assert.IsType<ViewMapView>(Front);
        Assert.Null(mapView.TileSelectionView);

        // With no palette the arrows pick nothing and P paints nothing; R still rotates.
        Press(Key.Space, Key.Right, Key.Down);
        Hold(Key.P, Key.R);
        // With no scrolling, the cursor stays on tile (0, 0), which keeps grass1 but is turned a
        // quarter.
        Assert.Equal(("grass1", Rotation.OneQuarter), (world.Map.Tiles[0][0].FloorTextureName, world.Map.Tiles[0][0].RotationAmount));
    }

    [Fact]
    public void MapViewDrawsAndEditsAMapSmallerThanItsViewport()
    {
        // The map has 8 rows and 12 columns, which is smaller than the view's 20 by 20 tiles.
        StoreMap(new Map(8, 12, new Tile("grass1")) { Name = "Small", Description = "Eight rows" });
        Press(Key.Enter, Key.Down, Key.Enter, Key.Enter);
        var mapView = Assert.IsType<ViewMapView>(Front);
        // The marked area is the whole map, 12 wide and 8 high, and not the full 20 by 20
        // viewport.
        Assert.Equal(new Rectangle(0, 0, 12, 8), Get<MiniMapView>(mapView, "MiniMapView").SelectedRegion);

        // The cursor stops at the map's last column and row, where the Tree group's second tile
        // is painted.
        Press(Key.Space, Key.Right, Key.Down);
        // Fifteen moves are more than the 11 columns and 7 rows needed, so the cursor stops at
        // (11, 7).
        for (var i = 0; i < 15; i++)
        {
            Hold(Key.D, Key.S);
        }
        Assert.Equal(new Point(11, 7), Get<TileDetailsView>(mapView, "TileDetailsView").Coordinates);
        Hold(Key.P);
        // Tiles[7][11] is row 7 and column 11, the map's last tile.
        Assert.Equal("tree2", mapView.World.Map.Tiles[7][11].FloorTextureName);
    }

    [Fact]
    public void MiniMapFitsBoundsPlacedBelowTheirOwnHeight()
    {
        // A 10 by 10 map of 32-pixel tiles is 384 pixels square with its frame; 200-pixel-high
        // bounds at Y 300 scale it to 16-pixel tiles, 192 pixels centred in the bounds.
        var miniMap = new MiniMapView(new Rectangle(0, 300, 400, 200), new World { Map = new Map(10, 10, new Tile("grass1")), TileSize = 32 });
        miniMap.WithGraphicsDevice(game.GraphicsDevice);
        // The target is 500 pixels high, so bounds at Y 300 with a height of 200 still lie inside
        // it.
        using var target = miniMap.RenderTexture(new Size(400, 500), Color.Transparent);

        var pixels = new Color[400 * 500];
        target.GetData(pixels);
        var drawn = Enumerable.Range(0, pixels.Length).Where(i => pixels[i].A > 0).ToList();
        var (left, top) = (drawn.Min(i => i % 400), drawn.Min(i => i / 400));
        // Pixel i is at x = i % 400 and y = i / 400. The drawn box starts at x (400 - 192) / 2 =
        // 104 and y 300 + (200 - 192) / 2 = 304.
        Assert.Equal(new Rectangle(104, 304, 192, 192), new Rectangle(left, top, drawn.Max(i => i % 400) + 1 - left, drawn.Max(i => i / 400) + 1 - top));
    }

    [Fact]
    public void RequirementViewListsOnlyTheTilesRequirements()
    {
        var bounds = new Rectangle(0, 0, RequirementManagementView.Size.Width, RequirementManagementView.Size.Height);
        var tile = new Tile("grass1");
        tile.WalkableRequirements.Add(new ImpossibleRequirement());
        game.ActiveViews.Add(new RequirementManagementView(bounds, tile));
        // The view lists only the one requirement added to its own tile.
        Assert.Single(Get<List<IRequirement>>(Front, "Requirements"));

        // A tile with none starts on the add row, so A opens the menu of requirement types.
        game.ActiveViews.Add(new RequirementManagementView(bounds, new Tile("grass1")));
        Press(Key.A);
        Assert.Equal("Select New Requirement Type", MenuOf(Assert.IsType<WindowedSelectionView>(Front)).Title);
    }

    [Fact]
    public void MainMenuClearsBlocksResizesAndCloses()
    {
        var mapView = OpenMapView("Menu");
        var map = mapView.World.Map;
        map.Tiles[0][0].FloorTextureName = "lava1";
        Press(Key.Escape, Key.Right, Key.Enter);
        // The fill copies lava1, the texture set on Tiles[0][0], to every tile.
        CloseAlert("MAP FILLED WITH LAVA1");
        Assert.All(map.Tiles.SelectMany(r => r), t => Assert.Equal("lava1", t.FloorTextureName));

        map.Tiles[5][5].FloorTextureName = "grass1";
        Press(Key.Right, Key.Enter);
        Assert.IsType<ImpossibleRequirement>(Assert.Single(map.Tiles[5][5].WalkableRequirements));
        // The grass1 tile gets a single ImpossibleRequirement, while its lava1 neighbour stays
        // unblocked.
        Assert.Empty(map.Tiles[5][6].WalkableRequirements);

        Press(Key.Right, Key.Enter);
        Assert.IsType<ResizeMapView>(Front);
        Press(Key.Escape, Key.Right, Key.Right, Key.Enter);
        // The key sequence ends back on the map view itself.
        Assert.Same(mapView, Front);

        Press(Key.Escape, Key.Left, Key.Enter);
        Assert.IsType<MapComponentSelectionView>(Assert.Single(game.ActiveViews.Items));
        // Closing from the main menu removes the map view and leaves the map menu as the only
        // view.
        Assert.False(mapView.IsActive);
    }

    [Fact]
    public void ResizeChangesSizesInStepsOf20AndResizesOnYes()
    {
        var mapView = OpenMapView("Resize");
        Press(Key.Escape, Key.Right, Key.Right, Key.Right, Key.Enter);
        var resize = Assert.IsType<ResizeMapView>(Front);
        // Right adds 20 to the width, 40 to 60, and Left takes 20 from the height, 40 to 20.
        Press(Key.Right, Key.Down, Key.Left, Key.Down, Key.Enter);
        var confirm = Assert.IsType<WindowedSelectionView>(Front);
        // The confirmation starts on NO, so Enter leaves the map at 40 by 40.
        Assert.Equal("NO", MenuOf(confirm).SelectedOption.Text);
        Press(Key.Enter);
        Assert.Equal((40, 40), (mapView.World.Map.Height, mapView.World.Map.Width));

        // Enter asks again, Up selects YES, and Enter resizes the map and closes the resize view.
        Press(Key.Enter, Key.Up, Key.Enter);
        Assert.False(resize.IsActive);
        Assert.Equal((20, 60), (mapView.World.Map.Height, mapView.World.Map.Width));
        // Tile [19][59] is in a column added by the resize, and it is filled with grass1.
        Assert.Equal("grass1", mapView.World.Map.Tiles[19][59].FloorTextureName);
    }
}
