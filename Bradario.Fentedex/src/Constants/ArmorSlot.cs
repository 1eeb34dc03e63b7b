/*
 * Equipment slots for armor, with None as the zero value.
 */
namespace Bradario.Fentedex.Constants
{
	public enum ArmorSlot
	{
		None,
		Head,
		Shoulders,
		Arms,
		Torso,
		Hands,
		Belt,
		Legs,
		Feet,
		Ears,
		Neck
	}
}
