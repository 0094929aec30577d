/*
 * Pulses this widget's scale from its original size up by scaleValue and back, sequenceCount times
 * per sequence, after a delay, and can loop. StartFlashing checks the once-only PlayerPrefs flag
 * and the overridable GetBlinkCondition, stops a sibling FlashingController on the same object,
 * then runs Flash. When Flash ends by itself, it calls that sibling's Start, which restarts the
 * sibling if startOnAwake is set. StopFlashing halts the pulse coroutines and eases the scale back
 * to originalScale.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class FlashingController : MonoBehaviour
{	
	#region publicVars
	[SerializeField]
	bool startOnAwake;
	
	[SerializeField]
	bool loop;
	
	[SerializeField]
	bool onlyOnce;
	
	[SerializeField]
	bool dynamicScale;
	
	[SerializeField]
	Color startColor = Color.white;
	
	[SerializeField]
	Color endColor = Color.white;	
	
	[SerializeField]
	float scaleValue = 1.2f;
	
	[SerializeField]
	float startDelay = 1.0f;	
	
	[SerializeField]
	float flashingDuration = 0.5f;
	
	[SerializeField]
	float pauseDuration = 0.2f;
	
	[SerializeField]
	int sequenceCount = 1;
	
	[SerializeField]
	List<UIWidget> innerElements;
	
	[SerializeField]
	bool useAllInnerElements = true;	

	#endregion
	
	#region privateVars
	bool isFlashing;
	UIWidget rootWidget;
	Vector3 originalScale;
	Vector3 targetScale;
	IEnumerator flashCoroutine;
	FlashingController otherFlash;
	#endregion
	
	#region virtualMethods
	/// <summary>
	/// Subclasses override this to gate flashing, and some of them destroy themselves when the
	/// check fails.
	/// </summary>
	protected virtual bool GetBlinkCondition ()
	{
		return true;
	}
	#endregion
	
	#region unityMethods
	void Awake()
	{
		originalScale = transform.localScale;
		// Only x and y are scaled: (1,1,1) with a scaleValue of 1.2 gives (1.2,1.2,1).
		targetScale = new Vector3(transform.localScale.x * scaleValue, transform.localScale.y *  scaleValue, transform.localScale.z);
	}
	#endregion
	
	#region publicMethods
	public bool WillBeFlashing()
	{
		if(onlyOnce)
		{
			// Reads the key StartFlashing writes.
			bool result = PlayerPrefs.GetInt(Application.loadedLevelName + gameObject.name +  gameObject + GetAdditionalId(), 0) == 0;
			return result;
		}
		return true;
	}

	/// <summary>
	/// Only the auto-start in Start reads startDelay; callers of StartFlashing pass their own
	/// delay.
	/// </summary>
	public float StartDelay
	{
		set { startDelay = value; }
	}

	/// <summary>
	/// Public because Flash calls it on a sibling controller, which rebuilds that sibling's widget
	/// list and may restart its flashing.
	/// </summary>
	public void Start()
	{			
		rootWidget = GetComponent<UIWidget>();
		
		if(useAllInnerElements)
		{
			innerElements = new List<UIWidget>();
			// The result includes this object and leaves out inactive children. Only widgets that
			// are exactly white are kept, and the root is removed below.
			UIWidget[] allElements = GetComponentsInChildren<UIWidget>(false);
			foreach(UIWidget currentWidget in allElements)
			{
				if(currentWidget.color.Equals(Color.white))
				{
					innerElements.Add(currentWidget);
				}
			}
			
			innerElements.Remove(rootWidget);
		}	
		
		if(startOnAwake)
		{
			StartFlashing(startDelay);
		}
	}

	public virtual string GetAdditionalId()
	{
		return string.Empty;
	}


	public void StartFlashing( float delay )
	{
		bool blink = true;
		
		if(onlyOnce)
		{
			string blinkKey = Application.loadedLevelName + gameObject.name +  gameObject + GetAdditionalId();
			blink= PlayerPrefs.GetInt(blinkKey, 0) == 0;
			// The flag is written before the condition checks, so a once-only flash that fails
			// GetBlinkCondition is still marked as used.
			PlayerPrefs.SetInt(blinkKey, 1);
		}
		
		if(!isFlashing && blink && GetBlinkCondition())
		{
			FlashingController[] allFlashes = GetComponents<FlashingController>();
			foreach(FlashingController currentFlash in allFlashes)
			{
				// Keeps the last other FlashingController found; it is stopped now and restarted
				// when this flash finishes.
				if(currentFlash != this)
				{
					otherFlash = currentFlash;
				}
			}
			
			if(otherFlash != null)
			{
				otherFlash.StopFlashing();
			}
						
			flashCoroutine = Flash(delay);
			StartCoroutine(flashCoroutine);
		}
	}

	IEnumerator Flash(float delay)
	{
		// With dynamicScale, the pulse uses the scale at this moment instead of the one captured
		// in Awake.
		if(dynamicScale)
		{
			originalScale = transform.localScale;
			targetScale = new Vector3(transform.localScale.x * scaleValue, transform.localScale.y *  scaleValue, transform.localScale.z);
		}
		
		isFlashing = true;
		int loopCounter = 0;
		bool needToBlink = true;
		yield return new WaitForSeconds(delay);
		
		while(needToBlink)
		{
			// One pass lasts about 2 × flashingDuration + pauseDuration, so 0.5 and 0.2 give 1.2
			// s. When loop is set, the while loop never exits and only StopFlashing ends it.
			for(int i = 0; i < sequenceCount; i ++)
			{	
				// Started by name so that StopFlashing can stop them with StopCoroutine(string).
				yield return StartCoroutine("BlickDown");
				yield return StartCoroutine("BlickUp");
				yield return new WaitForSeconds(pauseDuration);
			}
			needToBlink = loop;
		}
		
		isFlashing = false;
		if(otherFlash != null)
			otherFlash.Start();
	}

	IEnumerator BlickDown()
	{
		bool isFinished = false;
		float startTime = Time.time;
		while(!isFinished)
		{
			isFinished = true;
			
			// Clamped at 1 so the last frame lands exactly on targetScale, which the exact Equals
			// check below needs in order to finish.
			float lerpPosition = Mathf.Min( (Time.time - startTime) / flashingDuration, 1.0f);
			rootWidget.transform.localScale = Vector3.Lerp(originalScale, targetScale, lerpPosition);
			if(!rootWidget.transform.localScale.Equals(targetScale))
			{
				isFinished = false;
			}
			
			foreach(UIWidget widget in innerElements)
			{
			}
			
			yield return null;
		}
	}

	IEnumerator BlickUp()
	{
		bool isFinished = false;
		float startTime = Time.time;
		while(!isFinished)
		{
			isFinished = true;
			
			float lerpPosition = Mathf.Min( (Time.time - startTime) / flashingDuration, 1.0f);
			rootWidget.transform.localScale = Vector3.Lerp(targetScale, originalScale, lerpPosition);
			if(!rootWidget.transform.localScale.Equals(originalScale))
			{
				isFinished = false;
			}
			
			foreach(UIWidget widget in innerElements)
			{
			}
			
			yield return null;
		}
	}

	public void StopFlashing()
	{
		// Does nothing if flashing never started.
		if(flashCoroutine != null)
		{
			StopCoroutine(flashCoroutine);
			StopCoroutine("BlickDown");
			StopCoroutine("BlickUp");
			isFlashing = false;
			foreach(UIWidget widget in innerElements)
			{
				widget.color = startColor;
			}
			StartCoroutine(ZoomToNormal());
		}

	}

	IEnumerator ZoomToNormal()
	{
		while (!rootWidget.transform.localScale.Equals(originalScale)) 
		{
			// Moves at 1 unit per second; (1.2,1.2,1) is about 0.28 units from (1,1,1), so the
			// return takes roughly 0.28 s.
			rootWidget.transform.localScale = Vector3.MoveTowards(rootWidget.transform.localScale, originalScale, Time.deltaTime * 1f);
			yield return null;
		}
	}
	#endregion
}
