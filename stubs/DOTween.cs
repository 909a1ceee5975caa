// Stand-in for the DOTween tween library (not DOTween itself): linear position and scale tweens,
// advanced each frame by Time.deltaTime and killed when their target is destroyed.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    public delegate void TweenCallback();

    public class Tweener
    {
        internal Transform target;
        internal Action<Vector3> set;
        internal Vector3 from, to;
        internal float duration, elapsed;
        internal int loops = 1;
        internal TweenCallback done;

        /// <summary>Jumps to the given end value and tweens back to where the target was.</summary>
        public Tweener From()
        {
            (from, to) = (to, from);
            set(from);
            return this;
        }
        public Tweener OnComplete(TweenCallback action) { done = action; return this; }
        /// <summary>-1 loops forever; each cycle restarts at the start value.</summary>
        public Tweener SetLoops(int loops) { this.loops = loops; return this; }
    }

    public static class DOTween
    {
        static readonly List<Tweener> tweens = new List<Tweener>();

        internal static Tweener Add(Transform target, Vector3 from, Vector3 to, float duration, Action<Vector3> set)
        {
            var t = new Tweener { target = target, from = from, to = to, duration = duration, set = set };
            tweens.Add(t);
            return t;
        }

        internal static void Step(float dt)
        {
            foreach (Tweener t in tweens.ToArray())
            {
                if (!t.target) { tweens.Remove(t); continue; }
                t.elapsed += dt;
                if (t.elapsed < t.duration - 1e-6f) { t.set(Vector3.Lerp(t.from, t.to, t.elapsed / t.duration)); continue; }
                t.set(t.to);
                if (t.loops < 0 || --t.loops > 0) { t.elapsed = 0; t.set(t.from); continue; }
                tweens.Remove(t);
                if (t.done != null) Engine.Guard(() => t.done());
            }
        }
    }

    public static class ShortcutExtensions
    {
        public static Tweener DOMove(this Transform t, Vector3 endValue, float duration, bool snapping = false) =>
            DOTween.Add(t, t.position, endValue, duration, v => t.position = v);
        public static Tweener DOScale(this Transform t, Vector3 endValue, float duration) =>
            DOTween.Add(t, t.localScale, endValue, duration, v => t.localScale = v);
    }
}
