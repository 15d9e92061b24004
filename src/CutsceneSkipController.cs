/*
 * A tap replays the hint text tween, and a second tap within secondTapTime seconds loads the
 * target scene at once through LoadNow. previousTapTime starts at float.MinValue, so the first tap
 * never skips.
 */
using UnityEngine;

public class CutsceneSkipController : MonoBehaviour
{
    [SerializeField]
    private LoadSceneWithDelay loadScene;

    [SerializeField]
    private float secondTapTime;

    [SerializeField]
    TweenAlpha TexttweenAlpha;

    float previousTapTime = float.MinValue;

    public void OnClick()
    {

        if(Time.time - previousTapTime < secondTapTime)
        {
            loadScene.LoadNow();
        }
        previousTapTime = Time.time;
        TexttweenAlpha.Play();
    }
}
