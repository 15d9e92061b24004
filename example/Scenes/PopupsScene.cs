// Scene `popups`: a Z1Q3 level with its cyberbook quest open, the HUD buttons that pause the game and open the cyberbook
// and firmware popups, the character lineup popup, a game-over button, and save data with three terms (Term03 unseen) and two firmware entries.
using DG.Tweening;
using GameDataEditor;
using MoreMountains.CorgiEngine;
using PrileRel.Cybercity;
using PrileRel.Cybercity.UI;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using static Example.Build;

namespace Example
{
    public static partial class Scenes
    {
        /// <summary>
        /// The save toolbox is created before PopupsSaveData because that method writes through
        /// CCSaveManagerToolbox.Instance.
        /// </summary>
        [Scene("popups")]
        static void Popups()
        {
            // Reports "blinking" while the animation is enabled, and null otherwise.
            Host.Describers[typeof(DOTweenAnimation)] = c => ((Behaviour)c).enabled ? "blinking" : null;
            MainCamera();
            // Kept so the HUD buttons further down can wire their Pause call to this GameManager.
            var game = Go("GameManager").Add<GameManager>();
            Go("CCSaveManagerToolbox").Add<CCSaveManagerToolbox>();
            PopupsSaveData(CCSaveManagerToolbox.Instance);
            Go("CCLocalizationToolbox").Add<CCLocalizationToolbox>();
            // Sets the level to Z1Q3, to match the quest box's QueZ1Q3_01 quest.
            Go("LevelManager").Add<CCLevelManager>(m => m.LevelId = "Z1Q3");
            // the quest list's box for the cyberbook quest, still open
            Go("QuestBox").Add<CCQuestDescriptionBox>(b => b.questId = GDEItemKeys.Quests_QueZ1Q3_01);

            // Cyberbook: the term list, the description box and the quest indicator.
            var book = Go("GUI_Popup_Cyberbook");
            // The cyberbook popup starts inactive; only its HUD button activates it.
            book.SetActive(false);
            var termPrefab = Prefab("CyberbookTerm");
            termPrefab.Add<Button>();
            // The selection image is made first so that the list item's initializer can reference
            // it.
            var termSelection = Go("Selection", termPrefab.transform).Add<Image>(i => i.sprite = Sprite("term_selected")).gameObject;
            // Each term gets a Word text, the selection image and a hidden NewBadge, all children
            // of the prefab.
            termPrefab.Add<GUI_Popup_Cyberbook_ItemList>(l => { l.word = Go("Word", termPrefab.transform).Add<TextMeshProUGUI>(); l.selectionObject = termSelection; l.notificationObject = PopupsBadge(termPrefab); });
            var descr = Go("CyberbookDescription", book.transform);
            book.Add<GUI_Popup_Cyberbook>(p =>
            {
                // listContent is the parent under which list items are made from termPrefab.
                p.listItemPrefab = termPrefab; p.listContent = Go("CyberbookList", book.transform); p.descriptionBox = descr;
                p.descriptionTitle = Go("CyberbookTitle", descr.transform).Add<TextMeshProUGUI>();
                p.descriptionText = Go("CyberbookText", descr.transform).Add<TextMeshProUGUI>();
                p.indicator = PopupsIndicator("CyberbookIndicator", book);
            });
            // The back button calls BackButtonPressed on GUI_Popup_Cyberbook, the popup's only
            // MonoBehaviour, and then closes the popup.
            PopupsBackButton("CyberbookBack", book, "BackButtonPressed");

            // Firmware: the selection list, the description box with its images (0 belongs with the selection).
            var fw = Go("GUI_Popup_Firmware");
            // The firmware popup and its description box both start hidden.
            fw.SetActive(false);
            var fwPrefab = Prefab("FirmwareItem");
            fwPrefab.Add<Button>();
            fwPrefab.Add<GUI_Popup_Firmware_ItemList>(l => { l.word = Go("Word", fwPrefab.transform).Add<TextMeshProUGUI>(); l.notificationObject = PopupsBadge(fwPrefab); });
            var selection = Go("FirmwareSelection", fw.transform);
            var fwDescr = Go("FirmwareDescription", fw.transform);
            fwDescr.SetActive(false);
            var images = new GameObject[4];
            for (int i = 0; i < images.Length; i++)
            {
                images[i] = Go("FirmwareImage" + i, fw.transform);
                images[i].Add<Image>(im => im.sprite = Sprite("firmware_" + i));
                // SetActive(i == 0) turns image 0 on and images 1 to 3 off; for example, i = 2
                // gives false.
                images[i].SetActive(i == 0);
            }
            var fwPopup = fw.Add<GUI_Popup_Firmware>(p =>
            {
                p.firmwareSelectionBox = selection; p.firmwareDescriptionBox = fwDescr; p.firmwareImages = images;
                p.listContent = Go("FirmwareList", selection.transform); p.listItemPrefab = fwPrefab;
                p.firmwareDescriptionTitle = Go("FirmwareTitle", fwDescr.transform).Add<TextMeshProUGUI>();
                p.firmwareDescriptionText = Go("FirmwareText", fwDescr.transform).Add<TextMeshProUGUI>();
                p.indicator = PopupsIndicator("FirmwareIndicator", fw);
            });
            // This button inside the description box calls backToFirmwareSelection to return to
            // the list.
            Go("FirmwareToList", fwDescr.transform).Add<Button>().onClick.Wire(fwPopup, "backToFirmwareSelection");
            PopupsBackButton("FirmwareBack", fw, "BackButtonPressed");

            // Character lineup: a button per character, then that character alone with its image and texts.
            var lineup = Go("GUI_Popup_Character_Lineup");
            lineup.SetActive(false);
            var canvasLineup = Go("CanvasLineup", lineup.transform);
            var canvasSelect = Go("CanvasSelect", lineup.transform);
            canvasSelect.SetActive(false);
            // Index i matches across names, spines, pictures and the lineup buttons, so all of
            // these arrays must stay in the same order.
            var names = new[] { "Tes", "Diana" };
            var spines = new GameObject[names.Length];
            var pictures = new GameObject[names.Length];
            var imagesParent = Go("CharacterImages", canvasSelect.transform);
            for (int i = 0; i < names.Length; i++)
            {
                // Each character name is used for two objects: one under CanvasSelect and one
                // under CharacterImages.
                spines[i] = Go(names[i], canvasSelect.transform);
                pictures[i] = Go(names[i], imagesParent.transform);
                // The sprite name lowercases the character name, so "Diana" asks for
                // "character_diana".
                pictures[i].Add<Image>(im => im.sprite = Sprite("character_" + names[i].ToLower()));
            }
            var lineupPopup = lineup.Add<GUI_Popup_Character_Lineup>(p =>
            {
                p.canvasLineup = canvasLineup; p.canvasSelect = canvasSelect;
                p.Set("spineCharacters", spines).Set("characterImageDescription", pictures);
                p.characterDescriptionTitle = Go("CharacterTitle", canvasSelect.transform).Add<TextMeshProUGUI>();
                p.characterDescription = Go("CharacterInfo", canvasSelect.transform).Add<TextMeshProUGUI>();
            });
            // Button i passes i to CharacterSelectedFromLineup; for example, LineupDiana passes 1.
            for (int i = 0; i < names.Length; i++) Go("Lineup" + names[i], canvasLineup.transform).Add<Button>().onClick.Wire(lineupPopup, "CharacterSelectedFromLineup", i);
            // Back returns from the single-character view to the lineup, while LineupClose
            // deactivates the whole popup.
            Go("LineupBack", canvasSelect.transform).Add<Button>().onClick.Wire(lineupPopup, "ButtonBackToCharacterLineupPressed");
            Go("LineupClose", lineup.transform).Add<Button>().onClick.Wire(lineup, "SetActive", false);

            // HUD: the cyberbook and firmware buttons pause the game and open their popup; the lineup button opens it.
            var hud = Go("HUD");
            var bookButton = Go("CyberbookButton", hud.transform);
            bookButton.Add<UI_Cyberbook_Button>().Set("newItemBadge", PopupsBadge(bookButton));
            var fwButton = Go("FirmwareButton", hud.transform);
            fwButton.Add<UI_Firmware_Button>().Set("newItemBadge", PopupsBadge(fwButton));
            // The cyberbook and firmware buttons are wired the same way: Pause with NoPauseMenu
            // first, then SetActive(true) on their popup.
            foreach (var (button, popup) in new[] { (bookButton, book), (fwButton, fw) })
            {
                var click = button.Add<Button>().onClick;
                click.Wire(game, "Pause", PauseMethods.NoPauseMenu);
                click.Wire(popup, "SetActive", true);
            }
            // The lineup button only opens its popup and does not call Pause.
            Go("CharactersButton", hud.transform).Add<Button>().onClick.Wire(lineup, "SetActive", true);
            FlowGameOverButton(hud.transform);
        }

        /// <summary>The save data the popups read: Term01 and Term02 seen, Term03 not yet; Firmware02 new, Firmware04 seen.</summary>
        static void PopupsSaveData(CCSaveManagerToolbox save)
        {
            // Clearing both sets first makes the saved state exactly the entries below, whatever
            // was saved before.
            save.DeleteCyberbookData();
            save.DeleteFirmwareData();
            save.SetCyberbookWord("Term01", true);
            save.SetCyberbookWord("Term02", true);
            // Term03 uses the one-argument overload, unlike Term01 and Term02.
            save.SetCyberbookWord("Term03");
            save.SetFirmwareWord("Firmware02");
            save.SetFirmwareWord("Firmware04", true);
        }

        /// <summary>
        /// Returns a hidden "badge_new" image under the parent, so the caller can hand it to the
        /// component that shows it.
        /// </summary>
        static GameObject PopupsBadge(GameObject parent)
        {
            var badge = Go("NewBadge", parent.transform);
            badge.Add<Image>(i => i.sprite = Sprite("badge_new"));
            badge.SetActive(false);
            return badge;
        }

        /// <summary>The quest hint: hidden, its blinking DOTweenAnimation off until the popup lights it.</summary>
        static CanvasGroup PopupsIndicator(string name, GameObject popup)
        {
            var g = Go(name, popup.transform);
            g.Add<Image>(i => i.sprite = Sprite("quest_indicator"));
            // Fades to 0.3 over 0.5 s and back again (Yoyo), with loops = -1 meaning endless. It
            // starts disabled.
            g.Add<DOTweenAnimation>(a => { a.animationType = DOTweenAnimationType.Fade; a.endValueFloat = 0.3f; a.duration = 0.5f; a.loops = -1; a.loopType = LoopType.Yoyo; a.enabled = false; });
            // An alpha of 0 keeps the indicator invisible even while the tween is off.
            return g.Add<CanvasGroup>(c => c.alpha = 0);
        }

        /// <summary>The popup's back button: its handler, then the popup closes.</summary>
        static void PopupsBackButton(string name, GameObject popup, string handler)
        {
            var click = Go(name, popup.transform).Add<Button>().onClick;
            // GetComponent<MonoBehaviour> returns the popup's script, since each popup object
            // carries exactly one. The handler is wired before SetActive(false), so it runs while
            // the popup is still active.
            click.Wire(popup.GetComponent<MonoBehaviour>(), handler);
            click.Wire(popup, "SetActive", false);
        }
    }
}
