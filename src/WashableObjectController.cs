/*
 * Handles an object the player lifts to the front to be washed and later returns to its resting
 * place. A press records the resting pose and calls ScaleAndMoveToFront, which shows the
 * foreground screen, raises the sorting layer, removes the collider and rigidbody and sets the
 * target pose. Update animates toward whichever target is set and toggles IsReadyToWash on
 * arrival; becoming ready activates and starts the washer found through the dust controller.
 * FinishState calls PrepareToFinish, which sends the object back with ScaleAndMoveToBack, and that
 * arrival restores the normal layers.
 */
using UnityEngine;

public class WashableObjectController : BaseStateController
{
    private bool _isPressed;
    private bool _isMoving;
    /// <summary>
    /// Flips on each completed move: true after arriving at the front, false after returning.
    /// </summary>
    public bool IsReadyToWash;
    private Vector3 _oldPostion;
    /// <summary>
    /// Distance to the target when the current move began; Update divides by it to find how much of
    /// the path is covered.
    /// </summary>
    private float _lastPathLength;
    private Vector3 _lastScale;
    private Quaternion _oldRotation;
    /// <summary>
    /// Only the x component of the resting scale is kept, so the return trip restores a uniform
    /// scale; e.g. a resting scale of (2,2,1) comes back as (2,2,2).
    /// </summary>
    private float _oldScale;
    private int _oldOrderIndex;
    private Vector3 _targetPostion;
    private Quaternion _targetRotation;
    private float _targetScale;
    private int _targetOrderIndex;
    /// <summary>
    /// Kept disabled until the object goes to the front, and disabled again when it heads back.
    /// </summary>
    public Collider2D bgCollider;

    public SpriteRenderer washTipSprite;
    public DustController dustController;
    public WasherController washerController;
    public GhostWasherController ghostWasher;
    public float moveSpeed = 1;
    public float scaleSpeed = 0.5f;
    public float rotationSpeed = 90;

    private void Start()
    {
        if (bgCollider)
        {
            bgCollider.enabled = false;
        }

        dustController.WashableObject = this;
        // Hands this state's finish delay on to the washer.
        washerController.FinishDelay = FinishDelay;
        _collider = GetComponent<Collider2D>();
        spriteRenderer = GetComponent<SpriteRenderer>();
    }

    void OnMouseDown()
    {
        // Also ignored while ready to wash, so a second press cannot overwrite the saved resting
        // pose.
        if (!enabled || IsFinished || _isMoving || IsReadyToWash) return;

        ScenarioController.StopTutorial();

        _isPressed = true;

        if (_isPressed)
        {
            _oldPostion = transform.position;
            _oldRotation = transform.rotation;
            _oldScale = transform.localScale.x;

            // The front pose is world position (0,0,-2) at uniform scale 1 with identity rotation.
            ScaleAndMoveToFront(1,new Vector3(0,0,-2));
        }
    }

    private void ScaleAndMoveToFront(float scale,Vector3 targetPosition)
    {
        isPrioritized = true;
        // Captured before the move so Update can interpolate the scale by progress.
        _lastPathLength = (targetPosition - transform.position).magnitude;
        _lastScale = transform.localScale;

        GameplayManager.GetInstance().ShowForegroundScreen();
        spriteRenderer.sortingLayerName = "MiK_ActiveObjects";
        dustController.SetLayer("MiK_ActiveObjects");
        _targetPostion = targetPosition;
        _targetScale = scale;
        _targetRotation = Quaternion.identity;
        _isMoving = true;

        // With both components destroyed, the object no longer gets mouse callbacks through its
        // own collider or physics movement.
        Destroy(_collider);
        Destroy(GetComponent<Rigidbody2D>());

        if (bgCollider)
        {
            bgCollider.enabled = true;
        }
    }

    private void ScaleAndMoveToBack(float scale, Vector3 targetPosition)
    {
        isPrioritized = false;
        _lastPathLength = (targetPosition - transform.position).magnitude;
        _lastScale = transform.localScale;

        _targetPostion = targetPosition;
        _targetScale = scale;
        GameplayManager.GetInstance().HideForegroundScreen();
        // Rotation returns to the pose saved on press.
        _targetRotation = _oldRotation;
        _isMoving = true;

        if (bgCollider)
        {
            bgCollider.enabled = false;
        }
    }

    void OnMouseExit()
    {
        if (!enabled || IsFinished || _isMoving) return;

        ScenarioController.StopTutorial();

        _isPressed = false;
    }

    void OnMouseUp()
    {
        // Release only stops the tutorial; the lift itself starts on press.
        if (!enabled || IsFinished || _isMoving) return;

        ScenarioController.StopTutorial();
    }

    private void Update()
    {
        if (_isMoving)
        {
            Vector3 targetScaleVector = new Vector3(_targetScale, _targetScale, _targetScale);

            transform.position = Vector3.MoveTowards(transform.position, _targetPostion,
                Time.deltaTime * moveSpeed);

            // Fraction of the path covered: with a 4-unit path and 1 unit remaining, movingPercent
            // is 0.75, and the scale is 75 percent of the way from _lastScale to the target.
            float movingPercent = 1 - (_targetPostion - transform.position).magnitude/
                                  (_lastPathLength);

            transform.localScale = Vector3.Lerp(_lastScale, targetScaleVector,
                movingPercent);

            // Rotation turns at rotationSpeed degrees per second independently of position, so the
            // move completes only when position, rotation and scale all match.
            transform.rotation = Quaternion.RotateTowards(transform.rotation,
                _targetRotation, Time.deltaTime * rotationSpeed);

            if (transform.position == _targetPostion && transform.rotation == _targetRotation &&
                transform.localScale == targetScaleVector)
            {
                _isMoving = false;
                // Arrival toggles readiness instead of setting it, so the same code handles both
                // the trip to the front and the trip back.
                IsReadyToWash = !IsReadyToWash;
                dustController.Washer.gameObject.SetActive(IsReadyToWash);
                if (IsReadyToWash)
                {
                    // The washer state starts and the dust is prepared only after the object has
                    // fully arrived in front.
                    dustController.Washer.StartState();
                    dustController.Prepare();
                }
                else
                {
                    spriteRenderer.sortingLayerName = "MiK_InteractableObjects";
                    dustController.SetLayer("MiK_InteractableObjects");
                }
            }
        }
    }

    public override void PrepareToFinish()
    {
        // Returns to the pose and scale saved at the last press.
        ScaleAndMoveToBack(_oldScale, _oldPostion);
    }

    public override void FinishState()
    {
        ScenarioController.TipDelta = 0f;
        // The collider may already have been destroyed by ScaleAndMoveToFront, and Unity's null
        // comparison treats a destroyed object as null, so that case is skipped.
        if (_collider != null)
        {
            _collider.enabled = false;
        }
        SoundManager.Instance.PlaySound("cupCleaned");
        PrepareToFinish();
        // Starts the return trip before raising the finish event.
        FinishStateEvent();
    }

    public override void PrepareToStateStart()
    {
    }

    public override void PrepareToAwake()
    {
    }

    public override Sprite GetSprite()
    {
        // While the object waits to be washed, the tip sprite replaces the base sprite.
        return IsReadyToWash == true ? washTipSprite.sprite : base.GetSprite();
    }

    void OnValidate()
    {
        spriteRenderer = GetComponent<SpriteRenderer>();
    }
}
