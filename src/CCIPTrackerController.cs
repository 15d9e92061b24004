/*
 * Runs a timed choice minigame. The player picks one toggle from a client group and one from a
 * server group, and the pair is right only if both are the configured correct toggles. Update
 * counts down while playing and not paused. Either a completed choice or the timer reaching zero
 * stops play, locks every toggle and passes the result to the UI controller's end panel.
 * SendGameEndEvents then reports success with the score, or failure, through the base minigame
 * class, and Retry restores the state that Start set up.
 */
using UnityEngine;
using PrileRel.Cybercity;
using PrileRel.Cybercity.Minigame;

public class CCIPTrackerController : CCAbstractMinigameController
{
    [SerializeField]
    private float durationInSeconds;
    public float DurationInSeconds
    {
        get
        {
            return durationInSeconds;
        }
    }

    private float currentTime;
    public float CurrentTime
    {
        get
        {
            return currentTime;
        }
    }

    [SerializeField]
    private CCIPTrackerUIController uiController;
    /// <summary>
    /// Uses the serialized reference when it is set; otherwise it searches the scene once and
    /// caches the result.
    /// </summary>
    private CCIPTrackerUIController UIController
    {
        get
        {
            if(uiController == null)
            {
                uiController = FindObjectOfType<CCIPTrackerUIController>();
            }
            return uiController;
        }
    }
    
    [SerializeField]
    private UnityEngine.UI.ToggleGroup clientGroup;
    [SerializeField]
    private UnityEngine.UI.ToggleGroup serverGroup;
    [SerializeField]
    private UnityEngine.UI.Toggle[] clients;
    [SerializeField]
    private UnityEngine.UI.Toggle[] servers;
    [SerializeField]
    private UnityEngine.UI.Toggle correctClient;
    [SerializeField]
    private UnityEngine.UI.Toggle correctServer;
    [SerializeField]
    private TweenAlpha routeSolutionTweenAlpha;
    
    private bool playing;
    private bool pause;
    private bool success;

    [SerializeField]
    private int scoreMultiplier = 5;
    /// <summary>
    /// Only a success scores, and the score comes from the whole seconds left when play stopped:
    /// 12.8 s left with multiplier 5 gives 12 × 5 = 60. Update stops once playing is false, so the
    /// time, and with it the score, stays fixed after a choice.
    /// </summary>
    public int Score
    {
        get
        {
            return success ? (Mathf.FloorToInt(CurrentTime) * scoreMultiplier) : 0;
        }
    }

    protected override void Start()
    {
        base.Start();
        currentTime = durationInSeconds;
        playing = true;
        SetTogglesInteractables(clients, true);
        SetTogglesInteractables(servers, true);
        SetToggleSprites(clients, false);
        SetToggleSprites(servers, false);        
    }

    /// <summary>
    /// Once time falls to zero or below, the guard stops further ticks, so the fail panel is shown
    /// once, and the toggles lock as they do after a choice.
    /// </summary>
    private void Update()
    {
        if(playing && !pause && currentTime >= 0f)
        {
            currentTime -= Time.deltaTime;
            if(currentTime <= 0f)
            {
                playing = false;
                SetTogglesInteractables(clients, false);
                SetTogglesInteractables(servers, false);
                UIController.ShowEndPanel(false, true);
            }
        }
    }

    public void StartPause()
    {
        pause = true;
        MinigamePause();
        // Clearing selections on pause means a choice started before the pause has to be made
        // again.
        clientGroup.SetAllTogglesOff();
        serverGroup.SetAllTogglesOff();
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
        clientGroup.SetAllTogglesOff();
        serverGroup.SetAllTogglesOff();
        SetTogglesInteractables(clients, true);
        SetTogglesInteractables(servers, true);
        SetToggleSprites(clients, false);
        SetToggleSprites(servers, false);        
    }

    public void SendGameEndEvents()
    {
        if(success)
        {
            MinigameSucceeds(Score);
        }
        else
        {
            MinigameFails();
        }
    }

    private void SetTogglesInteractables(UnityEngine.UI.Toggle[] toggles, bool interactable)
    {
        foreach (UnityEngine.UI.Toggle toggle in toggles)
        {
            toggle.interactable = interactable;
        }
    }

    /// <summary>
    /// With wrongRoute true, only the selected toggles get the wrong-route sprite, and then every
    /// toggle is switched off, so the mark stays while the selection clears. With false, every
    /// toggle goes back to the default sprite.
    /// </summary>
    private void SetToggleSprites(UnityEngine.UI.Toggle[] toggles, bool wrongRoute)
    {
        foreach (UnityEngine.UI.Toggle toggle in toggles)
        {
            if (wrongRoute)
            {
                if(toggle.isOn)
                {
                    toggle.GetComponent<CCIPTrackerToggle>().SetSprite(wrongRoute);
                }
                toggle.isOn = false;
            }
            else
            {
                toggle.GetComponent<CCIPTrackerToggle>().SetSprite(wrongRoute);
            }
        }
    }

    private void showEndPanel()
    {
        UIController.ShowEndPanel(success, true);
    }    

    public void ToggleSelected()
    {
        CCSoundManager.Instance.PlaySoundFx(C.AUDIO_MINIGAME3_DEVICE_SELECT);
        
        // Nothing happens until each group has a selection; the choice is then final, because play
        // stops and the toggles lock.
        if (clientGroup.AnyTogglesOn() && serverGroup.AnyTogglesOn())
        {            
            if (correctClient.isOn && correctServer.isOn)
            {
                routeSolutionTweenAlpha.Play();
                success = true;
            }
            else
            {
                SetToggleSprites(clients, true);
                SetToggleSprites(servers, true);
                success = false;
            }
            playing = false;
            // The two-second delay lets the solution tween or the wrong-route sprites show before
            // the end panel covers them.
            Invoke(nameof(showEndPanel), 2f);
            SetTogglesInteractables(clients, false);
            SetTogglesInteractables(servers, false);
        }
    }
}
