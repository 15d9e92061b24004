/*
 * Plays the circuit minigame through button clicks and tile taps, checking the result panel, the
 * score and the quest events sent on leaving. Close holds the clicks that resume the paused scene
 * and close the path, and With appends further commands so a test starts from a closed board.
 * Because Pause toggles, sequences that are already running skip its first click.
 */
using System.Linq;
using Xunit;

namespace Tests
{
    public class CircuitTests
    {
        // resume the game (it opens paused) and turn the four tiles that close Start > ... > End
        static readonly string[] Close = { "click PauseButton", "click Straight1", "click Straight2", "click Angle1", "click WifiA", "wait 0.3" };
        static string[] With(params string[] more) => Close.Concat(more).ToArray();

        [Fact]
        public void ClosedCircuitWinsWithTheWholeSecondsLeftAndReportsTheQuest()
        {
            var o = Run.Scene("circuit", With("click PlayButton", "wait 5", "show Panel", "click BackButton"));
            Assert.Contains("text=\"CIRCUITO COMPLETATO\"", o);
            Assert.Contains("text=\"145 pt\"", o); // 29.6 s left, floor 29 x 5
            Assert.Contains("[event] CCMinigameEvent MinigameId=QueZ1Q4_01 MinigamePoints=145", o);
            Assert.Contains("[event] CCQuestEvent EventType=QuestSucceeds QuestId=QueZ1Q4_01", o);
        }

        [Fact]
        public void OpenCircuitLosesAndRetryPutsTimerAndTilesBack()
        {
            // Only Straight1 is turned, so the path stays open and the current fails within 3 s.
            var o = Run.Scene("circuit", "click PauseButton", "click Straight1", "wait 0.3", "click PlayButton", "wait 3", "show Panel");
            Assert.Contains("text=\"GAME OVER\"", o);
            Assert.Contains("RetryButton", o);
            // Retry puts Straight1 back to z=90, empties its fill, restores the 30 s timer and
            // hides the panel, while the tile still takes clicks.
            o = Run.More("click RetryButton", "show Straight1", "show TimerText", "show Panel", "click Straight1");
            Assert.Contains("tile=Straight z=90 open=Top,Bottom", o);
            Assert.Contains("Left (-50, -25) image=none fill=0.00", o);
            Assert.Contains("text=\"30\"\"", o);
            Assert.Contains("Panel (inactive)", o);
            Assert.Contains("> click Straight1", o);
            // A second open run on the same board ends in failure, reported as QuestFails on
            // leaving.
            Assert.Contains("QuestFails", Run.More("wait 0.5", "click PlayButton", "wait 3", "click BackButton"));
        }

        [Fact]
        public void PlayDoesNothingWhilePaused()
        {
            var o = Run.Scene("circuit", "click PlayButton", "wait 1", "show CircuitFixer");
            Assert.DoesNotContain("impulse_go", o);
            Assert.Contains("time=30.00", o);
            // Pause clicked twice resumes and pauses again, so Play is again refused.
            o = Run.More("click PauseButton", "click PauseButton", "click PlayButton", "show Panel");
            Assert.Contains("text=\"PAUSE\"", o);
            Assert.DoesNotContain("impulse_go", o);
        }

        [Fact]
        public void FastForwardWorksOnlyWhilePlayingAndAFillingTileDoesNotTurn()
        {
            var o = Run.Scene("circuit", With("click FastForwardButton", "click PlayButton", "wait 0.6", "call Straight1 Rotate", "show Straight1"));
            Assert.Contains("fill=0.64", o); // the normal speed: the early fast-forward was refused
            // After the call on Straight1, which is filling, no swap is logged and it stays at
            // z=180.
            Assert.DoesNotContain("swap", o.Substring(o.IndexOf("call Straight1")));
            Assert.Contains("tile=Straight z=180", o);
            o = Run.More("click FastForwardButton", "wait 0.5", "show CircuitFixer", "wait 0.5", "show PanelTitle");
            // The fast-forward taken during play raises the pitch and finishes the circuit within
            // another second.
            Assert.Contains("pitch=1.52", o);
            Assert.Contains("CIRCUITO COMPLETATO", o);
        }

        [Fact]
        public void TimeOutStartsTheCurrentAndAWinThenScoresZero()
        {
            var o = Run.Scene("circuit", With("wait 35", "show PanelScore"));
            Assert.Contains("impulse_go", o);
            // 35 s runs past the 30 s timer: the current starts by itself, the closed board wins,
            // and with no whole seconds left the score is 0 x 5 = 0.
            Assert.Contains("text=\"0 pt\"", o);
        }

        [Fact]
        public void ResetTurnsTheTilesBackAndPlayStillStarts()
        {
            var o = Run.Scene("circuit", With("click ResetButton", "show Straight1", "click PlayButton", "wait 3", "show PanelTitle"));
            Assert.Contains("tile=Straight z=90", o);
            Assert.Contains("impulse_go", o);
            Assert.Contains("GAME OVER", o);
            // Reset while the current fills: Play is usable again and a right board then wins
            o = Run.Scene("circuit", new[] { "click PauseButton", "click PlayButton", "wait 0.3", "click ResetButton" }
                .Concat(Close.Skip(1)).Concat(new[] { "click PlayButton", "wait 5", "show PanelTitle" }).ToArray());
            Assert.DoesNotContain("not interactable", o);
            Assert.Contains("CIRCUITO COMPLETATO", o);
        }
    }
}
