/*
 * Statistics with short codes in Description attributes; the implicit values run from Level 1 to
 * Luck 9, with None as 0.
 */
namespace Bradario.Fentedex.Constants
{
	using System.ComponentModel;

	public enum StatisticType
	{
		None,
		[Description("LEVEL")]
		Level,
		[Description("STR")]
		Strength,
		[Description("INT")]
		Intelligence,
		[Description("WIS")]
		Wisdom,
		[Description("DEX")]
		Dexterity,
		[Description("AGI")]
		Agility,
		[Description("CON")]
		Constitution,
		[Description("CHA")]
		Charisma,
		[Description("LUCK")]
		Luck,
	}
}
