/*
 * Moves its own transform toward a target in a coroutine, either at constant speed along a
 * precomputed direction or by per-frame lerp, in world or local space. Steps are skipped while
 * gameplay is paused or finished, the game manager reports the game as not started, or the delay
 * timer is not ready. Starting a new move stops the running one and raises OnMovingInterruption. A
 * move that completes raises OnMovingStop.
 */
using UnityEngine;
using System.Collections;
using Games.MashaBerries.Core;
using Games.MashaBerries.GameEngine.Managers.GameManager;
using Games.MashaBerries.GameEngine;

namespace Games.MashaBerries.Core
{
	public class MoveTo3D : MonoBehaviour
	{
	    public float moveSpeed = 1f;
	    public float stopDistance = 0.05f;
		/// <summary>
		/// When true, the transform is snapped exactly onto the target after the loop ends.
		/// </summary>
		private bool isStrictly = true;
		private bool isLocalPosition;
		private bool isLerpMovement;
		private Vector3 moveVector;
		private Vector3 startPosition;	
		/// <summary>
		/// Squared start-to-target distance. A constant-speed move ends once the squared distance
		/// travelled from startPosition exceeds it.
		/// </summary>
		private float sqrStartMagnitude;
		private float constantSpeed;
		private Transform hashTransform;

		/// <summary>
		/// MoveToStart replaces this timer, so a delay from SetDelayTimer only applies if it is set
		/// after the move starts.
		/// </summary>
		private BRITETIX_Timer delayTimer = new BRITETIX_Timer();
	    
	    private bool isMoving;
		private GameManager gameManager;

		public delegate void MoveAction (MoveTo3D script);
		public event MoveAction OnMovingStart;
		public event MoveAction OnMovingStop;
		public event MoveAction OnMovingInterruption;

		public void SetMoveSpeed (float moveSpeed)
		{
			this.moveSpeed = moveSpeed;
		}

		public float GetMoveSpeed ()
		{
			return moveSpeed;
		}
		
		public void SetStopDistance (float stopDistance)
		{
			this.stopDistance = stopDistance;
		}		

		public float GetStopDistance ()
		{
			return stopDistance;
		}

		/// <summary>
		/// This overload and the next use lerp movement in world space. Only the three-argument
		/// overload selects constant speed.
		/// </summary>
		public MoveTo3D MoveToStart (Vector3 moveTo)
		{
			return MoveToStart (moveTo, moveSpeed, false, true);
		}

		public MoveTo3D MoveToStart (Vector3 moveTo, float moveSpeed)
		{
			return MoveToStart (moveTo, moveSpeed, false, true);
		}
		
		/// <summary>
		/// At constant speed: 1 gives 500 units per second.
		/// </summary>
		public MoveTo3D MoveToStart (Vector3 moveTo, float moveSpeed, bool isLocalPosition)
		{
			return MoveToStart (moveTo, moveSpeed, isLocalPosition, false);
		}
		
		public MoveTo3D MoveToStart (Vector3 moveTo, float moveSpeed, bool isLocalPosition, bool isLerpMovement)
		{
			// The game manager is fetched here because MovingTo dereferences it on every gated
			// frame.
			gameManager = GameEngine.GameEngine.GetInstance().GetManager<GameManager>();
			this.delayTimer = new BRITETIX_Timer();
			this.moveSpeed = moveSpeed;
			this.isLocalPosition = isLocalPosition;
			this.isLerpMovement = isLerpMovement;
			if (!isLerpMovement)
			{			
				// Example: start (0,0,0), target (3,4,0) and speed 1 give moveVector (0.6,0.8,0),
				// sqrStartMagnitude 25 and constantSpeed 500.
				startPosition = isLocalPosition ? GetHashTransform().localPosition : GetHashTransform().position;
		
				Vector3 tempMoveVector = moveTo - startPosition;
				moveVector = tempMoveVector.normalized;
				constantSpeed = this.moveSpeed * 500;
				sqrStartMagnitude = tempMoveVector.sqrMagnitude;
			}

			// The previous move is stopped, and its listeners are told of the interruption before
			// isMoving is cleared and set again for the new move.
			StopCoroutine ("MovingTo");
			DispatchInteraption ();
	        isMoving = false;

	        isMoving = true;

			if (null != OnMovingStart)
			{
				OnMovingStart (this);
			}

	        // The coroutine is started by name so that StopCoroutine("MovingTo") can stop it.
	        StartCoroutine ("MovingTo", moveTo);

			return this;
	    }
	    
	    public void MoveToStop ()
	    {
			DispatchInteraption ();
	        isMoving = false;
	        StopCoroutine ("MovingTo");
	    }

		private void DispatchInteraption ()
		{
			if (isMoving && null != OnMovingInterruption)
			{
				OnMovingInterruption (this);
			}
		}

	    private float GetCurrentDistance (Vector3 target)
	    {
	        return isLocalPosition ? Vector3.Distance(GetHashTransform().localPosition, target) : Vector3.Distance(GetHashTransform().position, target);
	    }
	    
	    IEnumerator MovingTo (Vector3 target)
	    {
	        float currentDistance = GetCurrentDistance (target);

			// The loop test uses the distance measured before the latest step, so the loop may run
			// one extra frame after arrival.
			while (currentDistance > GetStopDistance())
			{
				while (Project.Gameplay.Paused || Project.Gameplay.Finished || !gameManager.IfGameStarted() || !delayTimer.IfReady())
				{
					yield return null;
				}

				currentDistance = GetCurrentDistance (target);						
				
				if (isLocalPosition)
				{
					if (isLerpMovement)
					{
						// Each frame covers the fraction moveSpeed*deltaTime of the remaining gap,
						// so the target is approached but ends only through stopDistance.
						GetHashTransform().localPosition = Vector3.Lerp(GetHashTransform().localPosition, target, moveSpeed * Time.deltaTime);
					}
					else
					{
						GetHashTransform().localPosition = GetHashTransform().localPosition + new Vector3(moveVector.x, moveVector.y, moveVector.z) * constantSpeed * Time.deltaTime;
						// Overshoot check: with a start-to-target distance of 5, the loop breaks
						// once the transform is more than 5 units from its start.
						if (sqrStartMagnitude < (GetHashTransform().localPosition - startPosition).sqrMagnitude)
						{
							break;
						}
					}
				}
				else
				{
					if (isLerpMovement)
					{
						GetHashTransform().position = Vector3.Lerp(GetHashTransform().position, target, moveSpeed * Time.deltaTime);
					}
					else
					{
						GetHashTransform().position = GetHashTransform().position + new Vector3(moveVector.x, moveVector.y, moveVector.z) * constantSpeed * Time.deltaTime;
						if (sqrStartMagnitude < (GetHashTransform().position - startPosition).sqrMagnitude)
						{
							break;
						}
					}
				}
				
				yield return null;
			}
			
			if (isStrictly)
			{
				if (isLocalPosition)
				{
					GetHashTransform().localPosition = target;
				}
				else
				{
					GetHashTransform().position = target;
				}
			}
			
			// Only a move that runs to completion reaches this point. Interrupted moves report
			// through OnMovingInterruption instead.
			isMoving = false;
			if (null != OnMovingStop)
			{
				OnMovingStop (this);
			}
	    }
		
		public void DisableStrictlyMode ()
		{
			isStrictly = false;
		}
		
		public void SetDelayTimer (float value)
		{
			this.delayTimer.Wait (value);
		}
		
		public void EnableStrictlyMode ()
		{
			isStrictly = true;
		}
		
		public Vector3 GetMoveVector ()
		{
			return moveVector;
		}
		
		/// <summary>
		/// Caches the transform component on first use.
		/// </summary>
		private Transform GetHashTransform ()
		{
			return hashTransform ?? (hashTransform = transform);
		}
	}
}
