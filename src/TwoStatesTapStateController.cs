/*
 * Turns a tap on an item into a glide to its tap ghost's position, followed by a turn of the idle
 * inner item and a cross-fade from the idle to the finished inner item. The mouse callbacks form a
 * press-then-release check: OnMouseDown arms _isPressed, OnMouseExit disarms it, and OnMouseUp
 * calls MoveTo only if it is still armed. Update then advances the glide, the optional zoom, the
 * rotation and the fade one stage per frame. On completion it marks the state finished, disables
 * the component and hides the ghost, while the Prepare overrides show or hide the ghost and reset
 * the sorting layer.
 */
using UnityEngine;

public class TwoStatesTapStateController : BaseStateController
{
    private bool _isPressed;
    private bool _isMoving;
    private Vector3 _moveTargetPosition;
    private Quaternion _moveTargetRotation;
    private Vector3 _startPosition;
    private SpriteRenderer[] _spriteRenderers;
    /// <summary>
    /// Built once in Start from destinationTargetRotation.
    /// </summary>
    private Quaternion _destinationQuaternion;

    [HideInInspector] public Vector2 dragEndPosition;
    public TapGhostController TapGhost;
    public bool MoveSpriteToActiveZone = true;
    public bool ZoomToTarget;
    public InnerItemController idleStateController;
    public InnerItemController finishedStateController;
    private float _currentAlpha = 1;
    public float moveSpeed = 15;
    public Vector3 TargetScale = Vector3.one;
    public Vector3 destinationTargetRotation = Vector3.zero;

    private void Start()
    {
        _destinationQuaternion = Quaternion.Euler(destinationTargetRotation);

        _spriteRenderers = GetComponentsInChildren<SpriteRenderer>();
        // Gives the ghost a back reference to this controller.
        TapGhost.ParentTapStateController = this; // Yep, im naming it this way just to prevent silly mistakes in code
        _startPosition = transform.position;
        _collider = GetComponent<Collider2D>();
        spriteRenderer = GetComponent<SpriteRenderer>();
    }

    private void Update()
    {
        // Nothing animates until MoveTo sets _isMoving.
        if (_isMoving)
        {
            transform.position = Vector3.MoveTowards(transform.position, _moveTargetPosition,
                Time.deltaTime*moveSpeed);

            // Scale moves at 2 units per second; e.g. going from (1,1,1) to (2,2,2) takes half a
            // second.
            if (ZoomToTarget)
            {
                transform.localScale = Vector3.MoveTowards(transform.localScale, TargetScale,
                Time.deltaTime * 2);
            }

            if (transform.position == _moveTargetPosition)
            {
                // Without zooming, reaching the position alone starts the settle steps; with
                // zooming, the scale must also match exactly.
                if (!ZoomToTarget || transform.localScale == TargetScale)
                {
                    //finish rotation
                    if (!idleStateController.transform.rotation.Equals(_destinationQuaternion))
                    {
                        // Quaternion.Equals compares exact components, so this branch repeats
                        // until the idle item matches the destination, and the fade begins on a
                        // later frame.
                        idleStateController.transform.rotation = Quaternion.RotateTowards(
                            idleStateController.transform.rotation, _destinationQuaternion, Time.deltaTime*120);
                    }
                    //finish alpha
                    else if (_currentAlpha > 0)
                    {
                        // Takes about one second from fully idle to fully finished, with the
                        // finished item at 1 minus the idle alpha.
                        _currentAlpha = Mathf.MoveTowards(_currentAlpha, 0, Time.deltaTime*1);
                        idleStateController.SetAlpha(_currentAlpha);
                        finishedStateController.SetAlpha(1 - _currentAlpha);
                    }
                    //fully finish
                    else
                    {
                        _isMoving = false;
                        // Once IsFinished is set, the input guards ignore further clicks, and
                        // disabling the component stops Update.
                        IsFinished = true;
                        if (IsFinished)
                        {
                            enabled = false;
                            if (MoveSpriteToActiveZone)
                            {
                                foreach (var spriteRenderer in _spriteRenderers)
                                {
                                    // Renderers return to the interactable layer only when
                                    // MoveSpriteToActiveZone is set, as in PrepareToFinish.
                                    spriteRenderer.sortingLayerName = "MiK_InteractableObjects";
                                }
                            }
                            TapGhost.gameObject.SetActive(false);
                        }
                    }
                }
            }
        }
    }

    public override SpriteRenderer GetActiveSpriteRenderer()
    {
        return idleStateController.GetComponent<SpriteRenderer>();
    }

    void OnMouseDown()
    {
        // Presses are ignored while the component is disabled, moving or finished.
        if (!enabled || _isMoving||IsFinished) return;

        ScenarioController.StopTutorial();

        _isPressed = true;
    }

    void OnMouseExit()
    {
        if (!enabled || _isMoving || IsFinished)
            return;

        // Unity sends OnMouseUp to the collider that was pressed even if the release happens
        // elsewhere, so clearing the press here stops a drag-off from triggering the move.
        _isPressed = false;
    }

    void OnMouseUp()
    {
        if (!enabled || _isMoving || IsFinished)
            return;

        ScenarioController.StopTutorial();

        if (_isPressed)
        {
            // Targets the ghost's world pose at the moment of release.
            MoveTo(TapGhost.transform.position,TapGhost.transform.rotation);
        }
    }

    void OnValidate()
    {
    }

    private void MoveTo(Vector3 position,Quaternion rotation)
    {
        _isMoving = true;
        _moveTargetPosition = position;
        _moveTargetRotation = rotation;
    }

    public override void PrepareToFinish()
    {
        // Clears a pending press so a later release cannot start a move.
        _isPressed = false;
        if (MoveSpriteToActiveZone)
        {
            foreach (var spriteRenderer in _spriteRenderers)
            {
                spriteRenderer.sortingLayerName = "MiK_InteractableObjects";
            }
        }
    }

    public override void PrepareToStateStart()
    {
        // The ghost is shown at state start and hidden again by PrepareToAwake or on completion.
        TapGhost.gameObject.SetActive(true);
    }

    public override void PrepareToAwake()
    {
        TapGhost.gameObject.SetActive(false);
    }
}
