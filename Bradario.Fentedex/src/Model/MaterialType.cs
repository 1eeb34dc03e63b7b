/*
 * Names a material and holds its modifiers, merging them with passed ones through
 * Modifiers.Combine; Empty is its only way in.
 */
using Bradario.Fentedex.Interfaces;

namespace Bradario.Fentedex.Model;

public class MaterialType : IModifiable
{
    private MaterialType()
    {
        Name = string.Empty;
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
