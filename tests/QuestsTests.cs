/*
 * Drives the quests scene: moving the player into zones starts quests, tapping a badge while its
 * quest has started completes it, and the tests match the printed quest events, messages and the
 * HUD quest list. Boxes counts the list's boxes in a dump, which the limit tests use to check that
 * the oldest completed box is dropped. One test raises a quest event straight through
 * MMEventManager to check that an unknown id is ignored.
 */
using System.Text.RegularExpressions;
using MoreMountains.Tools;
using PrileRel.Cybercity.Events;
using Xunit;

namespace Tests
{
    public class QuestsTests
    {
        /// <summary>
        /// Counts the QuestBox clones in a show dump, one per HUD box.
        /// </summary>
        static int Boxes(string show) => Regex.Matches(show, @"QuestBox\(Clone\)").Count;

        [Fact]
        public void ZoneStartsAQuestAndTheTapCompletesIt()
        {
            var o = Run.Scene("quests", "move Player -5 0", "show QuestList");
            Assert.Contains("EventType=QuestStarts QuestId=QueZ1Q1_02", o);
            Assert.Contains("image=quest_story", o);
            Assert.Contains("text=\"<b>STORYLINE:</b> Recupera il badge\"", o);
            // The tap is made with the player at (0, 0), inside the badge's icon zone.
            o = Run.More("move Player 0 0", "show TapIcon", "tap BadgeTap", "wait 2", "show QuestList");
            Assert.Contains("sprite=tap_icon", o);
            Assert.Contains("EventType=QuestSucceeds QuestId=QueZ1Q1_02", o);
            Assert.Contains("[message] Missione principale completata!", o);
            Assert.Contains("quest=QueZ1Q1_02 completed text-style=Strikethrough", o);
            Assert.Contains("image=checkbox_completed", o);
            // the success hides the tap icon for good, though the player stays in its zone
            Assert.DoesNotContain("TapIcon", Run.More("wait 0.1", "show BadgeIconZone"));
        }

        [Fact]
        public void TapCountsOnlyInsideTheIconZoneAndZonesFireOnce()
        {
            // before the quest, just after it starts, and after leaving the icon zone; the same-named badge set off at start
            var o = Run.Scene("quests", "tap BadgeTap", "tap 15 3", "move Player -5 0", "tap BadgeTap", "move Player -8 0", "move Player -5 0",
                "move Player 0 0", "move Player -8 0", "tap BadgeTap");
            // Re-entering the zone at -5 does not start the quest a second time.
            Assert.Single(Regex.Matches(o, "QuestStarts QuestId=QueZ1Q1_02"));
            Assert.DoesNotContain("QuestSucceeds", o);
            // once its quest has Started, the other badge answers its tap, and the badge named like it does not
            o = Run.More("move Player 18 0", "tap 15 3");
            Assert.Contains("QuestSucceeds QuestId=QueZ1Q2_02", o);
            Assert.DoesNotContain("QueZ1Q1_02", o);
            o = Run.More("move Player 0 0", "tap BadgeTap", "tap BadgeTap");
            // A second tap after success produces no further success event.
            Assert.Single(Regex.Matches(o, "QuestSucceeds QuestId=QueZ1Q1_02"));
        }

        [Fact]
        public void HudListDropsTheOldestCompletedBoxAtTheLimitAndSkipsOptionalMinigamesAndUnknownIds()
        {
            // tutorial and storyline boxes, the story one completed; the optional minigame quest gets none
            var o = Run.Scene("quests", "move Player 3 0", "move Player -5 0", "move Player 0 0", "tap BadgeTap", "move Player 6 0", "show QuestList");
            // The minigame quest started at x 6 adds no box, so the count stays at the tutorial
            // and story boxes.
            Assert.Contains("EventType=QuestStarts QuestId=QueZ1Q4_01", o);
            Assert.Equal(2, Boxes(o));
            o = Run.More("move Player 9 0", "show QuestList");
            Assert.Equal(2, Boxes(o));
            // Only the list dump after the new quest is searched, and the completed story box is
            // gone from it.
            Assert.DoesNotContain("QueZ1Q1_02", o.Substring(o.IndexOf("QuestList")));
            Assert.Contains("Consulta il Cyberbook", o);

            // A start event for an id the list does not know leaves the box count unchanged.
            MMEventManager.TriggerEvent(new CCQuestEvent(CCQuestEventType.QuestStarts, "NoSuchQuest"));
            Assert.Equal(2, Boxes(Run.More("show QuestList")));
        }

        [Fact]
        public void AtTheLimitWithNoCompletedBoxTheNewBoxIsStillAddedAndOverItACompletedOneIsDropped()
        {
            var o = Run.Scene("quests", "move Player 3 0", "move Player 9 0", "move Player -5 0", "show QuestList");
            // Three quests with no completed box give three boxes, one over the limit of two.
            Assert.Equal(3, Boxes(o));
            o = Run.More("move Player 0 0", "tap BadgeTap", "move Player 12 0", "show QuestList");
            Assert.Contains("QuestStarts QuestId=QueZ1Q2_01", o);
            // Q1_02 completed and a new quest started keeps the count at three, because the
            // completed box is dropped.
            Assert.Equal(3, Boxes(o));
            Assert.DoesNotContain("quest=QueZ1Q1_02", o);
        }

        [Fact]
        public void ResolverSucceedsTwoSecondsAfterEnableAndThePerformerStartsItsDialogue()
        {
            var o = Run.Scene("quests", "call MinigameResolver SetActive true", "wait 1.9");
            // At 1.9 s after enabling, the resolver has not yet succeeded.
            Assert.DoesNotContain("QuestSucceeds", o);
            o = Run.More("wait 0.2");
            Assert.Contains("CCMinigameEvent MinigameId=QueZ1Q4_01 MinigamePoints=100", o);
            Assert.Contains("EventType=QuestSucceeds QuestId=QueZ1Q4_01", o);
            // The minigame success, scored at 100 points, prints no message line, unlike the
            // storyline success.
            Assert.DoesNotContain("[message]", o);

            o = Run.More("move Player 3 0");
            // Entering x 3 starts the performer's dialogue.
            Assert.Contains("StartDialogue DiaZ1Q1_01", o);
            Assert.Contains("DialogueActivation", o);
        }
    }
}
