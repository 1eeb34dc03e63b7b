/*
 * Serializable tile action: a TileActionType plus string parameters whose count and format this
 * type does not check.
 */
namespace Bradario.Fentedex.Adapters.DTOs
{
	using System.Collections.Generic;

	using Constants;

	public class TileActionDTO : DTO
	{
		public override DTOType DTOType
		{
			get { return DTOType.TileAction; }
		}

		public TileActionType    Type       { get; set; }

		public List<string>      Parameters { get; set; }
	}
}
