/*
 * Rescales this object every frame from its starting scale by the larger ratio between the design
 * aspect, initialHeight over initialWidth, and the screen aspect, so the factor is never below 1.
 */
using UnityEngine;
using Project;
using Project.Events;

namespace CYTEBEX.ValnoRio{
public class mm_backScaler : MonoBehaviour
{
	public static mm_backScaler inst;
	public float initialWidth;
	public float initialHeight;
	public float aspect;
	public float screenAspect;
	public float aspdel = 1;

	// Use this for initialization
	void Start ()
	{
		initialScale = transform.localScale;
		inst = this;
	}

	private Vector3 initialScale;

	// Update is called once per frame
	void Update ()
	{
		aspect = initialHeight/initialWidth;
		screenAspect = Screen.height/(float)Screen.width;

		// Example: a design of 768/1024 = 0.75 against a screen of 1080/1920 = 0.5625 gives an
		// aspdel of 1.333.
		if(aspect>screenAspect)
		{
			aspdel = aspect/screenAspect;
		}
		else
		{
			aspdel = screenAspect/aspect;
		}

		transform.localScale = initialScale*aspdel;

	}
}
}
