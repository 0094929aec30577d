using UnityEngine;
using Project;
using Project.Events;

namespace CYTEBEX.ValnoRio{
public class mm_camera : MonoBehaviour
{
	public float screenHeight = 768f;
	public float overallScale = 1f;
	
	// Use this for initialization
	void Start ()
	{
	}
	
	// Update is called once per frame
	void Update ()
	{
		// The orthographic size is half the view height, so 768 units tall is shown at scale 1.
		GetComponent<Camera>().orthographicSize = screenHeight*0.5f*overallScale;
	}
}
}
