using UnityEngine;

using Project;

/// <summary>
/// Adds 5 to 9 points on each click, since Random.Range with int arguments excludes the upper
/// bound.
/// </summary>
public class AddRandomScoreOnClick : MonoBehaviour {

	// Use this for initialization
	void Start ()
	{
	
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}

	void OnEnable()
	{

	}
	
	void OnDisable()
	{

	}

	void OnClick()
	{
		Gameplay.Context.AddScore(UnityEngine.Random.Range(5, 10));
	}
}
