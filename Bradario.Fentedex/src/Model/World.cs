/*
 * Holds a world's settings: names and description, tile size, starting point and party size,
 * scrolling and walking options, the fill tile, maps, races, classes and text scripts. The
 * constructor creates one map built with this world, so Map can read Maps[0] from the start.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Bradario.Fentedex.Constants;
using Bradario.Fentedex.Interfaces;

namespace Bradario.Fentedex.Model
{
	public class World
	{
		#region Constructors

		public World()
		{
			Races = new List<Race>();
			Classes = new Classes();
			TextScripts = new List<TextScript>();
			StartingPoint = Point.Zero;
			FillTile = Tile.Empty;
			Name = String.Empty;
			FileName = String.Empty;
			Description = String.Empty;
            // Map indexes Maps[0], so an emptied Maps list makes Map throw
            // ArgumentOutOfRangeException.
            Maps = new List<Map>() { new Map(this) };
            StartingPartySize = 1;
		}

		#endregion
		#region Public Properties

		public String Name { get; set; }

		public String FileName { get; set; }
	
		public String Description { get; set; }

		/// <summary>
		/// The constructor doesn't set this, so it stays 0 until assigned, as do WalkingSpeed and
		/// IsSmoothScrolling (false).
		/// </summary>
		public Int32 TileSize { get; set; }

		public Point StartingPoint { get; set; }

    public Int32 StartingPartySize { get; set; }

		public Boolean IsSmoothScrolling { get; set; }

		public Int32 WalkingSpeed { get; set; }

		public Tile FillTile { get; set; }

		public List<Map> Maps { get; set; }

		/// <summary>
		/// The map being played or edited: the first of Maps.
		/// </summary>
		public Map Map { get { return Maps[0]; } set { Maps[0] = value; } }

		public List<Race> Races { get; set; }

		public Classes Classes { get; set; }

		public List<TextScript> TextScripts { get; set; }

		#endregion
	}
}
