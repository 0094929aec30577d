using UnityEngine;
using Project;

namespace CYTEBEX.ValnoRio
{
	/// <summary>
	/// The river bear: swims to the height of the lane it is sent to. Its collider is what the
	/// river objects hit.
	/// </summary>
	public class mm_Bear : MonoBehaviour
	{
		public float moveSpeed = 10f;

		private float _targetY;

		void Awake()
		{
			_targetY = transform.position.y;
		}

		public void MoveToLane(float y)
		{
			_targetY = y;
		}

		void Update()
		{
			if (!Gameplay.Paused)
			{
				Vector3 pos = transform.position;
				pos.y = Mathf.Lerp(pos.y, _targetY, Time.deltaTime * moveSpeed);
				transform.position = pos;
			}
		}
	}
}
