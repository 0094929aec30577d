/*
 * Declares a component with no fields or methods of its own.
 */
using UnityEngine;

namespace Project.Actions
{
	public class PauseGameIfEnable : MonoBehaviour
	{
	}
}
