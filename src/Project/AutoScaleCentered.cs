/*
 * Each frame, scales the object and offsets it vertically according to how close its parent
 * widget's world center is to x = 0.
 */
using UnityEngine;
using Project;

namespace Project {
	public class AutoScaleCentered : MonoBehaviour {
		[Header("Y Offset")]
		[SerializeField]
		private float offsetFrom, offsetTo;
		
		[Header("Scaling")]
		[SerializeField]
		private Vector3 scaleFrom = Vector3.one, scaleTo = Vector3.one;
		
		[SerializeField]
		private float range = 1;
		
		private UIWidget widget;

		// Use this for initialization
		void Start () {
			widget = GetComponentInParent<UIWidget> ();
			UpdateScale ();
		}
		
		// Update is called once per frame
		void Update () {
			UpdateScale ();
		}


		private void UpdateScale ()
		{
			if (widget == null) {
				return;
			}

			var worldPos = widget.worldCenter;
			var scale = scaleFrom;
			var centerOffset = offsetFrom;

			// Within range, k is the distance as a fraction of range, and the value blends from
			// the From end at the edge to the To end at the center. For example, with range 1 and
			// x = 0.25, k is 0.25 and 75% of the difference is added. Outside range, the From
			// values are used.
			if (Mathf.Abs(worldPos.x) < range) {
				float k = Mathf.Abs(worldPos.x)/range;

				scale += ( scaleTo-scaleFrom)*(1-k);
				centerOffset += ( offsetTo-offsetFrom)*(1-k);
			}
			transform.localPosition = new Vector3 (transform.localPosition.x, centerOffset,transform.localPosition.z);
			transform.localScale = scale;
		}
	}
}
