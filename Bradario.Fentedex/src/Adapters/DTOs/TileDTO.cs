/*
 * Serializable tile record: object and floor texture names, requirements, actions and an optional
 * rotation.
 */
namespace Bradario.Fentedex.Adapters.DTOs
{
	using System.Collections.Generic;

	using Model;

	using Framework.GDK.Constants;

	public class TileDTO : DTO
	{
		/// <summary>
		/// Requirements starts empty; TileActions has no default and stays null until set.
		/// </summary>
		public TileDTO()
		{
			Requirements = new List<Requirement>();
		}

		public override DTOType DTOType
		{
			get { return DTOType.Tile; }
		}

		public string              ObjectTextureName { get; set; }

		public string              FloorTextureName  { get; set; }

		public List<Requirement>   Requirements      { get; set; }

		public TileActionDTO[] TileActions       { get; set; }

		/// <summary>
		/// Nullable, so a tile may carry no rotation at all.
		/// </summary>
		public Rotation?           RotationAmount    { get; set; }
	}
}
