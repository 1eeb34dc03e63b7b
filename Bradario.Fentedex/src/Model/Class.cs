namespace Bradario.Fentedex.Model;

public class Class
{
    public Class()
    {
        Name = string.Empty;
        Children = Classes.Empty;
        Statistics = StatisticCollection.Empty;
        Requirements = Requirements.Empty;
        Modifiers = Modifiers.Empty;
    }

    public static Class Empty { get { return new Class(); } }

    public bool IsEmpty { get { return Name == string.Empty; } }

    public string Name { get; set; }

    public string Description { get; set; }

    /// <summary>
    /// The prerequisite class.  A class must be of this parent class before it can reach this class.  If it is null, this is a lowest type class.
    /// </summary>
    public Class ParentClass { get; set; }

    /// <summary>
    /// The classes that build onto this one.  If it is empty, this is a highest type class.
    /// </summary>
    public Classes Children { get; set; }

    /// <summary>
    /// The amount of hit points allocated when this class is achieved.  This is used to calculate the party member's max hit points.
    /// </summary>
    public int HP { get; set; }

    /// <summary>
    /// The amount of mana allocated when this class is achieved.  This is used to calculate the party member's max mana points.
    /// </summary>
    public int MP { get; set; }

    /// <summary>
    /// The default set of statistic values of this class.
    /// </summary>
    public StatisticCollection Statistics { get; set; }

    /// <summary>
    /// The requirements to achieve this class prior to having the previous class.  If it is empty, a party member can achieve this class at any level.
    /// </summary>
    public Requirements Requirements { get; set; }

    public int Level { get; set; }

    public int Experience { get; set; }

    public int SP { get; set; }

    public Modifiers Modifiers { get; set; }

    /// <summary>
    /// Counts ancestors: a class with no parent is rank 0 and its child is rank 1. A cycle of
    /// parents would recurse without end.
    /// </summary>
    public int GetRank()
    {
        int ret = 0;
        if (ParentClass is not null && !ParentClass.IsEmpty)
        {
            ret = ParentClass.GetRank() + 1;
        }
        return ret;
    }

    public Modifiers ApplyModifiers(Modifiers modifiers)
    {
        return Modifiers.Combine(modifiers);
    }

    /// <summary>
    /// ParentClass, Children and Modifiers are not copied; Classes.Clone rebuilds the links within
    /// a cloned set.
    /// </summary>
    public Class Clone()
    {
        return new Class()
        {
            Name = Name,
            Description = Description,
            HP = HP,
            MP = MP,
            Level = Level,
            Experience = Experience,
            SP = SP,
            Requirements = Requirements.Clone(),
            Statistics = Statistics.Clone()
        };
    }
}

public class Classes : List<Class>
{
    public Classes() : base() { }

    public Classes(IEnumerable<Class> classes) : base(classes) { }

    public static Classes Empty { get { return new Classes(); } }

    public bool IsEmpty { get { return Count == 0; } }

    public Modifiers Modifiers { get; private set; } = Modifiers.Empty;

    public Class Lookup(string className)
    {
        // Lookup is by name, so names are expected to be unique; an unknown name gives a new
        // Class.Empty.
        return this.Where(c => c.Name == className).FirstOrDefault() ?? Class.Empty;
    }

    public Modifiers ApplyModifiers(Modifiers modifiers)
    {
        return Modifiers.Combine(modifiers);
    }

    /// <summary>
    /// Classes are copied first so parent lookups find the copies and not the originals.
    /// </summary>
    public Classes Clone()
    {
        var ret = new Classes();
        foreach (var c in this)
        {
            ret.Add(c.Clone());
        }

        foreach (var c in this)
        {
            if (c.ParentClass is null)
            {
                continue;
            }
            var cl = ret.Lookup(c.Name);
            // A parent that is missing from this collection resolves to a detached Class.Empty,
            // which then receives the child.
            var parent = ret.Lookup(c.ParentClass.Name);
            cl.ParentClass = parent;
            parent.Children.Add(cl);
        }

        return ret;
    }
}
