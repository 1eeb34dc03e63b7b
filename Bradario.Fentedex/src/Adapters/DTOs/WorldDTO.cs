/*
 * Top-level serializable world: version, description, tile size, starting point and party size,
 * movement settings, a fill tile, and the maps, races, classes and text scripts it contains.
 */
namespace Bradario.Fentedex.Adapters.DTOs
{
	using System.Collections.Generic;

	public sealed class WorldDTO : DTO
	{
		public override DTOType
			DTOType
		{
			get { return DTOType.World; }
		}

		public string Version { get; set; }

		public string Description { get; set; }

		public int TileSize { get; set; }

		public int StartingPointX { get; set; }

		public int StartingPointY { get; set; }

		public int StartingPartySize { get; set; }

		public bool IsSmoothScrolling { get; set; }

		public int WalkingSpeed { get; set; }

		public TileDTO FillTile { get; set; }

		/// <summary>
		/// No constructor fills these lists, so each is null until assigned.
		/// </summary>
		public List<MapDTO> Maps { get; set; }

		public List<RaceDTO> Races { get; set; }

		public List<ClassDTO> Classes { get; set; }

		public List<TextScriptDTO> TextScripts { get; set; }
	}
}
