using UnityEngine;
using Project;
using Project.Events;

namespace CYTEBEX.ValnoRio{
/// <summary>
/// Starts the Animator in a state named by startState.
/// </summary>
public class mm_startState : MonoBehaviour
{
	public string startState = string.Empty;
	
	// Use this for initialization
	void Start ()
	{
		GetComponent<Animator>().Play(startState);
	}
	
	// Update is called once per frame
	void Update ()
	{
	}
}
}
