/*
 * Weapon categories, with Other for anything not listed and None as zero.
 */
namespace Bradario.Fentedex.Constants
{
	public enum WeaponType
	{
		None,
		Sword,
		Staff,
		Knife,
		Axe,
		Bow,
		Other
	}
}
