// Stand-in for DOTween (DG.Tweening): tweens and sequences advanced by the engine's frames, with
// their eases, ids, delays, start and complete callbacks and kills. A tween whose target is
// destroyed stops, and so does a sequence holding one.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Object = UnityEngine.Object;

namespace DG.Tweening
{
    public delegate void TweenCallback();

    public delegate T DOGetter<out T>();

    public delegate void DOSetter<in T>(T pNewValue);

    /// <summary>
    /// Only four eases exist here, whereas DOTween's Ease has many more, such as Linear and
    /// InOutQuad. A call to SetEase with any of those does not compile against this stub.
    /// </summary>
    public enum Ease
    {
        OutQuad,
        OutCubic,
        OutQuart,
        OutCirc
    }

    public abstract class Tween
    {
        internal object Id;
        internal TweenCallback OnStartCallback;
        internal TweenCallback OnCompleteCallback;
        internal bool Killed;
        internal bool Started;
        internal bool Completed;
        internal bool Nested;
        internal float Elapsed;
        internal float Delay;

        internal abstract float Duration { get; }

        /// <summary>
        /// False once a target it acts on is destroyed.
        /// </summary>
        internal abstract bool TargetAlive { get; }

        /// <summary>
        /// Moves to the given time since start; the first call takes the start values.
        /// </summary>
        internal abstract void GoTo(float time);

        public void Kill() { Killed = true; }

        public bool IsPlaying() { return !Killed && !Completed; }

        /// <summary>
        /// Tweens play on creation, so this only keeps the call chain.
        /// </summary>
        public Tween Play() { return this; }

        internal void Start()
        {
            if (Started) return;
            Started = true;
            DOTween.Call(OnStartCallback);
        }

        internal void Complete()
        {
            if (Completed) return;
            Completed = true;
            DOTween.Call(OnCompleteCallback);
        }
    }

    public class Tweener : Tween
    {
        private readonly Object _target;
        private readonly Func<float> _startValue;
        private readonly Action<float, float> _apply;
        private readonly float _duration;
        internal Ease EaseType = Ease.OutQuad;
        private bool _valuesTaken;

        /// <summary>
        /// takeStart reads the start value; apply gets the start value and the eased progress.
        /// </summary>
        internal Tweener(Object target, float duration, Func<float> takeStart, Action<float, float> apply)
        {
            _target = target;
            _duration = duration;
            _startValue = takeStart;
            _apply = apply;
        }

        private float _start;

        internal override float Duration { get { return _duration; } }
        internal override bool TargetAlive { get { return ReferenceEquals(_target, null) || _target; } }

        internal override void GoTo(float time)
        {
            if (!_valuesTaken)
            {
                _valuesTaken = true;
                _start = _startValue();
            }
            Start();
            Elapsed = time;
            float t = _duration <= 0 ? 1 : Math.Min(1, time / _duration);
            _apply(_start, Eased(t));
            if (t >= 1) Complete();
        }

        private float Eased(float t)
        {
            float u = 1 - t;
            switch (EaseType)
            {
                case Ease.OutCubic: return 1 - u * u * u;
                case Ease.OutQuart: return 1 - u * u * u * u;
                case Ease.OutCirc: return (float)Math.Sqrt(1 - u * u);
                default: return 1 - u * u;
            }
        }
    }

    public sealed class Sequence : Tween
    {
        private readonly List<KeyValuePair<float, Tween>> _tweens = new List<KeyValuePair<float, Tween>>();
        private readonly List<KeyValuePair<float, TweenCallback>> _callbacks = new List<KeyValuePair<float, TweenCallback>>();
        private float _duration;
        private float _lastStart;

        internal override float Duration { get { return _duration; } }
        internal override bool TargetAlive { get { return _tweens.All(t => t.Value.TargetAlive); } }

        public Sequence Append(Tween tween)
        {
            _lastStart = _duration;
            return Insert(_duration, tween);
        }

        public Sequence Join(Tween tween) { return Insert(_lastStart, tween); }

        public Sequence AppendInterval(float interval)
        {
            _duration += interval;
            return this;
        }

        public Sequence AppendCallback(TweenCallback callback)
        {
            _callbacks.Add(new KeyValuePair<float, TweenCallback>(_duration, callback));
            return this;
        }

        private Sequence Insert(float at, Tween tween)
        {
            tween.Nested = true;
            _tweens.Add(new KeyValuePair<float, Tween>(at, tween));
            _duration = Math.Max(_duration, at + tween.Duration);
            return this;
        }

        internal override void GoTo(float time)
        {
            Start();
            Elapsed = time;
            foreach (KeyValuePair<float, Tween> entry in _tweens.ToArray())
            {
                if (time >= entry.Key && !entry.Value.Completed && !entry.Value.Killed) entry.Value.GoTo(time - entry.Key);
            }
            foreach (KeyValuePair<float, TweenCallback> entry in _callbacks.ToArray())
            {
                if (entry.Key > time) continue;
                _callbacks.Remove(entry);
                DOTween.Call(entry.Value);
            }
            if (time >= _duration) Complete();
        }
    }

    public static class DOTween
    {
        private static readonly List<Tween> _tweens = new List<Tween>();

        internal static void Add(Tween tween) { _tweens.Add(tween); }

        internal static void Call(TweenCallback callback)
        {
            if (callback == null) return;
            try
            {
                callback();
            }
            catch (Exception e)
            {
                Debug.LogException(e);
            }
        }

        /// <summary>
        /// Called by the engine once a frame.
        /// </summary>
        internal static void Step(float deltaTime)
        {
            foreach (Tween tween in _tweens.ToArray())
            {
                if (tween.Nested || tween.Killed || tween.Completed) continue;
                if (!tween.TargetAlive)
                {
                    tween.Kill();
                    continue;
                }
                if (!tween.Started && tween.Delay > 0)
                {
                    tween.Delay -= deltaTime;
                    continue;
                }
                tween.GoTo(tween.Started ? tween.Elapsed + deltaTime : 0);
            }
            _tweens.RemoveAll(t => t.Nested || t.Killed || t.Completed);
        }

        internal static void Reset() { _tweens.Clear(); }

        public static Sequence Sequence()
        {
            Sequence sequence = new Sequence();
            Add(sequence);
            return sequence;
        }

        public static Tweener To(DOGetter<float> getter, DOSetter<float> setter, float endValue, float duration)
        {
            return Tweens.Make(null, duration, () => getter(), (start, t) => setter(start + (endValue - start) * t));
        }

        public static int Kill(object id)
        {
            Tween[] killed = _tweens.Where(t => Equals(t.Id, id) && !t.Killed).ToArray();
            foreach (Tween tween in killed) tween.Kill();
            return killed.Length;
        }
    }

    public static class TweenSettingsExtensions
    {
        public static T SetEase<T>(this T tween, Ease ease) where T : Tween
        {
            // In this stub a Sequence ignores its ease and always plays on a linear timeline.
            // DOTween applies an ease set on a Sequence to the whole timeline.
            if (tween is Tweener tweener) tweener.EaseType = ease;
            return tween;
        }

        public static T SetId<T>(this T tween, object id) where T : Tween
        {
            tween.Id = id;
            return tween;
        }

        public static T SetDelay<T>(this T tween, float delay) where T : Tween
        {
            tween.Delay = delay;
            return tween;
        }

        public static T OnStart<T>(this T tween, TweenCallback action) where T : Tween
        {
            tween.OnStartCallback = action;
            return tween;
        }

        public static T OnComplete<T>(this T tween, TweenCallback action) where T : Tween
        {
            tween.OnCompleteCallback = action;
            return tween;
        }
    }

    /// <summary>
    /// The DO... shortcuts on engine objects.
    /// </summary>
    public static class Tweens
    {
        internal static Tweener Make(Object target, float duration, Func<float> takeStart, Action<float, float> apply)
        {
            Tweener tweener = new Tweener(target, duration, takeStart, apply);
            DOTween.Add(tweener);
            return tweener;
        }

        private static Tweener Move(Transform target, float duration, Func<Vector3> get, Action<Vector3> set, Vector3 end)
        {
            Vector3 start = Vector3.zero;
            return Make(target, duration, () => { start = get(); return 0; }, (s, t) => set(Vector3.Lerp(start, end, t)));
        }

        public static Tweener DOMove(this Transform target, Vector3 endValue, float duration)
        {
            return Move(target, duration, () => target.position, v => target.position = v, endValue);
        }

        public static Tweener DOMoveY(this Transform target, float endValue, float duration)
        {
            return Make(target, duration, () => target.position.y, (s, t) => target.position = new Vector3(target.position.x, s + (endValue - s) * t, target.position.z));
        }

        public static Tweener DOLocalMoveX(this Transform target, float endValue, float duration)
        {
            return Make(target, duration, () => target.localPosition.x, (s, t) => target.localPosition = new Vector3(s + (endValue - s) * t, target.localPosition.y, target.localPosition.z));
        }

        public static Tweener DOLocalMoveY(this Transform target, float endValue, float duration)
        {
            return Make(target, duration, () => target.localPosition.y, (s, t) => target.localPosition = new Vector3(target.localPosition.x, s + (endValue - s) * t, target.localPosition.z));
        }

        public static Tweener DOScale(this Transform target, Vector3 endValue, float duration)
        {
            return Move(target, duration, () => target.localScale, v => target.localScale = v, endValue);
        }

        /// <summary>
        /// Turns each angle the short way round.
        /// </summary>
        public static Tweener DOLocalRotate(this Transform target, Vector3 endValue, float duration)
        {
            Vector3 start = Vector3.zero;
            return Make(target, duration, () => { start = target.localRotation.eulerAngles; return 0; }, (s, t) =>
                target.localRotation = Quaternion.Euler(Turn(start.x, endValue.x, t), Turn(start.y, endValue.y, t), Turn(start.z, endValue.z, t)));
        }

        private static float Turn(float from, float to, float t)
        {
            float delta = ((to - from) % 360 + 540) % 360 - 180;
            return from + delta * t;
        }

        /// <summary>
        /// Random offsets that shrink to nothing, back at the start position at the end.
        /// </summary>
        public static Tweener DOShakePosition(this Camera target, float duration, float strength, int vibrato, float randomness, bool snapping)
        {
            // This stub ignores vibrato and randomness and picks a new random offset on every
            // frame. In DOTween, vibrato sets how many shakes happen and randomness sets how far
            // their direction may vary.
            Transform transform = target.transform;
            Vector3 start = Vector3.zero;
            return Make(target, duration, () => { start = transform.position; return 0; }, (s, t) =>
            {
                float amount = strength * (1 - t);
                Vector3 offset = t >= 1 ? Vector3.zero : new Vector3(UnityEngine.Random.Range(-amount, amount), UnityEngine.Random.Range(-amount, amount), 0);
                if (snapping) offset = new Vector3((float)Math.Round(offset.x), (float)Math.Round(offset.y), 0);
                transform.position = start + offset;
            });
        }

        public static Tweener DOFade(this Graphic target, float endValue, float duration)
        {
            return Make(target, duration, () => target.color.a, (s, t) => target.color = new Color(target.color.r, target.color.g, target.color.b, s + (endValue - s) * t));
        }

        public static Tweener DOFade(this SpriteRenderer target, float endValue, float duration)
        {
            return Make(target, duration, () => target.color.a, (s, t) => target.color = new Color(target.color.r, target.color.g, target.color.b, s + (endValue - s) * t));
        }

        public static Tweener DOFade(this CanvasGroup target, float endValue, float duration)
        {
            return Make(target, duration, () => target.alpha, (s, t) => target.alpha = s + (endValue - s) * t);
        }
    }
}
