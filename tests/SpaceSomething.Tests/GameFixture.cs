using SpaceSomething;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace SpaceSomething.Tests;

/// <summary>
/// The game loads its assets into static dictionaries once, so one Game (storage under a
/// temporary XDG_DATA_HOME) serves every test of the "Game" collection.
/// </summary>
public sealed class GameFixture : IDisposable
{
    public GameFixture()
    {
        Root = Directory.CreateTempSubdirectory("spacesomething").FullName;
        Environment.SetEnvironmentVariable("XDG_DATA_HOME", Root);
        Game = new Game1();
        Game.RunOneFrame();
    }

    public string Root { get; }
    public Game1 Game { get; }

    public void Dispose()
    {
        Game.Dispose();
        Directory.Delete(Root, true);
    }
}

[CollectionDefinition("Game")]
public class GameCollection : ICollectionFixture<GameFixture>
{
}
