/*
 * Keeps a game clock that advances only when it is started and not infinite. Each frame's delta is
 * scaled by a fixed scale or by a temporary time scaler. The clock stops itself, raising OnStop,
 * when the elapsed value reaches the limit. Limits are absolute against elapsed time, and every
 * change of limit recomputes IsOver. TemproraryTimeScaler supplies a scale that applies until its
 * own countdown runs out.
 */
using UnityEngine;

namespace Project {
    public class MGTime {
        private float _deltaTime;
        private float _valueTime;
        private float _limitTime;
        private float _scale = 1;
        /// <summary>
        /// Set by checkIsOver. After Reset the limit is 0, so IsOver reads true until a limit is
        /// set.
        /// </summary>
        private bool _overLimit;
        private bool _stopped = true;
        private bool _isInfinite;
        private ITimeScaler _timeScaler;

        public event System.Action<MGTime> OnStart;
        public event System.Action<MGTime> OnStop;

        public MGTime(bool isInfinite = false) {
            _isInfinite = isInfinite;
        }

        public void SetTimeScaler(ITimeScaler timeScaler) {
            _timeScaler = timeScaler;
        }

        public void Update(float baseDeltaTime) {
            if (_isInfinite) return;
            if (_stopped) return;
            float scale = _scale;
            // A scaler replaces the fixed scale until it reports done, then it is dropped. For
            // example, a base delta of 0.02 with scale 0.5 adds 0.01.
            if (_timeScaler != null) {
                if (_timeScaler.IsDone()) {
                    _timeScaler = null;
                } else {
                    scale = _timeScaler.GetScale();
                }
            }
            _deltaTime = baseDeltaTime * scale;
            _valueTime += _deltaTime;
            // Stop raises OnStop, so the clock stops and signals on the frame the elapsed time
            // reaches the limit.
            if (checkIsOver()) Stop();
        }

        private bool checkIsOver() {
            _overLimit = (_valueTime >= _limitTime);
            return _overLimit;
        }

        public MGTime Reset() {
            _valueTime = 0;
            _overLimit = false;
            _deltaTime = 0;
            _timeScaler = null;
            _stopped = true;
            ResetLimit();
            ResetScale();
            return this;
        }

        public float Value {
            get { return _valueTime; }
        }

        /// <summary>
        /// Returns the remaining time, never negative: a limit of 40 at value 25 gives 15.
        /// </summary>
        public float TimerValue {
            get {
                if (_limitTime > _valueTime) {
                    return _limitTime - _valueTime;
                }
                return 0;
            }
        }

        public MGTime Stop() {
            // Start and Stop do nothing when already in the requested state, so their events fire
            // only on a real change.
            if (_stopped) return this;
            _deltaTime = 0;
            _stopped = true;
            if (OnStop != null) OnStop(this);
            return this;
        }

        public MGTime Start() {
            if (!_stopped) return this;
            _stopped = false;
            if (OnStart != null) OnStart(this);
            return this;
        }

        public bool Stopped {
            get { return _stopped; }
        }

        public bool IsOver {
            get { return _overLimit; }
        }

        public bool IsInfinite {
            get { return _isInfinite; }
        }

        public MGTime SetLimit(float limit) {
            // The limit counts from the current value, so SetLimit(30) at 10 elapsed puts it at
            // 40. AddLimit instead extends the existing limit.
            _limitTime = _valueTime + limit;
            checkIsOver();
            return this;
        }

        public MGTime ResetLimit() {
            _limitTime = 0;
            checkIsOver();
            return this;
        }

        public MGTime AddLimit(float limit) {
            _limitTime += limit;
            checkIsOver();
            return this;
        }

        public MGTime SetScale(float scale) {
            _scale = scale;
            return this;
        }

        public MGTime ResetScale() {
			_timeScaler = null;
            _scale = 1;
            return this;
        }

        public float DeltaTime {
            get { return _deltaTime; }
        }

        public static MGTime CreateTime() {
            return new MGTime(false);
        }
    }

    public class TemproraryTimeScaler : ITimeScaler {
        private float _timer;
        private float _scale;
        public TemproraryTimeScaler(float timer, float scale) {
            _timer = timer;
            _scale = scale;
        }

        public void Update(float deltaTime) {
            _timer -= deltaTime;
        }

        public float GetScale() {
            return _scale;
        }

        public bool IsDone() {
            // Done once Update calls have subtracted at least the starting timer.
            return _timer <= 0;
        }
    }
}
