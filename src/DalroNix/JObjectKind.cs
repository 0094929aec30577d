/*
 * Enum of six kinds, Object through Null, numbered zero to five in declaration order.
 */
using System;

namespace DalroNix
{
	public enum JObjectKind
	{
		Object,
		Array,
		String,
		Number,
		Boolean,
		Null
	}
}
