/*
 * Plays the "password" minigame: a note gives the hint, a password is picked and submitted, and
 * the tests check the attempts, the wrong-password overlay, the 60 s timer, the result panel and
 * what Back sends. The first PauseButton click starts play. A wrong submit costs one of three
 * attempts and an empty one costs none; after the last one the loss panel appears between 1.3 and
 * 1.4 s later, behind the overlay.
 */
using Xunit;

namespace Tests
{
    public class PasswordTests
    {
        [Fact]
        public void NoteHintThenRightPasswordScoresTheTimeLeft()
        {
            // The scene leaves the controller's uiController empty: the result panel is found in the scene.
            var o = Run.Scene("password", "click PauseButton", "click OpenNoteButton", "show NoteText", "click CloseNoteButton",
                "click Birba1990", "show Birba1990", "wait 10", "click SubmitButton", "show Panel");
            Assert.Contains("text=\"Promemoria: il mio gatto si chiama Birba e sono nata nel 1990.\"", o);
            Assert.Contains("Birba1990Selected", o);
            Assert.Contains("text=\"PASSWORD CORRETTA\"", o);
            // The figure fits whole seconds: 49 × 5 = 245.
            Assert.Contains("text=\"245 pt\"", o); // 49.9 s left × 5
            // The clock stops with the result: Back reports the score shown, however late.
            o = Run.More("wait 3", "click BackButton");
            Assert.Contains("[event] CCMinigameEvent MinigameId=QueZ3Q1_01 MinigamePoints=245\n[event] CCQuestEvent EventType=QuestSucceeds", o.Replace("\r", ""));
        }

        [Fact]
        public void EmptySubmitIsFree_ThreeWrongOnesLoseAfterTheOverlay()
        {
            // The empty submit leaves 3 attempts, the Gatto1990 submit takes it to 2 and shows the
            // overlay, and two more wrong submits use the rest.
            var o = Run.Scene("password", "click PauseButton", "click SubmitButton", "show Attempts", "click Gatto1990", "click SubmitButton",
                "show Attempts", "show WrongPasswordOverlay", "click SubmitButton", "click SubmitButton", "wait 1.3", "show Panel");
            Assert.Contains("Attempts (3, 4) text=\"3\"", o);
            Assert.Contains("Attempts (3, 4) text=\"2\"", o);
            Assert.Contains("WrongPasswordOverlay (0, 0) image", o);
            Assert.Contains("Panel (inactive)", o);
            // Once the loss panel shows, picking and submitting the right password changes
            // nothing.
            o = Run.More("wait 0.1", "show Panel", "click Birba1990", "click SubmitButton", "click BackButton");
            Assert.Contains("text=\"GAME OVER\"", o);
            Assert.Contains("RetryButton", o);
            Assert.DoesNotContain("PASSWORD CORRETTA", o); // no attempts left: Submit does nothing
            Assert.Contains("EventType=QuestFails", o);
        }

        [Fact]
        public void RetryRestoresAttemptsAndTime_TimeRunningOutLoses()
        {
            // Three wrong Micio1990 submits lose; Retry gives back 3 attempts and 01'_00, then 61
            // s without a right answer runs the clock out.
            var o = Run.Scene("password", "click PauseButton", "click Micio1990", "click SubmitButton", "click SubmitButton", "click SubmitButton",
                "wait 2", "click RetryButton", "show Attempts", "show Timer", "wait 61", "show Panel", "click Birba1990", "click SubmitButton",
                "show Panel", "click BackButton");
            Assert.Contains("Attempts (3, 4) text=\"3\"", o);
            Assert.Contains("Timer (0, 4) text=\"01'_00\"\"", o);
            // One game-over sound per loss: first for the attempts, then for the time.
            Assert.Equal(2, System.Text.RegularExpressions.Regex.Matches(o, "sfx_minigame_01_gameover").Count);
            Assert.Contains("text=\"GAME OVER\"", o);
            Assert.DoesNotContain("PASSWORD CORRETTA", o); // the right password is not judged once time is up
            Assert.Contains("EventType=QuestFails", o);
        }
    }
}
