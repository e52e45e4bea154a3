// Stand-in for the DOTween tweening package (DG.Tweening): DOTween.To tweens a float over game time; a hidden
// persistent object steps the tweens each frame, as the package does.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace DG.Tweening
{
    public enum LoopType { Restart, Yoyo }

    public class Tween
    {
        internal Func<float> getter;
        internal Action<float> setter;
        internal float from, to, duration, elapsed;
        internal int loops = 1, done;
        internal LoopType loopType;
        internal bool started;
        internal Action onStart, onComplete;

        public Tween OnStart(Action action) { onStart = action; return this; }
        public Tween OnComplete(Action action) { onComplete = action; return this; }
        public Tween SetLoops(int loops, LoopType loopType) { this.loops = loops; this.loopType = loopType; return this; }

        /// <summary>Eases out over the duration; false once the last loop is complete.</summary>
        internal bool Step(float deltaTime)
        {
            if (!started)
            {
                started = true;
                from = getter();
                onStart?.Invoke();
            }
            elapsed += deltaTime;
            var t = duration > 0 ? Math.Min(1, elapsed / duration) : 1;
            setter(from + (to - from) * (1 - (1 - t) * (1 - t)));
            if (t < 1)
                return true;
            if (++done < loops || loops < 0)
            {
                elapsed = 0;
                if (loopType == LoopType.Yoyo)
                    (from, to) = (to, from);
                return true;
            }
            onComplete?.Invoke();
            return false;
        }
    }

    public static class DOTween
    {
        static readonly List<Tween> tweens = new List<Tween>();
        static Runner runner;

        public static Tween To(Func<float> getter, Action<float> setter, float endValue, float duration)
        {
            if (!runner)
            {
                var go = new GameObject("[DOTween]");
                UnityEngine.Object.DontDestroyOnLoad(go);
                runner = go.AddComponent<Runner>();
            }
            var tween = new Tween { getter = getter, setter = setter, to = endValue, duration = duration };
            tweens.Add(tween);
            return tween;
        }

        class Runner : MonoBehaviour
        {
            void Update()
            {
                foreach (var tween in tweens.ToList())
                    if (!tween.Step(Time.deltaTime))
                        tweens.Remove(tween);
            }
        }
    }
}
