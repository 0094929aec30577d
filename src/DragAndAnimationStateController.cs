/*
 * Drives a draggable object that may start closed, has to be opened by a tap, and is then dragged
 * onto the DragGhost trigger to travel to animationPosition. There it waits for a tap or a tilt of
 * the device before playing its main animation. The Unity mouse callbacks set the press, drag and
 * drop flags, and the trigger callbacks set _onPosition, which OnMouseUp reads to choose where
 * MoveTo sends the object. Update eases the scale, performs the move and reacts on arrival. Start
 * has to run before any click, because it records the start position and registers the object with
 * DragGhost.
 */
using System.Collections.Generic;
using UnityEngine;

public class DragAndAnimationStateController : BaseStateController
{
    /// <summary>
    /// Static, so every instance shares it; this class only ever sets it to null.
    /// </summary>
    public static DragAndAnimationStateController ActiveObject;

    public Vector3 activeScale = new Vector3(1.1f, 1.1f, 1.0f);

    public float scaleSpeed = 1.0f;
    public float dragSpeed = 300;
    /// <summary>
    /// Minimum pointer travel, in world units, between the grab point and the object before a press
    /// becomes a drag; a release below it counts as a tap.
    /// </summary>
    public float treshold = 0.01f;
    public float moveSpeed = 15;

    protected bool _isPressed = false;
    protected bool _isDragging = false;
    protected bool _onPosition = false;
    protected bool _isMoving = false;
    [HideInInspector]
    public bool _isWaitingForTiling = false;
    [HideInInspector]
    public bool _isDragEnabled = false;

    protected Vector3 _normalScale;

    [HideInInspector]
    public Vector2 dragEndPosition;
    
    private Vector3 _deltaPosition;
    private List<SpriteRenderer> _spriteRenderers = null;

    public ParticleSystem particleSystem;
    public Vector3 animationPosition;
    public bool tilingActivation;
    public bool isClosed;
    protected Vector3 _startPosition;
    protected Vector3 _moveTargetPosition;

    public DragAgregatorController DragGhost;

    /// <summary>
    /// A release is handled in this order: a pending launch first, then a tap on a closed object,
    /// then the end of a drag.
    /// </summary>
    private void OnMouseUp()
    {
        if (!enabled || IsFinished)
        {
            return;
        }

        ScenarioController.StopTutorial();

        Debug.Log("Click");
        if(_isWaitingForTiling)
        {
            Debug.Log("Launch");
            _isWaitingForTiling = false;
            ActivateAnimation();
            return;
        }

        // A press without a drag only acts on a closed object, where it fires the Open trigger and
        // unlocks dragging.
        if(_isPressed && !_isDragging)
        {
            if (isClosed == true)
            {
                Debug.Log("OPened");
                animator.SetTrigger("Open");
                isClosed = false;
                _isDragEnabled = true;
            }
            return;
        }
        else if(!isClosed && _isPressed)
        {
            if (_isPressed && _isDragging && _onPosition)
            {
                MoveTo(animationPosition);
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

    /// <summary>
    /// Writes the field _isFinished instead of assigning the IsFinished property, then fires the
    /// animator's MainAnimation trigger.
    /// </summary>
    public void ActivateAnimation()
    {
        _isFinished = true;
        animator.SetTrigger("MainAnimation");
        return;
    }

    // Update is called once per frame
    void Update()
    {
        // Eases the scale back toward the one recorded in Start at scaleSpeed units per second.
        transform.localScale = Vector3.MoveTowards(transform.localScale, _normalScale, Time.deltaTime * scaleSpeed);

        if (tilingActivation)
        {
            if(_isWaitingForTiling)
            {
                // The negated accelerometer x must be positive and the reading must be more than
                // 45 degrees from straight down: (-0.8, -0.6) gives x 0.8 and about 53 degrees, so
                // it launches, while (-0.5, -0.87) is only about 30 degrees off and does not.
                float x = Input.acceleration.x * -1;
                if (x > 0)
                {
                    if (Vector2.Angle(Vector2.up * -1f, Input.acceleration) > 45)
                    {
                        _isWaitingForTiling = false;
                        ActivateAnimation();
                    }
                }
            }
        }

        if (_isMoving)
        {
            // MoveTowards lands exactly on the target once it is within one step, so the equality
            // check below becomes true on arrival.
            transform.position = Vector3.MoveTowards(transform.position, _moveTargetPosition, Time.deltaTime * moveSpeed);


            if (transform.position == _moveTargetPosition)
            {
                // Once finished, arrival fades the main sprite's alpha by 3 per second, so a fully
                // opaque sprite takes about a third of a second before the object is deactivated.
                if (IsFinished)
                {
                   Color color = spriteRenderer.color;
                   color.a = Mathf.MoveTowards(color.a, 0, 3f * Time.deltaTime);
                   spriteRenderer.color = color;

                    if (color.a <= 0)
                    {
                        _isMoving = false;
                        gameObject.SetActive(false);
                        enabled = false;
                    }

                }
                else
                {
                    // Arriving at animationPosition locks dragging and arms the tap or tilt
                    // launch; arriving anywhere else just ends the move.
                    if (transform.position == animationPosition)
                    {
                        _isMoving = false;
                        _isWaitingForTiling = true;
                        _isDragEnabled = false;
                    }
                    else
                    {
                        _isMoving = false;
                        if (IsFinished)
                        {
                            gameObject.SetActive(false);
                            enabled = false;
                        }
                    }
                }
            }
        }
    }

    public override void PrepareToFinish()
    {
        // Disabling the component stops Update, and the mouse callbacks return early once enabled
        // is false.
        enabled = false;
        _isPressed = false;
    }

    public override void PrepareToStateStart()
    {
        if (!gameObject.activeSelf)
        {
            gameObject.SetActive(true);
        }
    }

    public override void PrepareToAwake()
    {
        // Caches the child SpriteRenderers, including any on this object, for layer changes and
        // GetSprite, then hides the object until PrepareToStateStart activates it.
        _spriteRenderers = new List<SpriteRenderer>();
        SpriteRenderer[] arraySpriteRenderers = GetComponentsInChildren<SpriteRenderer>();
        foreach(SpriteRenderer renderer in arraySpriteRenderers)
        {
            _spriteRenderers.Add(renderer);
        }

        gameObject.SetActive(false);
    }

    public void EmmitParticles(int count)
    {
        particleSystem.Emit(count);
    }

    public void ContinueFromAnimator()
    {
        FinishFromAnimator();
    }

    public void SetAgregatorTrigger(string triggerName)
    {
        DragGhost.SetAnimationTrigger(triggerName);
    }
    
    /// <summary>
    /// Moves the object between sorting layers, using the list filled in PrepareToAwake; it is
    /// called by the IsSelected setter and by OnMouseDown.
    /// </summary>
    public void SetRenderersLayer(string layerName)
    {
        if (spriteRenderer != null)
        {
            spriteRenderer.sortingLayerName = layerName;
        }

        foreach (SpriteRenderer renderer in _spriteRenderers)
        {
            renderer.sortingLayerName = layerName;
        }
    }

    [HideInInspector]
    public override bool IsSelected
    {
        get { return _isSelected; }
        set
        {
            _isSelected = value;
            if (_isSelected)
            {
                SetRenderersLayer("MiK_ActiveObjects");
            }
            else
            {
                SetRenderersLayer("MiK_InteractableObjects");
            }
            
        }
    }
    
    void Start()
    {
        // Records the resting scale and position that Update and the return move use; an object
        // not marked closed can be dragged at once.
        _normalScale = transform.localScale;
        DragGhost.AvailableObjects.Add(this);

        _startPosition = transform.position;

        _collider = GetComponent<Collider2D>();
        spriteRenderer = GetComponent<SpriteRenderer>();

        if(!isClosed)
        {
            _isDragEnabled = true;
        }
    }

    void OnMouseDown()
    {
        // Presses are ignored while the object moves or after it has entered the ghost.
        if (!enabled || IsFinished || _onPosition || _isMoving)
        {
            return;
        }

        ScenarioController.StopTutorial();

        _isPressed = true;

        SetRenderersLayer("MiK_ActiveObjects");

        // The offset between the pointer and the object keeps the grab point under the finger
        // during the drag.
        _deltaPosition = Camera.main.ScreenToWorldPoint(Input.mousePosition) - transform.position;
    }

    void OnMouseDrag()
    {
        // Dragging requires _isDragEnabled, which stays off for a closed object until it is
        // opened.
        if (!enabled || IsFinished || _isDragEnabled == false)
        {
            return;
        }

        ScenarioController.StopTutorial();

        if (_isDragging)
        {
            // Each call moves x and y toward the pointer by at most dragSpeed times the frame
            // time, for example 5 units per frame at 60 fps with 300, and leaves z unchanged.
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

            if (Vector2.Distance(dragWorldPos, endPosition) >= treshold)
            {
                _isDragging = true;
            }
        }
    }
    protected void MoveTo(Vector3 position)
    {
        _isMoving = true;
        _moveTargetPosition = position;

    }

    private void OnTriggerEnter2D(Collider2D other)
    {
        // Overlap with the DragGhost object only counts while a drag is in progress.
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
    /// Returns the sprite of the first cached renderer.
    /// </summary>
    public override Sprite GetSprite()
    {
        if (_spriteRenderers != null)
        {
            return _spriteRenderers[0].sprite;
        }
        return null;
    }
}
