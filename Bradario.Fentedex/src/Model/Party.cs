/*
 * Models the player party: its gold, bag, members and quests, each set from its type's Empty
 * member when the party is built. PartyMember builds on Mob, and PartyMembers and Quests are lists
 * with emptiness checks and, for members, lookup by name. A party counts as empty when it has no
 * members, whatever its gold or bag hold.
 */
using Bradario.Fentedex.Constants;
using Bradario.Fentedex.Interfaces;

namespace Bradario.Fentedex.Model;

public class Party
{
    public Party()
    {
        Gold = 0;
        Bag = Bag.Empty;
        Members = PartyMembers.Empty;
        Quests = Quests.Empty;
    }

    public static Party Empty { get { return new Party(); } }

    public bool IsEmpty { get { return Members.IsEmpty; } }

    public int Gold { get; set; }

    public Bag Bag { get; set; }

    public PartyMembers Members { get; set; }

    public Quests Quests { get; private set; }

    /// <summary>
    /// Starts at 0, so a party with no members reports level 0; levels 3, 7 and 5 give 7.
    /// </summary>
    public int GetHighestLevel()
    {
        int ret = 0;
        foreach (var member in Members)
        {
            ret = Math.Max(ret, member.Level);
        }
        return ret;
    }
}

public class PartyMember : Mob
{
    public PartyMember()
    {
        Name = string.Empty;
        Status = MobStatus.None;
        Level = 0;
    }

    /// <summary>
    /// The new keyword hides the base Empty so this one returns a PartyMember.
    /// </summary>
    public static new PartyMember Empty { get { return new PartyMember(); } }

    /// <summary>
    /// A member needs a name and a race; Class is not checked.
    /// </summary>
    public bool IsValid { get { return !string.IsNullOrEmpty(Name) && !Race.IsEmpty; } }
}

public class PartyMembers : List<PartyMember>
{
    public PartyMembers() : base() { }

    public static PartyMembers Empty { get { return new PartyMembers(); } }

    public bool IsEmpty { get { return Count == 0; } }

    public PartyMember Lookup(string name)
    {
        // Returns a new empty member when nothing matches.
        return this.DefaultIfEmpty(PartyMember.Empty).FirstOrDefault(m => m.Name == name) ?? PartyMember.Empty;
    }
}

public class Quest
{
    public Quest()
    {

    }
}

public class Quests : List<Quest>
{
    /// <summary>
    /// With a private constructor, Empty is the only way to create a Quests list from outside.
    /// </summary>
    private Quests() : base() { }

    public static Quests Empty { get { return new Quests(); } }

    public bool IsEmpty { get { return Count == 0; } }
}
