/*
 * Runs the timer scene's rounds, matching the timer text and the printed timer events.
 */
using Xunit;

namespace Tests
{
    public class TimerTests
    {
        [Fact]
        public void RoundCountsDownAndGainsThePickupSeconds()
        {
            var o = Run.Scene("timer", "click StartButton", "wait 0.5", "show TimerText");
            Assert.Contains("EventType=TimerStarted", o);
            // 9.5 s left of the 10 s round shows as 09.
            Assert.Contains("text=\"09\"", o);
            o = Run.More("move Player 3 0", "show TimerText");
            Assert.Contains("CCTimeAttackEvent EventType=Add Seconds=5 MaxSeconds=2", o);
            // The pickup at x 3 adds 5 s, taking the display from 09 to 14.
            Assert.Contains("text=\"14\"", o);
            Assert.Contains("+5sec", Run.More("show"));
        }

        [Fact]
        public void NextRoundIsShorterAndAlertFiresOnceARound()
        {
            var o = Run.Scene("timer", "click StartButton", "wait 10", "click StartButton", "wait 0.5", "show TimerText", "wait 10");
            Assert.Contains("EventType=TimerEnded", o);
            // 08 half a second in fits a round one second shorter than the first.
            Assert.Contains("text=\"08\"", o);
            // The alert zone event fires once in each of the two rounds.
            Assert.Equal(2, o.Split("EventType=TimerAlertZone").Length - 1);
        }
    }
}
