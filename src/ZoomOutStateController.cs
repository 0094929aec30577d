/*
 * Plays a scripted exit for an item with no player input. PrepareToStateStart sends the item
 * toward its tap ghost's pose, and Update first cross-fades the idle inner item into the finished
 * one, then moves, rotates and optionally zooms it. When position, rotation and any zoom all
 * match, the state is marked finished, the component disables itself, the renderers go to the
 * interactable layer and the ghost is hidden. PrepareToFinish resets the sorting layer the same
 * way.
 */
using UnityEngine;

public class ZoomOutStateController : BaseStateController
{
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
            // The fade runs to completion before any movement starts; at 1 per second it takes
            // about a second, with the finished item at 1 minus the idle alpha.
            if (_currentAlpha > 0)
            {
                _currentAlpha = Mathf.MoveTowards(_currentAlpha, 0, Time.deltaTime * 1);
                idleStateController.SetAlpha(_currentAlpha);
                finishedStateController.SetAlpha(1 - _currentAlpha);
            }
            else
            {
                // Position moves at moveSpeed units per second and rotation at 120 degrees per
                // second, both toward the ghost pose captured by MoveTo.
                transform.position = Vector3.MoveTowards(transform.position, _moveTargetPosition,
                    Time.deltaTime * moveSpeed);

                transform.rotation = Quaternion.RotateTowards(transform.rotation, _moveTargetRotation, Time.deltaTime*120);

                if (ZoomToTarget)
                {
                    // The zoom scales the idle inner item at 2 units per second; e.g. going from
                    // (1,1,1) to (1.5,1.5,1.5) takes a quarter of a second.
                    idleStateController.transform.localScale = Vector3.MoveTowards(
                        idleStateController.transform.localScale,
                        TargetScale,
                        Time.deltaTime*2);
                }

                // Completion needs position and rotation to match, and with ZoomToTarget the idle
                // item's scale as well.
                if (transform.position == _moveTargetPosition && transform.rotation == _moveTargetRotation)
                {
                    if (!ZoomToTarget || idleStateController.transform.localScale == TargetScale)
                    {
                        //finish alpha
                        if (_currentAlpha > 0)
                        {
                            _currentAlpha = Mathf.MoveTowards(_currentAlpha, 0, Time.deltaTime*1);
                            idleStateController.SetAlpha(_currentAlpha);
                            finishedStateController.SetAlpha(1 - _currentAlpha);
                        }
                        //fully finish
                        else
                        {
                            // Finishing sets IsFinished, stops Update by disabling the component
                            // and hides the ghost.
                            _isMoving = false;
                            IsFinished = true;
                            if (IsFinished)
                            {
                                enabled = false;
                                if (MoveSpriteToActiveZone)
                                {
                                    foreach (var spriteRenderer in _spriteRenderers)
                                    {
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
    }

    public override SpriteRenderer GetActiveSpriteRenderer()
    {
        return idleStateController.GetComponent<SpriteRenderer>();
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
        // The target is the ghost's pose at state start, so moving the ghost afterwards does not
        // change it.
        MoveTo(TapGhost.transform.position, TapGhost.transform.rotation);
    }

    public override void PrepareToAwake()
    {
    }
}
