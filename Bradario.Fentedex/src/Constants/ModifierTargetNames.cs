/*
 * String constants naming what a modifier can target: the eight core statistics, HP and MP, and
 * the combat values Damage, Defense, Absorb, Evade and ToHit. Each constant's text equals its own
 * identifier.
 */
namespace Bradario.Fentedex.Constants
{
	public static class ModifierTargetNames
	{
		public const string Strength = "Strength";

		public const string Intelligence = "Intelligence";

		public const string Wisdom = "Wisdom";

		public const string Agility = "Agility";

		public const string Dexterity = "Dexterity";

		public const string Constitution = "Constitution";

		public const string Charisma = "Charisma";

		public const string Luck = "Luck";

		public const string HP = "HP";

		public const string MP = "MP";

		public const string Damage = "Damage";

		public const string Defense = "Defense";

		public const string Absorb = "Absorb";

		public const string Evade = "Evade";

		public const string ToHit = "ToHit";
	}
}
