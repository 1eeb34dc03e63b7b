/*
 * Checks that a world with two maps, a race, a parent class with a stat requirement and a text
 * script comes back unchanged from JSON, a single file and a folder through WorldAdapter. Every
 * route is held to the same AssertWorld checks, which reuse the town checks from MapAdapterTests.
 * Storage gives each test its own storage device under one temporary data home.
 */
using Bradario.Common.Constants;
using Bradario.Fentedex.Adapters;
using Bradario.Fentedex.Constants;
using Bradario.Fentedex.Model;
using Bradario.Framework.GDK.Data;
using Bradario.Framework.GDK.Data.Storage;
using Microsoft.Xna.Framework;

namespace Bradario.Fentedex.Tests;

public class WorldAdapterTests
{
    /// <summary>
    /// One temporary folder serves every storage device these tests make.
    /// </summary>
    private static readonly string DataHome = Directory.CreateTempSubdirectory("fentedex-").FullName;

    /// <summary>
    /// A storage device of its own under a temporary XDG_DATA_HOME.
    /// </summary>
    internal static IStorageDevice Storage()
    {
        // The variable is set on each call, before the device is made. The device's new GUID name
        // keeps each test's store apart.
        Environment.SetEnvironmentVariable("XDG_DATA_HOME", DataHome);
        return new DesktopStorageDevice(Guid.NewGuid().ToString());
    }

    /// <summary>
    /// Two maps, one race, a class with a parent and a requirement, one text script.
    /// </summary>
    private static World BuildWorld()
    {
        var script = new TextScript { ID = Guid.NewGuid(), Name = "Welcome", Content = "Hello" };
        var fighter = new Class { Name = "Fighter" };
        var knight = new Class { Name = "Knight", ParentClass = fighter };
        knight.Requirements.Add(new StatisticRequirement(EqualityType.GreaterThan, StatisticType.Strength, 10));
        var world = new World { Name = "Olbanis", Description = "An island", TileSize = 32, StartingPoint = new Point(1, 2), FillTile = new Tile("water"), TextScripts = [script], Classes = [fighter, knight] };
        world.Races.Add(new Race { Name = "Elf", HP = 7 });
        // The town holds the tile actions and the blocked tile that AssertTown checks.
        world.Maps = [MapAdapterTests.BuildTown(script), new Map(3, 2, new Tile("sand")) { Name = "Cave" }];
        return world;
    }

    private static void AssertWorld(World world)
    {
        Assert.Equal(("An island", 32, new Point(1, 2), "water"), (world.Description, world.TileSize, world.StartingPoint, world.FillTile.FloorTextureName));
        Assert.Equal(["Town", "Cave"], world.Maps.Select(m => m.Name));
        MapAdapterTests.AssertTown(world.Map);
        Assert.Equal("sand", world.Maps[1].Tiles[2][1].FloorTextureName);
        // After the round trip, filling the cave uses water, the world's fill tile, not the sand
        // the cave was built with.
        world.Maps[1].Fill(1, 1);
        Assert.Equal("water", world.Maps[1].Tiles[0][0].FloorTextureName);
        Assert.Equal("Welcome", Assert.Single(world.TextScripts).Name);
        Assert.Equal(7, Assert.Single(world.Races).HP);
        var knight = world.Classes.Lookup("Knight");
        // Knight sits one class below Fighter, so their ranks are 1 and 0.
        Assert.Equal(("Fighter", 1, 0), (knight.ParentClass.Name, knight.GetRank(), knight.ParentClass.GetRank()));
        var strong = new PartyMember();
        strong.Statistics[StatisticNames.Strength].Value = 11;
        // Strength 11 is greater than 10, so the requirement passes; a new member's default
        // strength fails it.
        Assert.True(knight.Requirements[0].EvalRequirement(strong));
        Assert.False(knight.Requirements[0].EvalRequirement(new PartyMember()));
    }

    [Fact]
    public void WorldComesBackFromItsJson()
    {
        AssertWorld(WorldAdapter.FromJSON(WorldAdapter.ToJSON(BuildWorld())));
    }

    [Fact]
    public void WorldComesBackFromItsFile()
    {
        using var storage = Storage();
        WorldAdapter.ToFile(BuildWorld(), storage, "Maps");
        AssertWorld(WorldAdapter.FromFile("Olbanis", storage, "Maps"));
    }

    [Fact]
    public void WorldComesBackFromItsFolder()
    {
        using var storage = Storage();
        // No folder name is passed here, unlike the file test.
        WorldAdapter.ToDirectory(BuildWorld(), storage);
        AssertWorld(WorldAdapter.FromDirectory("Olbanis", storage));
    }
}
