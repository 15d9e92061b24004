#region Using

using System.Collections;
using Cinemachine;
using MoreMountains.CorgiEngine;
using MoreMountains.Tools;
using PrileRel.Cybercity.Events;
using UnityEngine;

#endregion

namespace PrileRel.Cybercity
{
    /// <summary>
    /// Handles the level's virtual cameras; PlayerFollower is the transform that follows the player.
    /// It listens to CCCameraEvent: EnableCamera makes the event's camera live, EnableMainCamera
    /// brings the main camera back on the player, Shake shakes the live camera.
    /// </summary>
    public class CCCameraManager : Singleton<CCCameraManager>, MMEventListener<CCCameraEvent>
    {
        [Header("Cameras")]
        [Tooltip("The level's main virtual camera, following the player")]
        public CinemachineVirtualCamera MainVirtualCamera;

        [Tooltip("The transform that follows the player, the follow target of the player cameras")]
        public Transform PlayerFollower;

        [Tooltip("The target group a camera frames when the event gives targets instead of the player")]
        public CinemachineTargetGroup TargetGroup;

        [SerializeField]
        [Tooltip("The priority given to the live camera; the others keep their own")]
        protected int _livePriority = 100;

        [Header("Shake Settings")]
        [SerializeField]
        protected float _lightShakeDuration = 0.2f;

        [SerializeField]
        protected float _mediumShakeDuration = 0.4f;

        [SerializeField]
        protected float _heavyShakeDuration = 0.8f;

        protected CinemachineVirtualCamera _liveCamera;
        protected int _liveCameraPriority;
        protected Character _player;
        protected CinemachineBasicMultiChannelPerlin _shakingNoise;
        protected Coroutine _shakeCoroutine;

        protected virtual void Start()
        {
            EnableMainCamera();
        }

        /// <summary>
        /// Keeps the player follower on the player, before the cameras move in LateUpdate.
        /// </summary>
        protected virtual void Update()
        {
            if (PlayerFollower == null)
            {
                return;
            }
            if (_player == null && LevelManager.Instance.Players.Count > 0)
            {
                _player = LevelManager.Instance.Players[0];
            }
            if (_player != null)
            {
                Vector3 position = _player.transform.position;
                PlayerFollower.position = new Vector3(position.x, position.y, PlayerFollower.position.z);
            }
        }

        public virtual void OnMMEvent(CCCameraEvent cameraEvent)
        {
            switch (cameraEvent.EventType)
            {
                case CCCameraEventType.EnableCamera:
                    EnableCamera(cameraEvent.EventVO);
                    break;

                case CCCameraEventType.EnableMainCamera:
                    EnableMainCamera();
                    break;

                case CCCameraEventType.Shake:
                    Shake(cameraEvent.ShakeVO);
                    break;
            }
        }

        /// <summary>
        /// Makes the event's camera live: the custom one, or the main one. It follows the player when
        /// followPlayer, else it frames the event's targets if there are any.
        /// </summary>
        public virtual void EnableCamera(CCCameraEventVO cameraVO)
        {
            CinemachineVirtualCamera camera = cameraVO.type == CCCameraType.Custom ? cameraVO.customCamera : MainVirtualCamera;

            if (cameraVO.followPlayer)
            {
                camera.Follow = PlayerFollower;
            }
            else if (cameraVO.targets != null && cameraVO.targets.Length > 0)
            {
                TargetGroup.m_Targets = new CinemachineTargetGroup.Target[0];
                foreach (Transform target in cameraVO.targets)
                {
                    TargetGroup.AddMember(target, 1f, 1f);
                }
                camera.Follow = TargetGroup.transform;
            }

            SetLiveCamera(camera);
        }

        /// <summary>
        /// Brings the main camera back on the player.
        /// </summary>
        public virtual void EnableMainCamera()
        {
            MainVirtualCamera.Follow = PlayerFollower;
            SetLiveCamera(MainVirtualCamera);
        }

        /// <summary>
        /// Gives the camera the live priority, and the previous live camera its own priority back.
        /// </summary>
        protected virtual void SetLiveCamera(CinemachineVirtualCamera camera)
        {
            if (camera == _liveCamera)
            {
                return;
            }
            if (_liveCamera != null)
            {
                _liveCamera.Priority = _liveCameraPriority;
            }
            _liveCamera = camera;
            _liveCameraPriority = camera.Priority;
            camera.Priority = _livePriority;
        }

        /// <summary>
        /// Shakes the live camera through its noise, with the shake's amplitude, for the duration of
        /// its type.
        /// </summary>
        public virtual void Shake(CCCameraShakeVO shakeVO)
        {
            if (shakeVO.shakeType == CCCameraShakeType.None || _liveCamera == null)
            {
                return;
            }
            CinemachineBasicMultiChannelPerlin noise = _liveCamera.GetCinemachineComponent<CinemachineBasicMultiChannelPerlin>();
            if (noise == null)
            {
                return;
            }
            if (_shakeCoroutine != null)
            {
                StopCoroutine(_shakeCoroutine);
                _shakingNoise.m_AmplitudeGain = 0f;
            }
            _shakeCoroutine = StartCoroutine(ShakeCo(noise, shakeVO.amplitudeGrain, ShakeDuration(shakeVO.shakeType)));
        }

        protected virtual float ShakeDuration(CCCameraShakeType shakeType)
        {
            switch (shakeType)
            {
                case CCCameraShakeType.Light:
                    return _lightShakeDuration;
                case CCCameraShakeType.Medium:
                    return _mediumShakeDuration;
                default:
                    return _heavyShakeDuration;
            }
        }

        protected virtual IEnumerator ShakeCo(CinemachineBasicMultiChannelPerlin noise, float amplitude, float duration)
        {
            _shakingNoise = noise;
            noise.m_AmplitudeGain = amplitude;
            yield return new WaitForSeconds(duration);
            noise.m_AmplitudeGain = 0f;
            _shakeCoroutine = null;
        }

        protected virtual void OnEnable()
        {
            this.MMEventStartListening<CCCameraEvent>();
        }

        protected virtual void OnDisable()
        {
            this.MMEventStopListening<CCCameraEvent>();
        }
    }
}
