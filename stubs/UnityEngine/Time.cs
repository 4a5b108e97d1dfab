// Stand-in for UnityEngine.Time: simulated clocks advanced by Engine.Step (scaled and unscaled).
namespace UnityEngine {
    public static class Time {
        internal static double s_time, s_unscaledTime, s_fixedTime;
        internal static bool s_inFixed;
        static float s_deltaTime, s_unscaledDeltaTime, s_timeScale = 1f;

        /// <summary>Scaled seconds since start; inside FixedUpdate it is the fixed-step time, as in Unity.</summary>
        public static float time => (float)(s_inFixed ? s_fixedTime : s_time);
        public static float deltaTime => s_inFixed ? fixedDeltaTime : s_deltaTime;
        public static float unscaledDeltaTime => s_unscaledDeltaTime;
        public static float fixedDeltaTime { get; set; } = 0.02f;
        public static int frameCount { get; private set; }

        public static float timeScale {
            get => s_timeScale;
            set {
                if (value < 0f) Debug.LogError("Time.timeScale can't be negative");
                else s_timeScale = value;
            }
        }

        /// <summary>
        /// The whole dt is used, so one long step gives an equally long deltaTime; Unity caps
        /// deltaTime at Time.maximumDeltaTime, which this stub lacks.
        /// </summary>
        internal static void Advance(float dt) {
            frameCount++;
            s_unscaledDeltaTime = dt;
            s_unscaledTime += dt;
            s_deltaTime = dt * s_timeScale;
            s_time += s_deltaTime;
        }

        internal static void ResetTime() {
            s_time = s_unscaledTime = s_fixedTime = 0;
            s_deltaTime = s_unscaledDeltaTime = 0f;
            s_timeScale = 1f;
            s_inFixed = false;
            fixedDeltaTime = 0.02f;
            frameCount = 0;
        }
    }
}
