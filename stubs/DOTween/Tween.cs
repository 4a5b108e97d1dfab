// Small working replacement for DOTween's tween types (DG.Tweening): Tween, Tweener, Sequence and
// the callback/getter/setter delegates. Tweens are advanced by TweenManager on the stand-in
// engine's frame loop (UnityEngine.Engine.Tweens).
using System;
using System.Collections.Generic;

namespace DG.Tweening {
    public delegate void TweenCallback();
    public delegate void TweenCallback<in T>(T value);
    public delegate T DOGetter<out T>();
    public delegate void DOSetter<in T>(T pNewValue);

    public abstract class Tween {
        // Slack when comparing accumulated frame time with a delay or duration (float rounding).
        internal const double Eps = 1e-6;

        internal object target;
        internal bool active = true;
        internal bool playing = true;
        internal bool started;
        internal bool sequenced;
        internal bool ignoreTimeScale;
        internal float delay;
        internal double delayElapsed;
        internal float duration;
        internal double elapsed;
        internal int loops = 1;
        internal LoopType loopType = LoopType.Restart;
        internal Ease ease;
        internal int currentLoop;
        internal TweenCallback onComplete;

        internal Tween(Ease defaultEase) {
            ease = defaultEase;
        }

        // Reads start values; called once, on the first update after the delay.
        internal abstract void Startup();
        // Shows the tween at forward time 0..duration within one loop.
        internal abstract void Render(double time);

        internal bool TargetDestroyed {
            get { return target is UnityEngine.Object o && o == null; }
        }

        internal float EasedProgress(double time) {
            if (duration <= 0) return 1f;
            return EaseCurves.Evaluate(ease, time / duration);
        }

        // One frame: dt is already the scaled or unscaled delta this tween runs on.
        internal void Advance(double dt) {
            if (delayElapsed < delay) {
                delayElapsed += dt;
                if (delayElapsed < delay - Eps) return;
                dt = Math.Max(0, delayElapsed - delay);
                delayElapsed = delay;
            }
            if (!started) {
                started = true;
                Startup();
            }
            elapsed += dt;
            GotoElapsed();
        }

        void GotoElapsed() {
            bool infinite = loops < 0;
            if (duration <= 0 || (!infinite && elapsed >= loops * (double)duration - Eps)) {
                int last = infinite ? currentLoop : loops - 1;
                if (last != currentLoop) {
                    RenderLoop(currentLoop, duration);
                    currentLoop = last;
                }
                RenderLoop(last, duration);
                Finish(true);
                return;
            }
            int loop = (int)Math.Floor(elapsed / duration);
            double pos = elapsed - loop * (double)duration;
            if (loop != currentLoop) {
                // Close the loop that was playing, then open the new one (Restart rewinds here).
                RenderLoop(currentLoop, duration);
                RenderLoop(loop, 0);
                currentLoop = loop;
            }
            RenderLoop(loop, pos);
        }

        void RenderLoop(int loop, double pos) {
            bool backwards = loopType == LoopType.Yoyo && (loop & 1) == 1;
            Render(backwards ? duration - pos : pos);
        }

        internal void Finish(bool fireComplete) {
            active = false;
            playing = false;
            if (fireComplete && onComplete != null) onComplete();
        }

        internal void DoKill(bool complete) {
            if (!active) return;
            if (complete) {
                if (!started) {
                    started = true;
                    Startup();
                }
                int last = loops < 0 ? currentLoop : loops - 1;
                elapsed = (last + 1) * (double)duration;
                RenderLoop(last, duration);
                Finish(true);
            }
            else {
                Finish(false);
            }
        }

        internal void DoRestart() {
            if (!active) return;
            if (started) {
                currentLoop = 0;
                RenderLoop(0, 0);
            }
            elapsed = 0;
            currentLoop = 0;
            delayElapsed = 0;
            playing = true;
        }
    }

    public class Tweener : Tween {
        readonly Func<Action<float>> startup;
        Action<float> apply;

        // startup runs on the first update: it reads the start values and returns the setter that
        // takes the eased progress (0 = start, 1 = end; eases like OutBack go beyond).
        internal Tweener(object target, float duration, Func<Action<float>> startup) : base(Ease.OutQuad) {
            this.target = target;
            this.duration = duration;
            this.startup = startup;
            TweenManager.Add(this);
        }

        internal override void Startup() {
            apply = startup();
        }

        internal override void Render(double time) {
            apply?.Invoke(EasedProgress(time));
        }
    }

    public sealed class Sequence : Tween {
        sealed class Child {
            internal Tween tween;
            internal double start;
            internal double End { get { return start + tween.duration; } }
        }

        readonly List<Child> children = new List<Child>();
        double position;

        internal Sequence() : base(Ease.Linear) {
            TweenManager.Add(this);
        }

        internal void AppendTween(Tween t) {
            if (t == null || t.sequenced || !t.active) return;
            t.sequenced = true;
            TweenManager.Remove(t);
            children.Add(new Child { tween = t, start = duration });
            duration += t.duration;
        }

        internal override void Startup() { }

        internal override void Render(double time) {
            Goto(EasedProgress(time) * (double)duration);
        }

        // Moves the timeline to pos: going forward the children that the span touches are shown in
        // order, going back in reverse order, so the right child has the last word on a property.
        void Goto(double pos) {
            if (pos >= position) {
                for (int i = 0; i < children.Count; i++) {
                    Child c = children[i];
                    if (c.start <= pos && c.End >= position) RenderChild(c, pos);
                }
            }
            else {
                for (int i = children.Count - 1; i >= 0; i--) {
                    Child c = children[i];
                    if (c.start <= position && c.End >= pos) RenderChild(c, pos);
                }
            }
            position = pos;
        }

        static void RenderChild(Child c, double pos) {
            Tween t = c.tween;
            if (!t.active || t.TargetDestroyed) return;
            if (!t.started) {
                t.started = true;
                t.Startup();
            }
            t.Render(Math.Min(Math.Max(pos - c.start, 0), t.duration));
        }
    }
}
