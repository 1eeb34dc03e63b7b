/*
 * Holds a named statistic with an abbreviation, an integer value and an optional modifier amount
 * and type.
 */
using Bradario.Fentedex.Constants;
using Bradario.Fentedex.Interfaces;

namespace Bradario.Fentedex.Model;

public class Statistic
{
    private Statistic()
    {
        Abbreviation = string.Empty;
    }

    public Statistic(string name, string abbreviation, int value)
    {
        Name = name;
        Abbreviation = abbreviation;
        Value = value;
    }

    public Statistic(string name, string abbreviation, int value, double modifier, ModifierType type) : this(name, abbreviation, value)
    {
        Modifier = modifier;
        ModifierType = type;
    }

    public static Statistic Empty { get { return new Statistic(); } }

    /// <summary>
    /// An empty abbreviation marks the statistic as empty; the private constructor behind Empty
    /// sets exactly that.
    /// </summary>
    public bool IsEmpty { get { return Abbreviation == string.Empty; } }

    public string Name { get; private set; }

    public string Abbreviation { get; private set; }

    public int Value { get; set; }

    public double Modifier { get; set; }

    public ModifierType ModifierType { get; set; }

    public Statistic Clone()
    {
        // Builds through the private constructor so the initializer can reach the private setters
        // of Name and Abbreviation; all five properties carry over.
        return new Statistic
        {
            Name = Name,
            Abbreviation = Abbreviation,
            ModifierType = ModifierType,
            Modifier = Modifier,
            Value = Value
        };
    }
}
