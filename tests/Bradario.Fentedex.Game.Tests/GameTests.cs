/*
 * Drives the real game through its views with simulated keys, one frame at a time, covering the
 * start menu, world selection, character creator, mini maps, map walking and the party menu. A
 * shared fixture builds one Game under a temporary data folder. Each test's constructor empties
 * the maps folder and resets the active views to a new start menu. Tests store worlds as .world
 * JSON files for the world selection to read. They push keys into the front view through Keys,
 * Press and Walk, and read non-public view state by reflection through Get. Parallel runs are
 * turned off because every test shares that game and an environment variable.
 */
using System.Reflection;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Bradario.Common.Constants;
using Bradario.Common.Controls;
using Bradario.Common.Model;
using Bradario.Fentedex.Adapters;
using Bradario.Fentedex.Common.Views;
using Bradario.Fentedex.Game.Views;
using Bradario.Fentedex.Model;
using Bradario.Framework.GDK.Adapters;
using Bradario.Framework.GDK.Architecture;
using Bradario.Framework.GDK.Constants;
using Bradario.Framework.GDK.Controls.Views;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Bradario.Fentedex.Game.Tests;

/// <summary>
/// The game loads its textures into static dictionaries once, so one Game (storage under a
/// temporary XDG_DATA_HOME) serves every test; each test restarts it at the start menu.
/// </summary>
public sealed class GameFixture : IDisposable
{
    public GameFixture()
    {
        Root = Directory.CreateTempSubdirectory("fentedex").FullName;
        // The variable is set before the Game is built, so the game's storage lands under the
        // temporary folder that Dispose deletes.
        Environment.SetEnvironmentVariable("XDG_DATA_HOME", Root);
        Game = new Game();
        Game.RunOneFrame();
        // One Update per frame, so the frame countdowns of the map views are exact.
        Game.IsFixedTimeStep = false;
    }

    public string Root { get; }
    public Game Game { get; }

    /// <summary>
    /// The game is disposed before its folder is deleted recursively.
    /// </summary>
    public void Dispose()
    {
        Game.Dispose();
        Directory.Delete(Root, true);
    }
}

public class GameTests : IClassFixture<GameFixture>
{
    private readonly Game game;
    private readonly string mapsFolder;

    public GameTests(GameFixture fixture)
    {
        game = fixture.Game;
        // The game lists stored worlds from this folder under the data home. Deleting and
        // recreating it gives each test an empty list.
        mapsFolder = Path.Combine(fixture.Root, "WeltaBex", "Fentedex", "Maps");
        if (Directory.Exists(mapsFolder))
        {
            Directory.Delete(mapsFolder, true);
        }
        Directory.CreateDirectory(mapsFolder);
        // Deactivating and then clearing leaves the new start menu as the only view; the frame
        // after it lets that menu load.
        game.ActiveViews.DeactivateAll();
        game.ActiveViews.Items.Clear();
        game.ActiveViews.Add(new StartMenuView());
        game.RunOneFrame();
    }

    /// <summary>
    /// A 20 by 20 grass world starting at (1,1), with steps of 2 frames: (2,1) is blocked, (1,2)
    /// moves to (5,5), (6,5) moves two more tiles right, (9,5) waits 8 frames and (9,6) shows
    /// the world's sign.
    /// </summary>
    private static World MakeWorld(string name, bool isSmoothScrolling = false, int partySize = 1)
    {
        var sign = new TextScript { ID = Guid.NewGuid(), Name = "Sign", Content = "Welcome to " + name };
        var world = new World { Name = name, Description = "A world of " + name, TileSize = 32, StartingPoint = new Point(1, 1), StartingPartySize = partySize, IsSmoothScrolling = isSmoothScrolling, WalkingSpeed = 2 };
        world.Races.Add(new Race { Name = "Elf" });
        world.Races.Add(new Race { Name = "Dwarf" });
        world.TextScripts.Add(sign);
        world.Map = new Map(20, 20, new Tile("grass1")) { Name = name };
        var tiles = world.Map.Tiles;
        // Tiles are indexed row first, so tiles[1][2] is x 2, y 1, the blocked (2,1) in the
        // summary.
        tiles[1][2].WalkableRequirements = new Requirements { new ImpossibleRequirement() };
        tiles[2][1].TileActions.Add(new MoveToTileAction(5, 5));
        tiles[5][6].TileActions.Add(new MoveTileAction(Direction.Right, 2));
        tiles[5][9].TileActions.Add(new WaitTileAction(8));
        tiles[6][9].TileActions.Add(new ShowTextTileAction { TextScript = sign });
        return world;
    }

    private World Store(World world)
    {
        // The file name is the world's name, which is how the selection finds it. A JSON
        // round-tripped copy is returned, so tests hold a world shaped like the one the game loads
        // rather than the one built here.
        File.WriteAllText(Path.Combine(mapsFolder, world.Name + ".world"), WorldAdapter.ToJSON(world));
        return WorldAdapter.FromJSON(WorldAdapter.ToJSON(world));
    }

    /// <summary>
    /// The last active view is the one on top, which takes the keys.
    /// </summary>
    private IView Front => game.ActiveViews.Items[^1];

    /// <summary>
    /// Public and non-public instance properties are both searched. A wrong name makes GetProperty
    /// return null, so the GetValue call throws.
    /// </summary>
    private static T Get<T>(object view, string name) =>
        (T)view.GetType().GetProperty(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).GetValue(view);

    /// <summary>
    /// Hands keys to the front view as the game does, through that view's copy of the game's
    /// control scheme, then runs one frame.
    /// </summary>
    private void Keys(Key[] pressed, Key[] released = null)
    {
        var view = Front;
        // Keys are fed straight into Update, and the frame after it lets any view the update added
        // or removed take effect.
        view.Update(new GameTime(), KeyAdapter.ToKeyTypeList(view.ControlScheme, pressed), KeyAdapter.ToKeyTypeList(view.ControlScheme, released ?? []));
        game.RunOneFrame();
    }

    private void Press(params Key[] keys)
    {
        // Each key is pressed and released in the same update, with one frame after it.
        foreach (var key in keys)
        {
            Keys([key], [key]);
        }
    }

    private void Walk(Key key)
    {
        // The key goes down in one frame and up in the next. The two extra frames let a step
        // finish at the world's walking speed of 2.
        Keys([key]);
        Keys([], [key]);
        Frames(2);
    }

    private void Frames(int count)
    {
        for (var i = 0; i < count; i++)
        {
            game.RunOneFrame();
        }
    }

    private static List<string> OptionTexts(IView view) => Get<Menu>(view, "Menu").Options.Select(o => o.Text).ToList();

    [Fact]
    public void StartMenuWelcomesWithHandCursorAndExitCloses()
    {
        var menu = Assert.IsType<StartMenuView>(Front);
        Assert.Contains("PROJECT FENTEDEX", Get<Menu>(menu, "Menu").Title);
        Assert.Equal(["NEW GAME", "EXIT"], OptionTexts(menu));
        Assert.NotNull(menu.PointerTexture);

        // Down moves the cursor from NEW GAME to EXIT.
        Press(Key.Down);
        menu.Update(new GameTime(), KeyAdapter.ToKeyTypeList(menu.ControlScheme, [Key.Enter]), []);

        // No active view is left, so the game's next frame exits; that frame also unloads the
        // storage the other tests share, so it is left to the program run.
        Assert.Single(game.ActiveViews.Items);
        Assert.False(menu.IsActive);
    }

    [Fact]
    public void WorldSelectionListsStoredWorldsPreviewsThemAndGoesBack()
    {
        Store(MakeWorld("Olbanis"));
        Store(MakeWorld("Tarsis"));

        // Enter on NEW GAME opens the world selection with both stored worlds.
        Press(Key.Enter);
        var selection = Assert.IsType<WorldSelectionView>(Front);
        var names = OptionTexts(selection);
        Assert.Equal(2, names.Count);
        var first = Get<World>(selection, "SelectedWorld");
        Assert.Equal("1. " + first.Name, names[0]);
        Assert.Equal("A world of " + first.Name, first.Description);
        // The first preview is kept so the test can check that Down renders a different one.
        var firstMiniMap = Get<object>(selection, "MiniMapTexture");

        Press(Key.Down);
        Assert.NotEqual(first.Name, Get<World>(selection, "SelectedWorld").Name);
        Assert.NotSame(firstMiniMap, Get<object>(selection, "MiniMapTexture"));

        Press(Key.Escape);
        Assert.IsType<StartMenuView>(Assert.Single(game.ActiveViews.Items));
    }

    [Fact]
    public void WorldSelectionWithNoStoredWorldsOpensEmptyAndGoesBack()
    {
        Press(Key.Enter);

        var selection = Assert.IsType<WorldSelectionView>(Front);
        Assert.Empty(OptionTexts(selection));

        Press(Key.Escape);
        Assert.IsType<StartMenuView>(Assert.Single(game.ActiveViews.Items));
    }

    [Fact]
    public void StartMenuWorldOptionOpensItsOwnWorld()
    {
        var menu = new StartMenuView();
        // The private world list is filled before the menu is shown, so each world is listed,
        // numbered, between NEW GAME and EXIT.
        Get<List<World>>(menu, "LoadedWorlds").AddRange([Store(MakeWorld("Olbanis")), Store(MakeWorld("Tarsis"))]);
        game.ActiveViews.Items.Clear();
        game.ActiveViews.Add(menu);
        Assert.Equal(["NEW GAME", "1. Olbanis", "2. Tarsis", "EXIT"], OptionTexts(menu));

        // Down and Enter pick "1. Olbanis", and the chosen world's map view becomes the bottom
        // view.
        Press(Key.Down, Key.Enter);

        Assert.Equal("Olbanis", Get<World>(Assert.IsType<TiledMapView>(game.ActiveViews.Items[0]), "World").Name);
    }

    [Fact]
    public void CharacterCreatorTypesANameTakesARaceAndRefusesAnEmptyName()
    {
        Store(MakeWorld("Olbanis", partySize: 2));
        // NEW GAME and then the only world leave three views, with the creator on top.
        Press(Key.Enter, Key.Enter);
        Assert.Equal(3, game.ActiveViews.Items.Count);
        var creator = Assert.IsType<CharacterCreationView>(Front);

        // With no name typed, this confirmation shows a message naming character 1, and Enter
        // returns to the same creator.
        Press(Key.Down, Key.Down, Key.Enter);
        Assert.Contains("Please enter a name and select a Race for character 1", Assert.IsType<WindowedTextView>(Front).Text);
        Press(Key.Enter);
        Assert.Same(creator, Front);

        Press(Key.Up, Key.Up, Key.Enter);
        Assert.IsType<KeyboardView>(Front);
        Press(Key.Down, Key.Z, Key.Right, Key.Z, Key.Z, Key.Backspace, Key.Enter, Key.Enter);
        // Choosing Dwarf and confirming stores the first member. Because the party size is 2, a
        // new creator for character 2 replaces this one.
        Press(Key.Down, Key.Right, Key.Down, Key.Enter);

        Assert.IsType<CharacterCreationView>(Front);
        Assert.NotSame(creator, Front);
        var member = Assert.Single(Get<Party>(game.ActiveViews.Items[0], "Party").Members);
        Assert.Equal("qw", member.Name);
        Assert.Equal("Dwarf", member.Race.Name);
    }

    [Fact]
    public void MiniMapOfASmoothWorldWithNoMapSizeWrapsPastTheEdgeAroundTheStart()
    {
        var world = MakeWorld("Olbanis", true);
        world.Map.Tiles[19][19] = new Tile("wall1");
        Store(world);

        Press(Key.Enter);

        // Map size 0 plays as 7: 15 tiles around (1,1) plus the border, from (-6,-6). The corner
        // tile (19,19) wraps to (-1,-1), region tile (5,5), drawn after the one-tile border.
        var miniMap = Get<Texture2D>(Assert.IsType<WorldSelectionView>(Front), "MiniMapTexture");
        // 15 tiles plus a one-tile border on each side gives 17 tiles of 32 pixels.
        Assert.Equal(17 * 32, miniMap.Width);
        var pixel = new Color[1];
        // Column and row 6 are the border plus region tile 5; adding 16 reads the centre of that
        // 32-pixel tile.
        miniMap.GetData(0, new Rectangle(6 * 32 + 16, 6 * 32 + 16, 1, 1), pixel, 0, 1);
        Assert.Equal(TileColor("wall1"), pixel[0]);
    }

    [Fact]
    public void MiniMapBelowTheScreenTopFillsItsBounds()
    {
        // A 2 by 2 map and its border at tile size 32 is 128 pixels, scaled to 25 a tile to fit
        // 100 by 100 at (0,50): the border's bottom row ends at 150, the grass starts at 75.
        var view = new MiniMapView(new Rectangle(0, 50, 100, 100), TileTextures, new Map(2, 2, new Tile("grass1")), 32, Rectangle.Empty);
        view.WithGraphicsDevice(game.GraphicsDevice);
        view.Activate();

        // The texture is 150 high, so it covers the bounds' 50-pixel offset as well as their 100
        // pixels.
        using var texture = view.RenderTexture(new Size(100, 150));
        var pixels = new Color[100 * 150];
        texture.GetData(pixels);
        // Pixels are stored row by row, 100 to a row. Row 145, column 5 falls in the bottom border
        // (125 to 150). Row 80, column 30 falls in the top-left grass tile (rows 75 to 100,
        // columns 25 to 50).
        Assert.Equal((TileColor("white"), TileColor("grass1")), (pixels[145 * 100 + 5], pixels[80 * 100 + 30]));
    }

    /// <summary>
    /// The internal type's static field is read by reflection; the game fills it when it loads its
    /// textures.
    /// </summary>
    private static Dictionary<string, Texture2D> TileTextures => (Dictionary<string, Texture2D>)typeof(Game).Assembly.GetType("Bradario.Fentedex.Game.GlobalObjects").GetField("TileTextures").GetValue(null);

    /// <summary>
    /// The colour of a placeholder tile, read from its centre.
    /// </summary>
    private static Color TileColor(string name)
    {
        var color = new Color[1];
        TileTextures[name].GetData(0, new Rectangle(16, 16, 1, 1), color, 0, 1);
        return color[0];
    }

    [Fact]
    public void TiledMapSmallerThanItsScreenDrawsAndWalksToItsFarCorner()
    {
        var world = MakeWorld("Olbanis");
        // Map takes rows first: 10 rows of 12 tiles, so the far corner is (11,9).
        world.Map = new Map(10, 12, new Tile("grass1")) { Name = "Olbanis" };
        world.StartingPoint = new Point(10, 9);
        Store(world);
        Press(Key.Enter, Key.Enter);
        // The character creator is dropped, as in the walking test.
        game.ActiveViews.Items.RemoveAt(1);
        var map = Assert.IsType<TiledMapView>(Front);

        Walk(Key.Right);
        Walk(Key.Right);
        // Only the first Right moves; the second Right and the Down meet the map's edges, leaving
        // the party at (11,9).
        Walk(Key.Down);

        Assert.Equal(new Point(11, 9), Get<Point>(map, "CurrentLocation"));
    }

    [Fact]
    public void MapViewSmallerThanItsSectionDraws()
    {
        var world = Store(MakeWorld("Olbanis"));
        // The map is swapped only after storing, so the view gets a 10 by 12 map. The test passes
        // if that frame draws without throwing.
        world.Map = new Map(10, 12, new Tile("grass1")) { Name = "Olbanis" };
        game.ActiveViews.Items.Clear();
        game.ActiveViews.Add(new MapView(world, 20, world.StartingPoint));

        game.RunOneFrame();

        Assert.IsType<MapView>(Front);
    }

    /// <summary>
    /// The fly key is let go while the wait at (9,5) runs, so the wall after it blocks the party.
    /// </summary>
    [Theory]
    [InlineData(false)]
    [InlineData(true)]
    public void FlyingEndsWhenItsKeyIsLetGoDuringAWait(bool isTiled)
    {
        var world = Store(MakeWorld("Olbanis"));
        // Row 5, column 10 is (10,5), the tile right after the wait at (9,5).
        world.Map.Tiles[5][10].WalkableRequirements = new Requirements { new ImpossibleRequirement() };
        var start = new Point(8, 5);
        IView map = isTiled ? new TiledMapView(new Party(), world, 20, start) : new MapView(world, 20, start);
        var fly = isTiled ? KeyType.Fly : KeyType.Action;
        game.ActiveViews.Items.Clear();
        game.ActiveViews.Add(map);
        // KeyTypes go straight to Update, skipping the control scheme, and no frames run in
        // between.
        void Update(KeyType[] pressed, KeyType[] released) => map.Update(new GameTime(), pressed, released);

        // Flying is started with Fly in a tiled view and with Action in a plain map view.
        Update([fly], []);
        Update([KeyType.Right], []);
        Update([], [fly]);
        // The eight empty updates use up the 8-frame wait at (9,5).
        for (var i = 0; i < 8; i++)
        {
            Update([], []);
        }
        Update([KeyType.Right], []);

        Assert.Equal(new Point(9, 5), Get<Point>(map, "CurrentLocation"));
    }

    [Theory]
    [InlineData(false)]
    [InlineData(true)]
    public void MapWalksOneTileStopsAtBlocksAndRunsTileActions(bool isSmoothScrolling)
    {
        Store(MakeWorld("Olbanis", isSmoothScrolling));
        Press(Key.Enter, Key.Enter);
        // The walk needs no party, so the character creator is dropped.
        game.ActiveViews.Items.RemoveAt(1);
        var map = Front;
        Assert.IsType(isSmoothScrolling ? typeof(ScrollingMapView) : typeof(TiledMapView), map);
        Point Location() => Get<Point>(map, "CurrentLocation");
        if (isSmoothScrolling)
        {
            // The party, drawn one tile past the radius, sits in the middle of the window.
            var party = Vector2.Transform(new Vector2(8.5f * 32), game.Camera.ViewTransformationMatrix);
            Assert.Equal(game.GraphicsDevice.PresentationParameters.BackBufferWidth / 2f, party.X, 0.01f);
        }

        // (2,1) is blocked, so the party stays at the start.
        Walk(Key.Right);
        Assert.Equal(new Point(1, 1), Location());
        // (1,2) carries the party to (5,5).
        Walk(Key.Down);
        Assert.Equal(new Point(5, 5), Location());
        // (6,5) moves the party two more tiles, to (8,5).
        Walk(Key.Right);
        Assert.Equal(new Point(8, 5), Location());
        Walk(Key.Right);
        Assert.Equal(new Point(9, 5), Location());
        // The party reaches (9,5) and its 8-frame wait begins, so this Down does not move it.
        Walk(Key.Down);
        Assert.Equal(new Point(9, 5), Location());

        // The arrow is let go while the sign is open; closing it leaves the party on the sign.
        Frames(8);
        // Down is held through the end of the wait, which moves the party onto the sign tile at
        // (9,6).
        Keys([Key.Down]);
        Frames(3);
        Assert.Equal("Welcome to Olbanis", Assert.IsType<WindowedTextView>(Front).Text);
        Keys([], [Key.Down]);
        Press(Key.Enter);
        // These frames let the closed sign leave before the map is checked.
        Frames(4);
        Assert.Same(map, Front);
        Assert.Equal(new Point(9, 6), Location());
    }

    [Fact]
    public void PartyMenuOpensFromTheMapShowsStatusAndCloses()
    {
        var world = Store(MakeWorld("Olbanis"));
        var party = new Party();
        party.Members.Add(new PartyMember { Name = "Ada", Race = world.Races[0], HP = 5, MaxHP = 9, MP = 2, MaxMP = 3 });
        game.ActiveViews.Items.Clear();
        game.ActiveViews.Add(new TiledMapView(party, world, 20, world.StartingPoint));
        var map = Front;

        Press(Key.Tilde);
        Assert.IsType<PartyMenuView>(Front);
        // These keys are held without a release. The option lists each member as name, HP over
        // MaxHP, then MP over MaxMP.
        Keys([Key.Down]);
        Keys([Key.Enter]);
        Assert.Equal(["  Ada (5/9) (2/3)"], OptionTexts(Front));

        Press(Key.Escape);
        Assert.IsType<PartyMenuView>(Front);
        Press(Key.Enter);
        Assert.Same(map, Front);

        // Select also opens the party menu from the map.
        Press(Key.ButtonSelect);
        Assert.IsType<PartyMenuView>(Front);
    }

    [Fact]
    public void StartKeyOnTheMapReturnsToTheStartMenu()
    {
        var world = Store(MakeWorld("Olbanis", true));
        game.ActiveViews.Items.Clear();
        // The scrolling view is built with a size of 7.
        game.ActiveViews.Add(new ScrollingMapView(new Party(), world, 7, world.StartingPoint));

        Press(Key.Enter);

        Assert.IsType<StartMenuView>(Assert.Single(game.ActiveViews.Items));
        // Returning to the start menu restores a 640-pixel screen width and a camera that leaves
        // the origin in place.
        Assert.Equal(640, game.ScreenWidth);
        Assert.Equal(Vector2.Zero, Vector2.Transform(Vector2.Zero, game.Camera.ViewTransformationMatrix));
    }
}
