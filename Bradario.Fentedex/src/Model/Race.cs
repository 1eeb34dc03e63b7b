namespace Bradario.Fentedex.Model;

public class Race
{
    public Race()
    {
        Name = string.Empty;
        Statistics = StatisticCollection.Empty;
        Modifiers = Modifiers.Empty;
    }

    public static Race Empty { get { return new Race(); } }

    /// <summary>
    /// The constructor sets Name to an empty string, so a new Race is empty until it is named.
    /// </summary>
    public bool IsEmpty { get { return Name == string.Empty; } }

    public string Name { get; set; }

    /// <summary>
    /// The amount of hit points allocated when this race adopts the first class.  This is used to calculate the party member's max hit points.
    /// </summary>
    public int HP { get; set; }

    /// <summary>
    /// The amount of mana allocated when this race adopts the first class.  This is used to calculate the party member's max mana points.
    /// </summary>
    public int MP { get; set; }

    /// <summary>
    /// The default set of statistic values of this race.
    /// </summary>
    public StatisticCollection Statistics { get; set; }

    public Modifiers Modifiers { get; set; }

    public Modifiers ApplyModifiers(Modifiers modifiers)
    {
        return Modifiers.Combine(modifiers);
    }
}
