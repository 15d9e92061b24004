// Stand-in for Cinemachine: virtual cameras with priority, follow and noise; the brain on the Unity camera picks the
// live one (highest priority among active and enabled, the most recently enabled on ties) and moves the camera to it.
using System;
using System.Linq;
using UnityEngine;

namespace Cinemachine
{
    public abstract class CinemachineVirtualCameraBase : MonoBehaviour
    {
        static int enableCount;
        internal int enabledStamp;
        public int m_Priority = 10;
        public int Priority { get => m_Priority; set => m_Priority = value; }
        public abstract Transform Follow { get; set; }
        public abstract Transform LookAt { get; set; }
        public bool IsLive => FindObjectsOfType<CinemachineBrain>().Any(b => b.isActiveAndEnabled && b.ActiveVirtualCamera == this);
        void OnEnable() => enabledStamp = ++enableCount;
    }

    public class CinemachineVirtualCamera : CinemachineVirtualCameraBase
    {
        public Transform m_Follow, m_LookAt;
        public override Transform Follow { get => m_Follow; set => m_Follow = value; }
        public override Transform LookAt { get => m_LookAt; set => m_LookAt = value; }
        public T GetCinemachineComponent<T>() where T : CinemachineComponentBase => GetComponent<T>();
        public T AddCinemachineComponent<T>() where T : CinemachineComponentBase => GetComponent<T>() ?? gameObject.AddComponent<T>();

        // Follows its target in the plane, keeping its own depth.
        void LateUpdate()
        {
            if (m_Follow == null) return;
            var p = m_Follow.position;
            transform.position = new Vector3(p.x, p.y, transform.position.z);
        }
    }

    public abstract class CinemachineComponentBase : MonoBehaviour { }

    /// <summary>
    /// In this stub, noise is a fixed sine pattern on x and y with no profile, whereas in
    /// Cinemachine this component moves nothing until a NoiseSettings profile is assigned.
    /// </summary>
    public class CinemachineBasicMultiChannelPerlin : CinemachineComponentBase
    {
        public float m_AmplitudeGain, m_FrequencyGain = 1f;
        // The shake offset at a time: up to m_AmplitudeGain units on x and y.
        public Vector3 Offset(float time)
        {
            double w = time * m_FrequencyGain * 2 * Math.PI;
            return new Vector3((float)(Math.Sin(w * 3.1) * Math.Cos(w * 1.7)) * m_AmplitudeGain, (float)(Math.Sin(w * 2.3 + 1) * Math.Cos(w * 1.3)) * m_AmplitudeGain, 0);
        }
    }

    // Keeps its transform at the weighted centre of its members.
    public class CinemachineTargetGroup : MonoBehaviour
    {
        [Serializable] public struct Target { public Transform target; public float weight, radius; }
        public Target[] m_Targets = new Target[0];
        public bool IsEmpty => !m_Targets.Any(t => t.target != null && t.weight > 0);
        public int FindMember(Transform t) => Array.FindIndex(m_Targets, x => x.target == t);
        public void AddMember(Transform t, float weight, float radius)
        {
            if (FindMember(t) < 0) m_Targets = m_Targets.Append(new Target { target = t, weight = weight, radius = radius }).ToArray();
        }
        public void RemoveMember(Transform t) => m_Targets = m_Targets.Where(x => x.target != t).ToArray();

        void LateUpdate()
        {
            float w = 0; var sum = Vector3.zero;
            foreach (var t in m_Targets) if (t.target != null && t.weight > 0) { sum += t.target.position * t.weight; w += t.weight; }
            if (w > 0) transform.position = sum / w;
        }
    }

    /// <summary>
    /// In this stub, the brain snaps the camera to the live virtual camera's position every frame
    /// and ignores rotation, lens and LookAt, whereas Cinemachine's brain blends between cameras
    /// and copies their rotation too.
    /// </summary>
    public class CinemachineBrain : MonoBehaviour
    {
        public CinemachineVirtualCameraBase ActiveVirtualCamera =>
            FindObjectsOfType<CinemachineVirtualCameraBase>().Where(c => c.isActiveAndEnabled)
                .OrderByDescending(c => c.Priority).ThenByDescending(c => c.enabledStamp).FirstOrDefault();

        void LateUpdate()
        {
            var cam = ActiveVirtualCamera;
            if (cam == null) return;
            var p = cam.transform.position;
            var noise = cam.GetComponent<CinemachineBasicMultiChannelPerlin>();
            if (noise != null && noise.enabled) p += noise.Offset(Time.time);
            transform.position = p;
        }
    }
}
