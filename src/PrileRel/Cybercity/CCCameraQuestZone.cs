/*
 * Switches to a quest-specific Cinemachine camera when a chosen quest starts, and back to the main
 * camera when that quest succeeds or fails. Quest events are filtered by an id that comes either
 * from a dropdown or from a free-text custom id. The zone listens only while enabled and raises
 * camera events rather than switching cameras itself. Its camera requests ask for the player to be
 * followed.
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
    public class CCCameraQuestZone : MonoBehaviour, MMEventListener<CCQuestEvent>
    {
        /// <summary>
        /// Decides which of the two id fields is used. Odin's ShowIf and HideIf attributes show
        /// only the field that applies.
        /// </summary>
        [SerializeField]
        [Tooltip("Choose from GDE data or a custom string.")]
        [HeaderAttribute("Quest Settings")]
        protected bool _useCustomQuest;

        [SerializeField]
        [ValueDropdown("GetIdList")]
        [HideIf("_useCustomQuest", true)]
        protected string _questId;

        [SerializeField]
        [ShowIf("_useCustomQuest", true)]
        [Tooltip("Use this if you want to activate a custom quest.")]
        protected string _customQuestId;

        /// <summary>
        /// Reads whichever id field _useCustomQuest selects. The other field is ignored, even if it
        /// holds a value.
        /// </summary>
        public string QuestId
        {
            get { return _useCustomQuest ? _customQuestId : _questId; }
        }

        [SerializeField]
        [Tooltip("The custom camera used for the quest")]
        [HeaderAttribute("Camera Settings")]
        [SpaceAttribute]
        protected CinemachineVirtualCamera _questCamera;

        [SerializeField]
        [Tooltip("Should the camera automatically be enabled when the quest starts?")]
        protected bool _enableOnQuestStarts = true;

        [SerializeField]
        [Tooltip("Should the camera go back to the player when the quest succeeds?")]
        protected bool _disableOnQuestSucceeds = true;

        [SerializeField]
        [Tooltip("Should the camera go back to the player when the quest fails?")]
        protected bool _disableOnQuestFails = true;

        /// <summary>
        /// Events for other quests are ignored. A start enables the camera, while a failure or a
        /// success each return to the main camera under their own flag. That lets a zone keep the
        /// quest camera after success but drop it on failure, or the other way round. Other quest
        /// event types do nothing.
        /// </summary>
        public void OnMMEvent(CCQuestEvent ccQuestEvent)
        {
            if (ccQuestEvent.QuestId != QuestId)
            {
                return;
            }
            
            switch (ccQuestEvent.EventType)
            {
                case CCQuestEventType.QuestStarts:
                    if (_enableOnQuestStarts)
                    {
                        EnableCamera();
                    }
                    break;

                case CCQuestEventType.QuestFails:
                    if (_disableOnQuestFails)
                    {
                        DisableCamera();
                    }
                    break;

                case CCQuestEventType.QuestSucceeds:
                    if (_disableOnQuestSucceeds)
                    {
                        DisableCamera();
                    }
                    break;
            }
        }

        /// <summary>
        /// Sets the Follow target to the level's player follower. It then requests a Custom camera
        /// with followPlayer set to true, which is how this differs from the dialog zone.
        /// </summary>
        public void EnableCamera()
        {
            _questCamera.m_Follow = PersistentSingleton<CCLevelToolbox>.Instance.PlayerFollower;

            var cameraVO = new CCCameraEventVO()
            {
                type = CCCameraType.Custom,
                customCamera = _questCamera,
                followPlayer = true
            };

            MMEventManager.TriggerEvent(new CCCameraEvent(
                CCCameraEventType.EnableCamera, cameraVO));
        }

        /// <summary>
        /// Asks for the main camera whichever quest outcome led here.
        /// </summary>
        public void DisableCamera()
        {
            MMEventManager.TriggerEvent(new CCCameraEvent(
                CCCameraEventType.EnableMainCamera));
        }

        /// <summary>
        /// Subscribing on enable and unsubscribing on disable keeps a disabled zone from switching
        /// cameras for its quest.
        /// </summary>
        protected virtual void OnEnable()
        {
            this.MMEventStartListening<CCQuestEvent>();
        }

        protected virtual void OnDisable()
        {
            this.MMEventStopListening<CCQuestEvent>();
        }
    }
}
