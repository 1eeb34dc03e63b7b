/*
 * Drives a StartMenuView inside the shared game, and also runs the built program as a real
 * process. The constructor, which xUnit runs before each test, empties the game's active views and
 * adds a fresh view, and the tests then update it directly with chosen keys. The program test
 * focuses the window with xdotool, holds keys and watches whether the process exits.
 */
using System.Diagnostics;
using Microsoft.Xna.Framework;
using Bradario.Framework.GDK.Constants;
using SpaceSomething.Views;

namespace SpaceSomething.Tests;

[Collection("Game")]
public class StartMenuTests
{
    private readonly Game1 game;
    private readonly StartMenuView view;

    public StartMenuTests(GameFixture fixture)
    {
        game = fixture.Game;
        // Clearing leaves this view as the only active one, which the first test asserts.
        game.ActiveViews.Items.Clear();
        view = new StartMenuView();
        game.ActiveViews.Add(view);
    }

    private void Update(params KeyType[] keys) => view.Update(new GameTime(), keys, []);

    [Fact]
    public void StartShowsFallingStarsAndTheDrillShipAnimatingAndMovingInsideTheScreen()
    {
        var ship = Assert.Single(view.Ships);
        var frames = new HashSet<int>();
        var positions = new HashSet<Point>();

        // Two hundred updates let the four-frame animation cycle and the ship move, and each step
        // checks that the ship's 32x32 box stays inside the screen.
        for (var i = 0; i < 200; i++)
        {
            Update();
            frames.Add(ship.Animation.CurrentFrame);
            positions.Add(ship.Position);
            Assert.True(game.Bounds.Contains(new Rectangle(ship.Position, new Point(32, 32))));
        }
        game.RunOneFrame();

        Assert.Equal("DrillShip", ship.ShipName);
        Assert.Equal(4, frames.Count);
        Assert.True(positions.Count > 10);
        Assert.NotEmpty(view.Stars);
        Assert.All(view.Stars, star => Assert.InRange(star.Position.Y, 0, game.ScreenHeight - 1));
        Assert.Same(view, Assert.Single(game.ActiveViews.Items));
    }

    [Fact]
    public void ResetShipsRebuildsTheShipList()
    {
        var ships = view.Ships;

        // Select should rebuild the ship list with a new single ship and keep the view active.
        Update(KeyType.Select);

        Assert.NotSame(ships, view.Ships);
        Assert.NotSame(ships[0], Assert.Single(view.Ships));
        Assert.True(view.IsActive);
    }
}

/// <summary>
/// Starts the program itself and holds real keys on its window (xdotool), since MonoGame reads the
/// keyboard once a frame.
/// </summary>
public class ProgramTests
{
    private static void Xdotool(params string[] arguments)
    {
        using var xdotool = Process.Start("xdotool", arguments)!;
        if (!xdotool.WaitForExit(30000))
        {
            xdotool.Kill();
        }
    }

    private static void Hold(string key)
    {
        // The 300 ms holds keep each key state in place across a frame, when MonoGame polls the
        // keyboard.
        Xdotool("keydown", key);
        Thread.Sleep(300);
        Xdotool("keyup", key);
        Thread.Sleep(300);
    }

    [Fact]
    public void ExitClosesTheProgramWithCodeZeroWhileEscapeDoesNothing()
    {
        var root = Directory.CreateTempSubdirectory("spacesomething").FullName;
        var start = new ProcessStartInfo(Path.Combine(AppContext.BaseDirectory, "SpaceSomething"));
        start.Environment["XDG_DATA_HOME"] = root;
        using var program = Process.Start(start)!;

        try
        {
            // --sync waits for a visible window of this process before focusing it.
            Xdotool("search", "--sync", "--onlyvisible", "--pid", program.Id.ToString(), "windowfocus");
            Thread.Sleep(2000);

            Hold("Escape");
            Assert.False(program.WaitForExit(1000));

            Hold("Down");
            Hold("Return");
            // Down followed by Return must end the process with exit code 0 within ten seconds.
            Assert.True(program.WaitForExit(10000));
            Assert.Equal(0, program.ExitCode);
        }
        finally
        {
            if (!program.HasExited)
            {
                program.Kill();
            }
            Directory.Delete(root, true);
        }
    }
}
