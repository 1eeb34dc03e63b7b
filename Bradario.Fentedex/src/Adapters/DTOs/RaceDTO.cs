/*
 * Serializable race record holding base HP, MP and a statistics array; Name comes from the shared
 * base.
 */
namespace Bradario.Fentedex.Adapters.DTOs
{
	public sealed class RaceDTO : DTO
	{
		public RaceDTO() { }

		public override DTOType DTOType
		{
			get { return DTOType.Race; }
		}

		public int     HP                { get; set; }

		public int     MP                { get; set; }

		public int[]      Statistics        { get; set; }
	}
}
