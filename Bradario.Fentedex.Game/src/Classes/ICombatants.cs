/*
 * A collection of combatants that can be added to one at a time and read back as a list.
 */
using System.Collections.Generic;

namespace Bradario.Fentedex.Game.Classes
{
    public interface ICombatants
    {
        void Add(Combatant combatant);
        IList<Combatant> Items { get; }
    }
}
