// Stand-in for Cinemachine: the brain, virtual cameras, their body components and target groups
// keep the state the scripts set (priority, follow/look-at targets, offsets). No camera is driven.
using UnityEngine;

namespace Cinemachine {
    public class CinemachineBrain : MonoBehaviour {
        public Transform m_WorldUpOverride;
    }

    public abstract class CinemachineVirtualCameraBase : MonoBehaviour {
        public int m_Priority = 10;

        public int Priority {
            get => m_Priority;
            set => m_Priority = value;
        }

        public abstract Transform Follow { get; set; }
        public abstract Transform LookAt { get; set; }
    }

    public class CinemachineVirtualCamera : CinemachineVirtualCameraBase {
        public Transform m_LookAt;
        public Transform m_Follow;

        // The properties read and write the fields, so both spellings always agree.
        public override Transform Follow {
            get => m_Follow;
            set => m_Follow = value;
        }

        public override Transform LookAt {
            get => m_LookAt;
            set => m_LookAt = value;
        }

        /// <summary>The body/aim component of type T on this camera's object, added on first request.</summary>
        public T GetCinemachineComponent<T>() where T : CinemachineComponentBase {
            T component = gameObject.GetComponent<T>();
            if (component == null) {
                component = gameObject.AddComponent<T>();
            }
            return component;
        }
    }

    public abstract class CinemachineComponentBase : MonoBehaviour {
    }

    public class CinemachineTransposer : CinemachineComponentBase {
        public Vector3 m_FollowOffset = new Vector3(0f, 0f, -10f);
    }

    public class CinemachineOrbitalTransposer : CinemachineTransposer {
        public AxisState m_XAxis;
    }

    public struct AxisState {
        public float Value;
        public float m_InputAxisValue;
    }

    public class CinemachineTargetGroup : MonoBehaviour {
        [System.Serializable]
        public struct Target {
            public Transform target;
            public float weight;
            public float radius;
        }

        public Target[] m_Targets = new Target[0];

        public void AddMember(Transform t, float weight, float radius) {
            var targets = new Target[m_Targets.Length + 1];
            m_Targets.CopyTo(targets, 0);
            targets[m_Targets.Length] = new Target { target = t, weight = weight, radius = radius };
            m_Targets = targets;
        }

        /// <summary>Removes the first entry for t; null also matches an entry whose target was destroyed.</summary>
        public void RemoveMember(Transform t) {
            int index = FindMember(t);
            if (index < 0) {
                return;
            }
            var targets = new Target[m_Targets.Length - 1];
            for (int i = 0, j = 0; i < m_Targets.Length; i++) {
                if (i != index) {
                    targets[j++] = m_Targets[i];
                }
            }
            m_Targets = targets;
        }

        private int FindMember(Transform t) {
            for (int i = 0; i < m_Targets.Length; i++) {
                if (m_Targets[i].target == t) {
                    return i;
                }
            }
            return -1;
        }
    }
}
