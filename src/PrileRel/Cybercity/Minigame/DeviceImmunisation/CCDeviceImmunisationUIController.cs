/*
 * Keeps the minigame's heads-up display in step with its controller and turns one shared panel
 * into a pause screen or an end screen. Update redraws the score, the infection count and a threat
 * level every frame. The pause, back and retry buttons forward to the controller. While enabled,
 * it also listens for quest pause and resume events and shows or hides the pause panel.
 * showingEndPanel blocks the pause button from the end screen until retry clears it.
 */
using MoreMountains.Tools;
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using DG.Tweening;
using PrileRel.Cybercity;
using PrileRel.Cybercity.Events;

namespace PrileRel.Cybercity.Minigame.DeviceImmunisation
{
    public class CCDeviceImmunisationUIController : MonoBehaviour, MMEventListener<CCQuestEvent>
    {
        #region Serialized Fields

        [SerializeField]
        CCDeviceImmunisationController controller;

        /// <summary>
        /// UI References
        /// </summary>
        [SerializeField]
        TextMeshProUGUI scoreText;

        [SerializeField]
        TextMeshProUGUI infectionsText;

        [SerializeField]
        TextMeshProUGUI threatLevelText;

        [SerializeField]
        string[] threatLevelNames;

        [SerializeField]
        Image threatLevelBg;

        [SerializeField]
        Color highThreatColor = Color.red;

        [SerializeField]
        Color lowThreatColor = Color.green;

        [SerializeField]
        TweenAlpha flashTween;

        [SerializeField]
        TweenAlpha finalFlashTween;

        [SerializeField]
        GameObject panel;
        
        [SerializeField]
        GameObject readyPanel;
        
        [SerializeField]
        TextMeshProUGUI panelTitle;
        
        [SerializeField]
        TextMeshProUGUI panelDescription;
        
        [SerializeField]
        TextMeshProUGUI panelScore;
        
        [SerializeField]
        string scoreSuffix = " pt";
        
        [SerializeField]
        GameObject panelRetryButton;

        [SerializeField]
        GameObject panelCCButton;

        #endregion Serialized Fields

        #region Non-Serialized Fields

        bool showingEndPanel;
        int previousThretLevelIndex;

        CCDeviceImmunisationController Controller
        {
            get
            {
                if (controller == null)
                {
                    controller = FindObjectOfType<CCDeviceImmunisationController>();
                }
                return controller;
            }
        }

        #endregion Non-Serialized Fields

        #region non-Serialized Methods
        public void OnMMEvent(CCQuestEvent questEvent)
        {
            if(questEvent.EventType == CCQuestEventType.QuestPause)
            {
                ShowPausePanel(true);
            }
            else if(questEvent.EventType == CCQuestEventType.QuestResume)
            {
                ShowPausePanel(false);
            }
        }

		/// <summary>
		/// Called by the controller's GameEnd. The retry button appears only on failure, while the
		/// score and the back button show either way.
		/// </summary>
		public void ShowEndPanel(bool succeeds)
        {
			showingEndPanel = true;
			panelTitle.text = succeeds ? "SISTEMA IMMUNIZZATO" : "GAME OVER";
			panelDescription.text = succeeds ? "Hai eliminato tutte le minacce dal sistema!" : "Il sistema è ancora compromesso.";
			panelScore.text = Controller.Score.ToString() + scoreSuffix;
			panelCCButton.SetActive(true);
			panelRetryButton.SetActive(!succeeds);
			CCSoundManager.Instance.PlaySoundFx(succeeds ? C.AUDIO_MINIGAME_SUCCES : C.AUDIO_MINIGAME_FAIL);
			panel.SetActive(true);
		}

		public void ShowPausePanel(bool onPause)
        {
			// A pause request while the ready panel is up leaves it in place and shows nothing;
			// any other call hides the ready panel.
			if(onPause && readyPanel.activeInHierarchy)
            {
				return;
            }
            panelTitle.text = "PAUSE";
            panelDescription.text = "Il sistema è ancora compromesso.";
            panelScore.text = Controller.Score.ToString() + scoreSuffix;
            panelCCButton.SetActive(false);
            panelRetryButton.SetActive(false);
            readyPanel.SetActive(false);
            panel.SetActive(onPause);
        }

        private void OnEnable()
		{
			this.MMEventStartListening<CCQuestEvent>();
		}

		private void OnDisable()
		{
			this.MMEventStopListening<CCQuestEvent>();
		}

		void Update()
		{
			scoreText.text = Controller.Score.ToString() + scoreSuffix;
			// The ratio grows with cleansings and reaches 1 when the requested count is met. With
			// 5 requested, 0 cleansed gives 1/6 ≈ 0.17 and 5 gives 6/6 = 1. Color.Lerp clamps t,
			// so further cleansings keep the low-threat colour.
			float threatRatio = (Controller.CleansedInfections + 1f) / (Controller.RequestedCleansings + 1f);
			threatLevelBg.color = Color.Lerp(highThreatColor, lowThreatColor, threatRatio);
			infectionsText.text = "Infezioni: " + Controller.GeneratedInfections + "/" + Controller.InfectionsPerGame;
			// With four names, a ratio of 0.17 gives floor(3 × 0.17) = 0 and a ratio of 1 gives
			// index 3. Extra cleansings, such as 7 (ratio 1.33, floor 4), are capped at 3.
			int idx = Mathf.Min(Mathf.FloorToInt((threatLevelNames.Length - 1) * threatRatio), threatLevelNames.Length - 1);
			threatLevelText.text = threatLevelNames[idx];
			// Flashes only when the level changes, using the final tween on reaching the last
			// level. The stored index starts at 0, so the first frame at level 0 does not flash.
			if (previousThretLevelIndex != idx)
			{
				if (idx == threatLevelNames.Length - 1)
				{
					finalFlashTween.Play();
				}
				else
				{
					flashTween.Play();
				}
			}
			previousThretLevelIndex = idx;
		}

		public void OnPauseButton()
        {
            CCSoundManager.Instance.PlaySoundFx(C.AUDIO_BUTTON_SELECT);

            if (showingEndPanel)
			{
				return;
			}
			Controller.Pause();
		}

		public void OnBackButton()
        {
            CCSoundManager.Instance.PlaySoundFx(C.AUDIO_BUTTON_BACK);

			Controller.SendGameEndEvents();
        }

		public void OnRetryButton()
        {
            CCSoundManager.Instance.PlaySoundFx(C.AUDIO_BUTTON_SELECT);

            // Clearing the flag lets the pause button work again, and Controller.Restart hides the
            // panel and resumes play.
            showingEndPanel = false;
            Controller.Restart();
        }
		#endregion Non-Serialized Methods
	}
}
