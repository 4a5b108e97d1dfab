// Small working replacement for DOTween's ease evaluation: the usual (Penner) curves for the
// eases in the Ease enum, mapping progress 0..1 to eased progress.
using System;

namespace DG.Tweening {
    internal static class EaseCurves {
        /// <summary>
        /// The Back overshoot is fixed at 1.70158 here; DOTween uses that value as its default but
        /// lets a tween set its own overshoot, which this evaluation never sees.
        /// </summary>
        const double Back = 1.70158;
        const double ElasticC = 2 * Math.PI / 3; // period 0.3

        internal static float Evaluate(Ease ease, double t) {
            if (t <= 0) return 0f;
            if (t >= 1) return 1f;
            switch (ease) {
                case Ease.Linear: return (float)t;
                case Ease.InSine: return (float)(1 - Math.Cos(t * Math.PI / 2));
                case Ease.OutSine: return (float)Math.Sin(t * Math.PI / 2);
                case Ease.InOutSine: return (float)(-(Math.Cos(Math.PI * t) - 1) / 2);
                case Ease.InQuad: return (float)(t * t);
                case Ease.InOutQuad: return (float)(t < 0.5 ? 2 * t * t : 1 - Math.Pow(-2 * t + 2, 2) / 2);
                case Ease.InExpo: return (float)Math.Pow(2, 10 * t - 10);
                case Ease.OutExpo: return (float)(1 - Math.Pow(2, -10 * t));
                case Ease.InOutExpo:
                    return (float)(t < 0.5 ? Math.Pow(2, 20 * t - 10) / 2 : (2 - Math.Pow(2, -20 * t + 10)) / 2);
                case Ease.InElastic:
                    return (float)(-Math.Pow(2, 10 * t - 10) * Math.Sin((t * 10 - 10.75) * ElasticC));
                case Ease.OutElastic:
                    return (float)(Math.Pow(2, -10 * t) * Math.Sin((t * 10 - 0.75) * ElasticC) + 1);
                case Ease.InBack: return (float)((Back + 1) * t * t * t - Back * t * t);
                case Ease.OutBack: {
                    double u = t - 1;
                    return (float)(1 + (Back + 1) * u * u * u + Back * u * u);
                }
                default: // OutQuad, and Unset which plays as the default ease
                    return (float)(1 - (1 - t) * (1 - t));
            }
        }
    }
}
