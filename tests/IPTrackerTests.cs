/*
 * Plays the "iptracker" routing minigame with clicks and waits and checks the result panel, the
 * toggles' images and locks, the 30 s timer and the quest and minigame events. The scene starts
 * paused: the first PauseButton click resumes it with QuestResume, and later clicks pause and
 * resume in turn. A client and a server picked together form a pair, and the panel for its result
 * appears 2 s later.
 */
using Xunit;

namespace Tests
{
    public class IPTrackerTests
    {
        [Fact]
        public void CorrectRouteWinsAfterTwoSecondsAndBackReportsTheScore()
        {
            // Client2 with Server3 is the right pair; 1.9 s after it the panel is still hidden.
            var o = Run.Scene("iptracker", "click PauseButton", "wait 1", "click Client2", "click Server3", "wait 1.9", "show Panel");
            Assert.Contains("EventType=QuestResume QuestId=QueZ2Q2_01", o);
            Assert.Contains("Panel (inactive)", o);
            o = Run.More("wait 0.1", "show Panel", "show RouteSolution", "click BackButton");
            Assert.Contains("text=\"ROUTING COMPLETATO\"", o);
            // The figure fits whole seconds: 28 × 5 = 140.
            Assert.Contains("text=\"140 pt\"", o); // 28.9 s left when the pair was made, × 5
            Assert.DoesNotContain("RetryButton", o);
            // Replace strips carriage returns so the newline in the expected text matches on any
            // platform.
            Assert.Contains("RouteSolution (0, 0) image=route_solution\n", o.Replace("\r", ""));
            // Back sends the minigame points first and the quest success on the next line.
            Assert.Contains("[event] CCMinigameEvent MinigameId=QueZ2Q2_01 MinigamePoints=140\n[event] CCQuestEvent EventType=QuestSucceeds", o.Replace("\r", ""));
        }

        [Fact]
        public void WrongPairMarksThePickedToggles_LocksThemAndLoses()
        {
            // Client1 with Server3 is a wrong pair; the later click on Client2 is refused because
            // the toggles are locked.
            var o = Run.Scene("iptracker", "click PauseButton", "click Client1", "click Server3", "show Clients", "show Servers", "click Client2");
            Assert.Contains("Client1Background (-3, 2) image=client_wrong_route", o);
            Assert.Contains("Client2Background (-3, 0) image=client\n", o.Replace("\r", ""));
            Assert.Contains("Server3Background (3, -2) image=server_wrong_route", o);
            Assert.Contains("Client2 (-3, 0) toggle=off (locked)", o);
            Assert.Contains("Client2 is not interactable", o);
            // A wrong pair loses 2 s later, and Back then sends no minigame points.
            o = Run.More("wait 2", "show Panel", "click BackButton");
            Assert.Contains("text=\"GAME OVER\"", o);
            Assert.Contains("RetryButton", o);
            Assert.Contains("EventType=QuestFails", o);
            Assert.DoesNotContain("CCMinigameEvent", o);
        }

        [Fact]
        public void RetryRestoresTimeAndToggles_TimeRunningOutLosesOnceAndLocksTheToggles()
        {
            // Retry after a loss sets the clock back to 30 and clears Client1's toggle and image.
            var o = Run.Scene("iptracker", "click PauseButton", "click Client1", "click Server1", "wait 2", "click RetryButton", "show Timer", "show Client1");
            Assert.Contains("Timer (0, 4) text=\"30\"\"", o);
            Assert.Contains("Client1 (-3, 2) toggle=off\n  Client1Background (-3, 2) image=client\n", o.Replace("\r", ""));
            o = Run.More("wait 31", "show Panel", "click PauseButton", "show Timer");
            // After 31 s with no choice the game-over sound must play exactly once.
            Assert.Single(System.Text.RegularExpressions.Regex.Matches(o, "sfx_minigame_01_gameover"));
            Assert.Contains("text=\"GAME OVER\"", o);
            Assert.Contains("text=\"00\"\"", o);
            Assert.DoesNotContain("QuestPause", o); // the pause button is blocked once time is up
            o = Run.More("click Client2", "click Server3", "wait 2", "show Panel", "click BackButton");
            Assert.Contains("Server3 is not interactable", o); // no late choice is judged
            Assert.DoesNotContain("ROUTING COMPLETATO", o);
            Assert.Contains("EventType=QuestFails", o);
        }

        [Fact]
        public void PauseClearsAHalfMadeChoice()
        {
            // Pausing between the client and the server click clears Client2, so Server3 alone
            // makes no pair and neither result appears.
            var o = Run.Scene("iptracker", "click PauseButton", "click Client2", "click PauseButton", "show Client2", "show Panel",
                "click PauseButton", "click Server3", "wait 2", "show Panel");
            Assert.Contains("Client2 (-3, 0) toggle=off\n", o.Replace("\r", ""));
            Assert.Contains("text=\"PAUSE\"", o);
            Assert.DoesNotContain("ROUTING", o);
            Assert.DoesNotContain("GAME OVER", o);
        }
    }
}
