/*
 * Runs a timed password-guess round with a countdown in Update, a limited number of submits and a
 * score taken from the time left. The UI controller reads CurrentTime, Attempts and Score and
 * calls StartPause, EndPause and Retry, and the two pause calls also raise the base class's quest
 * pause and resume events. The round ends on a correct submit, on the last wrong one after a short
 * delay, or when time runs out. SendGameEndEvents then reports success with Score, or failure,
 * through the base class.
 */
using MoreMountains.Tools;
using PrileRel.Cybercity;
using PrileRel.Cybercity.Minigame;
using TMPro;
using UnityEngine;
using UnityEngine.UI;


public class CCSocialEngineeringController : PrileRel.Cybercity.Minigame.CCAbstractMinigameController
{
    [SerializeField]
    private float durationInSeconds;

    private float currentTime;

    [SerializeField]
    private int scoreMultiplier = 5;

    [SerializeField]
    private int attempts = 3;

    [SerializeField]
    private CCSocialEngineeringUIController uiController;

    [SerializeField]
    private Toggle correctToggle;

    [SerializeField]
    private ToggleGroup toggleGroup;

    [SerializeField]
    private GameObject note;

    [SerializeField]
    private TextMeshProUGUI noteText;

    [SerializeField]
    private string noteLocalizationKey;

    [SerializeField]
    private GameObject wrongPasswordOverlay;

    private int intialAttempts;

    private bool playing;

    private bool pause;

    private bool success;

    public float DurationInSeconds => durationInSeconds;

    public float CurrentTime => currentTime;

    private CCSocialEngineeringUIController UIController
    {
        get
        {
            if (uiController == null)
            {
                uiController = FindObjectOfType<CCSocialEngineeringUIController>();
            }

            return uiController;
        }
    }


    public int Attempts => attempts;

    public int Score
    {
        get
        {
            // Whole seconds left times the multiplier, e.g. 37.8 s with multiplier 5 gives 37 × 5
            // = 185, and zero unless the last submit was correct. The value stays fixed once
            // playing is false because the countdown stops.
            return success ? Mathf.FloorToInt(CurrentTime) * scoreMultiplier : 0;
        }
    }

    protected override void Start()
    {
        // Runs the base Initialization, which loads the quest data for _questId.
        base.Start();
        noteText.text = PersistentSingleton<CCLocalizationToolbox>.Instance.GetGeneric(noteLocalizationKey);
        currentTime = durationInSeconds;
        playing = true;
        // Keeps the inspector value so Retry can restore it.
        intialAttempts = attempts;
    }

    void Update()
    {
        // Counts down only while playing and not paused. The end panel opens on the frame time
        // crosses zero; the round is then over and this block stops running.
        if (playing && !pause && currentTime >= 0)
        {
            currentTime -= Time.deltaTime;
            if (currentTime <= 0)
            {              
                playing = false;
                UIController.ShowEndPanel(false);
            }
        }
    }

    public void StartPause()
    {
        pause = true;
        MinigamePause();
    }

    public void EndPause()
    {
        pause = false;
        MinigameResume();
    }

    public void Retry()
    {
        currentTime = durationInSeconds;
        playing = true;
        pause = false;
        attempts = intialAttempts;
    }

    public void SendGameEndEvents()
    {
        if (success)
        {
            MinigameSucceeds(Score);
        }
        else
        {
            MinigameFails();
        }

    }

    private void showEndPanel()
    {
        playing = false;
        UIController.ShowEndPanel(success);
    }

    public void OnSubmit()
    {
        // Once attempts are used up or the round is over, submitting does nothing.
        if(attempts <= 0 || !playing)
        {
            return;
        }
        PrileRel.Cybercity.CCSoundManager.Instance.PlaySoundFx(C.AUDIO_BUTTON_SELECT);
        // Walks every switched-on toggle in the group; with none on, only the click sound plays.
        foreach (Toggle toggle in toggleGroup.ActiveToggles())
        {
            if (toggle == correctToggle)
            {
                success = true;
                showEndPanel();
            } else {
                attempts--;
                success = false;
                wrongPasswordOverlay.SetActive(true);
                PrileRel.Cybercity.CCSoundManager.Instance.PlaySoundFx(C.AUDIO_MINIGAME4_WRONG_PSWD);
                if (attempts <= 0)
                {
                    // Called by method name after 1.4 s, so renaming showEndPanel means changing
                    // this string too; until then playing stays true and the timer keeps running.
                    Invoke("showEndPanel", 1.4f);
                }

            }
        }
    }

    public void OnOpenNoteButton()
    {
        PrileRel.Cybercity.CCSoundManager.Instance.PlaySoundFx(C.AUDIO_DATA_ACCESS);
        note.SetActive(true);
    }

    public void OnCloseNoteButton()
    {
        PrileRel.Cybercity.CCSoundManager.Instance.PlaySoundFx(C.AUDIO_DATA_ACCESS);
        note.SetActive(false);
    }
}
