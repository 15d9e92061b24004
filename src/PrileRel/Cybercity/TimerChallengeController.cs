/*
 * Runs a repeating countdown challenge. Each round it counts down from startTimer, shows whole
 * seconds on a TextMeshPro, starts a flashing alert below a threshold, and raises timer events at
 * start, alert and end. Level Timer events start, pause, resume or stop it; unless scriptActivated
 * is set, it hears them whenever enabled, and otherwise only between EnableTimer and DisableTimer.
 * Time-attack Add events extend the current round and later rounds. Each finished round makes the
 * next one shorter by secondsToDecreaseForRound, and startTimer keeps that running value between
 * rounds.
 */
#region Using

using DG.Tweening;
using MoreMountains.CorgiEngine;
using MoreMountains.Tools;
using TMPro;
using UnityEngine;
using PrileRel.Cybercity.Events;
using Cinemachine;

#endregion

namespace PrileRel.Cybercity
{
    /// <summary>
    /// Questa classe è un timer manager.
    /// Deve vivere nel LevelManager insieme con il QuestManager.
    /// </summary>
    public class TimerChallengeController : MonoBehaviour, MMEventListener<CCLevelEvent>,
        MMEventListener<CCTimeAttackEvent>
    {
        [SerializeField]
        [Header("Oggetti in scena")]
        private TextMeshPro timerText;
        [Tooltip("Tempo iniziale del timer")]
        public float startTimer = 20f;
        [Tooltip("secondi che vengono tolti ogni volta che il timer termina il suo giro")]
        public float secondsToDecreaseForRound = 1f;
        [SerializeField]
        [Header("Settings da configurare dal LevelManager")]
        [Tooltip("Questo è il limite oltre il quale deve scattare l'animazione di alert")]
        protected float alertTime = 4f;
        /// <summary>
        /// When true, OnEnable skips the CCLevelEvent subscription, and the timer only reacts to
        /// level events after EnableTimer, until DisableTimer.
        /// </summary>
        [Tooltip("Attivato tramite eventi o tramite script")]
        public bool scriptActivated;
        [SerializeField]
        protected float warningAnimationTime = 0.5f;
        [SerializeField]
        protected Color warningColor = Color.red;
        [Sirenix.OdinInspector.Required]
        [Sirenix.OdinInspector.ValueDropdown("GetRoomList")]
        public string roomName;
        
        protected bool _timerRun;
        protected float _timer;
        protected int _seconds;
        /// <summary>
        /// Guards SetAlertZone so that the alert tween and its event start only once per round.
        /// EndTimer and StartTimer clear it.
        /// </summary>
        private bool warningAnimation;
        /// <summary>
        /// Set by EnableTimer and cleared by DisableTimer, so a script-activated timer listens to
        /// level events only while enabled, and again when it is enabled after a disable.
        /// </summary>
        private bool _scriptListening;
        /// <summary>
        /// Replaced in Awake by the text's actual color. ResetAnimation tweens back to this value.
        /// </summary>
        protected Color _startColor = Color.black;

        /// <summary>
        /// Ensures the data management toolbox is initialized before any timer logic runs. It then
        /// records the text color and shows 00.
        /// </summary>
        protected virtual void Awake()
        {
            if (!PersistentSingleton<CCGameDataManagementToolbox>.Instance.Initialized)
            {
                PersistentSingleton<CCGameDataManagementToolbox>.Instance.Init();
            }

            _startColor = timerText.color;
            ResetTimer();
        }

        protected virtual void OnEnable()
        {
            if (!scriptActivated || _scriptListening)
            {
                this.MMEventStartListening<CCLevelEvent>();
            }
            // Time-attack events are always listened to while the component is enabled, whatever
            // the activation mode.
            this.MMEventStartListening<CCTimeAttackEvent>();
        }

        protected virtual void OnDisable()
        {
            if (!scriptActivated || _scriptListening)
            {
                this.MMEventStopListening<CCLevelEvent>();
            }
            this.MMEventStopListening<CCTimeAttackEvent>();
        }

        /// <summary>
        /// Subscribes to level events and starts a round at once, without the half-second delay
        /// used when a level Start event arrives.
        /// </summary>
        public virtual void EnableTimer()
        {
            _scriptListening = true;
            this.MMEventStartListening<CCLevelEvent>();
            StartTimer();
        }
        
        public void DisableTimer()
        {
            _scriptListening = false;
            this.MMEventStopListening<CCLevelEvent>();
            StopTimer();
        }

        /// <summary>
        /// Setting the timer to 0 makes the displayed value 0, so the text reads 00.
        /// </summary>
        protected virtual void ResetTimer()
        {
            _timer = 0;
            _seconds = 0;
            _seconds = Mathf.FloorToInt(_timer % 60);
            timerText.text = string.Format("{0:00}", _seconds);
        }

        /// <summary>
        /// Loads the round length and clears the alert flag. It then sets the timer running and
        /// raises TimerStarted. FixedUpdate then counts down.
        /// </summary>
        protected virtual void StartTimer()
        {
            _timer = startTimer;

            _seconds = 0;

            warningAnimation = false;
            
            _timerRun = true;

            MMEventManager.TriggerEvent(new CCChallengeTimerEvent(
                CCChallengeTimerEventType.TimerStarted, this));

            if (PersistentSingleton<CCLevelToolbox>.Instance.SelectedLevelData == null)
            {
                return;
            }
        }
        
        protected virtual void PauseTimer()
        {
            _timerRun = false;
        }

        protected virtual void ResumeTimer()
        {
            _timerRun = true;
        }
        
        /// <summary>
        /// Has the same effect as PauseTimer. The remaining time is kept, and a later Resume
        /// continues from it.
        /// </summary>
        protected virtual void StopTimer()
        {
            _timerRun = false;
        }

        /// <summary>
        /// Stops the countdown and shortens the next round. For example, 20 with a decrease of 1
        /// makes the next round last 19 seconds. It raises TimerEnded and resets the text color if
        /// the alert was running.
        /// </summary>
        protected virtual void EndTimer()
        {
            _timerRun = false;
            
            startTimer -= secondsToDecreaseForRound;

            MMEventManager.TriggerEvent(new CCChallengeTimerEvent(
                CCChallengeTimerEventType.TimerEnded, this));

            if (warningAnimation)
            {
                warningAnimation = false;
                ResetAnimation();
            }
        }

        /// <summary>
        /// Runs from FixedUpdate, where Time.deltaTime gives the fixed timestep. The display floors
        /// the remaining time, so 4.3 shows 04 and starts the alert, and 0.6 shows 00 and ends the
        /// round. A round therefore ends with up to one second still left on _timer.
        /// </summary>
        protected virtual void UpdateTimer()
        {
            _timer -= Time.deltaTime;

            _seconds = Mathf.FloorToInt(_timer % 60);

            timerText.text = string.Format("{0:00}", _seconds);

            if (_seconds <= alertTime)
            {
                SetAlertZone();
            }

            if (_seconds <= 0)
            {
                EndTimer();
            }
        }

        void FixedUpdate()
        {
            if (!_timerRun)
            {
                return;
            }
            
            UpdateTimer();
        }

        /// <summary>
        /// Tweens the text to the warning color and back, yoyoing 0.5 seconds per leg. The loop
        /// count is twice the shown seconds, so at 4 seconds there are 8 legs lasting about 4
        /// seconds, ending at the start color before ResetAnimation runs.
        /// </summary>
        protected virtual void SetAlertZone()
        {
            if (warningAnimation)
            {
                return;
            }

            warningAnimation = true;

            MMEventManager.TriggerEvent(new CCChallengeTimerEvent(
                CCChallengeTimerEventType.TimerAlertZone, this));

            timerText.DOColor(warningColor, 0.5f)
                .SetLoops(_seconds * 2, LoopType.Yoyo)
                .OnComplete(() =>
                {
                    ResetAnimation();
                });
        }

        /// <summary>
        /// A zero-length tween sets the start color immediately.
        /// </summary>
        public virtual void ResetAnimation()
        {
            timerText.DOColor(_startColor, 0);
        }

        public virtual void OnMMEvent(CCLevelEvent cclevelEvent)
        {
            switch (cclevelEvent.EventType)
            {
                case CCLevelEventType.Timer:
                    switch (cclevelEvent.EventVO.timerVO.type)
                    {
                        case CCTimerType.Start:
                            // Started through Invoke by method name after half a second. Renaming
                            // StartTimer would stop this call from finding the method.
                            Invoke(nameof(StartTimer), 0.5f);
                            break;
                        case CCTimerType.Pause:
                            PauseTimer();
                            break;
                        case CCTimerType.Resume:
                            ResumeTimer();
                            break;
                        case CCTimerType.Stop:
                            StopTimer();
                            break;
                    }
                    break;
            }
        }
        
        /// <summary>
        /// Add puts Seconds on the running round at once and MaxSeconds on the length of every
        /// later round. Other time-attack event types are ignored.
        /// </summary>
        public virtual void OnMMEvent(CCTimeAttackEvent cCTimeAttackEvent)
        {
            switch (cCTimeAttackEvent.EventType)
            {
                case CCTimeAttackEventType.Add:
                    _timer += cCTimeAttackEvent.Seconds;
                    startTimer += cCTimeAttackEvent.MaxSeconds;
                    break;
            }
        }
    }
}
