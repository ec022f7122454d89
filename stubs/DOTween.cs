// A small replacement for DOTween (DG.Tweening): the scale tween that the game's scripts call,
// linear, driven by the frames through a component on an object that it makes once and keeps
// across scene loads.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    public class Tween
    {
        private readonly Transform _target;
        private readonly Vector3 _start;
        private readonly Vector3 _end;
        private readonly float _duration;
        private float _elapsed;
        private Action _onComplete;

        internal Tween(Transform target, Vector3 end, float duration)
        {
            _target = target;
            _start = target.localScale;
            _end = end;
            _duration = duration;
        }

        public Tween OnComplete(Action action)
        {
            _onComplete = action;
            return this;
        }

        /// <summary>
        /// One frame's step; true once the tween is over, or its target is gone.
        /// </summary>
        internal bool Step()
        {
            if (!_target)
                return true;
            _elapsed = Math.Min(_elapsed + Time.deltaTime, _duration);
            _target.localScale = _start + (_end - _start) * (_elapsed / _duration);
            if (_elapsed < _duration)
                return false;
            _onComplete?.Invoke();
            return true;
        }
    }

    public static class ShortcutExtensions
    {
        public static Tween DOScale(this Transform target, Vector3 endValue, float duration) =>
            TweenRunner.Add(new Tween(target, endValue, duration));
    }

    internal class TweenRunner : MonoBehaviour
    {
        private static TweenRunner _instance;
        private readonly List<Tween> _tweens = new List<Tween>();

        internal static Tween Add(Tween tween)
        {
            if (!_instance)
            {
                var runner = new GameObject("[DOTween]");
                DontDestroyOnLoad(runner);
                _instance = runner.AddComponent<TweenRunner>();
            }
            _instance._tweens.Add(tween);
            return tween;
        }

        private void Update()
        {
            foreach (var tween in _tweens.ToArray())
            {
                if (tween.Step())
                    _tweens.Remove(tween);
            }
        }
    }
}
