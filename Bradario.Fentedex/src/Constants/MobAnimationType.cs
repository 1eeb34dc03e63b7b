/*
 * Animation states a mob can be in, from Standing through Casting.
 */
namespace Bradario.Fentedex.Constants
{
	public enum MobAnimationType
	{
		None,
		Standing,
		Walking,
		Running,
		Attacking,
		Casting
	}
}
