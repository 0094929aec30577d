/*
 * Drives the washing tool that the player drags over a dust area and that slides back home when
 * released. Start links itself to Dust, saves the home pose and computes CapPosition, a point
 * offset from the tool by deltaX and deltaY that serves as its working tip. While a press is
 * active and the tool overlaps the dust collider, each trigger step sends the tip's previous and
 * current positions to Dust.SetState. PrepareToFinish stops input, marks the linked washable
 * object finished and lets Update fade the renderers before the object deactivates itself.
 */
using UnityEngine;

public class WasherController : BaseStateController
{
    private bool _isPressed;
    private bool _isDragging;
    private bool _isMoving;
    /// <summary>
    /// Offset from the tool to the pointer at press time, kept so the tool does not jump to center
    /// itself on the pointer.
    /// </summary>
    private Vector3 _deltaPosition;
    private Vector3 _startPosition;
    private Quaternion _startRotation;
    /// <summary>
    /// Pose when the current return move began, used as the start of the rotation interpolation.
    /// </summary>
    private Vector3 _lastTargetPosition;
    private Quaternion _lastTargetRotation;
    private Vector3 _moveTargetPosition;
    private Quaternion _moveTargetRotation;
    /// <summary>
    /// Tip position at the previous trigger step, which starts the segment passed to Dust.SetState.
    /// </summary>
    private Vector3 _previousPosition;
    /// <summary>
    /// Set by PrepareToFinish; once it is set and no move is running, Update fades the tool out.
    /// </summary>
    private bool _isPreFinished;

    public BaseDustController Dust;
    public Vector3 handDelta;
    [Range(-5,5)]
    public float deltaX;
    [Range(-5, 5)]
    public float deltaY;

    public float dragSpeed = 300;
    /// <summary>
    /// Minimum pointer travel in world units before a press turns into a drag.
    /// </summary>
    public float treshold = 0.01f;
    public float moveSpeed = 10;
    /// <summary>
    /// Gizmo sphere radius in hundredths of a world unit, so 25 draws a sphere of radius 0.25.
    /// </summary>
    [Range(0, 100)] public int radius = 25;
    [HideInInspector]
    public bool IsWashing;
    [HideInInspector]
    public Vector3 CapPosition  ;

    private void Start()
    {
        Dust.Washer = this;
        animator = GetComponent<Animator>();

        if (animator != null)
        {
            animator.enabled = false;
        }

        _startPosition = transform.position;
        _startRotation = transform.rotation;
        _collider = GetComponent<Collider2D>();
        spriteRenderer = GetComponent<SpriteRenderer>();
        // The tip is the tool position shifted by deltaX and deltaY, with z left unchanged.
        CapPosition = transform.position;
        CapPosition.x += deltaX;
        CapPosition.y += deltaY;
        _previousPosition = CapPosition;
    }

    private void Update()
    {
        if (_isMoving)
        {
            transform.position = Vector3.MoveTowards(transform.position, _moveTargetPosition, Time.deltaTime*moveSpeed);
            float restDistance = (transform.position - _moveTargetPosition).magnitude;
            float fullDistance = (_lastTargetPosition - _moveTargetPosition).magnitude;
            // Rotation follows the share of distance covered: with 5 units to travel and 2 left,
            // it is 60 percent of the way from the starting rotation to the home rotation.
            transform.rotation = Quaternion.Lerp(_lastTargetRotation, _moveTargetRotation, 1 - restDistance / fullDistance);
            if (transform.position == _moveTargetPosition)
            {
                _isMoving = false;
            }
        }
        else if (_isPreFinished)
        {
            // HideInnerRenderers is called each frame with a step of 3 per second until it returns
            // true, and only then is the object deactivated.
            if (HideInnerRenderers(3*Time.deltaTime))
            {
            gameObject.SetActive(false);

            }
        }

        // Holds TipDelta at zero for as long as a press is active.
        if (IsWashing)
        {
            ScenarioController.TipDelta = 0f;
        }
    }

    void OnMouseDown()
    {
        // IsFinished alone does not block input; it only does so together with _isPreFinished.
        if (!enabled || (IsFinished&&_isPreFinished)||_isMoving) return;

        ScenarioController.StopTutorial();

        _isPressed = true;
        IsWashing = true;
        _deltaPosition = Camera.main.ScreenToWorldPoint(Input.mousePosition) - transform.position;
    }

    void OnMouseDrag()
    {
        // && binds tighter than ||, so this matches the guard in OnMouseDown.
        if (!enabled || IsFinished && _isPreFinished)
            return;

        ScenarioController.StopTutorial();

        if (_isDragging)
        {
            // The target is the pointer minus the grab offset, reached at dragSpeed units per
            // second; only x and y are written, so z stays fixed.
            var targetCurrentPoint = Camera.main.ScreenToWorldPoint(Input.mousePosition) - _deltaPosition;
            var currentPosition = transform.position;
            var positionToMove = Vector3.MoveTowards(currentPosition, targetCurrentPoint, Time.deltaTime * dragSpeed);
            currentPosition.x = positionToMove.x;
            currentPosition.y = positionToMove.y;
            transform.position = currentPosition;
        }
        else if (_isPressed)
        {
            var targetCurrentPoint = Camera.main.ScreenToWorldPoint(Input.mousePosition) - _deltaPosition;
            var currentPosition = transform.position;
            // The drag starts only once the target point is treshold or more away, so small jitter
            // during a press does not move the tool.
            if (Vector2.Distance(targetCurrentPoint, currentPosition) >= treshold)
            {
                _isDragging = true;
            }
        }
    }

    void OnMouseUp()
    {
        if (!enabled || IsFinished && _isPreFinished)
            return;

        ScenarioController.StopTutorial();

        if (_isPressed)
        {
            if (_isDragging)
            {
                // Only a release after a real drag sends the tool home and plays the sound; a
                // plain tap changes nothing but the flags below.
                MoveTo(_startPosition,_startRotation);
                SoundManager.Instance.PlaySound("leftCup");
            }
        }

        _isPressed = false;
        _isDragging = false;
        IsWashing = false;
    }

    void OnTriggerEnter2D(Collider2D collider)
    {
        if (IsWashing &&
            collider.gameObject == Dust.gameObject)
        {
            // Resetting the previous tip on entry makes the first segment start where the tool
            // entered, not where it last left the dust.
            CapPosition = transform.position;
            CapPosition.x += deltaX;
            CapPosition.y += deltaY;
            _previousPosition = CapPosition;
        }
    }

    void OnTriggerStay2D(Collider2D collider)
    {
        if (IsWashing &&
            collider.gameObject == Dust.gameObject)
        {
            CapPosition = transform.position;
            CapPosition.x += deltaX;
            CapPosition.y += deltaY;
            // Passes the segment from the last tip position to the current one, then advances the
            // start point for the next step.
            Dust.SetState(_previousPosition, CapPosition);
            _previousPosition = CapPosition;
        }
    }

    void OnTriggerExit2D(Collider2D collider)
    {
    }

    void MoveTo(Vector3 position, Quaternion rotation)
    {
        _isMoving = true;
        // The current pose becomes the start of the interpolation in Update.
        _lastTargetPosition = transform.position;
        _lastTargetRotation = transform.rotation;
        _moveTargetPosition = position;
        _moveTargetRotation = rotation;
    }

    void OnValidate()
    {
        spriteRenderer = GetComponent<SpriteRenderer>();
    }

    public override void PrepareToFinish()
    {
        _isPressed = false;
        IsWashing = false;
        _isDragging = false;

        if (Dust != null && Dust.WashableObject != null)
        {
            // Marks the washable object finished directly through the dust link.
            Dust.WashableObject.IsFinished = true;
        }

        _isPreFinished = true;
    }

    public override void PrepareToStateStart()
    {
        gameObject.SetActive(true);
    }

    public override void PrepareToAwake()
    {
        gameObject.SetActive(false);
    }

    void OnDrawGizmos()
    {
        // Also assigns CapPosition whenever gizmos are drawn, using the same offset as Start.
        CapPosition = transform.position;
        CapPosition.x += deltaX;
        CapPosition.y += deltaY;
        Gizmos.DrawSphere(CapPosition, radius / 100f);
    }
}
