/*
 * Interface that maps a Type to a JsonContract through a single ResolveContract method.
 */
using System;

namespace Newtonsoft.Json.Serialization
{
	public interface IContractResolver
	{
		JsonContract ResolveContract(Type type);
	}
}
