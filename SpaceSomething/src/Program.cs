/// <summary>
/// Entry point: creates the game, runs it, and disposes it when Run returns.
/// </summary>
class Program
{
    static void Main(string[] args)
    {
        using var game = new SpaceSomething.Game1();
        game.Run();
    }
}
