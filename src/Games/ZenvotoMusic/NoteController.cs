/*
 * Moves a note toward a target point and resizes it as it goes, but only after SetTarget has
 * activated it and while the game state is GAME. Each frame, Scale compares the world y with the y
 * from the previous frame. Falling y raises OnMoveDown, which grows the note until it reaches
 * maxScaleValue. Rising y raises OnMoveUp, which shrinks the note. Start subscribes both listeners
 * to these events.
 */
using UnityEngine;
using System;

namespace Games.ZenvotoMusic
{
	public class NoteController : MonoBehaviour
	{
		public delegate void Action();

		public ObjType type;
		bool ifActivate;

		public float scaleSpeed = 0.018f;
		public float maxScaleValue = 8;

		Transform thisTransform;
		public GameObject activate_glow;
		float moveSpeed = 1000;
		float yClone;
		Vector3 target;
		float _speedMultiplier;

		public event Action OnMoveDown;
		public event Action OnMoveUp;

		float start;
		public static int s;

		// Use this for initialization
		void Start()
		{
			// The static counter goes up once for each note that runs Start.
			s++;

			thisTransform = transform;
			yClone = thisTransform.position.y;

			OnMoveDown += MoveDownListener;
			OnMoveUp += MoveUpListener;
		}

		// Update is called once per frame
		void Update()
		{
			if (!ifActivate || !ObjectRefernces.gameManager.GetStateGame().Equals(StateGame.GAME))
				return;
				

			Scale(transform.position.y);

			thisTransform.localPosition = Vector3.MoveTowards(thisTransform.localPosition, target, moveSpeed * Time.deltaTime);
		}

		void SetIfActivate(bool activate)
		{
			ifActivate = activate;
		}

		public void SetTarget(Vector3 target)
		{
			this.target = target;
			SetIfActivate(true);
		}

		public void SetMoveSpeed(float speed)
		{
			moveSpeed = speed;
		}

		/// <summary>
		/// This multiplies the current values, so a later SetMoveSpeed or SetScaleSpeed overwrites
		/// it, and a second call compounds it. For example, 1000 × 1.5 = 1500.
		/// </summary>
		public void SetSpeedWithMultiplier(float speedMultiplier)
		{
			moveSpeed *= speedMultiplier;
			scaleSpeed *= speedMultiplier;
		}

		void Scale(float y)
		{
			// The note speeds up for as long as it stays active, gaining 1200 units of speed per
			// second of play.
			moveSpeed += 1200 * Time.deltaTime;

			if (yClone > y)
			{
				// The cap is checked before growing, so the last step can overshoot maxScaleValue
				// slightly; shrinking has no floor.
				if (thisTransform.localScale.x >= maxScaleValue)
					return;
				if (OnMoveDown != null)
					OnMoveDown();
			}
			else if (yClone < y)
			{
				if (OnMoveUp != null)
					OnMoveUp();
			}

			if (yClone != y)
				yClone = y;
			else
				return;
		}

		void MoveDownListener()
		{
			// The scale grows proportionally. With scaleSpeed 0.018 and a deltaTime of 0.02, each
			// frame multiplies it by 1.00036.
			thisTransform.localScale = thisTransform.localScale + (thisTransform.localScale * scaleSpeed * Time.deltaTime);
		}

		void MoveUpListener()
		{
			thisTransform.localScale = thisTransform.localScale - (thisTransform.localScale * scaleSpeed * Time.deltaTime);
		}

		public ObjType GetObjType()
		{
			return type;
		}

		public void SetScaleSpeed(float s)
		{
			scaleSpeed = s;
		}

		public void ActivateGlow()
		{
			if (activate_glow != null)
				activate_glow.SetActive(true);
		}
	}
}
