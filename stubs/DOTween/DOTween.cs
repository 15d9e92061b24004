// Stand-in for DOTween (DG.Tweening): tweens that run on the engine's frame loop, with easing, loops, delays, ids, callbacks.
using System;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening.Core;
using Object = UnityEngine.Object;

namespace DG.Tweening
{
    public delegate void TweenCallback();
    public delegate T DOGetter<out T>();
    public delegate void DOSetter<in T>(T value);

    public enum LoopType { Restart, Yoyo }
    /// <summary>
    /// This stub's Ease lists only these curves, whereas DOTween's Ease also includes cubic, quart,
    /// quint, circ, bounce, flash and more.
    /// </summary>
    public enum Ease { Unset, Linear, InSine, OutSine, InOutSine, InQuad, OutQuad, InOutQuad, InExpo, OutExpo, InOutExpo, InBack, OutBack, OutElastic }

    public abstract class Tween
    {
        public object id, target;
        internal Object owner;                    // a Unity object whose destruction stops the tween (setter's owner)
        internal float duration, delay, elapsed;
        internal int loops = 1, completedLoops;
        internal LoopType loopType = LoopType.Restart;
        internal Ease ease = DOTween.defaultEaseType;
        internal bool independent = DOTween.defaultTimeScaleIndependent, playing = true, active = true, started;
        internal TweenCallback onUpdate, onStepComplete, onComplete;

        public void Pause() => playing = false;
        public void Play() => playing = true;
        public bool IsActive() => active;
        public void Kill(bool complete = false) { if (complete) Complete(); active = false; }
        public void Complete()
        {
            if (!active || loops < 0) return;
            if (!started) { started = true; Startup(); }
            completedLoops = loops; elapsed = 0; Apply(LegEndPosition(loops - 1));
            Call(onUpdate); Call(onComplete); active = false;
        }

        internal abstract void Startup();
        internal abstract void Apply(float easedPosition);
        float LegEndPosition(int leg) => loopType == LoopType.Yoyo && leg % 2 == 1 ? 0f : 1f;

        bool Alive() => !(target is Object t && t == null) && !(owner is Object o && o == null);

        internal void Update(float dt)
        {
            if (!active || !playing) return;
            if (!Alive()) { active = false; return; }
            if (delay > 0) { delay -= dt; if (delay > 1e-4f) return; dt = Math.Max(-delay, 0); delay = 0; }
            int steps = 0; bool done = false;
            try
            {
                if (!started) { started = true; Startup(); }
                elapsed += dt;
                while (elapsed >= duration - 1e-4f)   // the tolerance absorbs float drift of summed frame times
                {
                    completedLoops++; steps++;
                    elapsed = duration > 0 ? Math.Max(elapsed - duration, 0) : 0;
                    if (loops >= 0 && completedLoops >= loops) { done = true; break; }
                    if (duration <= 0) break;
                }
                if (done) Apply(LegEndPosition(completedLoops - 1));
                else
                {
                    float p = duration > 0 ? elapsed / duration : 1f;
                    bool back = loopType == LoopType.Yoyo && completedLoops % 2 == 1;
                    Apply(Easing.Evaluate(ease, back ? 1f - p : p));
                }
            }
            catch (Exception e) { Debug.LogWarning("DOTween: tween killed after an error in its target: " + e.Message); active = false; return; }
            Call(onUpdate);
            for (int i = 0; i < steps && active; i++) Call(onStepComplete);
            if (loops >= 0 && completedLoops >= loops && active) { active = false; Call(onComplete); }
        }

        static void Call(TweenCallback cb)
        {
            if (cb == null) return;
            try { cb(); } catch (Exception e) { Debug.LogWarning("DOTween: an error inside a tween callback: " + e); }
        }
    }

    public abstract class Tweener : Tween
    {
        internal abstract void SetFrom();
    }

    public static class DOTween
    {
        public static Ease defaultEaseType = Ease.OutQuad;
        public static bool defaultTimeScaleIndependent;
        static readonly List<Tween> tweens = new List<Tween>();

        internal static void Add(Tween t)
        {
            Engine.PerFrame -= Update;   // keeps exactly one subscription
            Engine.PerFrame += Update;
            tweens.Add(t);
        }

        static void Update()
        {
            // In this stub, frames advance by Unity's deltaTime or unscaledDeltaTime alone,
            // whereas DOTween also multiplies by its global DOTween.timeScale and by each tween's
            // own timeScale.
            foreach (var t in tweens.ToArray()) t.Update(t.independent ? Time.unscaledDeltaTime : Time.deltaTime);
            tweens.RemoveAll(t => !t.active);
        }

        internal static float Lerp(float a, float b, float t) => a + (b - a) * t;
        internal static Vector3 Lerp(Vector3 a, Vector3 b, float t) => new Vector3(Lerp(a.x, b.x, t), Lerp(a.y, b.y, t), Lerp(a.z, b.z, t));
        internal static Color Lerp(Color a, Color b, float t) => new Color(Lerp(a.r, b.r, t), Lerp(a.g, b.g, t), Lerp(a.b, b.b, t), Lerp(a.a, b.a, t));

        public static TweenerCore<float> To(DOGetter<float> getter, DOSetter<float> setter, float endValue, float duration)
            => new TweenerCore<float>(getter, setter, endValue, duration, Lerp) { owner = setter.Target as Object };
        public static TweenerCore<Vector3> To(DOGetter<Vector3> getter, DOSetter<Vector3> setter, Vector3 endValue, float duration)
            => new TweenerCore<Vector3>(getter, setter, endValue, duration, Lerp) { owner = setter.Target as Object };
        public static TweenerCore<Color> To(DOGetter<Color> getter, DOSetter<Color> setter, Color endValue, float duration)
            => new TweenerCore<Color>(getter, setter, endValue, duration, Lerp) { owner = setter.Target as Object };
        // Tweens only the alpha; the colour's other channels are read back each step.
        public static TweenerCore<float> ToAlpha(DOGetter<Color> getter, DOSetter<Color> setter, float endValue, float duration)
            => new TweenerCore<float>(() => getter().a, a => { var c = getter(); c.a = a; setter(c); }, endValue, duration, Lerp) { owner = setter.Target as Object };

        static int Each(object targetOrId, Action<Tween> action)
        {
            int n = 0;
            foreach (var t in tweens.ToArray())
                if (t.active && targetOrId != null && (targetOrId.Equals(t.target) || targetOrId.Equals(t.id))) { action(t); n++; }
            return n;
        }
        public static int Pause(object targetOrId) => Each(targetOrId, t => t.Pause());
        public static int Kill(object targetOrId, bool complete = false) => Each(targetOrId, t => t.Kill(complete));
        public static int KillAll() { int n = tweens.Count; foreach (var t in tweens) t.active = false; tweens.Clear(); return n; }
    }

    static class Easing
    {
        const float C1 = 1.70158f, C3 = C1 + 1f;
        public static float Evaluate(Ease e, float t)
        {
            double x = t;
            switch (e)
            {
                case Ease.Linear: return t;
                case Ease.InSine: return (float)(1 - Math.Cos(x * Math.PI / 2));
                case Ease.OutSine: return (float)Math.Sin(x * Math.PI / 2);
                case Ease.InOutSine: return (float)(-(Math.Cos(Math.PI * x) - 1) / 2);
                case Ease.InQuad: return t * t;
                case Ease.InOutQuad: return t < 0.5f ? 2 * t * t : 1 - (2 - 2 * t) * (2 - 2 * t) / 2;
                case Ease.InExpo: return t <= 0 ? 0 : (float)Math.Pow(2, 10 * x - 10);
                case Ease.OutExpo: return t >= 1 ? 1 : (float)(1 - Math.Pow(2, -10 * x));
                case Ease.InOutExpo: return t <= 0 ? 0 : t >= 1 ? 1 : t < 0.5f ? (float)(Math.Pow(2, 20 * x - 10) / 2) : (float)((2 - Math.Pow(2, -20 * x + 10)) / 2);
                case Ease.InBack: return C3 * t * t * t - C1 * t * t;
                case Ease.OutBack: return 1 + C3 * (t - 1) * (t - 1) * (t - 1) + C1 * (t - 1) * (t - 1);
                case Ease.OutElastic: return t <= 0 ? 0 : t >= 1 ? 1 : (float)(Math.Pow(2, -10 * x) * Math.Sin((x * 10 - 0.75) * (2 * Math.PI / 3)) + 1);
                default: return 1 - (1 - t) * (1 - t);   // OutQuad, also for Unset
            }
        }
    }

    public static class TweenSettingsExtensions
    {
        public static T SetEase<T>(this T t, Ease ease) where T : Tween { t.ease = ease == Ease.Unset ? DOTween.defaultEaseType : ease; return t; }
        /// <summary>
        /// In DOTween, loops set after a tween has started are ignored, but this stub applies them
        /// at any time; any negative count becomes infinite and zero becomes one loop.
        /// </summary>
        public static T SetLoops<T>(this T t, int loops) where T : Tween { t.loops = loops < 0 ? -1 : loops == 0 ? 1 : loops; return t; }
        public static T SetLoops<T>(this T t, int loops, LoopType loopType) where T : Tween { t.loopType = loopType; return t.SetLoops(loops); }
        /// <summary>
        /// DOTween ignores a delay set after the tween has started, but this stub stores it at
        /// once, so a later delay still holds a running tween until the delay runs out.
        /// </summary>
        public static T SetDelay<T>(this T t, float delay) where T : Tween { t.delay = delay; return t; }
        public static T SetId<T>(this T t, object id) where T : Tween { t.id = id; return t; }
        public static T SetTarget<T>(this T t, object target) where T : Tween { t.target = target; return t; }
        public static T From<T>(this T t) where T : Tweener { t.SetFrom(); return t; }
        public static T OnUpdate<T>(this T t, TweenCallback action) where T : Tween { t.onUpdate = action; return t; }
        public static T OnStepComplete<T>(this T t, TweenCallback action) where T : Tween { t.onStepComplete = action; return t; }
        public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween { t.onComplete = action; return t; }
    }
}

namespace DG.Tweening.Core
{
    public sealed class TweenerCore<T> : Tweener
    {
        readonly DOGetter<T> getter; readonly DOSetter<T> setter; readonly Func<T, T, float, T> lerp;
        internal T startValue, endValue;
        bool from;
        internal TweenerCore(DOGetter<T> getter, DOSetter<T> setter, T endValue, float duration, Func<T, T, float, T> lerp)
        {
            this.getter = getter; this.setter = setter; this.endValue = endValue; this.duration = duration; this.lerp = lerp;
            DOTween.Add(this);
        }
        internal override void Startup() { if (!from) startValue = getter(); }
        internal override void Apply(float t) => setter(lerp(startValue, endValue, t));
        internal override void SetFrom()
        {
            var current = getter();
            startValue = endValue; endValue = current; from = true;
            setter(startValue);
        }
    }
}
