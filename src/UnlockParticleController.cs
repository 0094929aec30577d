/*
 * Flies a particle effect toward an unlockable target at a speed picked once between the
 * configured minimum and maximum. On arrival it hits the target's locker, raises OnDestroy, plays
 * the particles and destroys its GameObject after their duration. Nothing moves until SetTarget
 * supplies a target.
 */
using System;
using UnityEngine;

public class UnlockParticleController : MonoBehaviour
{
    [SerializeField]
    private ParticleSystem _particleSystem;

    [SerializeField]
    private float _speedMin;

    [SerializeField]
    private float _speedMax;

    private IUnlockable _target;
    private float _speed;
    private float _rotation;

    private bool _destroyed;

    private bool _banged;

    public event Action<UnlockParticleController> OnDestroy;

    // Use this for initialization
    void Start()
    {
        _speed = UnityEngine.Random.Range(_speedMin, _speedMax);
    }


    // Update is called once per frame
    void Update()
    {
        if(_target != null)
        {
            // Arrival takes two frames: the frame that reaches the locker position only sets
            // _banged, and the next frame does the hit. _destroyed then keeps the hit from
            // happening more than once.
            if (!_banged)
            {
                transform.position = Vector3.MoveTowards(transform.position, _target.GetLockerPosition(), _speed * Time.deltaTime);
                if (transform.position == _target.GetLockerPosition())
                {
                    _banged = true;
                }
            }
            else if (!_destroyed)
            {
                _target.HitLocker();
                _banged = true;
                _destroyed = true;
                if (OnDestroy != null)
                {
                    OnDestroy(this);
                }
                _particleSystem.Play();
                Destroy(gameObject, _particleSystem.duration);
            }
               
        }
    }

    public void SetTarget(IUnlockable justOpenedGameView)
    {
        _target = justOpenedGameView;
        
    }
}
