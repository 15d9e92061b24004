/*
 * End-of-level screen. Start shows the level title with its zone and district, slides the panel in
 * from above and pauses the game. Both buttons unpause, play a click, destroy the GUI manager
 * object and load a scene: either the zone's district map or the same level again.
 */
namespace PrileRel.Cybercity.UI
{
    using DG.Tweening;
    using PrileRel.Cybercity.Tools;
    using MoreMountains.CorgiEngine;
    using MoreMountains.Tools;
    using TMPro;
    using UnityEngine;

    public class GUI_Popup_Gameover : MonoBehaviour
    {
        [Header("Titolo")]
        [Space]
        [Header("Elementi di GUI")]
        public TextMeshProUGUI levelName;
        public TextMeshProUGUI levelZone;

        [Header("Sezione dedicata alle Animazioni")]
        [Space]
        public RectTransform panel;

        public static System.Action EndOfLevel = () => { };


        string _levelID;

        /// <summary>
        /// This stays empty until Start runs, and while it is empty Home loads no scene.
        /// </summary>
        string _zone = string.Empty;
        string _district = string.Empty;

        private void Start()
        {
            // This is a global DOTween setting, so this tween and any created later keep playing
            // while the game is paused.
            DOTween.defaultTimeScaleIndependent = true;

            // A zero-duration tween places the panel 2000 units up, and it then slides down to 0
            // with an OutBack ease over 0.4 seconds. Both tweens share the id endScreenAnimation.
            panel.DOAnchorPosY(2000f, 0f).SetId("endScreenAnimation");

            this._zone = GameUtils.GetZoneFromLevelName(CCLevelManager.Instance.LevelId);
            this._district = GameUtils.GetDistrictFormLevelName(CCLevelManager.Instance.LevelId);
            this._levelID = CCLevelManager.Instance.LevelId;

            this.levelName.text = PersistentSingleton<CCLocalizationToolbox>.Instance.GetLevelTitle(this._levelID);
            this.levelZone.text = "ZONA_" + this._zone+ "_QUARTIERE_" + this._district;

            panel.DOAnchorPosY(0f, 0.4f).SetEase(Ease.OutBack).SetId("endScreenAnimation");

            GameManager.Instance.Pause(PauseMethods.NoPauseMenu);
        }

        public void ButtonPressedHome()
        {
            GameManager.Instance.UnPause(PauseMethods.PauseMenu);
            CCSoundManager.Instance.PlaySoundFx(C.AUDIO_BUTTON_SELECT, false);
            Destroy(CCGUIManager.Instance.gameObject);

            // Zones 1 to 4 map to their district scene; any other value loads no scene.
            switch (_zone)
            {
                case "1":
                    CCLoadingSceneManager.LoadSceneSingle("GUI_District_1");
                    break;
                case "2":
                    CCLoadingSceneManager.LoadSceneSingle("GUI_District_2");
                    break;
                case "3":
                    CCLoadingSceneManager.LoadSceneSingle("GUI_District_3");
                    break;
                case "4":
                    CCLoadingSceneManager.LoadSceneSingle("GUI_District_4");
                    break;
                default:
                    break;
            }

            return;
        }

        public void ButtonPressedTryAgain()
        {
            GameManager.Instance.UnPause(PauseMethods.PauseMenu);
            CCSoundManager.Instance.PlaySoundFx(C.AUDIO_BUTTON_SELECT, false);
            Destroy(CCGUIManager.Instance.gameObject);

            // Reloads the scene named by the level id, which restarts the level.
            CCLoadingSceneManager.LoadSceneSingle(CCLevelManager.Instance.LevelId);
            return;
        }
    }
}
