using UnityEngine;
using Project;
using Project.Events;

namespace CYTEBEX.ValnoRio{
/// <summary>
/// Mirrors the gameplay score into the child text every frame.
/// </summary>
public class mm_Score : MonoBehaviour
{
		private TextMesh tm;

	// Use this for initialization
	void Start ()
	{
			tm = transform.GetComponentInChildren<TextMesh>();
	}
	
	// Update is called once per frame
	void Update ()
	{
			// No null check on Gameplay.Context, so this must only run once gameplay is
			// initialised.
			tm.text = Gameplay.Context.Score.ToString();
	}
}
}
