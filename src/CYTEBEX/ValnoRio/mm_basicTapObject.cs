/*
 * Base for tappable objects: a TapGesture on the same object calls tapAction once recognised,
 * which plays tapSound through the AudioSource on mm_basicGameRules.inst.
 */
using UnityEngine;
using Project;
using Project.Events;
using TouchScript.Gestures;


namespace CYTEBEX.ValnoRio{
public class mm_basicTapObject : MonoBehaviour
{
    private TapGesture tg;
    public AudioClip tapSound;
    
	void OnEnable ()
	{
		// Awake runs before OnEnable, so tg is already set on the first enable; without a
		// TapGesture no handler is attached.
		if (tg)
			tg.StateChanged += OnTap;
	}

	void OnDisable()
	{
		if (tg)
			tg.StateChanged -= OnTap;
	}

	void OnTap(object sender, GestureStateChangeEventArgs e)
	{
		if (e.State == TouchScript.Gestures.Gesture.GestureState.Recognized)
		{
			tapAction();
		}
	}

	virtual public void tapAction()
	{
		if(tapSound != null)
			mm_basicGameRules.inst.GetComponent<AudioSource>().PlayOneShot(tapSound);
	}

	public void triggerAnim(string ftrigger)
	{
		GetComponentInChildren<Animator>().SetTrigger(ftrigger);
	}

		virtual protected void Awake()
		{
			tg = GetComponent<TapGesture>();
		}

	// Use this for initialization
	void Start ()
	{
	}
	
	// Update is called once per frame
	void Update ()
	{
	}
}
}
