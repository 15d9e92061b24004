/*
 * Before each camera culls, passes that camera, the mesh renderer's shared material and this game
 * object to the assigned sky profile. Pre-cull registration and the static instance are set up on
 * enable and released on destroy.
 */
using UnityEngine;

namespace DigitalRuby.WeatherMaker
{
    [ExecuteInEditMode]
    public class WeatherMakerSkyPlaneScript : WeatherMakerPlaneCreatorScript
    {
        [Header("Sky plane profile")]
        public WeatherMakerSkyProfileScript SkyPlaneProfile;

        private static WeatherMakerSkyPlaneScript instance;
        public static WeatherMakerSkyPlaneScript Instance { get { return WeatherMakerScript.FindOrCreateInstance(ref instance, false); } }

        private void OnEnable()
        {
            WeatherMakerScript.EnsureInstance(this, ref instance);
            WeatherMakerCommandBufferManagerScript.Instance.RegisterPreCull(CameraPreCull, this);
        }

        private void OnDisable()
        {
        }

        private void OnDestroy()
        {
            WeatherMakerCommandBufferManagerScript.Instance.UnregisterPreCull(this);
            WeatherMakerScript.ReleaseInstance(ref instance);
        }

        private void CameraPreCull(Camera camera)
        {
            // Only OnDestroy unregisters this callback, so it stays registered while the component
            // is disabled. The isActiveAndEnabled check keeps a disabled plane from updating.
            if (!WeatherMakerScript.ShouldIgnoreCamera(this, camera, true) && SkyPlaneProfile != null && camera != null && isActiveAndEnabled)
            {
                SkyPlaneProfile.UpdateSkyPlane(camera, MeshRenderer.sharedMaterial, gameObject);
            }
        }
    }
}
