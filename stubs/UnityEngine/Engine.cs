// Stand-in for the Unity engine's player loop: the one member Unity has no public twin for.
// The host (example, tests) calls Engine.Step to run one frame in Unity's order.
using System;
using System.Collections.Generic;

namespace UnityEngine {
    public static partial class Engine {
        /// <summary>Scene builders by scene name, registered by the host; SceneManager.LoadScene calls them.</summary>
        public static readonly Dictionary<string, Action> Scenes = new Dictionary<string, Action>();

        /// <summary>Runs right after the input update of each frame (InControl reads its actions here).</summary>
        public static event Action AfterInput;
        /// <summary>Runs after coroutines, before LateUpdate: (scaled deltaTime, unscaled deltaTime). DOTween advances here.</summary>
        public static event Action<float, float> Tweens;
        /// <summary>Runs from Reset, so the other stand-ins can drop their static state.</summary>
        public static event Action OnReset;

        internal static void RaiseAfterInput() => AfterInput?.Invoke();
        internal static void RaiseTweens(float dt, float unscaledDt) => Tweens?.Invoke(dt, unscaledDt);
        internal static void RaiseReset() => OnReset?.Invoke();
    }
}
