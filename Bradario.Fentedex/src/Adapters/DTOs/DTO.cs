/*
 * Base for serializable records: a shared Name plus a type tag.
 */
namespace Bradario.Fentedex.Adapters.DTOs
{
	using System.Text.Json.Serialization;

	public enum DTOType
	{
		None,
		Class,
		Map,
		Modifier,
		Race,
		Statistic,
		TextScript,
		TileAction,
		Tile,
		World
	}

	public abstract class DTO
	{
		/// <summary>
		/// The tag is left out of JSON; each subclass returns a fixed value.
		/// </summary>
		[JsonIgnore]
		public abstract DTOType DTOType { get; }

		public string Name { get; set; }
	}
}
