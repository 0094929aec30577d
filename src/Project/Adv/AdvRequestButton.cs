/*
 * A clickable component whose click handler does nothing.
 */
using Project;
using UnityEngine;

namespace Project.Adv
{
	public class AdvRequestButton : MonoBehaviour
	{
		void OnClick()
		{
		}
	}
}
