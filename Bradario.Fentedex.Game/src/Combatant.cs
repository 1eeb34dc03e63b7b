/*
 * Pairs one Mob with a flag telling whether it fights on the player's side; Combatants builds
 * these for battles.
 */
using Bradario.Fentedex.Model;

namespace Bradario.Fentedex.Game
{
    public class Combatant
    {
        private Combatant() {}

        public Combatant(Mob character, bool isPlayer)
        {
            Character = character;
            IsPlayer = isPlayer;
        }

        private int CurrentAnimation { get; set; }
        public Mob Character { get; private set; }
        public bool IsPlayer { get; set; }
    }
}
