/*
 * Persistent scene-transition controller: the first instance survives scene loads, while later
 * copies deactivate themselves. startGame requests the game scene; Update then fades out, loads
 * the scene in the background with activation held back, lets it activate once the animator is
 * faded, and fades back in. Space in the menu scene starts the game and Escape returns to the
 * loader.
 */
using UnityEngine;
using System.Collections;
using Project;
using Project.Events;

namespace CYTEBEX.ValnoRio{
	[RequireComponent (typeof (AudioSource))]
public class mm_main : MonoBehaviour
{
	public static mm_main inst;
	private AsyncOperation asOp;
	public Animator anim;
	public bool paused = false;

	public string nextSceneName = string.Empty;
	public string gameSceneName = "game";
	public string menuSceneName = "menu";

	private string asOpName = string.Empty;

	public static int loadState = Animator.StringToHash("load");
	public static int fadedState = Animator.StringToHash("faded");
	public static int doneState = Animator.StringToHash("done");

	public bool animInState(string ftag)
	{
		if(anim == null)
			return false;

		// Matches either the tag of the current state or the user name of an active transition.
		return (anim.GetCurrentAnimatorStateInfo(0).IsTag(ftag) || anim.GetAnimatorTransitionInfo (0).IsUserName(ftag));
	}

	public bool animInState(int fstate)
	{
		if(anim == null)
			return false;

		return (anim.GetCurrentAnimatorStateInfo(0).tagHash == fstate || anim.GetAnimatorTransitionInfo (0).userNameHash == fstate);
	}

	public void ReturnToLoader()
	{
		Application.LoadLevel("loader");
		Destroy(gameObject);
	}
	
	// Use this for initialization
	void Awake ()
	{
		name = "main_" + Application.loadedLevelName;

		if(enabled)
		{
			if(inst == null)
			{
				inst = this;
				DontDestroyOnLoad(this.gameObject);
			}
			else
			{
				gameObject.SetActive(false);
			}
		}

		anim = GetComponent<Animator>();
	}



	void Start ()
	{

	}
	
	// Update is called once per frame
	void Update ()
	{
		// Once a scene is requested, the fade out and the loading start when the animator reaches
		// done; loadScene clears the request, so they run only once.
		if(nextSceneName != string.Empty)
		{
			if(animInState(doneState))
			{
				anim.SetTrigger("fadeout");
				StartCoroutine(loadScene());
			}
		}

		// Activation is allowed only while the screen is faded, so the new scene appears behind
		// the fade; asOp is dropped once loading completes.
		if(asOp != null && animInState(fadedState))
		{
			asOp.allowSceneActivation = true;

			if(asOp.isDone)
			{
				asOp = null;
			}
		}

		// Fades in once the requested scene is the loaded one or no load is pending, but only from
		// the faded state.
		if(asOpName == Application.loadedLevelName || asOp == null)
		{
			if(animInState(fadedState))
			{
				anim.SetTrigger("fadein");
			}
		}

		if(Input.GetKeyDown ("space"))
		{
			if(Application.loadedLevelName == "menu")
			{
				startGame();
			}
		}

		if(Input.GetKeyDown(KeyCode.Escape))
		{
			ReturnToLoader();
		}
	}

	IEnumerator loadScene()
	{
		asOpName = nextSceneName;
		nextSceneName = string.Empty;

		// With activation held back, progress stops at 0.9 and isDone stays false until Update
		// releases it.
		asOp = Application.LoadLevelAsync(asOpName);
		asOp.allowSceneActivation = false;
    
		yield return asOp;
    yield return null;
	}

	public void startGame()
	{
		nextSceneName = gameSceneName;
	}
}
}
