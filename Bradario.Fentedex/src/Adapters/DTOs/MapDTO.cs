/*
 * Serializable map description: a grid of tile records, text scripts, starting coordinates, a fill
 * tile and movement settings.
 */
namespace Bradario.Fentedex.Adapters.DTOs
{
	using System.Collections.Generic;
	using Bradario.Fentedex.Model;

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
		/// Rows of tile records; nothing here ties their counts to MapSize.
		/// </summary>
		public List<List<TileDTO>> Tiles       { get; set; }

		/// <summary>
		/// Holds model TextScript objects, not TextScriptDTO records.
		/// </summary>
		public List<TextScript>    TextScripts { get; set; }

		public int                 StartingPointX { get; set; }

		public int                 StartingPointY { get; set; }

		public TileDTO             FillTile    { get; set; }

		public bool                IsSmoothScrolling { get; set; }

		public int                 WalkingSpeed { get; set; }
	}
}
