/*
 * String constants naming the elemental types Earth, Fire, Lightning, Ice and Air, plus a None
 * entry.
 */
namespace Bradario.Fentedex.Constants
{
	public static class ElementalTypeNames
	{
		public const string None = "";

		public const string Earth = "Earth";

		public const string Fire = "Fire";

		public const string Lightning = "Lightning";

		public const string Ice = "Ice";

		public const string Air = "Air";
	}
}
