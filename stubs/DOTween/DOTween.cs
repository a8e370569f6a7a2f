// Stand-in for DOTween (DG.Tweening): a small working replacement written from its callers.
// Tweens advance each frame by Time.deltaTime; every ease is linear.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
    public enum Ease { Linear }
    public enum RotateMode { LocalAxisAdd }
    public delegate void TweenCallback();

    public class Tween
    {
        internal static readonly List<Tween> all = new List<Tween>();
        readonly UnityEngine.Object target;
        readonly Action<float> apply;
        internal float duration, elapsed;
        int loops = 1;
        bool playing = true;
        TweenCallback onComplete;

        /// <summary>apply gets the progress: elapsed time over duration, past 1 in later loops.</summary>
        internal Tween(UnityEngine.Object target, float duration, Action<float> apply)
        {
            this.target = target; this.duration = duration; this.apply = apply;
            all.Add(this);
        }

        float End => loops < 0 ? float.MaxValue : duration * loops;
        float Progress => duration > 0 ? elapsed / duration : loops;

        public bool IsPlaying() => playing && all.Contains(this);
        public float Duration() => duration;
        public float fullPosition
        {
            get => elapsed;
            set { elapsed = Mathf.Clamp(value, 0, End); apply(Progress); }
        }

        public Tween Play() { playing = true; return this; }
        public Tween Pause() { playing = false; return this; }
        public void Kill() => all.Remove(this);
        public Tween SetEase(Ease ease) => this;
        public Tween SetLoops(int loops) { this.loops = loops; return this; }
        public Tween OnComplete(TweenCallback action) { onComplete = action; return this; }

        internal static void StepAll(float deltaTime)
        {
            foreach (var t in all.ToList())
                if (!t.target) t.Kill();
                else if (t.playing)
                {
                    t.fullPosition = t.elapsed + deltaTime;
                    if (t.elapsed >= t.End) { t.Kill(); t.onComplete?.Invoke(); }
                }
        }
    }

    public static class ShortcutExtensions
    {
        public static Tween DORotate(this Transform target, Vector3 endValue, float duration, RotateMode mode)
        {
            float done = 0;
            return new Tween(target, duration, p =>
            {
                target.localRotation = target.localRotation * Quaternion.Euler(endValue * (p - done));
                done = p;
            });
        }

        public static Tween DOLocalMoveY(this Transform target, float endValue, float duration)
        {
            float from = target.localPosition.y;
            return new Tween(target, duration, p => target.localPosition.y = Mathf.Lerp(from, endValue, p));
        }

        public static Tween DOFade(this Text target, float endValue, float duration)
        {
            float from = target.color.a;
            return new Tween(target, duration, p => target.color.a = Mathf.Lerp(from, endValue, p));
        }
    }
}
