// Scene `quests`: quest zones and a tap activator start and complete quests; the HUD lists the running quests.
using System.Collections.Generic;
using PrileRel.Cybercity;
using PrileRel.Cybercity.Events;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using static Example.Build;

namespace Example
{
    public static partial class Scenes
    {
        [Scene("quests")]
        static void Quests()
        {
            // The game loads its data at startup, before any level.
            if (!CCGameDataManagementToolbox.Instance.Initialized) CCGameDataManagementToolbox.Instance.Init();
            MainCamera(0, 0, 6);
            Host.Describers[typeof(CCQuestDescriptionBox)] = c => $"quest={((CCQuestDescriptionBox)c).questId}" + (((CCQuestDescriptionBox)c).HasCompleted
                ? " completed text-style=" + ((TMP_Text)c.Get("questDescription")).fontStyle + " text-color=" + ((TMP_Text)c.Get("questDescription")).color : "");
            Player(-8, 0);

            // Storyline quest "recover the badge": started by a zone, completed by tapping the badge near its icon zone.
            QuestsZone("StoryQuestZone", -5, CCQuestEventType.QuestStarts, "QueZ1Q1_02");
            var badge = Go("BadgeTap", null, 0, 3);
            badge.Add<SpriteRenderer>(r => r.sprite = Sprite("badge"));
            badge.Box(1, 1).enabled = false;   // saved off: the icon zone switches it on while the player is near
            var tap = badge.Add<CCQuestActivatorTap>(t => t.Set("_eventType", CCQuestEventType.QuestSucceeds).Set("_questId", "QueZ1Q1_02"));
            var iconZone = Go("BadgeIconZone", null, 0, 0);
            iconZone.Box(3, 3);
            var icon = Go("TapIcon", iconZone.transform, 0, 1.5f);
            icon.Add<SpriteRenderer>(r => r.sprite = Sprite("tap_icon"));
            iconZone.Add<CCQuestActivatorTapIcon>(c => { c._questTapIcon = icon; c._questActivatorTap = tap; });
            // Another badge from the same prefab (same name) for the optional collect quest: off at start, switched on when
            // a zone reports that quest Started.
            var badge2 = Go("BadgeTap", null, 15, 3);
            badge2.Box(1, 1);
            badge2.Add<CCQuestActivatorTap>(t => t.Set("_eventType", CCQuestEventType.QuestSucceeds).Set("_questId", "QueZ1Q2_02").Set("_enableAtStart", false));

            // A tutorial quest, an optional minigame quest (resolved by a QuestResolver) and two more storyline quests.
            QuestsZone("TutorialZone", 3, CCQuestEventType.QuestStarts, "QueZ1Q1_01");
            QuestsZone("MinigameZone", 6, CCQuestEventType.QuestStarts, "QueZ1Q4_01");
            QuestsZone("CyberbookZone", 9, CCQuestEventType.QuestStarts, "QueZ1Q3_01");
            QuestsZone("FightZone", 12, CCQuestEventType.QuestStarts, "QueZ1Q2_01");
            QuestsZone("CollectZone", 18, CCQuestEventType.Started, "QueZ1Q2_02");
            var resolver = Go("MinigameResolver");
            resolver.SetActive(false);
            resolver.Add<QuestResolver>(r => r.Set("_questId", "QueZ1Q4_01"));
            Go("TutorialDialogue").Add<CCQuestDialoguePerformer>(d => d.Set("_questId", "QueZ1Q1_01")
                .Set("_questeventType", CCQuestEventType.QuestStarts).Set("_dialogueId", "DiaZ1Q1_01"));

            // HUD: the quest list and the GUI manager's messages.
            var boxPrefab = Prefab("QuestBox");
            var image = Go("QuestImage", boxPrefab.transform).Add<Image>();
            var text = Go("QuestText", boxPrefab.transform).Add<TextMeshProUGUI>();
            var check = Go("CheckBox", boxPrefab.transform).Add<Image>(i => i.sprite = Sprite("checkbox_empty"));
            var box = boxPrefab.Add<CCQuestDescriptionBox>(b => b.Set("questImage", image).Set("questDescription", text).Set("checkBox", check)
                .Set("canvas", boxPrefab.Add<CanvasGroup>()).Set("spriteQuestStory", Sprite("quest_story")).Set("spriteQuestTutorial", Sprite("quest_tutorial"))
                .Set("spriteQuestOptional", Sprite("quest_optional")).Set("spriteCheckboxCompleted", Sprite("checkbox_completed")));
            var msgPrefab = Prefab("MessageBox");
            var msgText = Go("MessageText", msgPrefab.transform).Add<TextMeshProUGUI>();
            var msg = msgPrefab.Add<CCMessageFloatingBox>(m => m.Set("textMessage", msgText).Set("canvas", msgPrefab.Add<CanvasGroup>()));

            var hud = Go("HUD");
            var anchor = Go("MessageAnchor", hud.transform, 0, 4);
            hud.Add<CCGUIManager>(g => g.Set("floatingBoxPrefab", msg).Set("messageAnchor", anchor.transform));
            var list = Go("QuestList", hud.transform, -6, 4);
            list.Add<CCQuestDescriptionManager>(m => m.Set("canvas", list.Add<CanvasGroup>()).Set("boxReplicable", box)
                .Set("listOfQuest", new List<CCQuestDescriptionBox>()).Set("MaxNumOfCompletedBox", 2));
        }

        static void QuestsZone(string name, float x, CCQuestEventType type, string quest)
        {
            var z = Go(name, null, x, 0);
            z.Box(2, 4);
            z.Add<CCQuestActivatorZone>(c => c.Set("_eventType", type).Set("_questId", quest));
        }
    }
}
