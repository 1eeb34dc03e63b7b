/*
 * Contract for a requirement: a type, two untyped operands, an equality kind, evaluation against a
 * Mob and cloning.
 */
namespace Bradario.Fentedex.Interfaces
{
	using Constants;

	using Model;

	using Bradario.Common.Constants;

	public interface IRequirement
	{
		RequirementType Type { get; }

		object Item1 { get; }

		object Item2 { get; }

		EqualityType Equality { get; }

		/// <summary>
		/// Redeclaring ToString adds no obligation, as object already supplies it.
		/// </summary>
		string ToString();

		bool EvalRequirement(Mob mob);

		IRequirement Clone();
	}
}
