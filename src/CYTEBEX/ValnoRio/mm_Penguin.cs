/*
 * Player plane control. Touches anywhere set a climb flag and the state of the up button. Update
 * turns that flag into throttle and throttle into altitude inside fixed limits, then tilts the
 * plane and freezes the animator while paused. Horizontal position never changes. ForceThrottle
 * lets a bomb apple push the plane into a climb.
 */
using UnityEngine;
using TouchScript;
using CYTEBEX.ValnoRio.Plane;

namespace CYTEBEX.ValnoRio
{
    public class mm_Penguin : MonoBehaviour {
        [SerializeField]
        [Header("Интерфейс")]
        private UIButton buttonUp;
        [Header("Наклон")]
        [SerializeField]
        private float maxAbsPitch = 15f;
        [Header("Высота")]
        [SerializeField]
        private float maxAltitude;
        [SerializeField]
        private float minAltitude;
        [Header("Движок")]
        [SerializeField]
        private float maxThrottle;
        [SerializeField]
        private float throttleAccel;

        private float _altitude;
        private float _pitch;
        private bool _flyUp;
        private float _throttle;
        private Vector3 _pos;
        private Animator _animator;
        private Transform _thisTransform;
        /// <summary>
        /// Read in Start from the gameplay context; it supplies the gravity factor that scales
        /// descent.
        /// </summary>
        private PlaneGameParameters _gameSettings;

        private void Awake()
        {
            // The transform is cached in Awake so it is ready before Start reads the starting
            // position.
            _thisTransform = transform;
        }

        private void Start () {
            _animator = GetComponent<Animator>();

            TouchManager.Instance.TouchesBegan += HandleTouchesBegan;
            TouchManager.Instance.TouchesEnded += HandleTouchesEnded;
            // A cancelled touch is handled like a release, so the plane stops climbing and the
            // button returns to normal.
            TouchManager.Instance.TouchesCancelled += HandleTouchesEnded;

            _pos = _thisTransform.position;
            _pitch = 0;
            _altitude = _thisTransform.position.y;
            _gameSettings = (PlaneGameParameters)Project.Gameplay.Context.Game.GetSpecificParams();
        }

        /// <summary>
        /// The null check covers a touch manager that is already gone during teardown.
        /// </summary>
        private void OnDestroy()
        {
            if (TouchManager.Instance != null)
            {
                TouchManager.Instance.TouchesBegan -= HandleTouchesBegan;
                TouchManager.Instance.TouchesEnded -= HandleTouchesEnded;
                TouchManager.Instance.TouchesCancelled -= HandleTouchesEnded;
            }
        }

        private void HandleTouchesEnded(object sender, TouchEventArgs e)
        {
            _flyUp = false;

            buttonUp.state = UIButtonColor.State.Normal;
        }

        private void HandleTouchesBegan(object sender, TouchEventArgs e)
        {
            _flyUp = true;

            // Every touch resets the idle timer, so the idle animation only plays after a stretch
            // without input.
            IdleCounter.Instance.OnTap();

            buttonUp.state = UIButtonColor.State.Pressed;
        }

        private void Update ()
        {
            if (!Project.Gameplay.Paused)
            {
                if (_flyUp)
                {
                    _throttle += throttleAccel * Time.deltaTime;

                    AirPlaneSounds.Instance.PlayUpSound();
                }
                else
                {
                    // Descent rate is throttleAccel times gravity. With a gravity of 0.5, the
                    // plane loses throttle half as fast as it gains it.
                    _throttle -= throttleAccel * Time.deltaTime * _gameSettings.gravity;
                    AirPlaneSounds.Instance.PlayDownSound();
                }

                _throttle = Mathf.Clamp(_throttle, -maxThrottle, maxThrottle);

                // Throttle is measured in units per 1/60 second, so a throttle of 5 moves the
                // plane 300 units per second.
                _altitude += _throttle * Time.deltaTime * 60f;
                if (_altitude >= maxAltitude || _altitude <= minAltitude)
                {
                    // At either limit the altitude is clamped and the throttle zeroed, so the
                    // plane stops dead rather than pushing against the bound.
                    _altitude = Mathf.Clamp(_altitude, minAltitude, maxAltitude);
                    _throttle = 0;
                }

                // This runs before the new position is written, so RotatePlane judges the limits
                // by last frame's height.
                RotatePlane();

                _thisTransform.position = new Vector3(_pos.x, _altitude, _pos.z);
                _thisTransform.rotation = Quaternion.Euler(0, 0, _pitch);

                if (_animator != null && _animator.speed != 1f)
                {
                    _animator.speed = 1f;
                }
            }
            else if (_animator != null && _animator.speed != 0f)
            {
                _animator.speed = 0f;
            }
        }

        /// <summary>
        /// Between the limits, pitch follows mouse button 0 (not the touch flag) at 60 degrees per
        /// second and is clamped to ±maxAbsPitch, so 15 degrees is reached in 0.25 s. At or past a
        /// limit, a pitch pointing further out is eased back toward level.
        /// </summary>
        private void RotatePlane()
        {
            float rotSpeed = 60; //max pitch angle per second
            if (_thisTransform.position.y > minAltitude)
            {
                if (_thisTransform.position.y < maxAltitude)
                {
                    if (Input.GetMouseButton(0))
                    {
                        _pitch += rotSpeed * Time.deltaTime;
                    }
                    else
                    {
                        _pitch -= rotSpeed * Time.deltaTime;
                    }
                    _pitch = Mathf.Clamp(_pitch, -maxAbsPitch, maxAbsPitch);
                }   
            }

            if(base.transform.position.y <= minAltitude && _pitch < 0)
            {
                _pitch += rotSpeed * Time.deltaTime;
            }
            if (base.transform.position.y >= maxAltitude && _pitch > 0)
            {
                _pitch -= rotSpeed * Time.deltaTime;
            }
        }

        /// <summary>
        /// Sets throttle to the positive maximum, so the plane climbs until the player's input or
        /// the altitude limit stops it.
        /// </summary>
        public void ForceThrottle()
        {
            _throttle = maxThrottle;
        }
    }
}
