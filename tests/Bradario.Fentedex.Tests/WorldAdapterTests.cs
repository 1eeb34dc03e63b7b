using Bradario.Fentedex.Adapters;
using Bradario.Fentedex.Model;

namespace Bradario.Fentedex.Tests;

public class WorldAdapterTests
{
    [Fact]
    public void WorldComesBackFromItsJson()
    {
        var world = new World { Name = "Olbanis", Description = "An island", TileSize = 32 };
        world.Map = new Map(2, 3, new Tile("grass1")) { Name = "Overworld" };

        var loaded = WorldAdapter.FromJSON(WorldAdapter.ToJSON(world));

        Assert.Equal("An island", loaded.Description);
        Assert.Equal(32, loaded.TileSize);
        Assert.Equal(3, loaded.Map.Width);
        Assert.Equal("grass1", loaded.Map.Tiles[1][2].FloorTextureName);
    }
}
