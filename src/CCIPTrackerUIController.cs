/*
 * Shows a countdown and a shared pause/end panel for a minigame whose timing and score live in
 * CCIPTrackerController. Each frame Update reads the controller's CurrentTime and writes it to the
 * timer label. Once the time reaches zero, Update sets playing and disables this component, and
 * from then on the pause button does nothing. The pause button flips a local pause flag, redraws
 * the panel and forwards StartPause or EndPause to the controller. ShowEndPanel reuses the same
 * panel widgets with result texts, and Retry resets the flags, re-enables the component and hides
 * both panels.
 */
using UnityEngine;
using TMPro;
using UnityEngine.UI;
using PrileRel.Cybercity.Events;
using PrileRel.Cybercity;

public class CCIPTrackerUIController : MonoBehaviour
{
    [SerializeField]
    private CCIPTrackerController controller;

    [SerializeField]
    private TextMeshProUGUI timer;

    [SerializeField]
    private GameObject panel;

    [SerializeField]
    private GameObject readyPanel;

    [SerializeField]
    private TextMeshProUGUI panelTitle;

    [SerializeField]
    private TextMeshProUGUI panelDescription;

    [SerializeField]
    private TextMeshProUGUI panelScoreTitle;

    [SerializeField]
    private TextMeshProUGUI panelScore;

    [SerializeField]
    private GameObject panelRetryButton;

    [SerializeField]
    private GameObject panelCCButton;

    [SerializeField]
    private Image overlayImage;

    [SerializeField]
    private string scoreSuffix = " pt";

    private bool pause;

    private bool showingEndPanel;

    private bool playing;

    /// <summary>
    /// Falls back to a scene search when the inspector reference is empty and caches the result in
    /// the field, so later reads skip the search.
    /// </summary>
    private CCIPTrackerController Controller
    {
        get
        {
            if (controller == null)
            {
                controller = FindObjectOfType<CCIPTrackerController>();
            }

            return controller;
        }
    }

    void Start()
    {
        setTime();
        // Starts paused without drawing the pause panel, so the first pause-button press flips
        // pause to false, hides the ready panel through showPausePanel(false) and calls EndPause.
        pause = true;
        Controller.StartPause();
    }

    void Update()
    {
        float currTime = setTime();

        if( currTime <= 0 ) {

            playing = true;

          // Disabling stops Update, so the label keeps its last value and this expiry branch runs
          // only once until Retry re-enables the component.
          enabled = false;
        }
    }

    /// <summary>
    /// Formats the time, e.g. 125.4 s gives 02'_05", 59.6 s gives 01'_00" and 42.6 s gives 43".
    /// Below 59.5 s only seconds are shown. The raw time is returned for the expiry check.
    /// </summary>
    private float setTime()
    {
        float currTime = Controller.CurrentTime;

        string timertext = string.Empty;
        if (Mathf.RoundToInt(currTime) >= 60)
        {
            int mins = Mathf.RoundToInt(currTime) / 60;
            if (mins < 10)
            {
                timertext += "0";
            }
            timertext += mins + "'"+"_";
        }
        int secs = Mathf.RoundToInt(currTime) % 60;
        if (secs < 10)
        {
            timertext += "0";
        }
        timertext += secs + "\"";

        timer.text = timertext;

        return currTime;
    }

    private void showPausePanel(bool onPause)
    {
        // While the ready panel is up, a pause request leaves the panels as they are, although
        // OnPauseButton has already flipped pause and paused the controller.
        if(onPause && readyPanel.activeInHierarchy)
        {
            return;
        }
        panelTitle.text = "PAUSE";
        panelDescription.text = "Non hai ancora individuato\nil corretto indirizzo IP.";
        panelScore.text = string.Empty;
        panelScoreTitle.text = string.Empty;
        panelCCButton.SetActive(false);
        panelRetryButton.SetActive(false);
        readyPanel.SetActive(false);
        // Reads the field, not the argument; callers set pause first, so the overlay catches
        // raycasts only while paused.
        overlayImage.raycastTarget = pause;
        panel.SetActive(onPause);
    }

    public void ShowEndPanel(bool succeeds, bool show = true)
    {
        // With show false, as Retry passes it, the texts are still rewritten but the panel,
        // continue button and sound stay off, and showingEndPanel is cleared so pausing works
        // again.
        showingEndPanel = show;
        panelTitle.text = succeeds ? "ROUTING COMPLETATO" : "GAME OVER";
        panelDescription.text = succeeds ? "Hai individuato il corretto indirizzo IP!" : "Routing fallito!";
        if(succeeds)
        {
            panelScoreTitle.text = "PUNTEGGIO";
            panelScore.text = Controller.Score + scoreSuffix;
        } else {
            panelScore.text = string.Empty;
            panelScoreTitle.text = string.Empty;
        }
        panelCCButton.SetActive(show);
        // The retry button appears only after a failure.
        panelRetryButton.SetActive(!succeeds);
        if(show) {
            PrileRel.Cybercity.CCSoundManager.Instance.PlaySoundFx(succeeds ? C.AUDIO_MINIGAME_SUCCES : C.AUDIO_MINIGAME_FAIL);
        }
        panel.SetActive(show);
    }

    public void OnRetryButton()
    {
        PrileRel.Cybercity.CCSoundManager.Instance.PlaySoundFx(C.AUDIO_BUTTON_SELECT);
        enabled = true;
        pause = false;
        playing = false;
        Controller.Retry();
        showPausePanel(false);
        ShowEndPanel(false, false);
    }

    public void OnPauseButton()
    {
        PrileRel.Cybercity.CCSoundManager.Instance.PlaySoundFx(C.AUDIO_BUTTON_SELECT);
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
        PrileRel.Cybercity.CCSoundManager.Instance.PlaySoundFx(C.AUDIO_BUTTON_BACK);
        Controller.SendGameEndEvents();

    }
}
