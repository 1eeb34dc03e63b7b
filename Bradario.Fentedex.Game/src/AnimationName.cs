/*
 * Names the character animations: walking in four directions, swinging a weapon and casting magic.
 */
using Microsoft.Xna.Framework;

namespace Bradario.Fentedex.Game
{
    enum AnimationName
    {
        WalkingLeft,
        WalkingUp,
        WalkingRight,
        WalkingDown,
        SwingingWeapon,
        CastingMagic
    }
}
