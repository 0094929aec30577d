/*
 * Abstract link between a washer and a state; subclasses define Reset, FixProgress, and a
 * previous-to-current-position SetState.
 */
using UnityEngine;

using SmartLocalization;

public abstract class BaseDustController : MonoBehaviour
{
    public WasherController Washer;
    public BaseStateController WashableObject;

    public abstract void Reset();

    public abstract void FixProgress();

    public abstract void SetState(Vector3 prevPosition, Vector3 position);
}
