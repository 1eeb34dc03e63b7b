/*
 * Models a requirement that no mob ever meets.
 */
using Bradario.Fentedex.Constants;
using Bradario.Fentedex.Interfaces;

namespace Bradario.Fentedex.Model;

public class ImpossibleRequirement : Requirement
{
    public ImpossibleRequirement()
    {
        Type = RequirementType.Impossible;
    }

    /// <summary>
    /// Hides the base Empty, so this type's Empty gives an impossible requirement rather than one
    /// of type None.
    /// </summary>
    public static new Requirement Empty { get { return new ImpossibleRequirement(); } }

    public override bool EvalRequirement(Mob mob)
    {
        return false;
    }

    public override string ToString()
    {
        return "Impossible";
    }

    public override IRequirement Clone()
    {
        return new ImpossibleRequirement();
    }
}
