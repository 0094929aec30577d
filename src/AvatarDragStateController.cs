/*
 * Drives a drag-and-drop step. The object starts transparent at a cloud position with only its
 * click collider on, and Activate shows it under the pointer. Drags then move it, and on release
 * it either goes onto DragGhost or returns to where it started. All travel goes through MoveTo,
 * which only records a target. Update animates toward that target and, on arrival, either finishes
 * the state or goes back to the hidden click state. Trigger callbacks with DragGhost set
 * _onPosition, which OnMouseUp reads to decide success.
 */
using UnityEngine;

using SmartLocalization;

public class AvatarDragStateController : BaseStateController
{
    public static BaseStateController ActiveObject = null;

    public bool reparentOnFinish = false;

    /// <summary>
    /// Selecting moves the root sprite and every child sprite to the MiK_ActiveObjects sorting
    /// layer, and deselecting puts them back on MiK_InteractableObjects. It needs Start to have
    /// filled _spriteRenderers first.
    /// </summary>
    [HideInInspector]
    public override bool IsSelected
    {
        get { return _isSelected; }
        set
        {
            _isSelected = value;

            if (value)
            {
                spriteRenderer.sortingLayerName = "MiK_ActiveObjects";
                foreach (var item in _spriteRenderers)
                {
                    item.sortingLayerName = "MiK_ActiveObjects";
                }
            }
            else
            {
                spriteRenderer.sortingLayerName = "MiK_InteractableObjects";
                foreach (var item in _spriteRenderers)
                {
                    item.sortingLayerName = "MiK_InteractableObjects";
                }
            }
        }
    }

    /// <summary>
    /// Unlike the base setter, setting this true does not schedule FinishState; it sends the object
    /// toward DragGhost, and Update schedules FinishState once the object arrives.
    /// </summary>
    [HideInInspector]
    public override bool IsFinished
    {
        get { return _isFinished; }
        set
        {
            _isFinished = value;
            if (_isFinished)
            {
                MoveTo(DragGhost.transform.position, DragGhost.transform.rotation);
            }
        }
    }

    public bool hideOnAwake = false;
    protected bool isPressed = false;
    protected bool _isDragging = false;

    protected bool _onPosition = false;

    protected bool isMoving = false;

    protected Vector3 _deltaPosition;
    protected Vector3 _startPosition;
    protected Vector3 moveTargetPosition;
    protected Quaternion moveTargetRotation;
    protected Vector3 activeScale;
    protected Vector3 normalScale;

    protected SpriteRenderer[] _spriteRenderers;

    [HideInInspector]
    public Vector2 dragEndPosition;

    public DragGhostController DragGhost;
    public Sprite finishSprite;

    public float activeScaleMultiplier = 1.1f;
    public float scaleSpeed = 1f;
    public float dragSpeed = 300f;
    /// <summary>
    /// World-space distance, with z ignored, that the pointer must move from the object while
    /// pressed before the press counts as a drag.
    /// </summary>
    public float treshold = 0.01f;
    public float moveSpeed = 15f;

    public Collider2D clickCollider, objectCollider;

    /// <summary>
    /// Unity calls Start only when the component is first enabled, and base Awake disables it, so
    /// this runs after StartState and its PrepareToStateStart call.
    /// </summary>
    void Start()
    {
        _spriteRenderers = GetComponentsInChildren<SpriteRenderer>();
        dragEndPosition = DragGhost.transform.position;
        DragGhost.ParentDragAndTapStateController = this;
        _startPosition = transform.position;
        _collider = GetComponent<Collider2D>();
        spriteRenderer = GetComponent<SpriteRenderer>();
        var c = spriteRenderer.color;
        c.a = 0f;
        spriteRenderer.color = c;

        activeScale = transform.localScale * activeScaleMultiplier;
        // Update always eases the scale toward normalScale, so the authoring scale captured here
        // is the resting size.
        normalScale = transform.localScale;

        transform.position = UIController.GetCloudPosition(transform.position);
        clickCollider.enabled = true;
        objectCollider.enabled = false;
        UIController.InteractableTip(this);
    }

    void Update()
    {
        if (isPressed)
        {
            // Eases the scale back at scaleSpeed units per second; for example, 1 unit/s at 60 fps
            // changes each axis by about 0.017 per frame.
            transform.localScale = Vector3.MoveTowards(transform.localScale, normalScale, Time.deltaTime * scaleSpeed);
        }
        else
        {
            transform.localScale = Vector3.MoveTowards(transform.localScale, normalScale, Time.deltaTime * scaleSpeed);
        }

        // Moves at moveSpeed units per second and turns at 120 degrees per second. The equality
        // test below succeeds because MoveTowards and RotateTowards return the target exactly once
        // it is within one step.
        if (isMoving)
        {
            transform.position = Vector3.MoveTowards(transform.position, moveTargetPosition, Time.deltaTime * moveSpeed);
            transform.rotation = Quaternion.RotateTowards(transform.rotation, moveTargetRotation, Time.deltaTime * 120f);
            transform.localScale = Vector3.MoveTowards(transform.localScale, normalScale, Time.deltaTime * 120f);
            if (transform.position == moveTargetPosition && transform.rotation == moveTargetRotation && transform.localScale == normalScale)
            {
                isMoving = false;
                IsSelected = false;
                // A finished object stays on DragGhost and shows finishSprite if one is set, then
                // reports completion after FinishDelay. Disabling the component stops Update, and
                // the mouse handlers check enabled, so they stop too.
                if (IsFinished)
                {
                    UIController.ClearInteractableTip();
                    if (finishSprite != null)
                    {
                        spriteRenderer.sprite = finishSprite;
                    }
                    Invoke("FinishState", FinishDelay);
                    enabled = false;
                    DragGhost.gameObject.SetActive(false);
                }
                else
                {
                    // A failed drag hides the sprite again and restores the click collider, so the
                    // next press has to come through Activate once more.
                    var c = spriteRenderer.color;
                    c.a = 0f;
                    spriteRenderer.color = c;
                    UIController.ResetInteractableTip();
                    clickCollider.enabled = true;
                    objectCollider.enabled = false;
                }
            }
        }
    }

    void OnMouseDown()
    {
    }

    /// <summary>
    /// Once the pointer is at least treshold away, each drag frame pulls the object toward it by at
    /// most dragSpeed * deltaTime (300 * 0.02 = 6 units), changing only x and y.
    /// </summary>
    void OnMouseDrag()
    {
        if (!enabled || IsFinished)
        {
            return;
        }
        ScenarioController.StopTutorial();
        if (_isDragging)
        {
            Vector3 newPosition = Camera.main.ScreenToWorldPoint(Input.mousePosition) - _deltaPosition;
            Vector3 origin = transform.position;
            Vector3 target = Vector3.MoveTowards(origin, newPosition, Time.deltaTime * dragSpeed);
            origin.x = target.x;
            origin.y = target.y;
            transform.position = origin;
        }
        else if (isPressed)
        {
            Vector3 newPosition = Camera.main.ScreenToWorldPoint(Input.mousePosition) - _deltaPosition;
            Vector3 origion = transform.position;
            if (Vector2.Distance(newPosition, origion) >= treshold)
            {
                _isDragging = true;
            }
        }
    }

    void OnMouseUp()
    {
        if (!enabled || IsFinished)
        {
            return;
        }
        ScenarioController.StopTutorial();

        // A press that never became a drag returns to the point Activate recorded.
        if (isPressed && !_isDragging)
        {
            isPressed = false;
            MoveTo(_startPosition, transform.rotation);
        }
        else
        {
            // Success needs a release during a drag while still touching DragGhost. The field is
            // set directly, so the IsFinished setter does not run; the MoveTo below makes the move
            // instead.
            if (isPressed && _isDragging && _onPosition)
            {
                _isFinished = true;
                // After reparenting, normalScale becomes one, so Update eases the local scale to
                // (1,1,1) under the new parent. Each IMultiSpritable on that parent is then told
                // to Reinit.
                if (reparentOnFinish && DragGhost.transform.parent != null)
                {
                    transform.parent = DragGhost.transform.parent;
                    normalScale = Vector3.one;

                    MonoBehaviour[] components = transform.parent.gameObject.GetComponents<MonoBehaviour>();
                    if (components.Length > 0)
                    {
                        foreach (MonoBehaviour mono in components)
                        {
                            if (mono is IMultiSpritable)
                            {
                                (mono as IMultiSpritable).Reinit();
                            }
                        }
                    }
                }
                MoveTo(DragGhost.transform.position, DragGhost.transform.rotation);
            }
            else
            {
                MoveTo(_startPosition, transform.rotation);
            }
            isPressed = false;
            _isDragging = false;
            ActiveObject = null;
        }
    }

    /// <summary>
    /// Starts a press. It makes the sprite opaque, snaps x and y to the pointer while keeping z,
    /// records that point as the return target, and swaps from the click collider to the object
    /// collider.
    /// </summary>
    public void Activate()
    {
        isPressed = true;
        IsSelected = true;
        var c = spriteRenderer.color;
        c.a = 1f;
        spriteRenderer.color = c;
        Vector3 origin = transform.position;
        Vector3 target = Camera.main.ScreenToWorldPoint(Input.mousePosition);
        origin.x = target.x;
        origin.y = target.y;
        transform.position = origin;
        _startPosition = transform.position;
        clickCollider.enabled = false;
        objectCollider.enabled = true;
    }

    /// <summary>
    /// Calling again while a move is under way just retargets it.
    /// </summary>
    protected void MoveTo(Vector3 position, Quaternion rotation)
    {
        isMoving = true;
        moveTargetPosition = position;
        moveTargetRotation = rotation;
    }

    /// <summary>
    /// _onPosition changes only during a drag, so touching DragGhost while sliding back does not
    /// count.
    /// </summary>
    void OnTriggerEnter2D(Collider2D other)
    {
        if (_isDragging)
        {
            if (DragGhost.gameObject == other.gameObject)
            {
                _onPosition = true;
            }
        }
    }

    void OnTriggerExit2D(Collider2D other)
    {
        if (_isDragging)
        {
            if (DragGhost.gameObject == other.gameObject)
            {
                _onPosition = false;
            }
        }
    }

    /// <summary>
    /// Keeps the serialized spriteRenderer filled in the editor. PrepareToAwake depends on this,
    /// because it runs from base Awake before Start assigns the field.
    /// </summary>
    protected void OnValidate()
    {
        spriteRenderer = GetComponent<SpriteRenderer>();
    }

    public override void PrepareToFinish()
    {
        isPressed = false;
    }

    public override void PrepareToStateStart()
    {
        isPrioritized = true;
        if (hideOnAwake)
        {
            spriteRenderer.enabled = true;
        }
        DragGhost.gameObject.SetActive(true);
    }

    /// <summary>
    /// Called from base Awake, so the object stays invisible and DragGhost stays inactive until
    /// StartState.
    /// </summary>
    public override void PrepareToAwake()
    {
        var c = spriteRenderer.color;
        c.a = 0f;
        spriteRenderer.color = c;
        DragGhost.gameObject.SetActive(false);
    }
}
