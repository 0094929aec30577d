/*
 * Runs the feeding spoon. A press records the grab offset; dragging begins once the pointer moves
 * treshold away; a release either feeds the creature or just sends the spoon back to
 * startPosition. Update slides the spoon home and, whenever it is not returning and is empty over
 * the pot, fills it and lowers the pot level. Filled drives the porridge visual, and _isBlocked
 * stops further presses once the creature is finished.
 */
using UnityEngine;

public class CreatureSpoonController : BaseStateController
{
    public bool isPressed;
    /// <summary>
    /// Distance in world units the pointer must move before a press turns into a drag.
    /// </summary>
    public float treshold;
    public float dragSpeed;
    public float moveBackSpeed;

	[HideInInspector]
	public Vector3 startPosition;

    public GameObject Porridge;
    public GameObject RootObject;
    public GameObject spoonRoot;
    public CreatureSpoonBodyController spoonBody;
    public CreatureController creatureController;
	public PotController potController;

    private bool _filled;
    private bool _isMoving;

	private Vector3 _targetPosition;
    private Vector3 _deltaPosition;
    private bool _isDragging;

	private bool _isBlocked;

    private SpriteRenderer _spriteRenederer;

    void Start()
    {
		// Home position captured once at start; every release returns the spoon here.
		startPosition = spoonRoot.transform.position;
		_spriteRenederer = GetComponent<SpriteRenderer> ();

		// Hands the body its targets, so its trigger handlers can compare against them.
		spoonBody.potController = potController;
		spoonBody.creatureController = creatureController;
	}

    void Update()
    {
        if (_isMoving)
        {
            // moveBackSpeed is a distance per frame, not per second; the Vector2 overload also
            // sets z to 0 during the return.
            spoonRoot.transform.position = Vector2.MoveTowards (spoonRoot.transform.position, _targetPosition, moveBackSpeed);

            if (spoonRoot.transform.position == _targetPosition)
            {
                _isMoving = false;
            }
        }
		else 
		{
			// This check runs whenever the spoon is not returning home, including mid-drag, so
			// passing over the pot fills it.
			if ((!Filled) && (spoonBody.isAbovePot))
			{
				// Example: after 2 of 9 feedings, the pot is set to level 3 of 9.
				potController.SetLevel (creatureController.currentIteration + 1, creatureController.iterations);

				Filled = true;
			}
		}
    }

	void OnMouseDown()
	{
		if ((!enabled) || (_isBlocked) || (IsFinished) || (_isMoving))
		{
			return;
		}

		ScenarioController.StopTutorial ();

		isPressed = true;
		// Keeps the offset between pointer and spoon, so the spoon does not jump onto the cursor.
		_deltaPosition = Camera.main.ScreenToWorldPoint(Input.mousePosition) - spoonRoot.transform.position;
	}

    void OnMouseDrag()
    {
        if (_isDragging)
        {
            Vector3 mousePosition = Camera.main.ScreenToWorldPoint(Input.mousePosition) - _deltaPosition;

            Vector3 curPosition = spoonRoot.transform.position;
            // Follows the pointer at up to dragSpeed units per second and copies only x and y,
            // keeping the spoon's z.
            Vector3 result = Vector3.MoveTowards(curPosition, mousePosition, Time.deltaTime * dragSpeed);

            curPosition.x = result.x;
            curPosition.y = result.y;
            spoonRoot.transform.position = curPosition;
        }
        else
        {
            if (isPressed)
            {
                Vector3 mousePosition = Camera.main.ScreenToWorldPoint(Input.mousePosition) - _deltaPosition;
                Vector3 curPosition = spoonRoot.transform.position;
                // Until the pointer moves treshold away, the press counts as a tap and the spoon
                // stays put.
                if (Vector2.Distance(mousePosition, curPosition) >= treshold)
                {
                    _isDragging = true;
                }
            }
        }
    }

    void OnMouseUp()
    {
        // A tap only clears the press. Any other release, including one without a recorded press,
        // feeds the creature when the spoon is filled and over it.
        if (isPressed && !_isDragging)
        {
            isPressed = false;
        }
        else
        {
            isPressed = false;
            _isDragging = false;
            if (Filled)
            {
                if (spoonBody.isAboveCreature)
                {
                    creatureController.StartEating();
                    Filled = false;

                    if (creatureController.IsFinished)
                    {
                        // After the last feeding, the spoon stops taking presses.
                        _isBlocked = true;
                    }
                }
            }
        }

        // Every release sends the spoon home.
        MoveTo(startPosition);
    }

    /// <summary>
    /// Taking a Vector2 drops z, so the return target lies at z 0.
    /// </summary>
    void MoveTo(Vector2 position)
    {
        _isMoving = true;
        _targetPosition = position;
    }

    public bool Filled
    {
        get
        {
            return _filled;
        }
        set
        {
            _filled = value;
            // Porridge appears 0.2 s after filling but disappears at once on emptying.
            if (value)
            {
                Invoke("FillSpoon", 0.2f);
            }
            else
            {
                ReleaseSpoon();
            }
        }
    }

    void FillSpoon()
    {
        Porridge.SetActive(true);
    }

    void ReleaseSpoon()
    {
        Porridge.SetActive(false);
    }

	public override void PrepareToFinish ()
	{
		RootObject.SetActive (false);
	}

	public override void PrepareToStateStart()
	{
		RootObject.SetActive (true);
	}

	public override void PrepareToAwake()
	{
		RootObject.SetActive (false);
	}



}
