/*
 * Drives the on-screen controls of a circuit-filling minigame: it shows the controller's remaining
 * time each frame, passes button presses to the controller, and fills one shared panel as either a
 * pause screen or an end screen. Three flags gate the buttons. pause blocks play, reset and
 * fast-forward; playing blocks pause and a second play, and fast-forward needs it; showingEndPanel
 * blocks play, reset and pause until retry clears it. The scene starts paused. When time runs out
 * the script disables itself and sets playing, so pausing and a new play are refused until
 * OnRetryButton re-enables it.
 */
using UnityEngine;
using DG.Tweening;
using PrileRel.Cybercity;

public class CCCircuitFixerUIController : MonoBehaviour
{
    /// <summary>
    /// Uses the serialized reference when it is set; otherwise it searches the scene once and
    /// caches the result.
    /// </summary>
    CCCircuitFixerController Controller
    {
        get
        {
            if (controller == null)
            {
                controller = FindObjectOfType<CCCircuitFixerController>();
            }
            return controller;
        }
    }

    [SerializeField]
    private CCCircuitFixerController controller;

    [SerializeField]
    private TMPro.TextMeshProUGUI timer;
    [SerializeField]
    private GameObject panel;
    [SerializeField]
    private GameObject readyPanel;
    [SerializeField]
    private TMPro.TextMeshProUGUI panelTitle;
    [SerializeField]
    private TMPro.TextMeshProUGUI panelDescription;
    [SerializeField]
    private TMPro.TextMeshProUGUI panelScoreTitle;
    [SerializeField]
    private TMPro.TextMeshProUGUI panelScore;
    [SerializeField]
    private GameObject panelRetryButton;
    [SerializeField]
    private GameObject panelCCButton;

    [SerializeField]
    private UnityEngine.UI.Image overlayImage;
    [SerializeField]
    private UnityEngine.UI.Button startButton;

    [SerializeField]
    private string scoreSuffix = " pt";

    private bool pause;
    private bool showingEndPanel;
    private bool playing;

    private void Start()
    {
        setTime();
        // The game opens paused both here and in the controller, so play, reset and fast-forward
        // are refused until the pause button toggles pause off.
        pause = true;
        Controller.StartPause();
    }

    private void Update()
    {
        // Runs every frame while enabled. Disabling at zero leaves the timer text at its last
        // value, and because playing stays true the pause button cannot reopen play after time is
        // up.
        float currentTime = setTime();
        if (currentTime <= 0f)
        {
            playing = true;
            this.enabled = false;
        }
    }

    /// <summary>
    /// Formats the time, rounded to whole seconds, as mm'_ss" and returns it. Minutes appear from
    /// 60 s. Example: 125.4 gives minutes 2 and seconds 5, so "02'_05\"", and 119.7 gives "02'_00\"".
    /// </summary>
    private float setTime()
    {        
        float currentTime = Controller.CurrentTime;
        string timerString = string.Empty;
        // Below 60 after rounding, only seconds are shown: 7.6 rounds to 8 and shows as 08
        // followed by the seconds mark.
        if (Mathf.RoundToInt(currentTime) >= 60)
        {
            int minutes = Mathf.RoundToInt(currentTime) / 60;
            if (minutes < 10)
            {
                timerString += "0";
            }
            timerString += minutes + "'_";
        }
        int seconds = Mathf.RoundToInt(currentTime) % 60;
        if (seconds < 10)
        {
            timerString += "0";
        }
        timerString += seconds + "\"";
        timer.text = timerString;
        return currentTime;
    }

    private void showPausePanel(bool onPause)
    {
        // A pause request while the ready panel is still up leaves the ready panel in place and
        // shows nothing.
        if (onPause && readyPanel.activeInHierarchy)
        {
            return;
        }
                
        panelTitle.text = "PAUSE";
        panelDescription.text = "Il circuito è ancora interrotto.";
        panelScore.text = string.Empty;
        panelScoreTitle.text = string.Empty;
        panelCCButton.SetActive(false);
        panelRetryButton.SetActive(false);
        readyPanel.SetActive(false);

        // Reads the field pause rather than the argument, so the overlay catches clicks only while
        // the game is paused.
        overlayImage.raycastTarget = pause;
        panel.SetActive(onPause);
    }

    /// <summary>
    /// With show false this resets the panel's text and hides it without sound, which is how
    /// OnRetryButton leaves the end screen. The retry button appears only on failure.
    /// </summary>
    public void ShowEndPanel(bool succeeds, bool show = true)
    {
        showingEndPanel = show;
        panelTitle.text = succeeds ? "CIRCUITO COMPLETATO" : "GAME OVER";
        panelDescription.text = succeeds ? "Il sistema è di nuovo connesso!" : "Il circuito è ancora interrotto";
        if (succeeds)
        {
            panelScoreTitle.text = "PUNTEGGIO";
            panelScore.text = Controller.Score.ToString() + scoreSuffix;
        }
        else
        {
            panelScore.text = string.Empty;
            panelScoreTitle.text = string.Empty;
        }
        panelCCButton.SetActive(show);
        panelRetryButton.SetActive(!succeeds);
        if (show)
        {
            if (succeeds)
            {
                CCSoundManager.Instance.PlaySoundFx(C.AUDIO_MINIGAME_SUCCES);
            }
            else
            {
                CCSoundManager.Instance.PlaySoundFx(C.AUDIO_MINIGAME_FAIL);
            }
        }
        panel.SetActive(show);
    }

    public void OnPlayButton()
    {
        CCSoundManager.Instance.PlaySoundFx(C.AUDIO_BUTTON_SELECT);

        if (showingEndPanel)
        {
            return;
        }

        if(Controller.CurrentTime <= 0f)
        {
            return;
        }

        if(pause)
        {
            return;
        }

        if(playing)
        {
            return;
        }

        // Every guard above has passed, so playing was false and this sets it to true. The start
        // button stays disabled until retry or reset.
        playing = !playing;
        Controller.StartFill();
        startButton.interactable = false;
    }

    public void OnRetryButton()
    {
        CCSoundManager.Instance.PlaySoundFx(C.AUDIO_BUTTON_SELECT);

        // Re-enables Update, which disabled itself when time ran out, and clears both flags so
        // that every button responds again after the controller restarts.
        this.enabled = true;
        pause = false;
        playing = false;
        Controller.Retry();
        startButton.interactable = true;
        showPausePanel(false);
        ShowEndPanel(false, false);
    }

    public void OnResetButton()
    {
        CCSoundManager.Instance.PlaySoundFx(C.AUDIO_BUTTON_SELECT);

        if (showingEndPanel)
        {
            return;
        }

        if (Controller.CurrentTime <= 0f)
        {
            return;
        }

        if (pause)
        {
            return;
        }

        // Clearing playing lets play be pressed again and makes fast-forward refuse until then.
        playing = false;
        Controller.ResetTiles();
        startButton.interactable = true;
    }
    
    public void OnFastForwardButton()
    {
        CCSoundManager.Instance.PlaySoundFx(C.AUDIO_BUTTON_SELECT);

        if (pause)
        {
            return;
        }

        if(!playing)
        {
            return;
        }

        Controller.FastForward();
    }

    public void OnPauseButton()
    {
        CCSoundManager.Instance.PlaySoundFx(C.AUDIO_BUTTON_SELECT);

        // Pausing is refused while the circuit is filling or after time has run out, because both
        // leave playing true.
        if (playing)
        {
            return;
        }

        if (showingEndPanel)
        {
            return;
        }

        pause = !pause;
        showPausePanel(pause);

        if (pause)
        {
            Controller.StartPause();
        }
        else
        {
            Controller.EndPause();
        }
    }

    public void OnBackButton()
    {
        CCSoundManager.Instance.PlaySoundFx(C.AUDIO_BUTTON_BACK);

        Controller.SendGameEndEvents();
    }
}
