using Bradario.Common.Adapters;
using Bradario.Common.Constants;
using Bradario.Fentedex.Constants;
using Bradario.Fentedex.Interfaces;

namespace Bradario.Fentedex.Model;

public class Requirement : IRequirement
{
    public Requirement() { }

    public static Requirement Empty { get { return new Requirement(); } }

    public bool IsEmpty { get { return Type == RequirementType.None; } }


    /// <summary>
    /// The type of requirement
    /// </summary>
    public RequirementType Type { get; set; }

    /// <summary>
    /// Requirements of different type have different needs.  This represents some need for the logic to function.
    /// </summary>
    public virtual object Item1 { get; set; }

    /// <summary>
    /// Requirements of different type have different needs.  This represents some need for the logic to function.
    /// </summary>
    public virtual object Item2 { get; set; }

    /// <summary>
    /// Some requirements need a comparability selector (e.g. greater then, equal to, less then, etc.).  This is used for defining this aspect of the logic.
    /// </summary>
    public EqualityType Equality { get; set; }

    /// <summary>
    /// Only the Impossible and Statistic types are converted; any other type returns null.
    /// </summary>
    public static Requirement FromRequirement(IRequirement other)
    {
        Requirement ret = null;

        switch (other.Type)
        {
            case RequirementType.Impossible:
                ret = new ImpossibleRequirement();
                break;
            case RequirementType.Statistic:
                // Statistic requirements expect Item1 to be a StatisticType and Item2 an int, read
                // through ObjectAdapter.
                var statType = ObjectAdapter.ToEnum<StatisticType>(other.Item1);
                var statValue = ObjectAdapter.ToInt(other.Item2);
                ret = new StatisticRequirement(other.Equality, statType, statValue);
                break;
        }

        return ret;
    }

    /// <summary>
    /// The base requirement always passes; subclasses override it to add checks.
    /// </summary>
    public virtual bool EvalRequirement(Mob mob)
    {
        return true;
    }

    public override string ToString()
    {
        return string.Empty;
    }

    /// <summary>
    /// A plain Requirement of type None clones to null, so Requirements.Clone can hold nulls.
    /// </summary>
    public virtual IRequirement Clone()
    {
        return FromRequirement(this);
    }
}

public class Requirements : List<IRequirement>
{
    public Requirements() : base() { }

    public Requirements(IEnumerable<IRequirement> requirements) : base(requirements) { }

    public static Requirements Empty { get { return new Requirements(); } }

    public bool IsEmpty { get { return Count == 0; } }

    public Requirements Clone()
    {
        // Each item is cloned, so the copy shares no requirement objects with this list.
        return new Requirements(this.Select(r => r.Clone()));
    }
}
