using Bradario.Common.Model;
using Bradario.Fentedex.Common.Views;
using Bradario.Fentedex.Model;
using Bradario.Framework.GDK.Data;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Bradario.Fentedex.Tests;

/// <summary>
/// A game with no views of its own, for the GraphicsDevice and control scheme that views need.
/// </summary>
public class ViewGame : Bradario.Framework.GDK.Architecture.Game
{
    public ViewGame()
    {
        StorageIdentifier = "ViewTests";
    }

    protected override void Load()
    {
    }

    protected override IGameSaveDataSerializer GetSaveGameDataSerializer()
    {
        return GameSaveDataSerializer<GameDataBase>.Empty;
    }
}

/// <summary>
/// One MonoGame Game lives at a time, so the minimap tests share one, made after XDG_DATA_HOME
/// points its storage at a temporary folder.
/// </summary>
public sealed class GraphicsFixture : IDisposable
{
    public GraphicsFixture()
    {
        Environment.SetEnvironmentVariable("XDG_DATA_HOME", WorldAdapterTests.DataHome);
        Game = new ViewGame();
        Game.RunOneFrame();
    }

    public ViewGame Game { get; }

    public void Dispose()
    {
        Game.Dispose();
    }
}

[CollectionDefinition("Graphics")]
public class GraphicsCollection : ICollectionFixture<GraphicsFixture>
{
}

[Collection("Graphics")]
public class MiniMapViewTests(GraphicsFixture fixture)
{
    private Texture2D Square(Color color)
    {
        var texture = new Texture2D(fixture.Game.GraphicsDevice, 32, 32);
        texture.SetData(Enumerable.Repeat(color, 32 * 32).ToArray());
        return texture;
    }

    [Fact]
    public void MiniMapBelowTheScreenTopFillsItsBounds()
    {
        var tiles = new Dictionary<string, Texture2D> { ["white"] = Square(Color.White), ["black"] = Square(Color.Black), ["red"] = Square(Color.Red), ["grass1"] = Square(Color.Lime) };
        // A 2 by 2 map and its border at tile size 32 is 128 pixels, scaled to 25 a tile to fit
        // 100 by 100 at (0,50).
        var view = new MiniMapView(new Rectangle(0, 50, 100, 100), tiles, new Map(2, 2, new Tile("grass1")), 32, Rectangle.Empty);
        view.WithGraphicsDevice(fixture.Game.GraphicsDevice);
        view.Activate();

        using var texture = view.RenderTexture(new Size(100, 150));
        var pixels = new Color[100 * 150];
        texture.GetData(pixels);
        Assert.Equal((Color.White, Color.Lime), (pixels[145 * 100 + 5], pixels[80 * 100 + 30]));
    }
}
