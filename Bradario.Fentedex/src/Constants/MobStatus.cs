/*
 * Status flags; the values are None 0, Paralyzed 1, Asleep 2 and Poisoned 4, so they combine
 * bitwise.
 */
namespace Bradario.Fentedex.Constants
{
	using System;

	[Flags]
	public enum MobStatus
	{
		None,
		Paralyzed,
		Asleep,
		Poisoned = 4
	}
}
