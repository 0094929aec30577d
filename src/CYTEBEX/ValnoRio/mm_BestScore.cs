using UnityEngine;
using Project;
using Project.Events;

namespace CYTEBEX.ValnoRio{
public class mm_BestScore : MonoBehaviour
{
		public string prefix;
		private TextMesh tm;

	// Use this for initialization
	void Start ()
	{
			// Without a game rules instance the key for the best score is unknown, so the text is
			// left untouched.
			if(!mm_basicGameRules.inst)
				return;

		tm = GetComponent<TextMesh>();
			tm.text = prefix;
			
			// Best score is read once at start; a new record shows only after the scene reloads.
			tm.text += PlayerPrefs.GetInt(mm_basicGameRules.inst.prefsScoreString,0);
	}
	
	// Update is called once per frame
	void Update ()
	{
	}
}
}
