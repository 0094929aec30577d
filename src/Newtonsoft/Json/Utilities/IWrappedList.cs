/*
 * Internal non-generic IList that also exposes an UnderlyingList object for reading.
 */
using System.Collections;
using System.Collections.Generic;

namespace Newtonsoft.Json.Utilities
{
	internal interface IWrappedList : IList, ICollection, IEnumerable
	{
		object UnderlyingList
		{
			get;
		}
	}
}
