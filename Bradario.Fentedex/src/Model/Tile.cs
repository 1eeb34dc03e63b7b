/*
 * Describes one map tile by its floor and object texture names, the requirements that decide
 * walkability for a mob, its tile actions and an optional rotation. The constructors chain, so
 * every tile starts with empty names, empty requirements, no actions and Rotation.None before any
 * overrides.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Bradario.Fentedex.Constants;
using Bradario.Fentedex.Interfaces;
using Bradario.Framework.GDK.Constants;

namespace Bradario.Fentedex.Model
{
	[DataContract]
	public class Tile
	{
		#region Constructors

		public Tile()
		{
			ObjectTextureName = String.Empty;
			FloorTextureName = String.Empty;
			WalkableRequirements = Requirements.Empty;
            TileActions = new List<TileAction>();
            RotationAmount = Rotation.None;
        }

		public Tile(String floorTextureName)
			: this()
		{
			FloorTextureName = floorTextureName;
		}

		public Tile(String floorTextureName, String objectTextureName)
			: this(floorTextureName)
		{
			ObjectTextureName = objectTextureName;
		}

		public Tile(String floorTextureName, String objectTextureName, Requirements walkableRequirements)
			: this(floorTextureName, objectTextureName)
		{
			WalkableRequirements = walkableRequirements;
		}

		#endregion
		#region Public Properties

		public static Tile Empty => new Tile();

		/// <summary>
		/// Only the two texture names count; a tile with requirements or actions but no textures is
		/// still empty.
		/// </summary>
		public Boolean IsEmpty => String.IsNullOrEmpty(ObjectTextureName) && String.IsNullOrEmpty(FloorTextureName);
	
		public String ObjectTextureName { get; set; }
	
		public String FloorTextureName { get; set; }

		public Requirements WalkableRequirements { get; set; }

		public List<TileAction> TileActions { get; set; }

		public Rotation? RotationAmount { get; set; }

		#endregion
		#region Public Methods

		/// <summary>
		/// Copies only the texture names; the copy gets default requirements, actions and rotation,
		/// and an empty tile yields a new default tile.
		/// </summary>
		public Tile Clone()
		{
			Tile tempTile = null;
			if (!IsEmpty)
			{
				tempTile = new Tile(FloorTextureName, ObjectTextureName);
			}

			return tempTile ?? Empty;
		}

		/// <summary>
		/// Every requirement must pass, and the loop stops at the first failure; a tile with no
		/// requirements is walkable for any mob.
		/// </summary>
		public Boolean IsWalkable(Mob mob)
		{
			Boolean retVal = true;

			foreach (IRequirement requirement in WalkableRequirements)
			{
				if (!requirement.EvalRequirement(mob))
				{
					retVal = false;
					break;
				}
			}

			return retVal;
		}

		#endregion
	}
}
