/*
 * Instantiates maskPrefab the first time the component is enabled with a prefab assigned. The
 * instance is kept in _maskInstance, so later enables do not create another.
 */
using UnityEngine;

namespace Project.Behaviours
{
	public class MaskedBehaviour : MonoBehaviour {

		[SerializeField]
		private GameObject maskPrefab;

		private GameObject _maskInstance;

		void Start () 
		{
		
		}
		
		void Update () 
		{
		
		}

		void OnEnable()
		{
			showMask();
		}

		void OnDisable()
		{
			hideMask();
		}

		void showMask()
		{
			if ( maskPrefab == null )
			{
				return;
			}

			if ( _maskInstance == null )
			{
				// Created without a parent, so the mask sits at the scene root rather than under
				// this object.
				_maskInstance = Instantiate(maskPrefab) as GameObject;
			}
		}

		void hideMask()
		{

		}
	}
}
