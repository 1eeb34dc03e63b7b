/*
 * Contract for objects that expose Modifiers and return a Modifiers result from ApplyModifiers.
 */
namespace Bradario.Fentedex.Interfaces
{
	using Model;

	public interface IModifiable
	{
		Modifiers Modifiers { get; }

		Modifiers ApplyModifiers(Modifiers modifiers);
	}
}
