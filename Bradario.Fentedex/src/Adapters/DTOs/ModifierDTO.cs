/*
 * Serializable modifier record: a numeric Value and a ModifierType of None, Mutiplier or Additive.
 */
namespace Bradario.Fentedex.Adapters.DTOs
{
	using Constants;

	public class ModifierDTO : DTO
	{
		public override DTOType DTOType
		{
			get { return DTOType.Modifier; }
		}

		public double    Value { get; set; }

		public ModifierType Type { get; set; }
	}
}
