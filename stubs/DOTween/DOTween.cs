// Stand-in for DOTween (DG.Tweening): real tweens of positions, colours and paths, advanced by the
// frame loop.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    public delegate void TweenCallback();

    public enum Ease { OutQuad, Linear }

    public enum LoopType { Restart, Yoyo }

    public enum PathType { Linear, CatmullRom }

    public class Tweener
    {
        internal object target;
        internal Action begin;
        internal Action<float> apply;
        internal float duration;
        float _delay, _elapsed;
        int _loops = 1;
        LoopType _loopType;
        Ease _ease = Ease.OutQuad;
        TweenCallback _onComplete;
        bool _begun;

        public Tweener SetLoops(int loops, LoopType loopType) { _loops = loops; _loopType = loopType; return this; }
        public Tweener SetEase(Ease ease) { _ease = ease; return this; }
        public Tweener SetDelay(float delay) { _delay = delay; return this; }
        public Tweener OnComplete(TweenCallback action) { _onComplete = action; return this; }

        float Eased(float p) => _ease == Ease.Linear ? p : p * (2 - p);

        // Advances the tween; true once it has completed.
        internal bool Update(float deltaTime)
        {
            _elapsed += deltaTime;
            if (_elapsed < _delay) return false;
            if (!_begun) { _begun = true; begin?.Invoke(); }
            float t = duration > 0 ? (_elapsed - _delay) / duration : float.MaxValue;
            if (_loops >= 0 && t >= _loops)
            {
                apply(_loopType == LoopType.Yoyo && _loops % 2 == 0 ? 0 : 1);
                _onComplete?.Invoke();
                return true;
            }
            int loop = (int)t;
            float p = t - loop;
            apply(Eased(_loopType == LoopType.Yoyo && loop % 2 == 1 ? 1 - p : p));
            return false;
        }
    }

    public static class DOTween
    {
        static readonly List<Tweener> tweens = new List<Tweener>();

        static DOTween() => MainThread.Tick += deltaTime => tweens.RemoveAll(t => (t.target is UnityEngine.Object o && !o) || t.Update(deltaTime));

        internal static Tweener Add(object target, float duration, Action begin, Action<float> apply)
        {
            var t = new Tweener { target = target, duration = duration, begin = begin, apply = apply };
            tweens.Add(t);
            return t;
        }

        /// <summary>
        /// The complete argument is ignored here: the tweens are only removed, whereas DOTween with
        /// complete true first jumps them to their end values and fires OnComplete.
        /// </summary>
        public static int Kill(object target, bool complete = false) => tweens.RemoveAll(t => t.target == target);
    }

    public static class ShortcutExtensions
    {
        static Tweener Move(Transform t, Func<Vector3> get, Action<Vector3> set, Vector3 to, float duration)
        {
            var from = Vector3.zero;
            return DOTween.Add(t, duration, () => from = get(), p => set(Vector3.Lerp(from, to, p)));
        }

        /// <summary>
        /// snapping is ignored in this stub, unlike DOTween, which rounds the moved values to whole
        /// numbers when it is true.
        /// </summary>
        public static Tweener DOMove(this Transform t, Vector3 to, float duration, bool snapping = false) => Move(t, () => t.position, v => t.position = v, to, duration);
        public static Tweener DOLocalMove(this Transform t, Vector3 to, float duration, bool snapping = false) => Move(t, () => t.localPosition, v => t.localPosition = v, to, duration);

        public static Tweener DOColor(this SpriteRenderer r, Color to, float duration)
        {
            var from = r.color;
            return DOTween.Add(r, duration, () => from = r.color, p => r.color = Color.Lerp(from, to, p));
        }

        // A Catmull-Rom curve from the current position through the waypoints.
        public static Tweener DOPath(this Transform t, Vector3[] path, float duration, PathType pathType = PathType.Linear)
        {
            var points = new List<Vector3>();
            return DOTween.Add(t, duration, () => { points.Add(t.position); points.AddRange(path); }, p =>
            {
                int n = points.Count - 1, i = Math.Min(n - 1, (int)(p * n));
                float u = p * n - i;
                Vector3 P(int k) => points[Math.Clamp(k, 0, n)];
                Vector3 a = P(i - 1), b = P(i), c = P(i + 1), d = P(i + 2);
                t.position = pathType == PathType.Linear ? Vector3.Lerp(b, c, u)
                    : (b * 2 + (c - a) * u + (a * 2 - b * 5 + c * 4 - d) * (u * u) + (b * 3 - a - c * 3 + d) * (u * u * u)) * 0.5f;
            });
        }

        public static int DOKill(this Component target, bool complete = false) => DOTween.Kill(target, complete);
    }
}
