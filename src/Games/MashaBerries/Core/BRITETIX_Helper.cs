/*
 * Static helpers for logging, array membership, wall-clock time, instantiating a transform under a
 * parent, and searching a transform hierarchy by name. The name searches each have a public entry
 * that fills in the starting level and depth limit, and a private recursive worker that walks
 * children depth-first.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using System.Linq;

namespace Games.MashaBerries.Core
{
	public static class BRITETIX_Helper
	{  
		public static void Log(object value)
		{
			Debug.Log(value.ToString());
		}

		public static bool InArray(object value, object[] array)
		{
			return array.Contains(value);
		}

		/// <summary>
		/// Milliseconds elapsed since 1970-01-01 UTC, read from the system clock.
		/// </summary>
		public static double GetCurrentTimeInMs()
		{
			System.DateTime epochStart = new System.DateTime(1970, 1, 1, 0, 0, 0, System.DateTimeKind.Utc);
			double timestamp = (double)(System.DateTime.UtcNow - epochStart).TotalMilliseconds;
			return timestamp;
		}

		public static double GetCurrentTimeInS()
		{
			// Whole seconds since the epoch, floored, so 1999.9 s gives 1999.
			return Math.Floor(GetCurrentTimeInMs()/1000);
		}

		public static int GetDayOfYear()
		{
			return DateTime.Today.DayOfYear;
		}

		public static Transform Instantiate(Transform target, Transform parent, Vector3 position)
		{
			return Instantiate(target, parent, position, true);
		}

		/// <summary>
		/// Clones target, reparents it, restores its scale, then places it in local or world space
		/// depending on isLocalPosition.
		/// </summary>
		public static Transform Instantiate(Transform target, Transform parent, Vector3 position, bool isLocalPosition)
		{
			if (null == target)
			{
				Debug.LogWarning ("target Не должен быть равен null.");
			}

			Transform newTransform = UnityEngine.Object.Instantiate(target) as Transform;
			if(null == newTransform)
			{
				return null;
			}
			Vector3 currentLocalScaleValue = newTransform.localScale;
			
			newTransform.SetParent (parent);
			// The localScale read before SetParent is written back after it, so the clone keeps
			// its original local scale under the new parent.
			newTransform.localScale = currentLocalScaleValue;
			if (isLocalPosition)
			{
				newTransform.localPosition = position;
			}
			else
			{
				newTransform.position = position;
			}

			return newTransform;
		}
		
		public static List<Transform> FindChildrenByName(Transform target, string name)
		{
			List<Transform> children = new List<Transform>();
			// Because level starts at 1, target itself can match, and since level never equals -1
			// the search has no depth limit.
			FindChildrenByName(children, target, name, -1, 1);
			
			return children;
		}

		public static List<Transform> FindChildrenByName(Transform target, string name, int maxLevel)
		{
			List<Transform> children = new List<Transform>();
			// Starting at level 0 excludes target itself, and maxLevel counts depth below it:
			// maxLevel 1 checks direct children only.
			FindChildrenByName(children, target, name, maxLevel, 0);
			
			return children;
		}
		
		/// <summary>
		/// Adds every match in depth-first pre-order, and stops descending once level reaches
		/// maxLevel.
		/// </summary>
		private static void FindChildrenByName(List<Transform> children, Transform target, string name, int maxLevel, int level)
		{
			if (level != 0 && target.name == name)
			{
				children.Add(target);
			}
			if (level == maxLevel)
			{
				return;
			}
			for (int i = 0; i < target.childCount; i++)
			{
				FindChildrenByName(children, target.GetChild(i), name, maxLevel, level + 1);
			}
		}
		
		public static Transform FindChildByName(Transform target, string name)
		{
			return FindChildByName(target, name, -1, 0);
		}
		
		public static Transform FindChildByName(Transform target, string name, int maxLevel)
		{
			return FindChildByName(target, name, maxLevel, 0);
		}
		
		/// <summary>
		/// Returns the first match in depth-first pre-order, or null. The root at level 0 is
		/// skipped, and -1 as maxLevel means no depth limit.
		/// </summary>
		private static Transform FindChildByName(Transform target, string name, int maxLevel, int level)
		{
			if (level != 0 && target.name == name){
				return target;
			}
			if (level == maxLevel){
				return null;
			}else{
				for (int i = 0; i < target.childCount; i++)
				{
					Transform findTransform = FindChildByName(target.GetChild(i), name, maxLevel, level + 1);
					if (null != findTransform){
						return findTransform;
					}
				}
				return null;
			}
		}
	}
}
