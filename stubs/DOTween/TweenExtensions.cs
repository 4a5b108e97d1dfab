// Small working replacement for DOTween's chaining settings and controls on tweens
// (TweenSettingsExtensions, TweenExtensions): the ones the game's scripts call.
namespace DG.Tweening {
    public static class TweenSettingsExtensions {
        public static T SetEase<T>(this T t, Ease ease) where T : Tween {
            if (t != null) t.ease = ease;
            return t;
        }

        // loops -1 repeats forever; Yoyo plays every other loop backwards.
        public static T SetLoops<T>(this T t, int loops, LoopType loopType = LoopType.Restart) where T : Tween {
            if (t == null || t.started) return t;
            t.loops = loops < 0 ? -1 : (loops == 0 ? 1 : loops);
            t.loopType = loopType;
            return t;
        }

        // true: the tween runs on unscaled time, so it goes on while Time.timeScale is 0.
        public static T SetUpdate<T>(this T t, bool isIndependentUpdate) where T : Tween {
            if (t != null) t.ignoreTimeScale = isIndependentUpdate;
            return t;
        }

        // The object DOTween.Kill(target) and IsTweening look tweens up by.
        public static T SetTarget<T>(this T t, object target) where T : Tween {
            if (t != null) t.target = target;
            return t;
        }

        public static Sequence Append(this Sequence s, Tween t) {
            if (s != null && s.active && !s.started) s.AppendTween(t);
            return s;
        }
    }

    public static class TweenExtensions {
        public static T Play<T>(this T t) where T : Tween {
            if (t != null && t.active) t.playing = true;
            return t;
        }

        public static T Pause<T>(this T t) where T : Tween {
            if (t != null && t.active) t.playing = false;
            return t;
        }

        // Rewinds to the start (delay included) and plays.
        public static void Restart(this Tween t) {
            if (t != null) t.DoRestart();
        }

        public static bool IsPlaying(this Tween t) {
            return t != null && t.active && t.playing;
        }

        public static void Kill(this Tween t, bool complete = false) {
            if (t != null && !t.sequenced) t.DoKill(complete);
        }
    }
}
