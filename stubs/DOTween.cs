// A small replacement for DOTween (DG.Tweening): only the tween that the game's scripts call.
using System;
using UnityEngine;

namespace DG.Tweening
{
    public class Tween
    {
        public Tween OnComplete(Action action) => this;
    }

    public static class ShortcutExtensions
    {
        public static Tween DOScale(this Transform target, Vector3 endValue, float duration) => new Tween();
    }
}
