// Stand-in for DOTween (tweening library): a small working replacement that moves values over the engine's scaled time.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    public delegate T DOGetter<T>();
    public delegate void DOSetter<T>(T value);
    public delegate void TweenCallback();

    public enum Ease
    {
        OutQuad,
        InSine,
        InOutSine,
        OutBack,
        InOutBack
    }

    public enum RotateMode
    {
        Fast,
        FastBeyond360
    }

    public static class DOTween
    {
        private static readonly List<Tween> _tweens = new List<Tween>();

        public static Sequence Sequence()
        {
            return Add(new Sequence());
        }

        public static Tweener To(DOGetter<Vector2> getter, DOSetter<Vector2> setter, Vector2 endValue, float duration)
        {
            return Add(new Tweener(() => getter(), v => setter(v), endValue, duration));
        }

        internal static T Add<T>(T tween) where T : Tween
        {
            _tweens.Add(tween);
            return tween;
        }

        internal static void Remove(Tween tween)
        {
            _tweens.Remove(tween);
        }

        internal static void Step(float deltaTime)
        {
            foreach (Tween tween in _tweens.ToArray())
            {
                if (_tweens.Contains(tween) && tween.Advance(deltaTime))
                    _tweens.Remove(tween);
            }
        }

        internal static void Clear()
        {
            _tweens.Clear();
        }
    }

    public abstract class Tween
    {
        internal float Delay;
        internal int Loops = 1;
        internal Ease EaseType = Ease.OutQuad;
        internal TweenCallback Completed;
        internal bool Began;
        internal bool Done;

        private float _waited;
        private float _position;
        private int _loopsDone;

        internal abstract float Duration { get; }

        internal abstract void Begin();

        internal abstract void Render(float time, bool atEnd);

        internal virtual void RestartLoop()
        {
        }

        internal bool Advance(float deltaTime)
        {
            if (Done)
                return true;
            if (_waited < Delay)
            {
                _waited += deltaTime;
                if (_waited < Delay)
                    return false;
                deltaTime = _waited - Delay;
            }
            if (!Began)
            {
                Began = true;
                Begin();
            }
            _position += deltaTime;
            while (_position >= Duration)
            {
                Render(Duration, true);
                _loopsDone++;
                if (Loops >= 0 && _loopsDone >= Loops)
                {
                    Done = true;
                    if (Completed != null)
                        Completed();
                    return true;
                }
                if (Duration <= 0f)
                    return false;
                _position -= Duration;
                RestartLoop();
            }
            Render(_position, false);
            return false;
        }

        internal float Eased(float t)
        {
            const float back = 1.70158f;
            const float backInOut = back * 1.525f;
            switch (EaseType)
            {
                case Ease.InSine:
                    return 1f - (float)Math.Cos(t * Math.PI / 2);
                case Ease.InOutSine:
                    return -0.5f * ((float)Math.Cos(Math.PI * t) - 1f);
                case Ease.OutBack:
                    t -= 1f;
                    return t * t * ((back + 1f) * t + back) + 1f;
                case Ease.InOutBack:
                    t *= 2f;
                    if (t < 1f)
                        return 0.5f * (t * t * ((backInOut + 1f) * t - backInOut));
                    t -= 2f;
                    return 0.5f * (t * t * ((backInOut + 1f) * t + backInOut) + 2f);
                default:
                    return -t * (t - 2f);
            }
        }
    }

    public class Tweener : Tween
    {
        private readonly Func<Vector3> _getter;
        private readonly Action<Vector3> _setter;
        private readonly Vector3 _end;
        private readonly float _duration;
        private readonly bool _shortest;
        private readonly bool _blendable;
        private Vector3 _start;
        private Vector3 _change;
        private Vector3 _applied;

        internal Tweener(Func<Vector3> getter, Action<Vector3> setter, Vector3 end, float duration, bool shortest = false, bool blendable = false)
        {
            _getter = getter;
            _setter = setter;
            _end = end;
            _duration = duration;
            _shortest = shortest;
            _blendable = blendable;
        }

        internal override float Duration
        {
            get { return _duration; }
        }

        internal override void Begin()
        {
            if (_blendable)
                return;
            _start = _getter();
            _change = _end - _start;
            if (_shortest)
                _change = new Vector3(Shortest(_change.x), Shortest(_change.y), Shortest(_change.z));
        }

        internal override void Render(float time, bool atEnd)
        {
            float t = atEnd ? 1f : Eased(_duration > 0f ? time / _duration : 1f);
            if (_blendable)
            {
                Vector3 target = atEnd ? _end : _end * t;
                _setter(_getter() + target - _applied);
                _applied = target;
            }
            else
            {
                _setter(atEnd ? _end : Vector3.LerpUnclamped(_start, _start + _change, t));
            }
        }

        internal override void RestartLoop()
        {
            _applied = Vector3.zero;
        }

        private static float Shortest(float degrees)
        {
            degrees %= 360f;
            if (degrees > 180f)
                return degrees - 360f;
            if (degrees < -180f)
                return degrees + 360f;
            return degrees;
        }
    }

    public class Sequence : Tween
    {
        private readonly List<Tween> _items = new List<Tween>();
        private readonly List<float> _starts = new List<float>();
        private float _duration;
        private float _lastStart;

        internal Sequence()
        {
        }

        internal override float Duration
        {
            get { return _duration; }
        }

        public Sequence Append(Tween tween)
        {
            return Insert(_duration, tween);
        }

        public Sequence Join(Tween tween)
        {
            return Insert(_lastStart, tween);
        }

        private Sequence Insert(float start, Tween tween)
        {
            DOTween.Remove(tween);
            _items.Add(tween);
            _starts.Add(start);
            _lastStart = start;
            _duration = Math.Max(_duration, start + tween.Duration);
            return this;
        }

        internal override void Begin()
        {
        }

        internal override void Render(float time, bool atEnd)
        {
            for (int i = 0; i < _items.Count; i++)
            {
                Tween item = _items[i];
                if (item.Done || (!atEnd && time < _starts[i]))
                    continue;
                if (!item.Began)
                {
                    item.Began = true;
                    item.Begin();
                }
                // Nested tweens are rendered here straight from the sequence's own unshaped time,
                // so an item's loop count and the sequence's ease are ignored, unlike DOTween,
                // where a nested tween's loops play inside the sequence and SetEase on a sequence
                // eases the whole of it.
                if (atEnd || time >= _starts[i] + item.Duration)
                {
                    item.Render(item.Duration, true);
                    item.Done = true;
                    if (item.Completed != null)
                        item.Completed();
                }
                else
                {
                    item.Render(time - _starts[i], false);
                }
            }
        }

        internal override void RestartLoop()
        {
            foreach (Tween item in _items)
            {
                item.Done = false;
                item.RestartLoop();
            }
        }
    }

    public static class TweenSettingsExtensions
    {
        public static T SetEase<T>(this T tween, Ease ease) where T : Tween
        {
            tween.EaseType = ease;
            return tween;
        }

        public static T SetLoops<T>(this T tween, int loops) where T : Tween
        {
            tween.Loops = loops;
            return tween;
        }

        public static T SetDelay<T>(this T tween, float delay) where T : Tween
        {
            tween.Delay = delay;
            return tween;
        }

        public static T OnComplete<T>(this T tween, TweenCallback action) where T : Tween
        {
            tween.Completed = action;
            return tween;
        }
    }

    public static class ShortcutExtensions
    {
        public static Tweener DORotate(this Transform target, Vector3 endValue, float duration, RotateMode mode = RotateMode.Fast)
        {
            return Rotate(target, endValue, duration, mode);
        }

        /// <summary>
        /// Turns eulerAngles, the world rotation, just as DORotate does, unlike DOTween, whose
        /// DOLocalRotate tweens the local rotation; the two agree only for an object whose parents
        /// add no rotation.
        /// </summary>
        public static Tweener DOLocalRotate(this Transform target, Vector3 endValue, float duration, RotateMode mode = RotateMode.Fast)
        {
            return Rotate(target, endValue, duration, mode);
        }

        public static Tweener DOMoveX(this Transform target, float endValue, float duration, bool snapping = false)
        {
            return DOTween.Add(new Tweener(
                () => new Vector3(target.position.x, 0f, 0f),
                v =>
                {
                    Vector3 p = target.position;
                    p.x = snapping ? (float)Math.Round(v.x) : v.x;
                    target.position = p;
                },
                new Vector3(endValue, 0f, 0f), duration));
        }

        public static Tweener DOScale(this Transform target, Vector3 endValue, float duration)
        {
            return DOTween.Add(new Tweener(() => target.localScale, v => target.localScale = v, endValue, duration));
        }

        public static Tweener DOScaleX(this Transform target, float endValue, float duration)
        {
            return DOTween.Add(new Tweener(
                () => new Vector3(target.localScale.x, 0f, 0f),
                v =>
                {
                    Vector3 s = target.localScale;
                    s.x = v.x;
                    target.localScale = s;
                },
                new Vector3(endValue, 0f, 0f), duration));
        }

        public static Tweener DOScaleY(this Transform target, float endValue, float duration)
        {
            return DOTween.Add(new Tweener(
                () => new Vector3(0f, target.localScale.y, 0f),
                v =>
                {
                    Vector3 s = target.localScale;
                    s.y = v.y;
                    target.localScale = s;
                },
                new Vector3(0f, endValue, 0f), duration));
        }

        public static Tweener DOBlendableRotateBy(this Transform target, Vector3 byValue, float duration, RotateMode mode)
        {
            return DOTween.Add(new Tweener(() => target.eulerAngles, v => target.eulerAngles = v, byValue, duration, false, true));
        }

        /// <summary>
        /// Also works on the world eulerAngles, unlike DOTween, which rotates the local rotation in
        /// this method.
        /// </summary>
        public static Tweener DOBlendableLocalRotateBy(this Transform target, Vector3 byValue, float duration, RotateMode mode)
        {
            return DOBlendableRotateBy(target, byValue, duration, mode);
        }

        private static Tweener Rotate(Transform target, Vector3 endValue, float duration, RotateMode mode)
        {
            return DOTween.Add(new Tweener(() => target.eulerAngles, v => target.eulerAngles = v, endValue, duration, mode == RotateMode.Fast));
        }
    }
}
