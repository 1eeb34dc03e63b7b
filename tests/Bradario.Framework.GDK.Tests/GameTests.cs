using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using Bradario.Common.Constants;
using Bradario.Common.Controls;
using Bradario.Common.Model;
using Bradario.Framework.GDK.Animation;
using Bradario.Framework.GDK.Architecture;
using Bradario.Framework.GDK.Constants;
using Bradario.Framework.GDK.Controls.Views;
using Bradario.Framework.GDK.Data;
using Bradario.Framework.GDK.Extensions;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Bradario.Framework.GDK.Tests;

/// <summary>
/// Save data type for the serializer; LoadGameData must hand back this type so Hero comes through.
/// </summary>
public class Progress : GameSaveData
{
    public string Hero { get; set; }
}

public class TestGame : Architecture.Game
{
    public TestGame()
    {
        StorageIdentifier = "GameTests";
    }

    protected override void Initialize()
    {
        // The 200 by 100 screen is the size that the pixel indices and game.Bounds in the tests
        // depend on.
        SetScreenSize(200, 100);
        base.Initialize();
    }

    protected override void Load()
    {
        ActiveViews.Add(new WindowView());
    }

    protected override IGameSaveDataSerializer GetSaveGameDataSerializer()
    {
        return new GameSaveDataSerializer<Progress>();
    }
}

/// <summary>
/// One MonoGame Game lives at a time, so the tests share one, made after XDG_DATA_HOME points the
/// storage at a temporary folder.
/// </summary>
public sealed class GameFixture : IDisposable
{
    /// <summary>
    /// Static, so the tests can build the paths on disk the storage devices write to.
    /// </summary>
    public static readonly string DataHome = Directory.CreateTempSubdirectory().FullName;

    public GameFixture()
    {
        Environment.SetEnvironmentVariable("XDG_DATA_HOME", DataHome);
        Game = new TestGame();
        // One frame runs Initialize and Load, so GraphicsDevice and ActiveViews are ready before
        // any test.
        Game.RunOneFrame();
    }

    public TestGame Game { get; }

    public void Dispose()
    {
        Game.Dispose();
    }
}

public class FontlessSelectionView : SelectionView
{
}

/// <summary>
/// Tests in the "Game" collection share one fixture and never run at the same time.
/// </summary>
[CollectionDefinition("Game")]
public class GameCollection : ICollectionFixture<GameFixture>
{
}

[Collection("Game")]
public class GameTests(GameFixture fixture)
{
    private readonly TestGame game = fixture.Game;

    private Texture2D Square(Color color, int size)
    {
        var texture = new Texture2D(game.GraphicsDevice, size, size);
        texture.SetData(Enumerable.Repeat(color, size * size).ToArray());
        return texture;
    }

    /// <summary>
    /// Pixels come back row by row, so the pixel at (x, y) sits at index y * width + x.
    /// </summary>
    private static Color[] Pixels(View view, int width, int height)
    {
        using var texture = view.RenderTexture(new Size(width, height));
        var pixels = new Color[width * height];
        texture.GetData(pixels);
        return pixels;
    }

    [Fact]
    public void GameSavesAndLoadsASlot()
    {
        game.SaveGameData(new Progress { Slot = 2, Hero = "Ada" });

        Assert.Equal("Ada", Assert.IsType<Progress>(game.LoadGameData(2)).Hero);
        // A slot never saved gives the shared Empty instance, not null.
        Assert.Same(GameSaveData.Empty, game.LoadGameData(3));
    }

    [Fact]
    public void StorageDeviceKeepsFilesInFoldersUnderItsIdentifier()
    {
        using var device = StorageDevice.GetStorageDevice("StorageTests");
        device.CreateFolder("maps");
        using (var stream = device.OpenFile(Path.Combine("maps", "one.map"), FileMode.Create, FileAccess.Write))
        {
            stream.WriteByte(1);
        }

        // Files sit under DataHome, then that fixed folder, then the device identifier.
        Assert.True(File.Exists(Path.Combine(GameFixture.DataHome, "WeltaBex", "StorageTests", "maps", "one.map")));
        Assert.True(device.FileExists("maps", "one.map"));
        // Listed paths are relative to the device and begin with a slash.
        Assert.Equal(["/maps/one.map"], device.GetFilesInFolder("maps"));
        // Opening a missing file gives null rather than throwing.
        Assert.Null(device.OpenFile("missing.map", FileMode.Open, FileAccess.Read));

        device.DeleteFilesInFolder("maps", false);
        Assert.False(device.FileExists(Path.Combine("maps", "one.map")));
    }

    [Fact]
    public void StorageDeviceAppendsToAFileItCreates()
    {
        using var device = StorageDevice.GetStorageDevice("AppendTests");
        // Append must create a file that isn't there yet.
        using (var stream = device.OpenFile("log.txt", FileMode.Append, FileAccess.Write))
        {
            stream.WriteByte(1);
        }

        Assert.True(device.FileExists("log.txt"));
    }

    [Fact]
    public void WatchedFoldersReportChangesOnTheirOwnDevice()
    {
        using var first = StorageDevice.GetStorageDevice("WatchFirst");
        using var second = StorageDevice.GetStorageDevice("WatchSecond");
        first.CreateFolder("maps");
        second.CreateFolder("maps");
        // Only the second device gets the file. The first watches a folder with the same name, so
        // each watcher must track its own device's path.
        second.OpenFile(Path.Combine("maps", "one.map"), FileMode.Create, FileAccess.Write).Dispose();
        using var changed = new ManualResetEventSlim();
        first.WatchDirectoryForChanges("maps", stream => { });
        second.WatchDirectoryForChanges("maps", stream => changed.Set());

        // Touching the write time is what raises the change.
        File.SetLastWriteTimeUtc(Path.Combine(GameFixture.DataHome, "WeltaBex", "WatchSecond", "maps", "one.map"), DateTime.UtcNow);

        // Changes arrive on another thread, so wait for them, up to five seconds.
        Assert.True(changed.Wait(TimeSpan.FromSeconds(5)));
        first.StopWatchingDirectory("maps");
        second.StopWatchingDirectory("maps");
    }

    [Fact]
    public void WatchedFolderKeepsReportingAfterAChangeItsWriterStillHeld()
    {
        using var device = StorageDevice.GetStorageDevice("WatchHeld");
        device.CreateFolder("saves");
        long length = 0;
        using var changed = new ManualResetEventSlim();
        device.WatchDirectoryForChanges("saves", stream =>
        {
            length = stream.Length;
            changed.Set();
        });

        using (var writer = device.OpenFile(Path.Combine("saves", "one.sav"), FileMode.Create, FileAccess.Write))
        {
            writer.WriteByte(1);
            writer.Flush();
            // The change is reported while the writer still holds the file.
            Thread.Sleep(1000);
        }
        // A second change after the writer has closed must still be reported.
        File.SetLastWriteTimeUtc(Path.Combine(GameFixture.DataHome, "WeltaBex", "WatchHeld", "saves", "one.sav"), DateTime.UtcNow);

        Assert.True(changed.Wait(TimeSpan.FromSeconds(5)));
        // The stream handed over shows the one byte written.
        Assert.Equal(1, length);
        device.StopWatchingDirectory("saves");
    }

    [Fact]
    public void ToastFromWestAndSouthStopsAtItsDestination()
    {
        var toast = new ToastView(Square(Color.White, 10), Direction.Left | Direction.Down, new Point(50, 20), 4, 10);
        game.ActiveViews.Add(toast);

        for (var frame = 0; frame < 4; frame++)
        {
            toast.Update(new GameTime(), [], []);
        }

        // After four updates the first white pixel is at index 20 * 200 + 50 = 4050, which is (50,
        // 20), the destination.
        Assert.Equal(20 * 200 + 50, Array.IndexOf(Pixels(toast, 200, 100), Color.White));
    }

    [Fact]
    public void VideoViewShowsEachFrameForItsDelayThenCompletes()
    {
        var video = new Video([Square(Color.Red, 4), Square(Color.Lime, 4)], 2, false, null, null);
        var view = new VideoView(new Rectangle(0, 0, 4, 4), video, null);
        game.ActiveViews.Add(view);

        view.Update(new GameTime(), [], []);
        Assert.Equal(Color.Red, Pixels(view, 4, 4)[0]);

        view.Update(new GameTime(), [], []);
        Assert.Equal(Color.Lime, Pixels(view, 4, 4)[0]);

        view.Update(new GameTime(), [], []);
        view.Update(new GameTime(), [], []);
        // By the fourth update the video is finished and the view has gone inactive.
        Assert.False(view.IsActive);
    }

    [Fact]
    public void MenuViewOpensASubmenuAndSelectsInIt()
    {
        var picked = string.Empty;
        var sizes = MenuOptions.Empty;
        sizes.Add(new MenuOption("Small", true, (sender, e) => picked = "Small"));
        sizes.Add(new MenuOption("Large", true, (sender, e) => picked = "Large"));
        var options = MenuOptions.Empty;
        options.Add(new MenuOption("Size", true, new Menu("Size", sizes)));
        var menu = new MenuView(new Menu("Options", options), LibraryTests.TenPixelFont(), game.Bounds, Color.White, Color.Yellow);
        game.ActiveViews.Add(menu);

        menu.Update(new GameTime(), [KeyType.Select], []);
        // Select pushes the submenu as the last active view, and that view now takes the keys.
        var subMenu = Assert.IsType<MenuView>(game.ActiveViews.Items[^1]);
        // Down moves from Small to Large.
        subMenu.Update(new GameTime(), [KeyType.Down], []);
        subMenu.Update(new GameTime(), [KeyType.Select], []);

        Assert.Equal("Large", picked);
    }

    [Fact]
    public void KeyboardViewTypesNothingOnAnEmptySlotOfItsShortLastRow()
    {
        var options = new KeyboardViewOptions { NormalCharacters = "abcdefghij", ShiftCharacters = "ABCDEFGHIJ", Font = LibraryTests.TenPixelFont(), Bounds = game.Bounds };
        var keyboard = new KeyboardView(string.Empty, string.Empty, options, null);
        keyboard.Activate();

        // Ten characters make rows of three, so the last row holds only "j" and Left wraps to its
        // third slot.
        keyboard.Update(new GameTime(), [KeyType.Down], []);
        keyboard.Update(new GameTime(), [KeyType.Down], []);
        keyboard.Update(new GameTime(), [KeyType.Down], []);
        keyboard.Update(new GameTime(), [KeyType.Left], []);
        keyboard.Update(new GameTime(), [KeyType.Button0], []);

        Assert.Equal(string.Empty, keyboard.TextValue);
    }

    [Fact]
    public void SelectionViewCanBeBuiltWithoutAFont()
    {
        // No exception means the parameterless constructor needs no font.
        Assert.Null(Record.Exception(() => new FontlessSelectionView()));
    }

    [Fact]
    public void SelectionViewTitleBreaksOnceAtANewline()
    {
        var options = MenuOptions.Empty;
        options.Add(new MenuOption("x", true));
        var view = new SelectionView(new Menu("ab\ncd", options), LibraryTests.TenPixelFont(Square(Color.White, 10)), game.Bounds, Color.White, Color.White);
        game.ActiveViews.Add(view);

        // The title's two lines take rows 10 to 29, so the option's line ends on row 39.
        Assert.Equal(39, Array.LastIndexOf(Pixels(view, 200, 100), Color.White) / 200);
    }

    [Fact]
    public void WindowedSelectionViewKeepsItsPlaceWhenNoOptionIsSelectable()
    {
        var options = MenuOptions.Empty;
        // No option can be selected, so Down must stop after the one option it has.
        options.Add(new MenuOption("Continue", false));
        var view = new WindowedSelectionView(new Menu("Load", options), LibraryTests.TenPixelFont(), game.Bounds, Color.White, Color.Black, Color.White, Color.Yellow);

        // On a thread of its own, so a loop that never ends fails the test and the tests after it
        // stay on the thread that holds the game's device.
        var moving = new Thread(() => view.Update(new GameTime(), [KeyType.Down], [])) { IsBackground = true };
        moving.Start();

        // Join returns false if the update is still running when the timeout ends.
        Assert.True(moving.Join(TimeSpan.FromSeconds(5)));
    }

    [Fact]
    public void WindowedTextViewBreaksOnceAtANewline()
    {
        // Two lines fit the window, so "ab" and "cd" make one page and Select closes it.
        var view = new WindowedTextView(LibraryTests.TenPixelFont(), new Rectangle(0, 0, 200, 40), Color.White, Color.Black, Color.White, "ab\ncd");
        view.Activate();

        view.Update(new GameTime(), [KeyType.Select], []);

        Assert.False(view.IsActive);
    }

    [Fact]
    public void WindowedTextViewReportsAPageCompleteHandler()
    {
        var view = new WindowedTextView();
        // This stays false until a handler is added.
        Assert.False(view.HasPageCompleteEvent);

        view.PageComplete += (sender, e) => { };

        Assert.True(view.HasPageCompleteEvent);
    }

    [Fact]
    public void DrawRectangleLoadsItsTextureOnce()
    {
        // The device lists every graphics resource made on it that is still alive.
        var resources = typeof(GraphicsDevice).GetField("_resources", BindingFlags.NonPublic | BindingFlags.Instance);
        int Count() => ((ICollection)resources.GetValue(game.GraphicsDevice)).Count;
        using var spriteBatch = new SpriteBatch(game.GraphicsDevice);
        void DrawFrames(int frames)
        {
            for (var frame = 0; frame < frames; frame++)
            {
                spriteBatch.Begin();
                spriteBatch.DrawRectangle(new Rectangle(0, 0, 10, 10), 1, Color.White);
                spriteBatch.End();
            }
        }

        DrawFrames(1);
        // The count is taken after the first frame, which includes anything that frame created;
        // the ten frames after it must add nothing.
        var count = Count();
        DrawFrames(10);

        Assert.Equal(count, Count());
    }

    [Fact]
    public void CameraLetterboxesAndScalesTheVirtualScreen()
    {
        // A 50 by 50 virtual screen scales by min(200 / 50, 100 / 50) = 2 to 100 by 100, centred
        // at x = (200 − 100) / 2 = 50.
        var camera = new Camera2D(new Size(200, 100), new Size(50, 50));

        camera.BeginDraw(game.GraphicsDevice);

        Assert.Equal(new Rectangle(50, 0, 100, 100), game.GraphicsDevice.Viewport.Bounds);
        // The matrix only scales, since the viewport applies the offset: (50, 50) × 2 = (100,
        // 100).
        Assert.Equal(new Vector2(100, 100), Vector2.Transform(new Vector2(50, 50), camera.ViewTransformationMatrix));
    }
}
