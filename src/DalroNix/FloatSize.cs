/*
 * Enum of two choices, Double and Single; Double is zero, being declared first.
 */
using System;

namespace DalroNix
{
	public enum FloatSize
	{
		Double,
		Single
	}
}
