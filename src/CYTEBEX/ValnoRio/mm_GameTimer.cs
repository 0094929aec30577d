using UnityEngine;
using Project;
using Project.Events;

namespace CYTEBEX.ValnoRio{
public class mm_GameTimer : MonoBehaviour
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
			// Shows whole seconds left, truncated, so 4.9 displays as 4; outside play the label is
			// blank.
			if(mm_basicGameRules.inst && Gameplay.IsPlaying)
			{
				tm.text = ((int)Gameplay.Context.Time.TimerValue).ToString();
			}
			else
			{
				tm.text = string.Empty;
			}
	}
}
}
