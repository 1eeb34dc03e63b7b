using Bradario.Fentedex.Constants;

namespace Bradario.Fentedex.Model;

/// <summary>
/// The modifier class represents an adjustment to a mob's attribute or statistics that is derived from some other implied source.
/// Examples may include the type of weapon that the mob is holding, the armor it is wearing, its race, class, age, sex, level, what
/// equipment is in its inventory, what charms it is wearing, what spells it has cast on it, which region of the map it is currently in,
/// the time of day, the season, the weather condition, etc.
/// </summary>
public class Modifier
{
    public Modifier()
    {
        Type = ModifierType.None;
    }

    public Modifier(string name, double value, ModifierType type)
    {
        Name = name;
        Value = value;
        Type = type;
    }

    public static Modifier Empty { get { return new Modifier(); } }

    public bool IsEmpty { get { return Type == ModifierType.None; } }

    /// <summary>
    /// The name of the Modifier's target.
    /// </summary>
    public string Name { get; set; }

    /// <summary>
    /// The value of the modifier.
    /// </summary>
    public double Value { get; set; }

    /// <summary>
    /// The kind of modifier.  If multiplier, the modifier's value will be
    /// multiplied by the mob's value.  If additive, it will be added.
    /// </summary>
    public ModifierType Type { get; set; }

    /// <summary>
    /// Evaluate a double using this modifier's type and value to calculate a new double.
    /// This method is useful for evaluating MobAttributes as well as FightStatistics.
    /// </summary>
    private double evaluateValue(double value, Modifier modifier)
    {
        // ModifierType.None and any other type leave the value unchanged.
        var ret = value;
        switch (modifier.Type)
        {
            case ModifierType.Mutiplier:
                ret *= modifier.Value;
                break;
            case ModifierType.Additive:
                ret += modifier.Value;
                break;
        }
        return ret;
    }

    /// <summary>
    /// This method is equivilent to a combination of this modifier and the passed in modifier, except that the passed modifier's targeted attribute becomes the new value.
    /// </summary>
    public void Add(Modifier other)
    {
        // The other modifier's type decides the operation, not this modifier's type. Example: 2
        // with a Multiplier of 3 gives 6.
        Value = evaluateValue(Value, other);
    }

    /// <summary>
    /// Combine this modifier with another, adding the result to a new output modifier. If both modifiers do not have the same type, only the value of this modifier is preserved. This is like adding two complex numbers together with the result being a complex number except that mixing the modifier types yields a single real number.
    /// </summary>
    public Modifier Combine(Modifier other)
    {
        Modifier ret = null;
        if (other.IsEmpty)
        {
            ret = Clone();
        }
        else
        {
            var val = evaluateValue(Value, other);
            ret = new Modifier(Name, val, Type);
        }
        return ret ?? Empty;
    }

    public Modifier Clone()
    {
        return new Modifier(Name, Value, Type);
    }
}

public class Modifiers : Dictionary<string, Modifier>
{
    private Modifiers() : base() { }

    public static Modifiers Empty { get { return new Modifiers(); } }

    public bool IsEmpty { get { return Count == 0; } }

    /// <summary>
    /// Searches by the modifier's Name, not by its dictionary key; if none matches, a new empty
    /// modifier is returned.
    /// </summary>
    public Modifier Lookup(string modifierTargetName)
    {
        return this.Where(m => m.Value.Name == modifierTargetName).Select(kvp => kvp.Value).DefaultIfEmpty(Modifier.Empty).FirstOrDefault();
    }

    /// <summary>
    /// A master combine function.  This will add any modifier that exists only in this Modifiers collection or the passed Modifiers collection (regardless
    /// if they have the same key string) to a new returned Modifiers collection, as well as any modifier that is in both collections that aggregates to a 
    /// non-zero value.
    /// </summary>
    public Modifiers Combine(Modifiers others)
    {
        Modifiers ret = new Modifiers();
        // Names are compared with ordinal string equality.
        var modifierNames = this.Select(m => m.Value.Name).Union(others.Select(m => m.Value.Name)).Distinct().ToList();
        foreach (var modifierName in modifierNames)
        {
            Modifier combinedModifier = null;
            var thisModifier = Lookup(modifierName);
            var otherModifier = others.Lookup(modifierName);

            if (thisModifier.IsEmpty)
            {
                if (!otherModifier.IsEmpty)
                {
                    // Instances found in only one input go into the result unchanged, so they are
                    // shared, not copied.
                    combinedModifier = otherModifier;
                }
            }
            else if (otherModifier.IsEmpty)
            {
                combinedModifier = thisModifier;
            }
            else
            {
                combinedModifier = thisModifier.Combine(otherModifier);
            }

            // Empty-typed modifiers are dropped, so a zero-valued one with a real type is still
            // kept.
            if (!(combinedModifier ?? Modifier.Empty).IsEmpty)
            {
                // Add throws if two results share a Name.
                ret.Add(combinedModifier.Name, combinedModifier);
            }
        }

        return ret ?? Empty;
    }
}
