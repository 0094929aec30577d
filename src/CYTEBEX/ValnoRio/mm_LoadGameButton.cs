using UnityEngine;
using Project;
using Project.Events;

namespace CYTEBEX.ValnoRio{
/// <summary>
/// A tap sets a flag and the scene loads on the next frame, after the tap sound and animation have
/// been triggered.
/// </summary>
public class mm_LoadGameButton : mm_basicTapObject
{
		private bool pressed;
	public string nextScene;

	// Use this for initialization
	void Start ()
	{
			pressed = false;
	}
	
		override public void tapAction()
		{
			base.tapAction();
			pressed = true;
			triggerAnim("tap");
		}
	
	// Update is called once per frame
	void Update()
	{
				if(pressed)
				{
                    Application.LoadLevel(nextScene);
					// Disabling stops Update from requesting the same load again on later frames.
					enabled = false;
				}
	}
}
}
