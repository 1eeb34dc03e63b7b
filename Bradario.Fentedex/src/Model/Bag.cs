/*
 * Holds a bag's capacity, price and modifiers; its emptiness is judged by capacity alone.
 */
namespace Bradario.Fentedex.Model;

public class Bag
{
    private Bag()
    {
        Capacity = 0;
        Modifiers = Modifiers.Empty;
    }

    public static Bag Empty { get { return new Bag(); } }

    /// <summary>
    /// A zero-capacity bag counts as empty whatever its name, so Bag.Empty, built with capacity 0,
    /// is empty.
    /// </summary>
    public bool IsEmpty { get { return Capacity == 0; } }

    public string Name { get; private set; }

    public string Description { get; private set; }

    public int Capacity { get; private set; }

    public int BasePrice { get; private set; }

    public Modifiers Modifiers { get; private set; }

    public Modifiers ApplyModifiers(Modifiers modifiers)
    {
        return Modifiers.Combine(modifiers);
    }
}
