/*
 * Holds two inspector-set flags; its Start method is empty and reads neither.
 */
using UnityEngine;

namespace Project
{
	public class HeyZapLauncher : MonoBehaviour
	{
		[SerializeField]
		private bool	debugMode;
		[SerializeField]
		private bool	_playAdvThroughHayZap;
		
		// Use this for initialization
		void Start ()
		{
		}
	}
}
