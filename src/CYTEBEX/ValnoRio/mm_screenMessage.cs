/*
 * Floating text that moves by movement per second of gameplay time while its alpha fades and its
 * scale goes from the starting scale towards finalScale over lifeTime.
 */
using UnityEngine;
using Project;
using Project.Events;

namespace CYTEBEX.ValnoRio{
public class mm_screenMessage : MonoBehaviour
{
	private TextMesh tm;
		public string text = string.Empty;
	public float lifeTime = 0.5f;
	private float initialLifeTime;
	public Color color;
	public Vector3 movement;
	private float initScale = 1.0f;
	public float finalScale = 1.0f;
	private Vector3 initScaleVec;

	void Awake()
	{
	tm = transform.GetComponentInChildren<TextMesh>();
	}

	// Use this for initialization
	void Start ()
	{
			initialLifeTime = lifeTime;
			tm.text = text;
			tm.color = color;
	initScaleVec = transform.localScale;
	}
	
	// Update is called once per frame
	void Update ()
	{
			lifeTime -= Gameplay.Context.Time.DeltaTime;
			// At the end the alpha is clamped to 0, destruction is delayed by 0.5 s and updates
			// stop.
			if(lifeTime<0)
			{
				lifeTime = 0;
				Destroy(gameObject, 0.5f);
				enabled = false;
			}

			transform.position += movement*Gameplay.Context.Time.DeltaTime;

			Color col = tm.color;
			tm.color = new Color(col.r,col.g,col.b,lifeTime/initialLifeTime);

		// With a lifeTime of 0.5, after 0.25 s the alpha is 0.5 and the scale is halfway.
		transform.localScale = Vector3.Lerp(initScaleVec*initScale,initScaleVec*finalScale,1-lifeTime/initialLifeTime);

	}
}
}
