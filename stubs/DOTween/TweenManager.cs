// Small working replacement for DOTween's tween engine: keeps the live tweens and advances them on
// the stand-in engine's frame loop (UnityEngine.Engine.Tweens, after coroutines, before LateUpdate).
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening {
    internal static class TweenManager {
        static readonly List<Tween> tweens = new List<Tween>();
        static bool hooked;

        internal static void Add(Tween t) {
            if (!hooked) {
                hooked = true;
                Engine.Tweens += Update;
                Engine.OnReset += Clear;
            }
            tweens.Add(t);
        }

        internal static void Remove(Tween t) {
            tweens.Remove(t);
        }

        // The live top-level tweens (not the ones nested in a sequence).
        internal static IEnumerable<Tween> Active {
            get {
                foreach (Tween t in tweens) {
                    if (t.active) yield return t;
                }
            }
        }

        static void Update(float dt, float unscaledDt) {
            // A snapshot: tweens killed meanwhile are skipped, tweens created meanwhile (in a
            // callback) start on the next frame.
            Tween[] now = tweens.ToArray();
            foreach (Tween t in now) {
                if (!t.active || !t.playing || t.sequenced) continue;
                if (t.TargetDestroyed) {
                    t.Finish(false);
                    continue;
                }
                try {
                    t.Advance(t.ignoreTimeScale ? unscaledDt : dt);
                }
                catch (Exception e) {
                    // Like DOTween's safe mode: a failing tween or callback is logged and dropped.
                    t.active = false;
                    Debug.LogError("DOTween: a tween failed and was killed: " + e);
                }
            }
            tweens.RemoveAll(t => !t.active);
        }

        static void Clear() {
            foreach (Tween t in tweens) t.active = false;
            tweens.Clear();
        }
    }

    public static class DOTween {
        public static Tweener To(DOGetter<float> getter, DOSetter<float> setter, float endValue, float duration) {
            return new Tweener(null, duration, () => {
                float start = getter();
                return e => setter(ShortcutExtensions.Lerp(start, endValue, e));
            });
        }

        public static Sequence Sequence() {
            return new Sequence();
        }

        // Kills the live tweens whose target is targetOrId; returns how many.
        public static int Kill(object targetOrId, bool complete = false) {
            if (targetOrId == null) return 0;
            var found = new List<Tween>();
            foreach (Tween t in TweenManager.Active) {
                if (ReferenceEquals(t.target, targetOrId)) found.Add(t);
            }
            foreach (Tween t in found) t.DoKill(complete);
            return found.Count;
        }

        public static bool IsTweening(object targetOrId, bool alsoCheckIfIsPlaying = false) {
            if (targetOrId == null) return false;
            foreach (Tween t in TweenManager.Active) {
                if (ReferenceEquals(t.target, targetOrId) && (!alsoCheckIfIsPlaying || t.playing)) return true;
            }
            return false;
        }
    }

    public static class DOVirtual {
        // The callback fires once delay seconds have passed (unscaled time unless ignoreTimeScale is false).
        public static Tween DelayedCall(float delay, TweenCallback callback, bool ignoreTimeScale = true) {
            Sequence s = new Sequence();
            s.delay = delay;
            s.onComplete = callback;
            s.ignoreTimeScale = ignoreTimeScale;
            return s;
        }

        public static Tweener Float(float from, float to, float duration, TweenCallback<float> onVirtualUpdate) {
            return new Tweener(null, duration, () => e => onVirtualUpdate(ShortcutExtensions.Lerp(from, to, e)));
        }

        public static Tweener Color(UnityEngine.Color from, UnityEngine.Color to, float duration, TweenCallback<UnityEngine.Color> onVirtualUpdate) {
            return new Tweener(null, duration, () => e => onVirtualUpdate(ShortcutExtensions.LerpColor(from, to, e)));
        }
    }
}
