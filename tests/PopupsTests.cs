/*
 * Checks the pause popups of the "popups" scene: the Cyberbook term list with its new-term badge,
 * the owned firmware list, the character lineup, how an Arianna popup changes Back, and the sort
 * of Cyberbook terms. Opening a popup pauses the game and Back unpauses it. A selected term or
 * firmware is saved as seen, which the tests read back after Engine.Reset.
 */
using System.Collections.Generic;
using System.Linq;
using Example;
using MoreMountains.CorgiEngine;
using PrileRel.Cybercity;
using UnityEngine;
using Xunit;

namespace Tests
{
    public class PopupsTests
    {
        [Fact]
        public void CyberbookListsTheNewTermFirstThenSeenOnesByTitleAndSelectingMarksItSeen()
        {
            var o = Run.Scene("popups", "click CyberbookButton", "show GUI_Popup_Cyberbook");
            Assert.Contains("EventType=Pause", o);
            // Each marker's position in the output; ascending means Term03 and its badge come
            // first, then Term02, then Term01.
            var order = new[] { "CyberbookTerm_Term03", "NewBadge", "CyberbookTerm_Term02", "CyberbookTerm_Term01" }.Select(s => o.IndexOf(s)).ToArray();
            Assert.Equal(order.OrderBy(i => i), order);
            // A missing marker gives -1, which only the first one could hide from the order check,
            // so it is tested on its own.
            Assert.True(order[0] >= 0);
            // Exactly one line carries a badge: the unseen term's.
            Assert.Single(o.Split('\n'), l => l.Contains("NewBadge"));
            Assert.Contains("CyberbookIndicator (0, 0) image=quest_indicator blinking", o);

            // Only the last selection remains: after Term02 then Term03 a single Selection marker
            // sits on Term03.
            o = Run.More("click CyberbookTerm_Term02", "click CyberbookTerm_Term03", "show GUI_Popup_Cyberbook");
            Assert.Contains("CCCyberbookEvent EventType=Select TermId=Term03", o);
            // The search starts at the last listing, leaving out the earlier one that still had
            // the badge.
            var popup = o.Substring(o.LastIndexOf("GUI_Popup_Cyberbook"));
            Assert.Contains("CyberbookTitle (0, 0) text=\"Firewall\"", popup);
            Assert.Contains("text=\"Filtro che decide quali connessioni possono entrare o uscire da una rete.\"", popup);
            Assert.Single(popup.Split('\n'), l => l.Contains("Selection"));
            Assert.Contains("CyberbookTerm_Term03 (0, 0)\n      Selection", popup);
            Assert.DoesNotContain("NewBadge", popup);
            // With every term seen the indicator stops blinking and turns transparent.
            Assert.Contains("CyberbookIndicator (0, 0) image=quest_indicator alpha=0.00\n", popup);

            o = Run.More("click CyberbookBack", "show HUD");
            Assert.Contains("EventType=UnPause", o);
            Assert.Single(o.Split('\n'), l => l.Contains("NewBadge")); // only the firmware button's badge is left
            Engine.Reset(); // a fresh toolbox reads the saved data
            Assert.True(CCSaveManagerToolbox.Instance.CyberbookWordSeen("Term03"));
        }

        [Fact]
        public void FirmwareListsOwnedEntriesAndShowsAnImageOtherThanTheSelectionOne()
        {
            var o = Run.Scene("popups", "click FirmwareButton", "show FirmwareList");
            // Only owned firmware is listed, in this order.
            Assert.Equal(new[] { "Firmware_Firmware02", "Firmware_Firmware04" }, o.Split('\n').Where(l => l.Contains("Firmware_")).Select(l => l.Trim().Split(' ')[0]));

            o = Run.More("click Firmware_Firmware02", "show GUI_Popup_Firmware");
            Assert.Contains("CCFirmwareEvent EventType=Select FirmwareIndex=Firmware02", o);
            Assert.Contains("FirmwareTitle (0, 0) text=\"Backup\"", o);
            Assert.Contains("FirmwareText (0, 0) text=\"Una copia dei dati al sicuro, per recuperarli dopo un attacco.\"", o);
            // A single firmware image shows, and it is not firmware_0, the image used with the
            // list.
            Assert.Single(o.Split('\n'), l => l.Contains("image=firmware_"));
            Assert.DoesNotContain("image=firmware_0", o);

            // Back on the list the firmware_0 image returns with the selection.
            o = Run.More("click FirmwareToList", "show GUI_Popup_Firmware", "click FirmwareBack", "show FirmwareButton");
            Assert.Contains("FirmwareSelection", o);
            Assert.Single(o.Split('\n'), l => l.Contains("image=firmware_"));
            Assert.Contains("FirmwareImage0 (0, 0) image=firmware_0", o);
            Assert.DoesNotContain("NewBadge", o);
            Engine.Reset();
            Assert.True(CCSaveManagerToolbox.Instance.FirmwareWordSeen("Firmware02"));
        }

        [Fact]
        public void LineupShowsTheChosenCharacterAloneWithItsImageAndTexts()
        {
            // Diana is chosen first and closed with Back; the final listing must show Tes alone.
            var o = Run.Scene("popups", "click CharactersButton", "click LineupDiana", "click LineupBack", "click LineupTes", "show GUI_Popup_Character_Lineup");
            var popup = o.Substring(o.LastIndexOf("GUI_Popup_Character_Lineup"));
            Assert.Contains("CharacterImages (0, 0)\n      Tes (0, 0) image=character_tes\n    Tes (0, 0)\n", popup);
            Assert.DoesNotContain("Diana", popup);
            Assert.DoesNotContain("CanvasLineup", popup);
            Assert.Contains("CharacterTitle (0, 0) text=\"Tes\"", popup);
            Assert.Contains("CharacterInfo (0, 0) text=\"Hacker etico di Cybercity: scova le falle prima dei criminali.\"", popup);
        }

        [Fact]
        public void BackLeavesThePauseAloneWhileAriannaIsOpenAndTheHintNeedsTheQuestOpen()
        {
            Run.Scene("popups");
            // With the box's _questCompleted set to true, the indicator must not blink.
            Host.Find("QuestBox", false).GetComponent<CCQuestDescriptionBox>().Set("_questCompleted", true);
            var o = Run.More("click CyberbookButton", "show CyberbookIndicator", "click CyberbookTerm_Term01");
            Assert.DoesNotContain("blinking", o);
            Assert.Contains("alpha=0.00", o);

            // A GUI_Popup_Arianna in the scene is enough for Back to leave the game paused.
            new GameObject("GUI_Popup_Arianna").AddComponent<GUI_Popup_Arianna>();
            o = Run.More("click CyberbookBack");
            Assert.DoesNotContain("UnPause", o);
            Assert.True(GameManager.Instance.Paused);
        }

        [Fact]
        public void QuicksortOrdersTermsByLocalizedTitleWhateverTheStartOrderAndRepeats()
        {
            var named = GDECyberbookTermIds.List.Take(8).ToList(); // the terms with texts
            // Case-insensitive order, the one the titles must follow.
            var byTitle = Comparer<string>.Create((a, b) => string.Compare(a, b, true));
            var rng = new System.Random(7);
            // Thirty starts, each the eight ids plus n % 4 of them again (0 to 3 duplicates)
            // shuffled by the seeded generator, then a one-item list.
            var starts = Enumerable.Range(0, 30).Select(n => named.Concat(named.Take(n % 4)).OrderBy(_ => rng.Next()).ToList()).Append(new List<string> { "Term04" });
            foreach (var start in starts)
            {
                var ids = start.ToList();
                // Sorts in place between the inclusive bounds 0 and Count − 1.
                GUI_Popup_Cyberbook.Quicksort(ids, 0, ids.Count - 1);
                // Both lists sorted by id must match, so every id, duplicates included, comes out
                // once per copy.
                Assert.Equal(start.OrderBy(x => x), ids.OrderBy(x => x));
                var titles = ids.Select(CCLocalizationToolbox.Instance.GetCyberbookTermTitle).ToList();
                // The list equals its stably sorted copy only if its titles already run in
                // case-insensitive order.
                Assert.Equal(titles.OrderBy(t => t, byTitle), titles);
            }
        }
    }
}
