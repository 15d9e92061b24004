// Scenes `dialogues` and `cutscene`: dialogue activators (zone and tap speaker) with their icons, the dialogs manager
// with its balloon and the dialogue performers; the intro cutscene with its story, tap-count actions and skip button.
using PrileRel.Cybercity;
using PrileRel.Cybercity.Events;
using TMPro;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using static Example.Build;

namespace Example
{
    public static partial class Scenes
    {
        [Scene("dialogues")]
        static void Dialogues()
        {
            MainCamera();
            Player(-6, 0);
            DialoguesManager();

            // a single-use zone and its icon above it
            var zone = Go("DialogueZone", null, 0, 0);
            zone.Box(2, 2);
            var zoneActivator = zone.Add<CCDialogueActivatorZone>(z => z.Set("_dialogueId", "DiaZ1Q1_01").Set("_multipleActivations", false));
            var zoneIcon = Go("DialogueZoneIcon", null, 0, 2);
            var idle = DialoguesSprite("ZoneIdleIcon", zoneIcon.transform, "icon_dialog");
            var talk = DialoguesSprite("ZoneTalkIcon", zoneIcon.transform, "icon_dialog_enabled");
            zoneIcon.Add<CCDialogueActivatorZoneIcon>(i => { i._dialogIcon = idle; i._dialogEnabledIcon = talk; i._dialogActivatorZone = zoneActivator; });

            // a barrier the dialogue's end removes, and the quest the dialogue hands out
            var barrier = Go("Barrier", null, 3, 0);
            barrier.Box(0.5f, 3, false);
            var performers = Go("DialoguePerformers");
            var action = new UnityEvent();
            action.Wire(barrier, "SetActive", false);
            performers.Add<CCDialogueActionPerformer>(p => p.Set("_dialogueId", "DiaZ1Q1_01").Set("_eventType", CCDialogEventType.DialogStoryEnd).Set("_Action", action));
            performers.Add<CCDialogueQuestPerformer>(p => p.Set("_dialogueId", "DiaZ1Q1_01").Set("_dialogueEventType", CCDialogEventType.DialogStoryEnd)
                .Set("_questId", "QueZ1Q1_02").Set("_questeventType", CCQuestEventType.QuestStarts));

            // a tap speaker: tappable only while the player stands in its icon zone
            var speaker = Go("Speaker", null, 8, 0);
            speaker.Box(1, 2);
            speaker.Add<SpriteRenderer>(r => r.sprite = Sprite("arianna"));
            var tap = speaker.Add<CCDialogueActivatorTap>(t => t.Set("_dialogueId", "DiaZ1Q1_02").Set("_multipleActivations", true));
            var iconZone = Go("SpeakerIconZone", null, 8, 0);
            iconZone.Box(4, 2);
            var sIdle = DialoguesSprite("SpeakerIdleIcon", iconZone.transform, "icon_dialog", 0, 2);
            var sTap = DialoguesSprite("SpeakerTapIcon", iconZone.transform, "icon_dialog_tap", 0, 2);
            iconZone.Add<CCDialogueActivatorTapIcon>(i => { i._dialogIcon = sIdle; i._dialogTapIcon = sTap; i._dialogActivatorTap = tap; });

            // two passersby from one prefab (same name), each telling the generic story as its own character
            foreach (var (x, who) in new[] { (14f, "EJ"), (17f, "Arianna") })
            {
                var passerby = Go("Passerby", null, x, 0);
                passerby.Box(1, 2);
                passerby.Add<CCDialogueActivatorTap>(t => { t.useGenericDialogKey = true; t._genericDialogKey = "DiaCutsceneIntro"; t._genericCharacterId = who; t.Set("_multipleActivations", true); });
            }
        }

        [Scene("cutscene")]
        static void Cutscene() => Cutscene(false);

        // The same cutscene with a loader that adds GUI_District_1 over it instead of replacing it.
        [Scene("cutscene_additive")]
        static void CutsceneAdditive() => Cutscene(true);

        static void Cutscene(bool additive)
        {
            MainCamera();
            DialoguesManager();
            Go("CCSaveManagerToolbox").Add<CCSaveManagerToolbox>(); // the save toolbox that holds the selected character

            var tes = Go("TesIntro"); tes.Add<SpriteRenderer>(r => r.sprite = Sprite("intro_tes"));
            var diana = Go("DianaIntro"); diana.Add<SpriteRenderer>(r => r.sprite = Sprite("intro_diana"));
            var dianaRoom = Go("DianaRoom"); dianaRoom.Add<SpriteRenderer>(r => r.sprite = Sprite("intro_diana_room"));

            // the panels the balloon taps bring in: 1st tap fades in the city, 2nd turns on the alarm
            var city = Go("CityPanel", null, 0, 1);
            city.Add<SpriteRenderer>(r => { r.sprite = Sprite("intro_city"); r.color = new Color(1, 1, 1, 0); });
            var fade = city.Add<TweenAlpha>(t => { t.duration = 0.5f; t.enabled = false; });
            var alarm = Go("AlarmLight", null, 0, 3);
            alarm.Add<SpriteRenderer>(r => r.sprite = Sprite("intro_alarm"));
            alarm.SetActive(false);
            var alarmSwitch = Go("AlarmSwitch").Add<PlayActionOnEnable>(p => p.enabled = false);
            alarmSwitch.onEnableEvent.Wire(alarm, "SetActive", true);

            Go("CutsceneDialogs").Add<CutsceneDialogsManager>(m => m.Set("delay", 1f).Set("storyID", "DiaCutsceneIntro")
                .Set("tes", new[] { tes }).Set("diana", new[] { diana, dianaRoom })
                .Set("actions", new[] {
                    new CutsceneDialogsManager.Action { tapCount = 1, componentsToToggle = new MonoBehaviour[] { fade } },
                    new CutsceneDialogsManager.Action { tapCount = 2, componentsToToggle = new MonoBehaviour[] { alarmSwitch } } }));

            var loader = Go("SceneLoader").Add<LoadSceneWithDelay>(l => l.Set("delay", 20f).Set("sceneName", "GUI_District_1").Set("additive", additive));
            var skipText = Go("SkipText", null, 0, -4).Add<TextMeshProUGUI>(t => { t.text = "Tocca ancora per saltare"; t.color = new Color(1, 1, 1, 0); });
            var skipFade = skipText.gameObject.Add<TweenAlpha>(t => { t.duration = 0.3f; t.enabled = false; });
            var skip = Go("SkipButton", null, 6, -4);
            var skipper = skip.Add<CutsceneSkipController>(s => s.Set("loadScene", loader).Set("secondTapTime", 1f).Set("TexttweenAlpha", skipFade));
            skip.Add<Button>().onClick.Wire(skipper, "OnClick");
        }

        /// <summary>The dialogs manager with its balloon (hidden until a story plays; clicking it advances the story).</summary>
        static void DialoguesManager()
        {
            var manager = Go("CCDialogsManager");
            var baloon = Go("Balloon", manager.transform, 0, -3);
            baloon.Add<Image>(i => i.sprite = Sprite("balloon"));
            var name = Go("BalloonName", baloon.transform).Add<TextMeshProUGUI>();
            var text = Go("BalloonText", baloon.transform).Add<TextMeshProUGUI>();
            var dm = manager.Add<CCDialogsManager>(m => m.Set("_baloon", baloon).Set("_baloonCharacterName", name).Set("_baloonText", text));
            baloon.Add<Button>().onClick.Wire(dm, "NextBaloon");
            baloon.SetActive(false);
        }

        static GameObject DialoguesSprite(string name, Transform parent, string sprite, float x = 0, float y = 0)
        {
            var g = Go(name, parent, x, y);
            g.Add<SpriteRenderer>(r => r.sprite = Sprite(sprite));
            return g;
        }
    }
}
