using System;

namespace ASCOM.Controls
{
	/// <summary>
	/// Blink pattern of an LED: each bit is one time slot of a repeating cycle, the most
	/// significant bit first, and a set bit means lit.
	/// </summary>
	public enum CadencePattern : ulong
	{
		/// <summary>
		/// Lit in every slot.
		/// </summary>
		OnSteady = 0xFFFFFFFFFFFFFFFF,
		/// <summary>
		/// One part lit, three parts dark.
		/// </summary>
		OneThreeOff = 0xF000F000F000F000,
		/// <summary>
		/// Three parts lit, one dark, three lit, then dark for the rest of the cycle.
		/// </summary>
		ThreeOneThreeOff = 0xFFF0FFF000000000
	}
}
