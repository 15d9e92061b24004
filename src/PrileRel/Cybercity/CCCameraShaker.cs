/*
 * Every time this object is enabled, it broadcasts a camera Shake event with the configured type
 * and amplitude grain. Only ShakeVO is filled in; EventVO is left null.
 */
using UnityEngine;
using PrileRel.Cybercity.Events;
using MoreMountains.Tools;

namespace PrileRel.Cybercity
{
    public class CCCameraShaker : MonoBehaviour
    {
        [SerializeField]
        protected CCCameraShakeType _shakeType;

        [SerializeField]
        protected float _cameraShakeAmplitudeGrain;
        
        private void OnEnable()
        {
            var shakeVO = new CCCameraShakeVO
            {
                shakeType = _shakeType,
                amplitudeGrain = _cameraShakeAmplitudeGrain
            };
            MMEventManager.TriggerEvent(new CCCameraEvent(CCCameraEventType.Shake, null, shakeVO));
        }
    }
}
