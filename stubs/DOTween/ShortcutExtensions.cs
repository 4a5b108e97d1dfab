// Small working replacement for DOTween's shortcut extensions (ShortcutExtensions and the UI/audio
// ones): the Transform, Rigidbody, AudioSource, CanvasGroup and UI Graphic tweens the game's
// scripts call. Each tween's target is the component, so DOKill / DOTween.Kill / IsTweening find
// it; start values are read on the tween's first update.
using System;
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening {
    public static class ShortcutExtensions {
        // ---- Transform ----

        public static Tweener DOMoveY(this Transform target, float endValue, float duration, bool snapping = false) {
            return new Tweener(target, duration, () => {
                float s = target.position.y;
                return e => {
                    Vector3 p = target.position;
                    target.position = new Vector3(p.x, Snap(Lerp(s, endValue, e), snapping), p.z);
                };
            });
        }

        public static Tweener DOLocalMove(this Transform target, Vector3 endValue, float duration, bool snapping = false) {
            return new Tweener(target, duration, () => {
                Vector3 s = target.localPosition;
                return e => target.localPosition = Snap(LerpVector(s, endValue, e), snapping);
            });
        }

        public static Tweener DOLocalMoveZ(this Transform target, float endValue, float duration, bool snapping = false) {
            return new Tweener(target, duration, () => {
                float s = target.localPosition.z;
                return e => {
                    Vector3 p = target.localPosition;
                    target.localPosition = new Vector3(p.x, p.y, Snap(Lerp(s, endValue, e), snapping));
                };
            });
        }

        public static Tweener DORotate(this Transform target, Vector3 endValue, float duration, RotateMode mode = RotateMode.Fast) {
            return new Tweener(target, duration, Rotation(() => target.rotation,
                q => target.rotation = q, endValue, mode));
        }

        public static Tweener DOLocalRotate(this Transform target, Vector3 endValue, float duration, RotateMode mode = RotateMode.Fast) {
            return new Tweener(target, duration, Rotation(() => target.localRotation,
                q => target.localRotation = q, endValue, mode));
        }

        public static Tweener DORotateQuaternion(this Transform target, Quaternion endValue, float duration) {
            return new Tweener(target, duration, () => {
                Quaternion s = target.rotation;
                return e => target.rotation = Quaternion.SlerpUnclamped(s, endValue, e);
            });
        }

        // Turns the transform to look at the world point towards.
        public static Tweener DOLookAt(this Transform target, Vector3 towards, float duration) {
            return new Tweener(target, duration, () => {
                Quaternion s = target.rotation;
                Vector3 dir = towards - target.position;
                Quaternion end = dir == Vector3.zero ? s : Quaternion.LookRotation(dir);
                return e => target.rotation = Quaternion.SlerpUnclamped(s, end, e);
            });
        }

        public static Tweener DOScale(this Transform target, Vector3 endValue, float duration) {
            return new Tweener(target, duration, () => {
                Vector3 s = target.localScale;
                return e => target.localScale = LerpVector(s, endValue, e);
            });
        }

        public static Tweener DOScale(this Transform target, float endValue, float duration) {
            return target.DOScale(new Vector3(endValue, endValue, endValue), duration);
        }

        public static Tweener DOScaleX(this Transform target, float endValue, float duration) {
            return new Tweener(target, duration, () => {
                float s = target.localScale.x;
                return e => {
                    Vector3 c = target.localScale;
                    target.localScale = new Vector3(Lerp(s, endValue, e), c.y, c.z);
                };
            });
        }

        public static Tweener DOScaleZ(this Transform target, float endValue, float duration) {
            return new Tweener(target, duration, () => {
                float s = target.localScale.z;
                return e => {
                    Vector3 c = target.localScale;
                    target.localScale = new Vector3(c.x, c.y, Lerp(s, endValue, e));
                };
            });
        }

        // Kills the tweens whose target is this component (a Transform, CanvasGroup, ...).
        public static int DOKill(this Component target, bool complete = false) {
            return DOTween.Kill(target, complete);
        }

        // ---- Rigidbody ----

        public static Tweener DOMove(this Rigidbody target, Vector3 endValue, float duration, bool snapping = false) {
            return new Tweener(target, duration, () => {
                Vector3 s = target.position;
                // This stub sets the Rigidbody's position directly, unlike DOTween, which moves it
                // through Rigidbody.MovePosition, so interpolation and contacts during the move
                // can differ.
                return e => target.position = Snap(LerpVector(s, endValue, e), snapping);
            });
        }

        public static Tweener DORotate(this Rigidbody target, Vector3 endValue, float duration, RotateMode mode = RotateMode.Fast) {
            return new Tweener(target, duration, Rotation(() => target.transform.rotation,
                q => target.MoveRotation(q), endValue, mode));
        }

        // ---- Audio and UI ----

        public static Tweener DOFade(this AudioSource target, float endValue, float duration) {
            endValue = Math.Min(Math.Max(endValue, 0f), 1f);
            return new Tweener(target, duration, () => {
                float s = target.volume;
                return e => target.volume = Lerp(s, endValue, e);
            });
        }

        public static Tweener DOFade(this CanvasGroup target, float endValue, float duration) {
            return new Tweener(target, duration, () => {
                float s = target.alpha;
                return e => target.alpha = Lerp(s, endValue, e);
            });
        }

        public static Tweener DOColor(this Graphic target, Color endValue, float duration) {
            return new Tweener(target, duration, () => {
                Color s = target.color;
                return e => target.color = LerpColor(s, endValue, e);
            });
        }

        // ---- helpers ----

        // Unclamped (eases like OutBack overshoot) and exact at t = 0 and t = 1.
        internal static float Lerp(float a, float b, float t) {
            return t == 1f ? b : a + (b - a) * t;
        }

        internal static Vector3 LerpVector(Vector3 a, Vector3 b, float t) {
            return new Vector3(Lerp(a.x, b.x, t), Lerp(a.y, b.y, t), Lerp(a.z, b.z, t));
        }

        internal static Color LerpColor(Color a, Color b, float t) {
            return new Color(Lerp(a.r, b.r, t), Lerp(a.g, b.g, t), Lerp(a.b, b.b, t), Lerp(a.a, b.a, t));
        }

        static float Snap(float v, bool snapping) {
            return snapping ? (float)Math.Round(v) : v;
        }

        static Vector3 Snap(Vector3 v, bool snapping) {
            return snapping ? new Vector3((float)Math.Round(v.x), (float)Math.Round(v.y), (float)Math.Round(v.z)) : v;
        }

        // Fast turns the short way from the start rotation to the end one; LocalAxisAdd adds endValue
        // as a rotation in local axes.
        static Func<Action<float>> Rotation(Func<Quaternion> get, Action<Quaternion> set,
                Vector3 endValue, RotateMode mode) {
            return () => {
                Quaternion s = get();
                switch (mode) {
                    case RotateMode.LocalAxisAdd:
                        return e => set(s * Quaternion.Euler(endValue.x * e, endValue.y * e, endValue.z * e));
                    default: {
                        Quaternion end = Quaternion.Euler(endValue);
                        // Fast mode slerps whole quaternions here, unlike DOTween, which eases
                        // each Euler angle by its shortest difference, so a turn about more than
                        // one axis can take another path.
                        return e => set(Quaternion.SlerpUnclamped(s, end, e));
                    }
                }
            };
        }
    }
}
