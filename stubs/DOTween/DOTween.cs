// Stand-in for the DOTween library, written for this project so its scripts build and run
// on .NET without Unity. It only has the members the game calls. Tweens are linear and run
// in scaled time, driven by a hidden "[DOTween]" GameObject.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    public enum LogBehaviour
    {
        ErrorsOnly
    }

    public enum LoopType
    {
        Restart,
        Yoyo
    }

    // Base of every tween and sequence.
    public abstract class Tween
    {
        internal UnityEngine.Object target;
        internal bool hasTarget;
        internal int loops = 1;
        internal LoopType loopType = LoopType.Restart;
        internal bool isRelative;
        internal Sequence owner;
        internal bool started;
        internal bool killed;
        float elapsed;

        // Length of one loop, in seconds.
        internal abstract float LoopDuration { get; }

        // Reads the start values (called once, on the first tick).
        internal virtual void Startup()
        {
        }

        // Sets the values for a position inside one loop, in seconds.
        internal abstract void Apply(float loopTime);

        // True when the tween can no longer do anything (its target was destroyed).
        internal virtual bool IsDead
        {
            get { return killed || (hasTarget && target == null); }
        }

        // Length with loops included; endless loops give infinity.
        public float Duration()
        {
            if (loops == 0)
            {
                return LoopDuration;
            }
            return loops < 0 ? float.PositiveInfinity : LoopDuration * loops;
        }

        // Length it takes inside a sequence (endless loops count once there).
        internal float SpanInSequence
        {
            get { return LoopDuration * Math.Max(loops, 1); }
        }

        // Moves the tween on by dt seconds; returns true once it is finished or dead.
        internal bool Tick(float dt)
        {
            elapsed += dt;
            return Goto(elapsed);
        }

        // Puts the tween at a time from its start (loops included); returns true once finished or dead.
        internal bool Goto(float time)
        {
            if (IsDead)
            {
                killed = true;
                return true;
            }
            if (!started)
            {
                started = true;
                Startup();
            }
            float d = LoopDuration;
            int count = loops;
            if (count == 0 || (count < 0 && owner != null))
            {
                count = 1;
            }
            bool done = d <= 0 || (count > 0 && time >= d * count);
            int loop;
            float pos;
            if (done)
            {
                loop = Math.Max(count - 1, 0);
                pos = d;
            }
            else
            {
                loop = (int)(time / d);
                pos = time - loop * d;
            }
            if (loopType == LoopType.Yoyo && loop % 2 == 1)
            {
                pos = d - pos;
            }
            Apply(pos);
            return done;
        }
    }

    // A tween of a single value.
    public abstract class Tweener : Tween
    {
    }

    // Tweens a value of type T through a getter and a setter.
    internal sealed class ValueTween<T> : Tweener
    {
        readonly Func<T> getter;
        readonly Action<T> setter;
        readonly T endValue;
        readonly float duration;
        readonly Func<T, T, float, T> lerp;
        readonly Func<T, T, T> add;
        internal Func<T, T, T> fixEnd; // optional: adjusts the end from (start, end)
        T from;
        T to;

        internal ValueTween(UnityEngine.Object target, bool hasTarget, Func<T> getter, Action<T> setter,
            T endValue, float duration, Func<T, T, float, T> lerp, Func<T, T, T> add)
        {
            this.target = target;
            this.hasTarget = hasTarget;
            this.getter = getter;
            this.setter = setter;
            this.endValue = endValue;
            this.duration = duration;
            this.lerp = lerp;
            this.add = add;
        }

        internal override float LoopDuration
        {
            get { return Math.Max(duration, 0f); }
        }

        internal override void Startup()
        {
            from = getter();
            to = isRelative ? add(from, endValue) : endValue;
            if (fixEnd != null && !isRelative)
            {
                to = fixEnd(from, to);
            }
        }

        internal override void Apply(float loopTime)
        {
            float t = duration > 0 ? Math.Clamp(loopTime / duration, 0f, 1f) : 1f;
            setter(lerp(from, to, t));
        }
    }

    // A timeline of tweens; the tweens in it are driven by the sequence only.
    // Each one reads its start values when the sequence first reaches it.
    public sealed class Sequence : Tween
    {
        readonly List<Tween> children = new List<Tween>(); // kept sorted by start time
        readonly List<float> starts = new List<float>();
        float lastAppend;

        // Adds a tween after the current end.
        public Sequence Append(Tween t)
        {
            lastAppend = LoopDuration;
            return Insert(lastAppend, t);
        }

        // Adds a tween at the start of the last appended one.
        public Sequence Join(Tween t)
        {
            return Insert(lastAppend, t);
        }

        // Adds a tween at a given time.
        public Sequence Insert(float atPosition, Tween t)
        {
            DOTween.Adopt(t, this);
            int i = 0;
            while (i < starts.Count && starts[i] <= atPosition)
            {
                i++;
            }
            children.Insert(i, t);
            starts.Insert(i, atPosition);
            return this;
        }

        internal override float LoopDuration
        {
            get
            {
                float end = 0f;
                for (int i = 0; i < children.Count; i++)
                {
                    end = Math.Max(end, starts[i] + children[i].SpanInSequence);
                }
                return end;
            }
        }

        internal override bool IsDead
        {
            get { return killed || (children.Count > 0 && children.TrueForAll(c => c.killed)); }
        }

        internal override void Apply(float loopTime)
        {
            // Tweens not reached yet go back to their start, latest first, so earlier ones win.
            for (int i = children.Count - 1; i >= 0; i--)
            {
                if (starts[i] > loopTime && children[i].started)
                {
                    children[i].Goto(0f);
                }
            }
            // Reached tweens in time order, so the latest one wins.
            for (int i = 0; i < children.Count; i++)
            {
                if (starts[i] <= loopTime)
                {
                    children[i].Goto(Math.Min(loopTime - starts[i], children[i].SpanInSequence));
                }
            }
        }
    }

    public static class DOTween
    {
        static readonly List<Tween> active = new List<Tween>();
        static DOTweenDriver driver;

        // Settings are ignored; this only makes sure the driver exists.
        public static void Init(bool recycleAllByDefault = false, bool useSafeMode = true,
            LogBehaviour logBehaviour = LogBehaviour.ErrorsOnly)
        {
            EnsureDriver();
        }

        public static Sequence Sequence()
        {
            var s = new Sequence();
            Add(s);
            return s;
        }

        public static Tweener To(Func<Vector3> getter, Action<Vector3> setter, Vector3 endValue, float duration)
        {
            return Add(Vectors(null, false, getter, setter, endValue, duration));
        }

        internal static ValueTween<float> Floats(UnityEngine.Object target, Func<float> getter, Action<float> setter,
            float endValue, float duration)
        {
            return new ValueTween<float>(target, true, getter, setter, endValue, duration,
                (a, b, t) => a + (b - a) * t, (a, b) => a + b);
        }

        internal static ValueTween<Vector3> Vectors(UnityEngine.Object target, bool hasTarget, Func<Vector3> getter,
            Action<Vector3> setter, Vector3 endValue, float duration)
        {
            return new ValueTween<Vector3>(target, hasTarget, getter, setter, endValue, duration,
                (a, b, t) => a + (b - a) * t, (a, b) => a + b);
        }

        // Registers a new tween with the driver.
        internal static T Add<T>(T t) where T : Tween
        {
            EnsureDriver();
            active.Add(t);
            return t;
        }

        // Hands a tween over to a sequence.
        internal static void Adopt(Tween t, Sequence s)
        {
            active.Remove(t);
            t.owner = s;
        }

        // Called every frame by the driver.
        internal static void Tick(float dt)
        {
            foreach (Tween t in active.ToArray())
            {
                if (t.owner == null && t.Tick(dt))
                {
                    active.Remove(t);
                }
            }
        }

        // Creates the driver object, again if it was destroyed.
        static void EnsureDriver()
        {
            if (driver == null)
            {
                var go = new GameObject("[DOTween]");
                driver = go.AddComponent<DOTweenDriver>();
                UnityEngine.Object.DontDestroyOnLoad(go);
            }
        }
    }

    // Ticks all tweens once a frame.
    public sealed class DOTweenDriver : MonoBehaviour
    {
        void Update()
        {
            DOTween.Tick(Time.deltaTime);
        }
    }

    public static class TweenSettingsExtensions
    {
        // The end value becomes start + end value.
        public static T SetRelative<T>(this T t) where T : Tween
        {
            t.isRelative = true;
            return t;
        }

        // loops = -1 repeats forever.
        public static T SetLoops<T>(this T t, int loops, LoopType loopType = LoopType.Restart) where T : Tween
        {
            t.loops = loops;
            t.loopType = loopType;
            return t;
        }
    }

    public static class ShortcutExtensions
    {
        public static Tweener DOFade(this SpriteRenderer target, float endValue, float duration)
        {
            return Fade(target, () => target.color, c => target.color = c, endValue, duration);
        }

        public static Tweener DOFade(this UnityEngine.UI.Image target, float endValue, float duration)
        {
            return Fade(target, () => target.color, c => target.color = c, endValue, duration);
        }

        // Tweens only the alpha of a colour, keeping its other channels.
        static Tweener Fade(UnityEngine.Object target, Func<Color> get, Action<Color> set, float endValue, float duration)
        {
            return DOTween.Add(DOTween.Floats(target, () => get().a,
                a => { Color c = get(); c.a = a; set(c); }, endValue, duration));
        }

        public static Tweener DOMove(this Transform target, Vector3 endValue, float duration)
        {
            return DOTween.Add(DOTween.Vectors(target, true, () => target.position,
                v => target.position = v, endValue, duration));
        }

        public static Tweener DOMoveX(this Transform target, float endValue, float duration)
        {
            return DOTween.Add(DOTween.Floats(target, () => target.position.x,
                x => { Vector3 p = target.position; p.x = x; target.position = p; }, endValue, duration));
        }

        public static Tweener DOMoveY(this Transform target, float endValue, float duration)
        {
            return DOTween.Add(DOTween.Floats(target, () => target.position.y,
                y => { Vector3 p = target.position; p.y = y; target.position = p; }, endValue, duration));
        }

        // Tweens the euler angles; an absolute end takes the short way round on each axis.
        public static Tweener DORotate(this Transform target, Vector3 endValue, float duration)
        {
            var t = DOTween.Vectors(target, true, () => target.eulerAngles,
                v => target.eulerAngles = v, endValue, duration);
            t.fixEnd = (a, b) => new Vector3(a.x + Mathf.DeltaAngle(a.x, b.x), a.y + Mathf.DeltaAngle(a.y, b.y),
                a.z + Mathf.DeltaAngle(a.z, b.z));
            return DOTween.Add(t);
        }

        public static Tweener DOScale(this Transform target, Vector3 endValue, float duration)
        {
            return DOTween.Add(DOTween.Vectors(target, true, () => target.localScale,
                v => target.localScale = v, endValue, duration));
        }

        public static Tweener DOScaleY(this Transform target, float endValue, float duration)
        {
            return DOTween.Add(DOTween.Floats(target, () => target.localScale.y,
                y => { Vector3 s = target.localScale; s.y = y; target.localScale = s; }, endValue, duration));
        }
    }
}
