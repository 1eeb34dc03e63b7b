/*
 * Models an armor piece with a slot, material, absorb value and modifiers, and Armors maps each
 * slot to the piece worn there.
 */
using Bradario.Fentedex.Constants;

namespace Bradario.Fentedex.Model;

public class Armor
{
    private Armor() { }

    public Armor(string name, string description)
    {
        Name = name;
        Description = description;
    }

    public static Armor Empty { get { return new Armor(); } }

    public string Name { get; protected set; }

    public string Description { get; protected set; }

    public int Absorb { get; protected set; }

    public ArmorSlot Slot { get; protected set; }

    public MaterialType Material { get; protected set; }

    public Modifiers Modifiers { get; protected set; } = Modifiers.Empty;

    public int BasePrice { get; protected set; }

    /// <summary>
    /// Returns the stored Absorb as is; the wearer passed in does not change the result.
    /// </summary>
    public int GetAbsorb(Mob wearer)
    {
        return Absorb;
    }

    public Modifiers ApplyModifiers(Modifiers modifiers)
    {
        return Modifiers.Combine(modifiers);
    }
}

public class Armors : Dictionary<ArmorSlot, Armor>
{
    private Armors() : base() { }

    public static Armors Empty { get { return new Armors(); } }

    public Armor Lookup(ArmorSlot slot)
    {
        // A missing slot or a null entry both yield a new Armor.Empty, so callers always get an
        // object back.
        return (TryGetValue(slot, out var armor) ? armor : null) ?? Armor.Empty;
    }
}
