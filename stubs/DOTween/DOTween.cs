// Replacement for DOTween, the tweening library, covering the calls the game makes: tweens
// that really move and fade over time, sequences, endless loops, completion callbacks and
// pausing by target. A hidden behaviour kept across scene loads advances them each frame;
// a tween whose target was destroyed is dropped.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
    public delegate void TweenCallback();

    public abstract class Tween
    {
        internal object target;
        internal int loops = 1;
        internal bool unscaled, paused, killed;
        internal TweenCallback onComplete;

        /// <summary>Moves the tween on; true once its last loop has ended.</summary>
        internal abstract bool Advance(float seconds);
        internal abstract void Rewind();

        internal bool EndLoop()
        {
            if (loops > 0 && --loops == 0) return true;
            Rewind();
            return false;
        }
    }

    public class Tweener : Tween
    {
        readonly Func<Action<float>> _begin;
        readonly float _duration;
        Action<float> _apply;
        float _elapsed;

        /// <summary>begin reads the start value when the tween first runs and returns the setter.</summary>
        internal Tweener(object target, float duration, Func<Action<float>> begin)
        {
            this.target = target;
            _duration = duration;
            _begin = begin;
        }

        internal override bool Advance(float seconds)
        {
            _apply ??= _begin();
            _elapsed += seconds;
            _apply(_duration <= 0 ? 1 : Math.Min(1, _elapsed / _duration));
            return _elapsed >= _duration && EndLoop();
        }

        internal override void Rewind() => _elapsed = 0;
    }

    public class Sequence : Tween
    {
        readonly List<Tween> _items = new List<Tween>();
        int _index;

        public Sequence Append(Tween t)
        {
            DOTween.Active.Remove(t);
            target ??= t.target;
            _items.Add(t);
            return this;
        }

        internal override bool Advance(float seconds)
        {
            if (_index < _items.Count && _items[_index].Advance(seconds)) _index++;
            return _index >= _items.Count && EndLoop();
        }

        internal override void Rewind()
        {
            _index = 0;
            foreach (var t in _items) { t.Rewind(); t.loops = Math.Max(t.loops, 1); }
        }
    }

    public static class DOTween
    {
        internal static readonly List<Tween> Active = new List<Tween>();
        static Runner _runner;

        class Runner : MonoBehaviour
        {
            void Update()
            {
                foreach (var t in Active.ToList())
                {
                    if (t.killed || t.target is UnityEngine.Object o && !o) { Active.Remove(t); continue; }
                    if (t.paused || !t.Advance(t.unscaled ? Time.unscaledDeltaTime : Time.deltaTime)) continue;
                    Active.Remove(t);
                    t.onComplete?.Invoke();
                }
            }
        }

        internal static T Add<T>(T t) where T : Tween
        {
            if (!_runner)
            {
                var g = new GameObject("[DOTween]");
                UnityEngine.Object.DontDestroyOnLoad(g);
                _runner = g.AddComponent<Runner>();
            }
            Active.Add(t);
            return t;
        }

        public static Sequence Sequence() => Add(new Sequence());
    }

    public static class TweenExtensions
    {
        public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween { t.onComplete = action; return t; }

        /// <summary>-1 loops for ever.</summary>
        public static T SetLoops<T>(this T t, int loops) where T : Tween { t.loops = loops; return t; }

        /// <summary>true runs the tween on unscaled time.</summary>
        public static T SetUpdate<T>(this T t, bool isIndependentUpdate) where T : Tween { t.unscaled = isIndependentUpdate; return t; }

        /// <summary>Accepts null, so a tween that was never made can be killed.</summary>
        public static void Kill(this Tween t)
        {
            if (t != null) t.killed = true;
        }

        public static Tweener DOLocalMove(this Transform t, Vector3 to, float duration) =>
            DOTween.Add(new Tweener(t, duration, () =>
            {
                var from = t.localPosition;
                return p => t.localPosition = Vector3.Lerp(from, to, p);
            }));

        public static Tweener DOFade(this Graphic g, float to, float duration) =>
            DOTween.Add(new Tweener(g, duration, () =>
            {
                var from = g.color.a;
                return p => g.color = new Color(g.color.r, g.color.g, g.color.b, from + (to - from) * p);
            }));

        public static void DOPause(this Transform t) => SetPaused(t, true);
        public static void DOPlay(this Transform t) => SetPaused(t, false);

        static void SetPaused(object target, bool paused)
        {
            foreach (var tween in DOTween.Active.Where(x => x.target == target)) tween.paused = paused;
        }
    }
}
