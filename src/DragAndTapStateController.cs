/*
 * Lets an object be placed on its DragGhost target in two ways: dragging it there and releasing
 * it, or tapping it to select it and then tapping the ghost, whose click sets IsFinished. The
 * mouse callbacks track press, drag and selection, and use the static ActiveObject to deselect the
 * previously selected object when another one is tapped or dragged. The trigger callbacks report
 * overlap with the ghost. Both paths end in a MoveTo, after which Update animates position,
 * rotation and scale toward the target. Once finished, Update schedules FinishState, disables the
 * component and hides the ghost. Start links the ghost back to this controller, and the tap path
 * depends on that link.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using UnityEngine.Serialization;

public class DragAndTapStateController : BaseStateController
{
    public static BaseStateController ActiveObject;

    public DragGhostController DragGhost;
    /// <summary>
    /// When set, a successful drop moves the object under the ghost's parent.
    /// </summary>
    public bool reparentOnFinish;

    public bool hideOnAwake;

    /// <summary>
    /// While the object is selected or pressed, its scale is the starting scale times this value,
    /// so 1.1 turns (2, 2, 1) into (2.2, 2.2, 1.1).
    /// </summary>
    public float activeScaleMultiplier = 1.1f;

    public float scaleSpeed = 1.0f;
    public float dragSpeed = 300;
    public float treshold = 0.01f;
    public float moveSpeed = 15;

    protected bool isPressed = false;
    protected bool _isDragging = false;
    protected bool _onPosition = false;
    protected bool isMoving = false;

    [HideInInspector]
    public Vector2 dragEndPosition;

    protected Vector3 _deltaPosition;
    protected Vector3 _startPosition;
    protected Vector3 moveTargetPosition;
    protected Quaternion moveTargetRotation;

    protected Vector3 activeScale;
    protected Vector3 normalScale;

    protected SpriteRenderer[] _spriteRenderers;

    /// <summary>
    /// Selection moves this object and its child renderers between the active and interactable
    /// sorting layers.
    /// </summary>
    [HideInInspector]
    public override bool IsSelected
    {
        get { return _isSelected; }
        set
        {
            _isSelected = value;
            if (_isSelected)
            {
                spriteRenderer.sortingLayerName = "MiK_ActiveObjects";
                foreach(var renderer in _spriteRenderers)
                {
                    renderer.sortingLayerName = "MiK_ActiveObjects";
                }
            }
            else
            {
                spriteRenderer.sortingLayerName = "MiK_InteractableObjects";
                foreach (var renderer in _spriteRenderers)
                {
                    renderer.sortingLayerName = "MiK_InteractableObjects";
                }
            }
        }
    }

    /// <summary>
    /// Assigning true also starts the move onto the ghost's position and rotation; OnMouseUp sets
    /// the field instead, so it can reparent the object before issuing the move itself.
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

    /// <summary>
    /// DragGhost must be assigned; Start points the ghost back at this controller, so a tap on the
    /// ghost can finish this object, and captures the resting and active scales.
    /// </summary>
    void Start()
    {
        _spriteRenderers = GetComponentsInChildren<SpriteRenderer>();
        dragEndPosition = DragGhost.transform.position;
        DragGhost.ParentDragAndTapStateController = this;

        _startPosition = transform.position;

        _collider = GetComponent<Collider2D>();
        spriteRenderer = GetComponent<SpriteRenderer>();

        activeScale = transform.localScale * activeScaleMultiplier;
        normalScale = transform.localScale;
    }

    // Update is called once per frame
    void Update()
    {
        if (IsSelected || isPressed)
        {
            transform.localScale = Vector3.MoveTowards(transform.localScale, activeScale, Time.deltaTime * scaleSpeed);
        }
        else
        {
            transform.localScale = Vector3.MoveTowards(transform.localScale, normalScale, Time.deltaTime * scaleSpeed);
        }

        if (isMoving)
        {
            // The move ends only when position, rotation and scale all match their targets;
            // rotation turns at 120 degrees per second, so a 90 degree turn alone takes 0.75 s.
            transform.position = Vector3.MoveTowards(transform.position, moveTargetPosition, Time.deltaTime * moveSpeed);

            transform.rotation = Quaternion.RotateTowards(transform.rotation, moveTargetRotation, Time.deltaTime * 120);

            transform.localScale = Vector3.MoveTowards(transform.localScale, normalScale, Time.deltaTime * 120);

            if (transform.position == moveTargetPosition)
            {
                if (transform.rotation == moveTargetRotation)
                {
                    if (transform.localScale == normalScale)
                    {
                        isMoving = false;
                        IsSelected = false;


                        // Invoke schedules FinishState after FinishDelay, and it still fires after
                        // the component is disabled on the next line.
                        if (IsFinished)
                        {
                            Invoke("FinishState", FinishDelay);
                            enabled = false;
                            DragGhost.gameObject.SetActive(false);
                             SoundManager.Instance.PlaySound("chessPut");
                        }
                    }
                }
            }
        }
    }

    void OnMouseDown()
    {
        // Presses are ignored while the object moves or overlaps the ghost; a press lifts every
        // renderer to the active layer and stores the pointer offset for the drag.
        if (!enabled ||IsFinished || _onPosition || isMoving)
        {
            return;
        }

        ScenarioController.StopTutorial();

        isPressed = true;

        if (spriteRenderer != null)
        {
            spriteRenderer.sortingLayerName = "MiK_ActiveObjects"; 
        }
        
        foreach (var renderer in _spriteRenderers)
        {
            renderer.sortingLayerName = "MiK_ActiveObjects";
        }
        _deltaPosition = Camera.main.ScreenToWorldPoint(Input.mousePosition) - transform.position;
    }

    void OnMouseDrag()
    {
        if (!enabled ||IsFinished)
        {
            return;
        }
        ScenarioController.StopTutorial();

        if (_isDragging)
        {
            Vector3 dragWorldPos = Camera.main.ScreenToWorldPoint(Input.mousePosition) - _deltaPosition;
            Vector3 endPosition = transform.position;

            Vector3 target2Move = Vector3.MoveTowards(endPosition, dragWorldPos, Time.deltaTime * dragSpeed);
            endPosition.x = target2Move.x;
            endPosition.y = target2Move.y;

            transform.position = endPosition;
        }
        else if (isPressed)
        {
            Vector3 dragWorldPos = Camera.main.ScreenToWorldPoint(Input.mousePosition) - _deltaPosition;
            Vector3 endPosition = transform.position;

            // Crossing the threshold starts the drag and deselects any other selected object;
            // after that, x and y follow the pointer at up to dragSpeed units per second.
            if (Vector2.Distance(dragWorldPos, endPosition) >= treshold)
            {
                _isDragging = true;
                if (ActiveObject != null && ActiveObject != this)
                {
                    ActiveObject.IsSelected = false;
                }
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

        // A short press toggles selection: tapping A selects it and makes it ActiveObject, tapping
        // B then deselects A and selects B, and tapping B again clears ActiveObject.
        if (isPressed && !_isDragging)
        {
            if (ActiveObject != null && ActiveObject != this)
            {
                ActiveObject.IsSelected = false;
            }

            IsSelected = !IsSelected;
            isPressed = false;

            if (IsSelected)
            {
                ActiveObject = this;
            }
            else
            {
                ActiveObject = null;
            }
        }
        else
        {

            // A drop over the ghost finishes the object; any other release returns it to its start
            // with its current rotation and plays the wrongTap sound.
            if (isPressed && _isDragging && _onPosition)
            {
                _isFinished = true;

                if (reparentOnFinish )
                {
                    // Reparenting keeps the world position but resets the target scale to one, so
                    // the scale easing in Update settles on unit local scale under the ghost's
                    // parent; any IMultiSpritable component on that parent is then reinitialised.
                    if (DragGhost.transform.parent != null)
                    {
                        transform.parent = DragGhost.transform.parent;
                        normalScale = Vector3.one;

                        MonoBehaviour[] arrayComponents = transform.parent.gameObject.GetComponents<MonoBehaviour>();
                        if(arrayComponents.Length > 0)
                        {
                            foreach(var component in arrayComponents)
                            {
                                if(component is IMultiSpritable)
                                {
                                    (component as IMultiSpritable).Reinit();
                                }
                            }
                        }
                    }
                }

                MoveTo(DragGhost.transform.position, DragGhost.transform.rotation);
            }
            else
            {
                MoveTo(_startPosition, transform.rotation);
                SoundManager.Instance.PlaySound("wrongTap"); 
            }
            
            

            isPressed = false;
            _isDragging = false;
            ActiveObject = null;
        }
    }

    protected void MoveTo(Vector3 position, Quaternion rotation)
    {
        isMoving = true;
        moveTargetPosition = position;
        moveTargetRotation = rotation;
    }

    private void OnTriggerEnter2D(Collider2D other)
    {
        if (_isDragging && DragGhost.gameObject == other.gameObject)
        {
            _onPosition = true;
        }
    }

    private void OnTriggerExit2D(Collider2D other)
    {
        if (_isDragging && DragGhost.gameObject == other.gameObject)
        {
            _onPosition = false;
        }
    }

    /// <summary>
    /// Runs in the editor when the component loads or a value changes, so spriteRenderer is filled
    /// before Start.
    /// </summary>
    void OnValidate()
    {
        spriteRenderer = GetComponent<SpriteRenderer>();
    }

    public override void PrepareToFinish()
    {
        isPressed = false;
        
    }

    /// <summary>
    /// Shows the ghost for the new state and turns the sprite renderer back on when hideOnAwake is
    /// set.
    /// </summary>
    public override void PrepareToStateStart()
    {
        if (hideOnAwake)
        {
            spriteRenderer.enabled = true;
        }
        
        DragGhost.gameObject.SetActive(true);
    }

    public override void PrepareToAwake()
    {
        DragGhost.gameObject.SetActive(false);
    }
}
