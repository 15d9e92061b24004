/*
 * Switches to a dialog-specific Cinemachine camera when a chosen dialog starts and back to the
 * main camera when it ends. It listens for dialog events only while enabled and ignores events for
 * any other dialog id. It does not change cameras directly. Instead, it raises camera events, so
 * some other listener has to perform the actual switch. EnableCamera and DisableCamera are public,
 * so other components can also call them directly.
 */
#region Using

using MoreMountains.Tools;
using UnityEngine;
using Sirenix.OdinInspector;
using Cinemachine;
using PrileRel.Cybercity.Events;

#endregion

namespace PrileRel.Cybercity
{
    public class CCCameraDialogZone : MonoBehaviour, MMEventListener<CCDialogEvent>
    {
        [SerializeField]
        [HeaderAttribute("Quest Settings")]
        [ValueDropdown("GetIdList")]
        protected string _dialogId;

        [SerializeField]
        [Tooltip("The custom camera used for the dialog")]
        [HeaderAttribute("Camera Settings")]
        [SpaceAttribute]
        protected CinemachineVirtualCamera _dialogCamera;

        [SerializeField]
        [Tooltip("Should the camera automatically be enabled when the dialog starts?")]
        protected bool _enableOnDialogStarts = true;

        [SerializeField]
        [Tooltip("Should the camera go back to the player when the dialog end?")]
        protected bool _disableOnDialogEnds = true;

        /// <summary>
        /// Events whose id differs from _dialogId are dropped at once. For a matching dialog, a
        /// story start enables the camera and a story end returns to the main camera, each only if
        /// its Inspector flag is set. Other dialog event types are ignored.
        /// </summary>
        public void OnMMEvent(CCDialogEvent ccDialogEvent)
        {
            if (ccDialogEvent.DialogId != _dialogId)
            {
                return;
            }
            
            switch (ccDialogEvent.EventType)
            {
                case CCDialogEventType.DialogStoryStart:
                    if (_enableOnDialogStarts)
                    {
                        EnableCamera();
                    }
                    break;

                case CCDialogEventType.DialogStoryEnd:
                    if (_disableOnDialogEnds)
                    {
                        DisableCamera();
                    }
                    break;
            }
        }

        /// <summary>
        /// Points the dialog camera's Follow target at the level's player follower before asking
        /// for the switch. It then sends a Custom camera request with followPlayer set to false.
        /// </summary>
        public void EnableCamera()
        {
            _dialogCamera.m_Follow = PersistentSingleton<CCLevelToolbox>.Instance.PlayerFollower;

            var cameraVO = new CCCameraEventVO()
            {
                type = CCCameraType.Custom,
                customCamera = _dialogCamera,
                followPlayer = false
            };

            MMEventManager.TriggerEvent(new CCCameraEvent(
                CCCameraEventType.EnableCamera, cameraVO));
        }

        /// <summary>
        /// Sends a request to go back to the main camera without naming this zone's camera. The
        /// request does not depend on which camera is currently active.
        /// </summary>
        public void DisableCamera()
        {
            MMEventManager.TriggerEvent(new CCCameraEvent(
                CCCameraEventType.EnableMainCamera));
        }

        /// <summary>
        /// Subscription is tied to the enabled state, so a disabled zone reacts to neither the
        /// start nor the end of its dialog.
        /// </summary>
        protected virtual void OnEnable()
        {
            this.MMEventStartListening<CCDialogEvent>();
        }

        protected virtual void OnDisable()
        {
            this.MMEventStopListening<CCDialogEvent>();
        }
    }
}
