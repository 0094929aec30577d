/*
 * Turns a tap on an item into a move to the world origin with no rotation, optionally zooming the
 * idle inner item to TargetScale, and leaves the item finished on the active sorting layer. The
 * mouse handlers need a press and then a release without leaving the collider before MoveTo is
 * called. Update animates position, rotation and the optional zoom, and on arrival marks the state
 * finished, disables itself and hides the tap ghost. PrepareToFinish later returns the renderers
 * to the interactable layer.
 */
using UnityEngine;

public class ZoomInStateController : BaseStateController
{
    private bool _isPressed;
    private bool _isMoving;
    private Vector3 _moveTargetPosition;
    private Quaternion _moveTargetRotation;
    private Vector3 _startPosition;
    private SpriteRenderer[] _spriteRenderers;

    [HideInInspector] public Vector2 dragEndPosition;
    public TapGhostController TapGhost;
    public bool MoveSpriteToActiveZone = true;
    public bool ZoomToTarget;
    public InnerItemController idleStateController;
    public InnerItemController finishedStateController;
    private float _currentAlpha = 1;
    public float moveSpeed = 15;
    public Vector3 TargetScale = Vector3.one;

    private void Start()
    {
        _spriteRenderers = GetComponentsInChildren<SpriteRenderer>();
        TapGhost.ParentTapStateController = this; // Yep, im naming it this way just to prevent silly mistakes in code
        _startPosition = transform.position;
        _collider = GetComponent<Collider2D>();
        spriteRenderer = GetComponent<SpriteRenderer>();
    }

    private void Update()
    {
        if (_isMoving)
        {
            transform.position = Vector3.MoveTowards(transform.position, _moveTargetPosition,
                Time.deltaTime*moveSpeed);

            // Rotation turns at a fixed 120 degrees per second alongside the position move.
            transform.rotation = Quaternion.RotateTowards(transform.rotation, _moveTargetRotation, Time.deltaTime * 120);

            if (ZoomToTarget)
            {
                // The zoom scales the idle inner item, not this transform, at 2 units per second.
                idleStateController.transform.localScale = Vector3.MoveTowards(idleStateController.transform.localScale,
                    TargetScale,
                    Time.deltaTime*2);
            }

            // Completion needs position and rotation to match; with ZoomToTarget, the idle item's
            // scale must match exactly as well.
            if (transform.position == _moveTargetPosition && transform.rotation == _moveTargetRotation)
            {
                if (!ZoomToTarget || idleStateController.transform.localScale == TargetScale)
                {
                    _isMoving = false;
                    IsFinished = true;
                    if (IsFinished)
                    {
                        enabled = false;
                        if (MoveSpriteToActiveZone)
                        {
                            foreach (var spriteRenderer in _spriteRenderers)
                            {
                                // Completion here puts the renderers on the active layer, keeping
                                // the zoomed item on top until PrepareToFinish moves them back.
                                spriteRenderer.sortingLayerName = "MiK_ActiveObjects";
                            }
                        }
                        TapGhost.gameObject.SetActive(false);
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
        // Clicks are ignored while disabled, moving or already finished.
        if (!enabled || _isMoving || IsFinished) return;

        ScenarioController.StopTutorial();

        _isPressed = true;
    }

    void OnMouseExit()
    {
        if (!enabled || _isMoving || IsFinished)
            return;

        // Leaving the collider cancels the press, so a release elsewhere does nothing.
        _isPressed = false;
    }

    void OnMouseUp()
    {
        if (!enabled || _isMoving || IsFinished)
            return;

        ScenarioController.StopTutorial();

        if (_isPressed)
        {
            SoundManager.Instance.PlaySound("chessTap");
            // Vector2.zero converts to the world origin with a z of 0.
            MoveTo(Vector2.zero, Quaternion.identity);
        }
    }

    void OnValidate()
    {
    }

    private void MoveTo(Vector3 position, Quaternion rotation)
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
    }

    public override void PrepareToAwake()
    {
    }
}
