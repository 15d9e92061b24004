// Scene `timer`: a challenge timer started by a button, a player and a +5 s time-attack pickup.
using PrileRel.Cybercity;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using static Example.Build;

namespace Example
{
    public static partial class Scenes
    {
        [Scene("timer")]
        static void Timer()
        {
            MainCamera();
            var timer = Go("TimerChallenge");
            var text = Go("TimerText", timer.transform, 0, 4).Add<TextMeshPro>(t => t.color = Color.white);
            // The controller is set to start at 10 seconds, decrease by 1 per round, alert at 4
            // and be active from the start. It writes to the TextMeshPro made just above.
            timer.Add<TimerChallengeController>(c => c.Set("timerText", text).Set("startTimer", 10f).Set("secondsToDecreaseForRound", 1f)
                .Set("alertTime", 4f).Set("scriptActivated", true).Set("roomName", "Room1"));
            // Both buttons fetch the controller with GetComponent, so they must be wired after it
            // is added.
            Go("StartButton").Add<Button>().onClick.Wire(timer.GetComponent<TimerChallengeController>(), "EnableTimer");
            Go("StopButton").Add<Button>().onClick.Wire(timer.GetComponent<TimerChallengeController>(), "DisableTimer");

            Player(-4, 0);

            var secondsPrefab = Prefab("SecondsText");
            // The seconds text prefab starts fully transparent, with alpha 0.
            secondsPrefab.Add<TextMeshPro>(t => t.color = new Color(1, 1, 1, 0));
            var pickup = Go("TimeAttack", null, 3, 0);
            pickup.Box(1, 1);
            // textSeconds is the prefab's transparent text, not the timer's text.
            pickup.Add<CCTimeAttack>(p => p.Set("secondsToAdd", 5).Set("maxSecondsToAdd", 2).Set("incrementMaxTime", true).Set("textSeconds", secondsPrefab.GetComponent<TextMeshPro>()));
        }
    }
}
