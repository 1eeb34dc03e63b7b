/*
 * Checks that a map, with every tile action type and a blocked tile, comes back unchanged from
 * JSON, a single file and a folder through MapAdapter. It also checks Map's resize and fill with
 * its fill tile, and the tile action factories. BuildTown and AssertTown are shared with
 * WorldAdapterTests, which puts the town in a world and checks it by the same rules. Storage
 * devices come from WorldAdapterTests.Storage.
 */
using Bradario.Common.Constants;
using Bradario.Fentedex.Adapters;
using Bradario.Fentedex.Constants;
using Bradario.Fentedex.Model;
using Microsoft.Xna.Framework;

namespace Bradario.Fentedex.Tests;

public class MapAdapterTests
{
    /// <summary>
    /// A 2x3 map with each tile action type on one tile and a blocked tile.
    /// </summary>
    internal static Map BuildTown(TextScript script)
    {
        // Map takes rows first, so this is 2 rows of 3 tiles; Tiles[1][2] is the last tile of the
        // second row.
        var town = new Map(2, 3, new Tile("grass1")) { Name = "Town", StartingPoint = new Point(2, 1) };
        town.TextScripts.Add(script);
        town.Tiles[0][1].TileActions.AddRange([new MoveTileAction(Direction.Left, 2), new MoveToTileAction(4, 5), new WaitTileAction(45), new ShowTextTileAction { TextScript = script, CharacterDelay = 3 }]);
        town.Tiles[1][2].WalkableRequirements.Add(new ImpossibleRequirement());
        return town;
    }

    internal static void AssertTown(Map town)
    {
        Assert.Equal(["grass1", "grass1", "grass1"], town.Tiles[1].Select(t => t.FloorTextureName));
        var actions = town.Tiles[0][1].TileActions;
        // The wait of 45 is described as 1.5 seconds, which is 30 to a second.
        Assert.Equal(["Move Left 2", "Move to (4,5)", "Wait for 1.5 seconds", "Show TextScript \"Welcome\""], actions.Select(a => a.Description));
        Assert.Equal("Hello", ((ShowTextTileAction)actions[3]).TextScript.Content);
        // The ImpossibleRequirement added in BuildTown makes this tile unwalkable for any member.
        Assert.False(town.Tiles[1][2].IsWalkable(new PartyMember()));
    }

    private static void AssertMap(Map map)
    {
        AssertTown(map);
        Assert.Equal((new Point(2, 1), "grass1", "Welcome"), (map.StartingPoint, map.FillTile.FloorTextureName, Assert.Single(map.TextScripts).Name));
    }

    /// <summary>
    /// One script, with a fixed ID, is shared by every map built in these tests.
    /// </summary>
    private static readonly TextScript Script = new() { ID = Guid.NewGuid(), Name = "Welcome", Content = "Hello" };

    [Fact]
    public void MapComesBackFromItsJsonAndFile()
    {
        using var storage = WorldAdapterTests.Storage();
        // The file is saved under the map's name, Town, which is then used to load it. The JSON
        // and file round trips are held to the same checks.
        MapAdapter.ToFile(BuildTown(Script), storage, "PackagedMaps");
        AssertMap(MapAdapter.FromJSON(MapAdapter.ToJSON(BuildTown(Script))));
        AssertMap(MapAdapter.FromFile("Town", storage, "PackagedMaps"));
    }

    [Fact]
    public void MapComesBackFromItsFolder()
    {
        using var storage = WorldAdapterTests.Storage();
        MapAdapter.ToDirectory(BuildTown(Script), storage, "MapFiles");
        AssertMap(MapAdapter.FromDirectory("Town", storage, "MapFiles"));
    }

    [Fact]
    public void MapFillsAndResizesWithItsOwnFillTile()
    {
        var map = MapAdapter.FromJSON(MapAdapter.ToJSON(new Map(2, 2, new Tile("grass1"))));
        map.FillTile = new Tile("sand");
        // After the resize, the old grass stays at (1,1) and every new tile takes the sand fill
        // tile that was set after loading. Both sides come out as 40.
        map.Resize(21, 30);
        Assert.Equal((40, 40, "grass1", "sand", "sand"), (map.Height, map.Width, map.Tiles[1][1].FloorTextureName, map.Tiles[1][2].FloorTextureName, map.Tiles[39][0].FloorTextureName));
        // Fill rebuilds the grid from the fill tile: one row of three sand tiles, with the grass
        // gone.
        map.Fill(1, 3);
        Assert.Equal(["sand", "sand", "sand"], Assert.Single(map.Tiles).Select(t => t.FloorTextureName));
    }

    [Fact]
    public void TileActionsAreCreatedAndCopiedByType()
    {
        TileActionType[] types = [TileActionType.Move, TileActionType.MoveTo, TileActionType.Wait, TileActionType.ShowText, TileActionType.Step];
        Assert.Equal(types, types.Select(t => TileAction.CreateTileActionFromType(t).Type));
        var actions = BuildTown(Script).Tiles[0][1].TileActions;
        // A copy keeps each description, and the copied ShowText action keeps its CharacterDelay
        // of 3.
        Assert.Equal(actions.Select(a => a.Description), actions.Select(a => TileAction.FromTileAction(a).Description));
        Assert.Equal(3, ((ShowTextTileAction)TileAction.FromTileAction(actions[3])).CharacterDelay);
        // A ShowText action with no script saves, and loads back as an empty slot.
        var map = new Map(1, 1, new Tile("grass1"));
        map.Tiles[0][0].TileActions.Add(new ShowTextTileAction());
        Assert.Null(Assert.Single(MapAdapter.FromJSON(MapAdapter.ToJSON(map)).Tiles[0][0].TileActions));
    }
}
