/*
 * Opens a cutscene by showing the objects for the selected character, starting a dialog story
 * after a delay and switching components on or off as the story's balloons end. Start shows only
 * the tes or diana set, chosen by the lowercased saved character name, and hides both for any
 * other name. Update starts storyID once, delay seconds after Start. Each DialogBaloonEnd event
 * for storyID counts as a tap. OnClick then flips enabled on the components of every Action whose
 * tapCount equals the new count.
 */
using System;
using PrileRel.Cybercity;
using PrileRel.Cybercity.Events;
using MoreMountains.Tools;
using UnityEngine;

public class CutsceneDialogsManager : MonoBehaviour, MMEventListener<CCDialogEvent>
{
    [SerializeField]
    private float delay;

    [SerializeField]
    private string storyID;

    [SerializeField]
    private Action[] actions;

    [SerializeField]
    private GameObject[] tes;

    [SerializeField]
    private GameObject[] diana;

    private float startTime;

    private bool done;

    private int taps;

    /// <summary>
    /// Inside this class, Action names this nested type rather than System.Action.
    /// </summary>
    [Serializable]
    public class Action {
        public int tapCount;

        public MonoBehaviour[] componentsToToggle;
    }

    private void Start()
    {
        startTime = Time.time;
        var currCharacter = PersistentSingleton<CCSaveManagerToolbox>.Instance.GetNameOfSelectedCharacter().ToLower();
        SetAllActive(tes, false);
        SetAllActive(diana, false);
        switch (currCharacter)
        {
            case "tes":
                SetAllActive(tes, true);
                break;
            case "diana":
                SetAllActive(diana, true);
                break;
            default:
                SetAllActive(tes, false);
                SetAllActive(diana, false);
                break;
        }
    }

    private void SetAllActive(GameObject[] gameObjects, bool active)
    {
        foreach (var item in gameObjects)
        {
            if (item != null)
            {
                item.SetActive(active);
            }
        }
    }

    void Update()
    {
        if (done)
        {
            return;
        }

        if (Time.time - startTime > delay)
        {
            done = true;
            Singleton<CCDialogsManager>.Instance.LoadGenericDialogAsset();
            Singleton<CCDialogsManager>.Instance.StartGenericStory(storyID);
        }
    }

    private void OnEnable()
    {
        this.MMEventStartListening<CCDialogEvent>();
    }
    private void OnDisable()
    {
        this.MMEventStopListening<CCDialogEvent>();
    }
    public void OnMMEvent(CCDialogEvent ccEvent)
    {
        switch (ccEvent.EventType)
        {
            case CCDialogEventType.DialogBaloonEnd:

                if (ccEvent.DialogId == storyID)
                {
                    OnClick();
                }

                break;
        }
    }

    public void OnClick() {

        taps++;
        // Several actions may share a count and all of them fire, so a component listed twice for
        // one count ends up unchanged. Calls to OnClick from elsewhere also advance taps.
        foreach (var action in actions)
        {
            if (action.tapCount == taps)
            {
                foreach (var component in action.componentsToToggle)
                {
                    component.enabled = !component.enabled;
                }
            }
        }
    }
}
