/*
 * Plays the "immunisation" minigame, where columns on the Screen turn INFECTED and a tap cleanses
 * one, and checks the score, the win and loss panels, Retry and the pause handling. Play and
 * NextInfected poll the Screen listing every 0.2 s and take the first column line marked INFECTED
 * with a regex. Play stops when a success or game-over sound shows up in the text it has
 * collected.
 */
using System.Text;
using System.Text.RegularExpressions;
using Xunit;

namespace Tests
{
    public class ImmunisationTests
    {
        /// <summary>
        /// Each counted cleansing plays this sound, so the tests count its occurrences.
        /// </summary>
        const string Cleansed = "sfx_minigame_01_tap";

        /// <summary>Starts a seeded game and plays it, tapping the first `taps` infected columns seen, until it ends.</summary>
        static string Play(int taps)
        {
            // The PauseButton click after 1.5 s starts play; the third test shows it sends
            // QuestResume.
            var all = new StringBuilder(Run.Scene("immunisation", "seed 1", "wait 1.5", "click PauseButton"));
            // At most 400 steps of 0.2 s, 80 s of game time; the end sounds are searched only in
            // the text gathered so far, the start output plus each tap's output.
            for (int i = 0; i < 400 && !all.ToString().Contains("sfx_minigame_01_success") && !all.ToString().Contains("sfx_minigame_01_gameover"); i++)
            {
                var m = Regex.Match(Run.More("wait 0.2", "show Screen"), @"(Column \d+) .*INFECTED");
                // The postfix decrement runs only after a match, so Play(5) taps the first five
                // infected columns seen and then only waits.
                if (m.Success && taps-- > 0) all.Append(Run.More($"tap \"{m.Groups[1].Value}\"", "show ImmunisationUI"));
            }
            return all.Append(Run.More("show ImmunisationUI")).ToString();
        }

        /// <summary>Runs until a column falls infected and returns its name.</summary>
        static string NextInfected()
        {
            // Up to 100 polls, 20 s of game time, before the test fails.
            for (int i = 0; i < 100; i++)
            {
                var m = Regex.Match(Run.More("wait 0.2", "show Screen"), @"(Column \d+) .*INFECTED");
                if (m.Success) return m.Groups[1].Value;
            }
            throw new Xunit.Sdk.XunitException("no infected column");
        }

        [Fact]
        public void CleansingTheRequestedInfectionsWinsTheGame()
        {
            // Five cleansings at 10 pt each give the 50 pt on the panel.
            var o = Play(5);
            Assert.Contains("text=\"10 pt\"", o);
            Assert.Contains("text=\"ALTO\"", o);
            Assert.Contains("text=\"BASSO\"", o);
            Assert.Contains("image=none color=RGBA(0.00, 1.00, 0.00, 1.00)", o);
            Assert.Contains("text=\"Infezioni: 10/10\"", o);
            Assert.Contains("text=\"SISTEMA IMMUNIZZATO\"", o);
            Assert.Contains("PanelScore (0, -1) text=\"50 pt\"", o);
            Assert.DoesNotContain("RetryButton", o);
            o = Run.More("click BackButton");
            Assert.Contains("CCMinigameEvent MinigameId=QueZ4Q1_01 MinigamePoints=50", o);
            Assert.Contains("EventType=QuestSucceeds QuestId=QueZ4Q1_01", o);
        }

        [Fact]
        public void OneCleansingShortLosesAndRetryStartsANewGrid()
        {
            // Four cleansings reach 40 pt but not the win, so the game ends in a loss.
            var o = Play(4);
            Assert.Contains("text=\"GAME OVER\"", o);
            Assert.Contains("PanelScore (0, -1) text=\"40 pt\"", o);
            Assert.Contains("RetryButton", o);
            Assert.Contains("EventType=QuestFails", Run.More("click BackButton"));

            // Exactly one Column 0 line shows that Retry left a single new grid.
            o = Run.More("click RetryButton", "wait 0.1", "show");
            Assert.Single(Regex.Matches(o, @"Column 0 \("));
            Assert.Contains("text=\"0 pt\"", o);
            Assert.DoesNotContain("GAME OVER", o);
            // the pause button works again in the new game
            Assert.Contains("EventType=QuestPause", Run.More("click PauseButton"));
            Assert.Contains("text=\"PAUSE\"", Run.More("show Panel"));
        }

        [Fact]
        public void TapsOnACleanColumnOrWhilePausedCountNothing()
        {
            var o = Run.Scene("immunisation", "seed 1", "wait 1.5");
            Assert.Contains("ReadyText", Run.More("show ReadyPanel"));
            o = Run.More("click PauseButton");
            Assert.Contains("EventType=QuestResume", o);
            var infected = NextInfected();
            // Column 0 or Column 1 is picked so the clean column always differs from the infected
            // one.
            var clean = infected == "Column 0" ? "Column 1" : "Column 0";
            // The tap on the clean column and the tap while paused must leave the score at 0 and
            // play no tap sound.
            o = Run.More($"tap \"{clean}\"", "click PauseButton", $"tap \"{infected}\"", "show ImmunisationUI");
            Assert.DoesNotContain(Cleansed, o);
            Assert.Contains("EventType=QuestPause", o);
            Assert.Contains("text=\"PAUSE\"", o);
            Assert.Contains("ScoreText (-6, 4.5) text=\"0 pt\"", o);
            // Two taps on the same infected column after resuming count once: one tap sound and 10
            // pt.
            o = Run.More("click PauseButton", $"tap \"{infected}\"", $"tap \"{infected}\"", "show ScoreText");
            Assert.Contains("EventType=QuestResume", o);
            Assert.Single(Regex.Matches(o, Cleansed));
            Assert.Contains("text=\"10 pt\"", o);
        }
    }
}
