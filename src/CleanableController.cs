/*
 * Moves a dish through a two-pass washing sequence. A press lifts it to the front at (0,0,-2); the
 * first IsFinished set sends it to washerPosition for a sink phase; SetAlphas brings it back to
 * the front; the second set sends it to finishPosition. Update animates every move and, on
 * arrival, flips IsReadyToWash and uses stateCounter to choose which tool to show and start.
 * stateCounter is advanced by the IsFinished setter and acts as the shared phase marker: 0 for the
 * soap pass, 1 for the water pass, 2 once finished.
 */
using UnityEngine;


public class CleanableController : BaseStateController
{
	/// <summary>
	/// Phase counter read by Update and GetSprite: 0 during the soap pass, 1 after the first
	/// IsFinished set, 2 or more after the second.
	/// </summary>
	public int stateCounter;
	public Collider2D bgCollider;
	public SpriteRenderer washTipSprite;
	public DishSoapController soapController;
	public DustController waterController;

	public WasherController washerController;
	public GhostWasherController ghostWasher;

	public WasherController ragWasherController;
	public WasherController spongeWasherController;

	public GameObject dirtLayer;
	public GameObject washerPosition;
	public GameObject finishPosition;

	public float moveSpeed = 1.0f;
	public float scaleSpeed = 0.5f;
	public float rotationSpeed = 90.0f;

	private bool _isPressed;
	private bool _isMoving;
	/// <summary>
	/// True from arrival at the washer until SetAlphas receives an alpha of 1; IsFlashEnabled
	/// reports its inverse.
	/// </summary>
	private bool _isCleaningUnderWater;

	/// <summary>
	/// Toggled at the end of every move, so it is true after each trip to the front and false after
	/// each trip to the washer or the finish position.
	/// </summary>
	public bool IsReadyToWash;

	private Vector3 _oldPostion;
	private float _lastPathLength;
	private Vector3 _lastScale;
	private Quaternion _oldRotation;
	private float _oldScale;
	private int _oldOrderIndex;
	public int order;

	private Vector3 _targetPostion;
	private Quaternion _targetRotation;
	private float _targetScale;
	private int _targetOrderIndex;

	public override bool IsFinished
	{
		get
		{
			return _isFinished;
		}
		set
		{
			// Every set counts, whatever its value. The first set raises the counter to 1 and only
			// sends the dish to the washer, ignoring the value. The second raises it to 2, stores
			// the value and, if true, schedules FinishState after FinishDelay.
			stateCounter++;
			if (stateCounter >= 2)
			{
				_isFinished = value;
				if (_isFinished)
				{
					Invoke ("FinishState", FinishDelay);
				}
			}
			else
			{
				ScaleAndMoveToWasher (washerPosition.transform.localScale.x, washerPosition.transform.position);
			}
		}
	}

	void Start ()
	{
		if (bgCollider)
		{
			bgCollider.enabled = false;
		}

		// Registers this dish with both layers so their Finish calls reach the IsFinished setter
		// above.
		soapController.WashableObject = this;
		waterController.WashableObject = this;

		ragWasherController.FinishDelay = FinishDelay;
		spongeWasherController.FinishDelay = FinishDelay;

		// The sponge is the first tool; Update switches washerController to the rag for the second
		// pass.
		washerController = spongeWasherController;
		_collider = GetComponent<Collider2D>();

		spriteRenderer = GetComponent<SpriteRenderer> ();
		// Each object takes two sorting slots. For example, order 3 puts the dish at 6 and its
		// dirt at 7, so the dirt draws over its own dish but under the next one; the parent's z
		// becomes -0.06 in the same way.
		spriteRenderer.sortingOrder = order * 2;

		dirtLayer.GetComponent<SpriteRenderer> ().sortingOrder = order * 2 + 1;

		Vector3 parentPos = transform.parent.transform.position;
		parentPos.z = -0.01f * order * 2;
		transform.parent.transform.position = parentPos;

		// Places the background collider at z -1.5, behind the front position at z -2 used by
		// ScaleAndMoveToFront.
		Vector3 bgColliderPos = bgCollider.transform.position;
		bgColliderPos.z = -1.5f;
		bgCollider.transform.position = bgColliderPos;
	}

	private void OnMouseDown ()
	{
		// Presses are ignored while a move runs or while the dish is already raised for washing.
		if ((!enabled) || (IsFinished) || (_isMoving) || (IsReadyToWash))
		{
			return;
		}

		ScenarioController.StopTutorial ();
		_isPressed = true;

		if (_isPressed)
		{
            _oldPostion = transform.position;
			_oldRotation = transform.rotation;
			_oldScale = transform.localScale.x;

			ScaleAndMoveToFront (1.0f,new Vector3(0,0,-2));

		}
	}
	 private void OnMouseExit()
	{
		if ((!enabled) || (IsFinished) || (_isMoving))
		{
			return;
		}

		ScenarioController.StopTutorial ();
		_isPressed = false;
	}

	 private void OnMouseUp ()
	{
		if ((!enabled) || (IsFinished) || (_isMoving))
		{
			return;
		}

		ScenarioController.StopTutorial ();
	}

	void ScaleAndMoveToFront
	 (float scale, Vector3 targetPosition)
	{
		// Records the path length and start scale that Update interpolates against, then moves
		// every renderer of the dish to the active sorting layer.
		isPrioritized = true;
		_lastPathLength = (targetPosition - transform.position).magnitude;
		_lastScale = transform.localScale;

		GameplayManager.GetInstance ().ShowForegroundScreen ();
		spriteRenderer.sortingLayerName = "MiK_ActiveObjects";
		soapController.SetLayer("MiK_ActiveObjects");
		waterController.SetLayer("MiK_ActiveObjects");
		dirtLayer.GetComponent<SpriteRenderer> ().sortingLayerName = "MiK_ActiveObjects";

		_targetPostion = targetPosition;
		_targetScale = scale;
		_targetRotation = Quaternion.identity;

		_isMoving = true;

		// Removes the dish's own collider and body, so it no longer receives mouse events or
		// physics; FinishState therefore checks _collider for null.
		Destroy (_collider);
		Destroy (GetComponent<Rigidbody2D> ());

		if (bgCollider)
		{
			bgCollider.enabled = true;
		}
	}

	void ScaleAndMoveToWasher (float scale, Vector3 targetPosition)
	{
		// Unlike the other two moves, this one hides the dirt layer and leaves the sorting layers
		// alone; Update returns them to the interactable layer when the move ends.
		dirtLayer.SetActive (false);

		isPrioritized = true;
		_lastPathLength = (targetPosition - transform.position).magnitude;
		_lastScale = transform.localScale;


		_targetPostion = targetPosition;
		_targetScale = scale;

		GameplayManager.GetInstance ().HideForegroundScreen ();
		_targetRotation = Quaternion.identity;

		_isMoving = true;

		if (bgCollider)
		{
			bgCollider.enabled = false;
		}
	}

	void ScaleAndMoveToBack (float scale, Vector3 targetPosition)
	{
		// Reached through PrepareToFinish for the trip to finishPosition; unlike the other moves,
		// it clears isPrioritized.
		isPrioritized = false;
		_lastPathLength = (targetPosition - transform.position).magnitude;
		_lastScale = transform.localScale;

		_targetPostion = targetPosition;
		_targetScale = scale;

		GameplayManager.GetInstance ().HideForegroundScreen ();
		_targetRotation = Quaternion.identity;

		_isMoving = true;

		if (bgCollider)
		{
			bgCollider.enabled = false;
		}
	}

	void Update ()
	{
		if (_isMoving)
		{
			Vector3 targetScale = new Vector3 (_targetScale, _targetScale, _targetScale);
			transform.position = Vector3.MoveTowards (transform.position, _targetPostion, Time.deltaTime * moveSpeed);
			// Scale follows the share of the path already covered, so position and scale arrive
			// together. Example: a 4-unit path with 3 units left gives lerp 0.25, a quarter of the
			// way from _lastScale to the target scale.
			float lerp = 1 - ((_targetPostion - transform.position).magnitude / _lastPathLength);
			transform.localScale = Vector3.Lerp (_lastScale, targetScale, lerp);
			// Turns at rotationSpeed degrees per second, independently of the position, so
			// rotation may still be running after the dish has reached its place.
			transform.rotation = Quaternion.RotateTowards (transform.rotation, _targetRotation, Time.deltaTime * rotationSpeed);

			// Unity compares vectors and quaternions approximately, so the move ends once all
			// three are within tolerance.
			if ((transform.position == _targetPostion) && (transform.rotation == _targetRotation) && (transform.localScale == targetScale))
			{
				_isMoving = false;
				IsReadyToWash = !IsReadyToWash;

				// First pass: the soap washer is shown on arrival at the front and hidden again on
				// arrival at the washer.
				if (stateCounter == 0)
				{
                    soapController.Washer.gameObject.SetActive(IsReadyToWash);
				}
				else
				{
					// Later passes: the water washer is shown on arrival at the front; arriving at
					// the washer with counter 1 starts the sink phase, which SetAlphas ends.
					if (IsReadyToWash)
					{
                        waterController.Washer.gameObject.SetActive(IsReadyToWash);
					}
					else
					{
						if (stateCounter == 1)
						{
							_isCleaningUnderWater = true;
							SinkController.GetInstance (this).Enable ();
						}
					}
				}

				if (IsReadyToWash)
				{
					if (stateCounter == 0)
					{
						// Prepare runs here because the dish has just reached its washing pose and
						// scale, which the layer's pixel mapping depends on.
						soapController.Washer.StartState ();
						soapController.Prepare ();
					}
					else
					{
						waterController.Washer.StartState ();
						waterController.Prepare ();
						// The second pass is the rag's, so its hint shows the rag.
						washerController = ragWasherController;
					}
				}
				else
				{
					// Every non-washing arrival, at the washer or at finishPosition, returns the
					// renderers to the interactable layer.
					spriteRenderer.sortingLayerName = "MiK_InteractableObjects";
					soapController.SetLayer("MiK_InteractableObjects");
					waterController.SetLayer("MiK_InteractableObjects");
					dirtLayer.GetComponent<SpriteRenderer> ().sortingLayerName = "MiK_InteractableObjects";
				}
			}
		}
	}

	public override void PrepareToFinish ()
	{
		ScaleAndMoveToBack (finishPosition.transform.localScale.x, finishPosition.transform.position);
	}

	public override void FinishState ()
	{
		ScenarioController.TipDelta = 0.0f;

		// ScaleAndMoveToFront may already have destroyed the collider, hence the null check.
		if (_collider != null)
		{
			_collider.enabled = false;
		}

		PrepareToFinish ();
		FinishStateEvent ();
	}

	public void SetAlphas (float alpha)
	{
		// Cross-fades the two layers. Alpha 0.25 gives the soap 0.75 and the water 0.25. Reaching
		// 1 during the sink phase ends that phase once and lifts the dish back to the front for
		// the rag pass.
		soapController.SetAlpha (1 - alpha);
		waterController.SetAlpha (alpha);

		if ((alpha >= 1.0f) && (_isCleaningUnderWater))
		{
			_isCleaningUnderWater = false;
			ScaleAndMoveToFront (1.0f, new Vector3(0,0,-2));
		}
	}

	public override bool IsFlashEnabled
	{
		get
		{
			return !_isCleaningUnderWater;
		}
	}

	public override void PrepareToStateStart()
	{
		
	}

	public   override void PrepareToAwake()
	{

	}


	public override Sprite GetSprite()
	{
		// While the dish is raised for washing, returns the current tool's sprite: the sponge at
		// counter 0 and the rag otherwise; at other times it returns the base sprite.
		if (IsReadyToWash)
		{
			if (stateCounter == 0)
			{
				return spongeWasherController.GetComponent<SpriteRenderer> ().sprite;
			}
			else
			{
				return ragWasherController.GetComponent<SpriteRenderer> ().sprite;
			}
		}
		else
		{
			return base.GetSprite ();
		}
	}

	void OnValidate ()
	{
		// Keeps spriteRenderer filled in the editor when inspector values change.
		spriteRenderer = GetComponent<SpriteRenderer> ();
	}
}
