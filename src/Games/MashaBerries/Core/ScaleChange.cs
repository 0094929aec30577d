/*
 * Animates a Vector2 from one value to another, writing it to a Transform's localScale or a
 * RectTransform's sizeDelta each frame. Activate stores the target, fills a Settings object and
 * starts a named coroutine. Deactivate stops that coroutine and raises OnInterruptionAction.
 * Values change only when useTimeForCalculationSpeed is true. In that mode the timer's percent
 * drives the interpolation and the loop ends once it reaches 1.
 */
using UnityEngine;
using System.Collections;
namespace Games.MashaBerries.Core
{    
	public class ScaleChange: MonoBehaviour
	{
		public delegate void ScaleChangeAction (ScaleChange script);

		public event ScaleChangeAction OnBeginAction;
		public event ScaleChangeAction OnEndAction; 
		public event ScaleChangeAction OnInterruptionAction; 
		
		/// <summary>
		/// Replaced with a fresh instance by every activation.
		/// </summary>
		private ScaleChange.Settings settings = null;
		private BRITETIX_Timer scaleChangeTimer = null;
		private bool isActive = false;
		
		public ScaleChange Activate (Transform transform, Vector2 fromScale, Vector2 toScale, bool useTimeForCalculationSpeed, float speed, bool stricktFitnessToFinalScaleOnlyForConstantSpeed, bool isLerp)
		{			
			objectType = ObjectType.Transform;
			hashTransform = transform;
			
			return Activate (fromScale, toScale, useTimeForCalculationSpeed, speed, stricktFitnessToFinalScaleOnlyForConstantSpeed, isLerp);
		}
		
		/// <summary>
		/// The RectTransform overload defaults to snapping to the final size and to a non-lerp
		/// change.
		/// </summary>
		public ScaleChange Activate (RectTransform rectTransform, Vector2 fromScale, Vector2 toScale, bool useTimeForCalculationSpeed, float speed, bool stricktFitnessToFinalScaleOnlyForConstantSpeed = true, bool isLerp = false)
		{
			objectType = ObjectType.RectTransform;
			hashRectTransform = rectTransform;
			
			return Activate (fromScale, toScale, useTimeForCalculationSpeed, speed, stricktFitnessToFinalScaleOnlyForConstantSpeed, isLerp);
		}
		
		private ScaleChange Activate (Vector2 fromScale, Vector2 toScale, bool useTimeForCalculationSpeed, float speed, bool stricktFitnessToFinalScaleOnlyForConstantSpeed, bool isLerp)
		{
			// Any running change is interrupted first, raising OnInterruptionAction, before the
			// new settings replace the old ones.
			Deactivate ();
			
			settings = new ScaleChange.Settings ();
			settings.fromScale = fromScale;
			settings.toScale = toScale;
			
			settings.useTimeForCalculationSpeed = useTimeForCalculationSpeed;
			settings.speed = speed;
			settings.stricktFitnessToFinalScaleOnlyForConstantSpeed = stricktFitnessToFinalScaleOnlyForConstantSpeed;
			
			settings.isLerp = isLerp;
			
			isActive = true;
			
			if (useTimeForCalculationSpeed)
			{
				// In time mode, speed is passed to the timer's Wait and acts as the duration
				// value.
				scaleChangeTimer = new BRITETIX_Timer ().Wait (settings.speed);
			}
			
			if (null != OnBeginAction)
			{
				OnBeginAction (this);
			}
			
			StartCoroutine ("ScaleChangeUpdate");
			
			return this;
		}
		
		public ScaleChange Deactivate () 
		{	
			if (isActive)
			{
				if (null != OnInterruptionAction)
				{
					OnInterruptionAction (this);
				}
				StopCoroutine ("ScaleChangeUpdate");
				isActive = false;
			}
			
			return this;
		}  
		
		/// <summary>
		/// Runs once per frame while isActive is set. In time mode it stops after the frame in
		/// which the percent reaches 1.
		/// </summary>
		IEnumerator ScaleChangeUpdate ()
		{
			while (isActive)
			{
				if (settings.useTimeForCalculationSpeed)
				{					
					// The percent is clamped to 1: at 0.5, from (1,1) to (2,2) gives (1.5,1.5).
					float percent = (float)scaleChangeTimer.GetPercentInDouble ();
					
					if (percent >= 1f)
					{
						percent = 1f;						
						// Clearing isActive ends the loop after this frame's yield, so the final
						// interpolated value is written first.
						isActive = false;
					}
					
					switch (objectType)
					{
						case ObjectType.Transform:
						{
							// The Vector2 converts implicitly to a Vector3 with z set to 0.
							hashTransform.localScale = settings.fromScale + (settings.toScale - settings.fromScale) * percent;
							break;
						}
						case ObjectType.RectTransform:
						{
							hashRectTransform.sizeDelta = settings.fromScale + (settings.toScale - settings.fromScale) * percent;
							break;
						}
					}
				}
				
				yield return null;
			}
			
			// When set, the final value is written exactly, regardless of where the interpolation
			// stopped.
			if (settings.stricktFitnessToFinalScaleOnlyForConstantSpeed)
			{
				switch (objectType)
				{
					case ObjectType.Transform:
					{
						hashTransform.localScale = settings.toScale;
						break;
					}
					case ObjectType.RectTransform:
					{
						hashRectTransform.sizeDelta = settings.toScale;
						break;
					}
				}
			}
			
			// Reached only when the loop exits by itself. Deactivate stops the coroutine, so
			// listeners get OnInterruptionAction and not this event.
			if (null != OnEndAction)
			{
				OnEndAction (this);
			}
		}
		
		private class Settings
		{
			public Vector2 fromScale;
			public Vector2 toScale;
			
			public bool useTimeForCalculationSpeed;
			public float speed;
			public bool stricktFitnessToFinalScaleOnlyForConstantSpeed;
			
			public bool isLerp;
		}
		
		/// <summary>
		/// Selects whether hashTransform's localScale or hashRectTransform's sizeDelta is written.
		/// </summary>
		private enum ObjectType
		{
			Transform,
			RectTransform
		}
		
		private Transform hashTransform;
		private RectTransform hashRectTransform;
		
		private ObjectType objectType;
	}
}
