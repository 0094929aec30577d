using UnityEngine;
using Project;
using Project.Events;

namespace CYTEBEX.ValnoRio{
/// <summary>
/// Menu button that plays its tap sound and animation; buttonType is not read here.
/// </summary>
public class mm_StartButton : mm_basicTapObject
{
	public enum eMenuButton
	{
		startGame = 0,
		exitGame = 1
	}

	public eMenuButton buttonType = eMenuButton.startGame;

	// Use this for initialization
	void Start ()
	{
	}

	override public void tapAction()
	{
		base.tapAction();
		triggerAnim("tap");
	}

	// Update is called once per frame
	void Update ()
	{
	}
}
}
