/*
 * Drives the dialogue and cutscene scenes by walking, tapping and clicking balloons, and checks
 * the dialogue events, icons and texts in the log. A zone dialogue starts on entry and advances
 * one balloon per click, the level toolbox refuses a story while another plays, and the language
 * code picks the texts. The language test restores it-IT afterwards because the other tests assert
 * the Italian texts.
 */
using I2.Loc;
using Xunit;

namespace Tests
{
    public class DialoguesTests
    {
        /// <summary>
        /// Occurrences of s: pieces from the split minus one.
        /// </summary>
        static int Count(string o, string s) => o.Split(s).Length - 1;

        [Fact]
        public void ZoneDialoguePlaysBalloonByBalloonThenActsAndHandsOutTheQuest()
        {
            var o = Run.Scene("dialogues", "move Player 0 0", "show DialogueZoneIcon", "show Balloon");
            Assert.Contains("DialogStoryStart DialogId=DiaZ1Q1_01 CharacterName=EJ", o);
            Assert.Contains("ZoneTalkIcon (0, 2) sprite=icon_dialog_enabled", o);
            // The two leading spaces match the icon's indented child line in the dump, so only
            // that line is ruled out.
            Assert.DoesNotContain("  ZoneIdleIcon", o);
            Assert.Contains("text=\"Ehi, finalmente sei arrivato!\"", o);
            o = Run.More("click Balloon", "click Balloon", "click Balloon", "show");
            Assert.Equal(3, Count(o, "DialogBaloonEnd DialogId=DiaZ1Q1_01 CharacterName=EJ"));
            Assert.Contains("DialogText=Ho perso il mio badge da qualche parte nel quartiere.", o);
            // The quest starts only after the story has ended, so the end's IndexOf must come
            // first.
            Assert.True(o.IndexOf("DialogStoryEnd DialogId=DiaZ1Q1_01") < o.IndexOf("CCQuestEvent EventType=QuestStarts QuestId=QueZ1Q1_02"));
            Assert.DoesNotContain("Barrier", o);
            Assert.DoesNotContain("ZoneIdleIcon", o); // single-use zone: the idle icon stays hidden
            Assert.DoesNotContain("ZoneTalkIcon", o);
            // Leaving and re-entering the used zone starts nothing.
            Assert.DoesNotContain("DialogStoryStart", Run.More("move Player -6 0", "move Player 0 0"));
        }

        [Fact]
        public void TapSpeakerAnswersOnlyInsideItsIconZoneAndNotWhileItTalks()
        {
            // The first tap comes before the player is in the speaker's icon zone and is ignored.
            var o = Run.Scene("dialogues", "tap Speaker", "move Player 8 0", "show SpeakerIconZone");
            Assert.DoesNotContain("DialogStoryStart", o);
            Assert.Contains("SpeakerTapIcon", o);
            o = Run.More("tap Speaker", "tap Speaker", "click Balloon", "click Balloon", "show SpeakerIconZone");
            // The second tap lands while the speaker is talking, so only one start is logged.
            Assert.Equal(1, Count(o, "DialogStoryStart DialogId=DiaZ1Q1_02 CharacterName=Arianna"));
            Assert.Contains("DialogStoryEnd DialogId=DiaZ1Q1_02", o);
            Assert.Contains("SpeakerTapIcon", o);
            Assert.DoesNotContain("SpeakerIdleIcon", o);
            // Once the story has ended a new tap starts it again.
            Assert.Contains("DialogStoryStart DialogId=DiaZ1Q1_02", Run.More("tap Speaker"));
        }

        [Fact]
        public void OnlyTheTappedOneOfTwoSameNamedGenericPassersbySpeaks()
        {
            // Tapping x 17 picks one of two passersby with the same name; one StartDialogue shows
            // the other stayed silent.
            var o = Run.Scene("dialogues", "tap 17 0");
            Assert.Contains("DialogStoryStart DialogId=DiaCutsceneIntro CharacterName=Arianna", o);
            Assert.Equal(1, Count(o, "StartDialogue"));
        }

        [Fact]
        public void ManagerPlaysOneStoryAtATimeGenericStoriesAsTheirCharacterAndSkipsMissingTexts()
        {
            var o = Run.Scene("dialogues", "move Player 0 0", "call CCLevelToolbox StartDialogue DiaZ1Q1_02 false none");
            // Entering the zone started DiaZ1Q1_01, so the toolbox call is refused and logged.
            Assert.Contains("not started: DiaZ1Q1_01 is playing", o);
            Assert.DoesNotContain("DialogId=DiaZ1Q1_02", o);
            o = Run.More("click Balloon", "click Balloon", "click Balloon", "call CCLevelToolbox StartDialogue DiaCutsceneIntro true EJ", "show Balloon");
            Assert.Contains("DialogStoryStart DialogId=DiaCutsceneIntro CharacterName=EJ", o);
            Assert.Contains("text=\"Cybercity. Ogni casa, ogni auto, ogni lampione è collegato alla rete.\"", o);
            o = Run.More("click Balloon", "click Balloon", "click Balloon", "call CCLevelToolbox StartDialogue Missing false none");
            // Three clicks on the generic story give three balloons spoken as the character passed
            // to StartDialogue.
            Assert.Equal(3, Count(o, "CharacterName=EJ DialogText="));
            Assert.Contains("Dialogue text not found: Missing", o);
            Assert.DoesNotContain("DialogId=Missing", o);
        }

        [Fact]
        public void DialogueTextsFollowTheLanguageAndFallBackToEnglish()
        {
            try
            {
                LocalizationManager.CurrentLanguageCode = "en-US";
                Assert.Contains("DialogText=Hey, there you are at last!", Run.Scene("dialogues", "move Player 0 0", "click Balloon"));
                LocalizationManager.CurrentLanguageCode = "fr-FR";
                // fr-FR falls back to the English line.
                Assert.Contains("DialogText=Hey, there you are at last!", Run.Scene("dialogues", "move Player 0 0", "click Balloon"));
            }
            finally { LocalizationManager.CurrentLanguageCode = "it-IT"; }
        }

        [Fact]
        public void CutsceneShowsTheSelectedCharacterCountsBalloonTapsAndSkipsOnADoubleTap()
        {
            var o = Run.Scene("cutscene", "call CCSaveManagerToolbox SetSelectedCharacter Diana", "load cutscene", "wait 0.9", "show");
            Assert.DoesNotContain("TesIntro", o);
            Assert.Contains("DianaRoom", o);
            Assert.DoesNotContain("DialogStoryStart", o);
            // At 1.1 s the first balloon tap is taken; half a second later the city panel is
            // dumped.
            o = Run.More("wait 0.2", "click Balloon", "wait 0.5", "show CityPanel", "click Balloon", "show Balloon");
            Assert.Contains("DialogStoryStart DialogId=DiaCutsceneIntro", o);
            Assert.DoesNotContain("intro_city color", o); // 1st tap: the city faded in (alpha 0 -> 1)
            Assert.Contains("AlarmLight", Run.More("show"));           // 2nd tap: the alarm switch turned it on
            Assert.Contains("text=\"Diana\"", o);                    // "main" speaks as the selected character
            // One skip tap followed by 0.5 s does not load; a second tap then loads the district.
            o = Run.More("click SkipButton", "wait 0.5");
            Assert.DoesNotContain("load GUI_District_1", o);
            Assert.Contains("[scene] load GUI_District_1", Run.More("click SkipButton"));
        }

        [Fact]
        public void SlowSkipTapsWaitForTheLoadersDelayAndASkipLoadsOnce()
        {
            var o = Run.Scene("cutscene", "click SkipButton", "wait 1.5", "click SkipButton", "wait 18");
            // Taps 1.5 s apart do not load at once, so nothing loads by 19.5 s; the load follows
            // by 20.1 s.
            Assert.DoesNotContain("load GUI_District_1", o);
            Assert.Contains("[scene] load GUI_District_1", Run.More("wait 0.6"));
            // an additive load leaves the loader running: neither more taps nor its delay load the scene again
            o = Run.Scene("cutscene_additive", "click SkipButton", "click SkipButton", "click SkipButton", "wait 21");
            // Three quick taps and 21 s still load the additive scene once.
            Assert.Equal(1, Count(o, "[scene] load GUI_District_1 (Additive)"));
        }
    }
}
