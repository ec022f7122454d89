using UnityEngine;
using UnityEngine.Events;

namespace Utils
{
    /// <summary>
    /// Countdown that its owner must advance by calling Update every frame. Set Duration, then call
    /// Run. Once elapsed deltaTime reaches the duration, it stops and fires OnTimerFinish once.
    /// </summary>
    public class Timer
    {
        public UnityEvent OnTimerFinish { get; } = new UnityEvent();

        public float Duration
        {
            // Ignored while running, so a running countdown keeps its wait time.
            set
            {
                if (!_running)
                    _waitTime = value;
            }
        }

        /// <summary>
        /// True only after a run has completed, not before the first Run.
        /// </summary>
        public bool Finished => _started && !_running;

        private float _waitTime;
        private float _elapsedTime;

        private bool _started;
        private bool _running;

        public void Update()
        {
            if (!_running)
                return;

            _elapsedTime += Time.deltaTime;

            // Example: wait 0.5 with 0.2 s frames finishes on the third frame, at 0.6.
            if (_elapsedTime < _waitTime)
                return;

            _running = false;
            OnTimerFinish.Invoke();
        }

        public void Run()
        {
            // A zero or negative duration never starts, so OnTimerFinish will not fire.
            if (_waitTime <= 0f)
                return;

            _started = true;
            _running = true;
            _elapsedTime = 0f;
        }

        private void Stop()
        {
            _started = false;
            _running = false;
        }
    }
}
