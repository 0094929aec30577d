/*
 * Marks a hiding place and the point an animal slides out to. With no target assigned, the spot is
 * its own target and MoveOffset is zero.
 */
using UnityEngine;

namespace CYTEBEX.ValnoRio
{
	public class mm_hidingSpot : MonoBehaviour
	{
		[SerializeField] private Transform target;

		private void Awake()
		{
			if (target == null)
				target = transform;
		}


		public Vector3 MoveOffset
		{
			get
			{
				return target.position - transform.position;
			}
		}

		public Transform Target
		{
			get
			{
				return target;
			}
		}
	}
}
