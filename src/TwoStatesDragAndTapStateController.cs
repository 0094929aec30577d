/*
 * Drives a selectable drag-and-tap item that glides to its target pose after release and then
 * switches from an idle look to a finished look. Start caches the child renderers and the resting
 * and selected scales, and links the drag ghost back to this controller. Each frame, Update reads
 * the inherited isPressed, isMoving and move-target fields. It eases the scale, glides to the
 * target pose, turns the idle inner item to its destination, fades idle out and finished in, and
 * finally schedules FinishState and disables itself.
 */
using UnityEngine;

public class TwoStatesDragAndTapStateController : DragAndTapStateController
{
    /// <summary>
    /// Computed once in Start from destinationTargetRotation, so edits to that vector after Start
    /// have no effect.
    /// </summary>
    private Quaternion _destinationQuaternion;

    /// <summary>
    /// When true, the fade also lowers the alpha of every child SpriteRenderer, not just the two
    /// inner items.
    /// </summary>
    public bool controlInnerAlpha;
    public InnerItemController idleStateController;
    public InnerItemController finishedStateController;
    /// <summary>
    /// Fade level of the idle item: 1 shows idle and 0 shows finished, and the finished item gets 1
    /// minus this value.
    /// </summary>
    private float _currentAlpha = 1;

    public Vector3 destinationTargetRotation = Vector3.zero;

    [HideInInspector]
    public override bool IsSelected
    {
        get { return _isSelected; }
        set
        {
            _isSelected = value;

            if (value)
            {
                foreach (var spriteRenderer in _spriteRenderers)
                {
                    spriteRenderer.sortingLayerName = "MiK_ActiveObjects";
                }
            }
            else
            {
                foreach (var spriteRenderer in _spriteRenderers)
                {
                    spriteRenderer.sortingLayerName = "MiK_InteractableObjects";
                }
            }
        }
    }

    private void Start()
    {
        _destinationQuaternion = Quaternion.Euler(destinationTargetRotation);

        _spriteRenderers = GetComponentsInChildren<SpriteRenderer>();
        // The cast to Vector2 drops the ghost's z.
        dragEndPosition = (Vector2) DragGhost.transform.position;
        DragGhost.ParentDragAndTapStateController = this; // Yep, im naming it this way just to prevent silly mistakes in code
        _startPosition = transform.position;
        _collider = GetComponent<Collider2D>();
        spriteRenderer = GetComponent<SpriteRenderer>();
        // Both scales are taken from the scale at Start; e.g. a local scale of (1,1,1) with
        // activeScaleMultiplier 1.5 gives an active scale of (1.5,1.5,1.5).
        activeScale = transform.localScale*activeScaleMultiplier;
        normalScale = transform.localScale;
    }

    private void Update()
    {
         // Runs every frame, even during a move, easing toward the selected or resting size at
         // scaleSpeed units per second.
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
             transform.position = Vector3.MoveTowards(transform.position, moveTargetPosition,
                Time.deltaTime*moveSpeed);
             // Rotation and scale converge at a fixed 120 degrees and 120 units per second, so
             // they normally arrive well before the position does.
             transform.rotation=Quaternion.RotateTowards(transform.rotation,moveTargetRotation,Time.deltaTime*120);
             transform.localScale = Vector3.MoveTowards(transform.localScale, normalScale, Time.deltaTime * 120);

             // The settle steps start only once position, rotation and scale all match, and each
             // frame runs just one of the three branches, in order.
             if (transform.position == moveTargetPosition&&transform.rotation==moveTargetRotation&&transform.localScale==normalScale)
             {
                //finish rotation
                 if (!idleStateController.transform.rotation.Equals(_destinationQuaternion))
                 {
                     // Quaternion.Equals compares components exactly, which is stricter than the
                     // tolerance used by ==, so the idle item keeps turning at 120 degrees per
                     // second until it matches.
                     idleStateController.transform.rotation = Quaternion.RotateTowards(
                         idleStateController.transform.rotation, _destinationQuaternion, Time.deltaTime*120);
                 }
                 //finish alpha
                 else if (IsFinished && _currentAlpha > 0)
                 {
                     // Clearing selection during the fade keeps the renderers on the interactable
                     // layer.
                     IsSelected = false;
                     // A rate of 1 per second fades from 1 to 0 in about a second; at 60 fps each
                     // step is about 0.017.
                     _currentAlpha = Mathf.MoveTowards(_currentAlpha, 0, Time.deltaTime*1);

                     if (controlInnerAlpha)
                     {
                         foreach (var spriteRenderer in _spriteRenderers)
                         {
                             var color = spriteRenderer.color;
                             // Alpha is only lowered, never raised: with _currentAlpha at 0.6, a
                             // renderer at 0.9 drops to 0.6 while one at 0.4 stays at 0.4.
                             if (color.a > _currentAlpha)
                             {
                                 color.a = _currentAlpha;
                                 spriteRenderer.color=color;
                             }
                         }
                     }

                     idleStateController.SetAlpha(_currentAlpha);
                     finishedStateController.SetAlpha(1 - _currentAlpha);
                 }
                 //fully finish
                 else
                 {
                     // Reached once the rotation matches and either the item is not finished or
                     // the fade is complete; without IsFinished the move simply stops and the item
                     // is deselected.
                     isMoving = false;
                     IsSelected = false;
                     if (IsFinished)
                     {
                         // Invoke still fires on a disabled component, so FinishState runs
                         // FinishDelay seconds later even though Update stops right away.
                         Invoke("FinishState", FinishDelay);
                         enabled = false;
                         DragGhost.gameObject.SetActive(false);
                     }
                 }
             }
         }

    }

    public override SpriteRenderer GetActiveSpriteRenderer()
    {
        // Returns the idle inner item's renderer rather than this object's own, so callers get the
        // idle look.
        return idleStateController.GetComponent<SpriteRenderer>();
    }

    void OnValidate()
    {
    }
}
