/*
 * Turns a friend list and an enemy list into one list of Combatant entries: friends first with
 * IsPlayer true, then enemies with IsPlayer false, each side kept in its given order.
 */
using System.Collections.Generic;
using Bradario.Fentedex.Model;

namespace Bradario.Fentedex.Game
{
    public class Combatants: List<Combatant>
    {
        private Combatants()
        {
        }

        public Combatants(IList<Mob> friends, IList<Mob> enemies)
        {
            for (int i = 0; i < friends.Count; i++)
            {
                Add(new Combatant(friends[i], true));
            }

            for (int i = 0; i < enemies.Count; i++)
            {
                Add(new Combatant(enemies[i], false));
            }
        }
    }
}
