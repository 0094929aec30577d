/*
 * Computes the Animator parameter hashes once, so callers pass ints instead of strings.
 */
using UnityEngine;

namespace Project
{
	public class Hashes
	{
        public static int isLowBool = Animator.StringToHash("IsLow");
        public static int increasedTrigger = Animator.StringToHash("Increased");
        public static int changedBool = Animator.StringToHash("Changed");
	}
}
