/*
 * Holds one shared constant, TileSize, set to 32.
 */
using System;

namespace Bradario.Fentedex.Constants
{
	public sealed class Defaults
	{
		#region Public Constants

		public const Int32 TileSize = 32;

		#endregion
	}
}
