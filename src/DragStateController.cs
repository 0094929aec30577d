/*
 * Controls an object that the player drags or taps onto a DragAgregatorController, after which it
 * moves into the aggregator and is either hidden or left visible at a fixed sorting order. Start
 * registers the object with the aggregator and records its resting scale, position and sprite. The
 * mouse callbacks handle selection and dragging through flags, and the trigger callbacks set
 * _onPosition from overlap with the aggregator. A good drop sets IsFinished. FinishState calls
 * PrepareToFinish, which deregisters the object and aims MoveTo at the target, and Update then
 * performs the move and the ending. An optional SelectedSprite replaces the normal sprite while
 * the object is selected and after it finishes.
 */
using UnityEngine;

public class DragStateController : BaseStateController
{
    public static DragStateController ActiveObject;

    public DragAgregatorController DragGhost;

    public bool SwitchSpriteOnDrag;

    public Sprite SelectedSprite;

    /// <summary>
    /// Sorting order applied when the object finishes without hiding in the aggregator.
    /// </summary>
    public int targetOrderInLayer;

    public Vector3 activeScale = new Vector3(1.1f, 1.1f, 1.0f);

    public float scaleSpeed = 1.0f;
    public float dragSpeed = 300;
    public float treshold = 0.01f;
    public float moveSpeed = 15;

    /// <summary>
    /// True sends the finished object to DragGhost.AgregatorPosition and hides it; false sends it
    /// to innerAgregatorAnchor and leaves it visible.
    /// </summary>
    public bool hideInAgregator = true;

    protected bool _isPressed = false;
    protected bool _isDragging = false;
    protected bool _onPosition = false;
    protected bool _isMoving = false;

    protected Vector3 _normalScale;
    private Vector3 _deltaPosition;
    protected Vector3 _startPosition;
    protected Vector3 _moveTargetPosition;
    protected Sprite _normalSprite;

    public Transform innerAgregatorAnchor;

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
                if (SwitchSpriteOnDrag)
                {
                    spriteRenderer.sprite = SelectedSprite;
                }
            }
            else
            {
                spriteRenderer.sortingLayerName = "MiK_InteractableObjects";
                if (SwitchSpriteOnDrag)
                {
                    // Deselecting restores _normalSprite only while the object is not finished, so
                    // a finished object keeps SelectedSprite.
                    if (!IsFinished)
                    {
                        spriteRenderer.sprite = _normalSprite;
                    }
                }
            }
        }
    }


    void Start()
    {
        _normalScale = transform.localScale;
        DragGhost.AddActiveObject(this);

        _startPosition = transform.position;

        _collider = GetComponent<Collider2D>();
        spriteRenderer = GetComponent<SpriteRenderer>();

        _normalSprite = spriteRenderer.sprite;

    }

    // Update is called once per frame
    void Update()
    {
        // Scale eases toward activeScale, an absolute value, while the object is selected or
        // pressed, and back to the Start scale otherwise.
        if (IsSelected || _isPressed)
        {
            transform.localScale = Vector3.MoveTowards(transform.localScale, activeScale, Time.deltaTime * scaleSpeed);
        }
        else
        {
            transform.localScale = Vector3.MoveTowards(transform.localScale, _normalScale, Time.deltaTime * scaleSpeed);
        }

        if (_isMoving)
        {
            transform.position = Vector3.MoveTowards(transform.position, _moveTargetPosition, Time.deltaTime * moveSpeed);


            if (transform.position == _moveTargetPosition)
            {
                // Any animator is switched off on arrival, whatever the target.
                if (animator != null)
                {
                    animator.enabled = false;
                }
                
                if (IsFinished)
                {
                    if (hideInAgregator)
                    {
                        // HideInnerRenderers is called every frame with a step of 3 per second
                        // until it reports true; only then are 25 stars emitted and the object
                        // deactivated.
                        if(HideInnerRenderers(3f * Time.deltaTime))
                        {
                            FxManager.GetInstance().Emit("stars", transform.position, 25);

                            _isMoving = false;
                            IsSelected = false;
                            gameObject.SetActive(false);
                            enabled = false;
                        }
                    }
                    else
                    {
                        spriteRenderer.sortingOrder = targetOrderInLayer;

                        FxManager.GetInstance().Emit("stars", transform.position, 25);

                        _isMoving = false;
                        IsSelected = false;
                        enabled = false;
                    }
                }
                else
                {
                    // This is the arrival after a failed drop: it clears selection and restores
                    // the normal sprite.
                    _isMoving = false;
                    IsSelected = false;
                    if (SwitchSpriteOnDrag)
                    {
                        spriteRenderer.sprite = _normalSprite;
                    }

                    if (IsFinished)
                    {
                         gameObject.SetActive(false);
                         enabled = false;
                    }
                }
                
            }
        }
    }

    /// <summary>
    /// Clears the tip delay, disables the collider so that no further clicks or trigger events
    /// reach this object, runs PrepareToFinish to start the final move, then raises
    /// FinishStateEvent.
    /// </summary>
    public override void FinishState()
    {
        ScenarioController.TipDelta = 0f;

        if (_collider != null) _collider.enabled = false;
        PrepareToFinish();
        FinishStateEvent();


    }

    void OnMouseDown()
    {
        if (!enabled ||IsFinished || _onPosition || _isMoving)
        {
            return;
        }

        ScenarioController.StopTutorial();

        // The sprite switches at press time, before any drag starts.
        _isPressed = true;
        spriteRenderer.sortingLayerName = "MiK_ActiveObjects";

        if (SwitchSpriteOnDrag)
        {
            spriteRenderer.sprite = SelectedSprite;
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
        else if (_isPressed)
        {
            Vector3 dragWorldPos = Camera.main.ScreenToWorldPoint(Input.mousePosition) - _deltaPosition;
            Vector3 endPosition = transform.position;

            // Crossing treshold deselects any other selected object; while dragging, x and y
            // follow the pointer at up to dragSpeed per second, at most 5 units per frame at 60
            // fps with 300.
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
        if (!enabled ||IsFinished)
        {
            return;
        }

        ScenarioController.StopTutorial();

        // A short press toggles selection and records the selected object in the static
        // ActiveObject, deselecting the previous one.
        if (_isPressed && !_isDragging)
        {
            if (ActiveObject != null && ActiveObject != this)
            {
                ActiveObject.IsSelected = false;
            }

            IsSelected = !IsSelected;
            _isPressed = false;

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

            // A drop while overlapping the aggregator sets IsFinished; any other release slides
            // the object back to its start.
            if (_isPressed && _isDragging && _onPosition)
            {
                IsFinished = true;
            }
            else
            {
                MoveTo(_startPosition);
            }

            _isPressed = false;
            _isDragging = false;
            ActiveObject = null;
        }
    }

    protected void MoveTo(Vector3 position)
    {
        _isMoving = true;
        _moveTargetPosition = position;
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

    void OnValidate()
    {
        spriteRenderer = GetComponent<SpriteRenderer>();
    }

    public override void PrepareToFinish()
    {
        // Removes the object from the aggregator and drops its selection and press before aiming
        // the final move.
        DragGhost.RemoveActiveObject(this);
        IsSelected = false;
        _isPressed = false;

        if(hideInAgregator)
        {
            MoveTo(DragGhost.AgregatorPosition);
        }
        else
        {
            MoveTo(innerAgregatorAnchor.position);
        }
    }

    public override void PrepareToStateStart()
    {
        
    }

    public override void PrepareToAwake()
    {
        
    }

    public override Sprite GetSprite()
    {
        // With sprite switching on, reports SelectedSprite, the look the object keeps after it
        // finishes.
        if (SwitchSpriteOnDrag)
        {
            return SelectedSprite;
        }
        return base.GetSprite();
    }
}
