/*
 * How a modifier applies its value: Mutiplier, Additive or None.
 */
namespace Bradario.Fentedex.Constants
{
	public enum ModifierType
	{
		None,
		Mutiplier,
		Additive
	}
}
