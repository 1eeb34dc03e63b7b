/*
 * Maps MonoGame's PlayerIndex to the engine's PlayerNumber one-to-one. Each of PlayerIndex's four
 * values has a case, so PlayerNumber.None comes back only for a value outside One to Four, such as
 * an integer cast to PlayerIndex.
 */
using Bradario.Framework.GDK.Constants;
using Microsoft.Xna.Framework;

namespace Bradario.Framework.GDK.Adapters
{
    public static class PlayerIndexAdapter
    {
        public static PlayerNumber ToPlayerNumber(PlayerIndex index)
        {
            var player = PlayerNumber.None;
            switch (index)
            {
                case PlayerIndex.One:
                    player = PlayerNumber.One;
                    break;
                case PlayerIndex.Two:
                    player = PlayerNumber.Two;
                    break;
                case PlayerIndex.Three:
                    player = PlayerNumber.Three;
                    break;
                case PlayerIndex.Four:
                    player = PlayerNumber.Four;
                    break;
            }

            return player;
        }
    }
}
