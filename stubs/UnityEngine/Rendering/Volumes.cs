// Stand-in for the render pipeline's volume framework (UnityEngine.Rendering): volumes,
// profiles and their parameters keep values; no post-processing runs.
using System;
using System.Collections.Generic;

namespace UnityEngine.Rendering {
    public class VolumeParameter<T> {
        protected T m_Value;

        public bool overrideState;

        public VolumeParameter(T value, bool overrideState = false) {
            m_Value = value;
            this.overrideState = overrideState;
        }

        public virtual T value {
            get => m_Value;
            set => m_Value = value;
        }
    }

    public class BoolParameter : VolumeParameter<bool> {
        public BoolParameter(bool value, bool overrideState = false) : base(value, overrideState) { }
    }

    public class FloatParameter : VolumeParameter<float> {
        public FloatParameter(float value, bool overrideState = false) : base(value, overrideState) { }
    }

    public class ClampedFloatParameter : FloatParameter {
        public float min;
        public float max;

        public ClampedFloatParameter(float value, float min, float max, bool overrideState = false) : base(value, overrideState) {
            this.min = min;
            this.max = max;
        }

        public override float value {
            get => m_Value;
            set => m_Value = Mathf.Clamp(value, min, max);
        }
    }

    public class IntParameter : VolumeParameter<int> {
        public IntParameter(int value, bool overrideState = false) : base(value, overrideState) { }
    }

    public class MinIntParameter : IntParameter {
        public int min;

        public MinIntParameter(int value, int min, bool overrideState = false) : base(value, overrideState) {
            this.min = min;
        }

        public override int value {
            get => m_Value;
            set => m_Value = Mathf.Max(min, value);
        }
    }

    public class VolumeComponent : ScriptableObject {
        public bool active = true;
    }

    public class VolumeProfile : ScriptableObject {
        public List<VolumeComponent> components = new List<VolumeComponent>();

        // Finds the component of exactly type T, as Unity does.
        public bool TryGet<T>(out T component) where T : VolumeComponent {
            foreach (VolumeComponent c in components) {
                if (c != null && c.GetType() == typeof(T)) {
                    component = (T)c;
                    return true;
                }
            }
            component = null;
            return false;
        }

        // How the host fills a profile (a scene would hold it as an asset).
        public T Add<T>() where T : VolumeComponent {
            T component = (T)Activator.CreateInstance(typeof(T));
            components.Add(component);
            return component;
        }
    }

    public class Volume : MonoBehaviour {
        VolumeProfile _profile;

        // Made on first use when none was assigned.
        public VolumeProfile profile {
            get {
                if (_profile == null) _profile = new VolumeProfile();
                return _profile;
            }
            set => _profile = value;
        }
    }
}

namespace UnityEngine.Rendering.Universal {
    // Placeholder so `using UnityEngine.Rendering.Universal;` compiles; nothing in it is used.
    public class UniversalAdditionalCameraData : MonoBehaviour { }
}

namespace UnityEngine.Experimental.Rendering.Universal {
    // Stand-in for URP's 2D PixelPerfectCamera: only the reference resolution is kept.
    public class PixelPerfectCamera : MonoBehaviour {
        public int refResolutionX = 320;
        public int refResolutionY = 180;
    }
}
