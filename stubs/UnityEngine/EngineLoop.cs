// Stand-in for Unity's player loop (a partial file of Engine): Step runs one frame in Unity's
// order, Reset drops every object and all static engine state (for tests).
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine {
    public static partial class Engine {
        internal enum Wait { Frame, Seconds, Realtime, EndOfFrame, Coroutine }

        internal static readonly List<Coroutine> s_coroutines = new List<Coroutine>();
        static bool s_inStep, s_inEndOfFrame;

        /// <summary>
        /// One frame: time, input, Start, FixedUpdate per fixed step, Update, coroutines, tweens,
        /// LateUpdate, end-of-frame coroutines, pending destroys.
        /// </summary>
        public static void Step(float dt) {
            if (s_inStep) throw new InvalidOperationException("Engine.Step called from inside a frame");
            s_inStep = true;
            try {
                Time.Advance(dt);
                Input.Update();
                RaiseAfterInput();
                RunStarts();
                if (Time.fixedDeltaTime > 0) {
                    while (Time.s_fixedTime + Time.fixedDeltaTime <= Time.s_time + 1e-6) {
                        Time.s_fixedTime += Time.fixedDeltaTime;
                        Time.s_inFixed = true;
                        try {
                            // Only FixedUpdate runs for each fixed step. No physics simulation
                            // follows it, where Unity would simulate physics.
                            CallAll("FixedUpdate");
                        } finally {
                            Time.s_inFixed = false;
                        }
                    }
                }
                CallAll("Update");
                RunCoroutines(false);
                RaiseTweens(Time.deltaTime, Time.unscaledDeltaTime);
                CallAll("LateUpdate");
                // No rendering happens before the end-of-frame coroutines, which Unity runs after
                // rendering.
                s_inEndOfFrame = true;
                RunCoroutines(true);
                s_inEndOfFrame = false;
                // Objects whose destroy fell due this frame go only after the end-of-frame
                // coroutines. Unity destroys them before rendering, so in Unity those coroutines
                // would already find them gone.
                ProcessPendingDestroys();
                s_objects.RemoveAll(g => g.m_destroyed);
                s_behaviours.RemoveAll(b => b.m_destroyed);
                s_coroutines.RemoveAll(c => c.m_done);
            } finally {
                s_inStep = false;
                s_inEndOfFrame = false;
            }
        }

        /// <summary>Destroys every object at once (no messages) and resets time, input, scenes and the hooks' users.</summary>
        public static void Reset() {
            foreach (GameObject go in s_objects.ToArray()) MarkDestroyed(go);
            foreach (Coroutine c in s_coroutines) c.m_done = true;
            s_objects.Clear();
            s_behaviours.Clear();
            s_pendingDestroy.Clear();
            s_coroutines.Clear();
            Scenes.Clear();
            Time.ResetTime();
            Input.ResetInput();
            Physics.gravity = new Vector3(0, -9.81f, 0);
            RaiseReset();
        }

        static void RunStarts() {
            foreach (MonoBehaviour mb in s_behaviours.ToArray()) {
                if (mb.m_destroyed || !mb.m_awake || mb.m_started || !mb.isActiveAndEnabled || IsPendingDestroy(mb)) continue;
                mb.m_started = true;
                if (CallMessage(mb, "Start") is IEnumerator routine) mb.StartCoroutine(routine);
            }
        }

        static readonly Dictionary<(Type, string), bool> s_hasMessage = new Dictionary<(Type, string), bool>();

        static void CallAll(string message) {
            foreach (MonoBehaviour mb in s_behaviours.ToArray()) {
                Type t = mb.GetType();
                if (!s_hasMessage.TryGetValue((t, message), out bool has)) {
                    has = Message(t, message) is not null;
                    s_hasMessage[(t, message)] = has;
                }
                if (has && !mb.m_destroyed && mb.m_started && mb.isActiveAndEnabled) CallMessage(mb, message);
            }
        }

        // ---- coroutines ----

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine) {
            var c = new Coroutine { m_owner = owner };
            c.m_stack.Push(routine);
            s_coroutines.Add(c);
            Advance(c);
            return c;
        }

        internal static void StopCoroutines(MonoBehaviour owner) {
            foreach (Coroutine c in s_coroutines) {
                if (ReferenceEquals(c.m_owner, owner)) c.m_done = true;
            }
        }

        // Runs the coroutine until its next yield (nested enumerators run in place).
        static void Advance(Coroutine c) {
            while (!c.m_done) {
                IEnumerator top = c.m_stack.Peek();
                bool more;
                try {
                    more = top.MoveNext();
                } catch (Exception e) {
                    Debug.LogError(e + "\n  (in a coroutine of " + c.m_owner.GetType().Name + ")");
                    c.m_done = true;
                    return;
                }
                if (c.m_done) return;
                if (!more) {
                    c.m_stack.Pop();
                    if (c.m_stack.Count == 0) {
                        c.m_done = true;
                        ResumeWaiters(c);
                    }
                    continue;
                }
                object y = top.Current;
                if (y is IEnumerator nested) {
                    c.m_stack.Push(nested);
                    continue;
                }
                c.m_resumeFrame = Time.frameCount + 1;
                c.m_waitFor = null;
                switch (y) {
                    case WaitForSeconds w:
                        c.m_wait = Wait.Seconds;
                        c.m_until = Time.s_time + w.m_seconds;
                        break;
                    case WaitForSecondsRealtime r:
                        c.m_wait = Wait.Realtime;
                        c.m_until = Time.s_unscaledTime + r.waitTime;
                        break;
                    case WaitForEndOfFrame _:
                        c.m_wait = Wait.EndOfFrame;
                        if (s_inStep && !s_inEndOfFrame) c.m_resumeFrame = Time.frameCount;
                        break;
                    case Coroutine other:
                        c.m_wait = Wait.Coroutine;
                        c.m_waitFor = other;
                        break;
                    default:
                        c.m_wait = Wait.Frame;
                        break;
                }
                return;
            }
        }

        // A coroutine that yielded another one goes on as soon as that one ends.
        static void ResumeWaiters(Coroutine finished) {
            foreach (Coroutine w in s_coroutines.ToArray()) {
                if (!w.m_done && w.m_wait == Wait.Coroutine && ReferenceEquals(w.m_waitFor, finished) && Object.Alive(w.m_owner)) Advance(w);
            }
        }

        static bool Ready(Coroutine c) {
            if (Time.frameCount < c.m_resumeFrame) return false;
            switch (c.m_wait) {
                case Wait.Seconds: return Time.s_time + 1e-5 >= c.m_until;
                case Wait.Realtime: return Time.s_unscaledTime + 1e-5 >= c.m_until;
                case Wait.Coroutine: return c.m_waitFor.m_done;
                default: return true;
            }
        }

        static void RunCoroutines(bool endOfFrame) {
            foreach (Coroutine c in s_coroutines.ToArray()) {
                if (c.m_done) continue;
                if (!Object.Alive(c.m_owner) || !c.m_owner.m_gameObject.activeInHierarchy) {
                    c.m_done = true;
                    continue;
                }
                if ((c.m_wait == Wait.EndOfFrame) == endOfFrame && Ready(c)) Advance(c);
            }
        }
    }
}
