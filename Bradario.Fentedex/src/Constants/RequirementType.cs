/*
 * Kinds of requirement check, with Impossible and None alongside the concrete conditions.
 */
namespace Bradario.Fentedex.Constants
{
	public enum RequirementType
	{
		None,
		Impossible,
		Statistic,
		HasItem,
		IsClass,
		HasClass,
		KnowsSpell,
		HasSkill,
		HasBag,
		HasGold,
		IsRace,
		HasFlag
	}
}
