using UnityEngine;

namespace CYTEBEX.ValnoRio
{
	/// <summary>
	/// The scrolling background of the older scroll system; its speed is shared with every
	/// mm_SimpleScroller.
	/// </summary>
	public class mm_tileBackground : MonoBehaviour
	{
		public static mm_tileBackground inst;

		public float scrollSpeed;

		void Awake()
		{
			inst = this;
		}
	}
}
