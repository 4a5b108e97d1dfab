// Stand-in for the HauntedPSX render pipeline's volume components: each holds the parameters
// the scripts read and set, initialised so `.value` works. No rendering happens.
using UnityEngine.Rendering;

namespace HauntedPSX.RenderPipelines.PSX.Runtime {
    public class AccumulationMotionBlurVolume : VolumeComponent {
        public ClampedFloatParameter weight = new ClampedFloatParameter(0f, 0f, 1f);
    }

    public class CameraVolume : VolumeComponent {
        public BoolParameter isFrameLimitEnabled = new BoolParameter(false);
        public MinIntParameter frameLimit = new MinIntParameter(24, 1);
        public MinIntParameter targetRasterizationResolutionWidth = new MinIntParameter(320, 1);
        public MinIntParameter targetRasterizationResolutionHeight = new MinIntParameter(240, 1);
    }

    public class CathodeRayTubeVolume : VolumeComponent {
        public BoolParameter isEnabled = new BoolParameter(false);
        public ClampedFloatParameter bloom = new ClampedFloatParameter(0f, 0f, 1f);
        public ClampedFloatParameter grateMaskIntensityMin = new ClampedFloatParameter(1f, 0f, 1f);
        public ClampedFloatParameter scanlineSharpness = new ClampedFloatParameter(0.5f, 0f, 1f);
    }

    public class TonemapperVolume : VolumeComponent {
        public FloatParameter graypointOut = new FloatParameter(1f);
    }
}
