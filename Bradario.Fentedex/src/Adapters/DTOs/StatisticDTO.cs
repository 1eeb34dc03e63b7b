/*
 * Serializable statistic record carrying only the inherited Name and its type tag.
 */
namespace Bradario.Fentedex.Adapters.DTOs
{
	public class StatisticDTO : DTO
	{
		public override DTOType DTOType
		{
			get { return DTOType.Statistic; }
		}

		public StatisticDTO() { }
	}
}
