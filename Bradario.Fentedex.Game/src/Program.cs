/*
 * Entry point: runs the game and disposes of it once Run returns.
 */
using System;

namespace Bradario.Fentedex.Game
{
    public static class Program
    {
        [STAThread]
        static void Main()
        {
            using (var game = new Game())
            {
                game.Run();
            }
        }
    }
}
