/*
 * ScriptableObject asset holding three tunable float values, which default to 10, 15 and 30.
 */
using UnityEngine;
using Project;
using Project.Events;

namespace CYTEBEX.ValnoRio{
public class mm_AssetObject : ScriptableObject
{
		public float beeTimeMin = 10f;
		public float beeTimeMax = 15f;
		public float timeMax = 30f;
	// Use this for initialization
	void OnEnable ()
	{
	}
	
	void Update ()
	{
	}
}
}
