/*
 * Spawn point for the photo-hunt squirrel; the rules pick one of these at random.
 */
using UnityEngine;

namespace CYTEBEX.ValnoRio
{
	public class mm_squirrelSpot : MonoBehaviour
	{
		public Sprite squirrelSprite;
	}
}
