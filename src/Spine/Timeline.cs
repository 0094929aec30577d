/*
 * Spine interface that applies to a Skeleton between lastTime and time, with an Event list and an
 * alpha weight.
 */
using System.Collections.Generic;

namespace Spine
{
	public interface Timeline
	{
		void Apply(Skeleton skeleton, float lastTime, float time, List<Event> events, float alpha);
	}
}
