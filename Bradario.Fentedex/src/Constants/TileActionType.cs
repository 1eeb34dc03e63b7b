/*
 * Kinds of action a tile can run, such as Move, Wait or ShowText.
 */
namespace Bradario.Fentedex.Constants
{
	public enum TileActionType
	{
		None,
		Move,
		MoveTo,
		Wait,
		ShowText,
		Step
	}
}
