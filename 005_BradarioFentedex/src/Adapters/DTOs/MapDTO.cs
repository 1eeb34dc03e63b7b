namespace Bradario.Fentedex.Adapters.DTOs
{
	using System.Collections.Generic;

	/// <summary>
	/// One map of a world, holding its tile grid as a list of rows.
	/// </summary>
	public sealed class MapDTO : DTO
	{
		public override DTOType DTOType
		{
			get { return DTOType.Map; }
		}

		public string              FileName    { get; set; }

		public string              Description { get; set; }

		public int                 MapSize     { get; set; }

		/// <summary>
		/// Grid of tiles, outer list by row or column, each entry a full TileDTO.
		/// </summary>
		public List<List<TileDTO>> Tiles       { get; set; }
	}
}
