// Stand-in for Weather Maker (DigitalRuby.WeatherMaker): singleton helpers, the command buffer manager that calls the
// registered pre-cull callbacks for each active camera every frame, the plane creator base and the sky profile.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DigitalRuby.WeatherMaker
{
    public class WeatherMakerScript : MonoBehaviour
    {
        static WeatherMakerScript instance;
        public static WeatherMakerScript Instance => FindOrCreateInstance(ref instance, false);

        void OnEnable() => EnsureInstance(this, ref instance);
        void OnDestroy() { if (instance == this) ReleaseInstance(ref instance); }

        // The cached instance, else one found in the scene, else (when required) a new persistent one.
        public static T FindOrCreateInstance<T>(ref T instance, bool required) where T : MonoBehaviour
        {
            if (instance != null) return instance;
            instance = FindObjectOfType<T>();
            if (instance == null && required)
            {
                var go = new GameObject(typeof(T).Name);
                DontDestroyOnLoad(go);
                instance = go.AddComponent<T>();
            }
            return instance;
        }
        public static void EnsureInstance<T>(T script, ref T instance) where T : MonoBehaviour { if (instance == null) instance = script; }
        public static void ReleaseInstance<T>(ref T instance) where T : MonoBehaviour => instance = null;

        // Cameras that draw nothing (missing, disabled or inactive) are ignored.
        public static bool ShouldIgnoreCamera(MonoBehaviour script, Camera camera, bool ignoreReflections = true)
            => camera == null || !camera.isActiveAndEnabled || script == null;
    }

    public class WeatherMakerCommandBufferManagerScript : MonoBehaviour
    {
        static WeatherMakerCommandBufferManagerScript instance;
        public static WeatherMakerCommandBufferManagerScript Instance => WeatherMakerScript.FindOrCreateInstance(ref instance, true);
        readonly List<KeyValuePair<Action<Camera>, MonoBehaviour>> preCull = new List<KeyValuePair<Action<Camera>, MonoBehaviour>>();

        void OnEnable() => WeatherMakerScript.EnsureInstance(this, ref instance);
        void OnDestroy() { if (instance == this) WeatherMakerScript.ReleaseInstance(ref instance); }

        public void RegisterPreCull(Action<Camera> action, MonoBehaviour script)
        {
            if (action != null && !preCull.Exists(p => p.Value == script && p.Key == action)) preCull.Add(new KeyValuePair<Action<Camera>, MonoBehaviour>(action, script));
        }
        public void UnregisterPreCull(MonoBehaviour script) => preCull.RemoveAll(p => p.Value == script);

        // What Unity's Camera.onPreCull does for each camera about to render.
        public void CameraPreCull(Camera camera)
        {
            preCull.RemoveAll(p => p.Value == null);
            foreach (var p in preCull.ToArray()) p.Key(camera);
        }

        void LateUpdate()
        {
            foreach (var cam in FindObjectsOfType<Camera>()) if (cam.isActiveAndEnabled) CameraPreCull(cam);
        }
    }

    [RequireComponent(typeof(MeshRenderer))]
    public class WeatherMakerPlaneCreatorScript : MonoBehaviour
    {
        public MeshRenderer MeshRenderer => GetComponent<MeshRenderer>();
    }

    public class WeatherMakerSkyProfileScript : ScriptableObject
    {
        public Color SkyTintColor = new Color(0.5f, 0.5f, 0.5f, 1f);
        public float SkyExposure = 1f;

        // Writes the sky settings and the viewing camera's position into the plane's material.
        public void UpdateSkyPlane(Camera camera, Material material, GameObject gameObject)
        {
            if (material == null) return;
            var p = camera.transform.position;
            material.SetColor("_WeatherMakerSkyTintColor", SkyTintColor);
            material.SetFloat("_WeatherMakerSkyExposure", SkyExposure);
            material.SetVector("_WeatherMakerSkyCameraPosition", new Vector4(p.x, p.y, p.z, 0));
        }
    }
}
