using Bradario.Fentedex.Interfaces;

namespace Bradario.Fentedex.Model;

/// <summary>
/// Name is never assigned here, so IsEmpty is false even for Empty.
/// </summary>
public class MaterialType : IModifiable
{
    private MaterialType()
    {
        Modifiers = Modifiers.Empty;
    }

    public static MaterialType Empty { get { return new MaterialType(); } }

    public bool IsEmpty { get { return Name == string.Empty; } }

    public string Name { get; private set; }

    public Modifiers Modifiers { get; private set; }

    public Modifiers ApplyModifiers(Modifiers modifiers)
    {
        return Modifiers.Combine(modifiers);
    }
}
