/*
 * Checks the game data and localization toolboxes and the static level and kit name helpers. The
 * toolbox tests reset the engine or load the save scene so the toolboxes start from known data,
 * and DeleteAllData runs at both ends of the character test so the saved selection does not leak
 * into others. Language code changes are restored to it-IT in a finally block.
 */
using I2.Loc;
using PrileRel.Cybercity;
using PrileRel.Cybercity.Tools;
using UnityEngine;
using Xunit;

namespace Tests
{
    public class GameDataTests
    {
        [Fact]
        public void ToolboxesServeTheGameDataAndItsTexts()
        {
            Engine.Reset();
            // Init loads the data the later lookups read, and Initialized confirms it.
            CCGameDataManagementToolbox.Instance.Init();
            Assert.True(CCGameDataManagementToolbox.Instance.Initialized);
            var levels = CCLevelToolbox.Instance;
            var quest = levels.GetQuestData("QueZ1Q4_01");
            Assert.Equal(("Optional", "Minigame"), (quest.category, quest.objective));
            Assert.Equal(200, levels.GetKitAttackData(3).costUpgrade);
            Assert.Equal(24f, levels.GetKitTechData(8).duration);
            var guard = levels.GetEnemyData("robot_guard");
            Assert.Equal((30, 2, 6f, false, true), (guard.hitPoints, guard.armor, guard.detectDistance, guard.detectBothDirections, guard.isRobot));
            Assert.Equal(400, levels.GetBossData("asterio_big").hitPoints);
            Assert.True(levels.IsEnemy("thug") && levels.IsBoss("asterio_big") && levels.IsAlly("z4_npc6"));
            // Lookups are exact: a partial id or an id of another kind is rejected.
            Assert.False(levels.IsEnemy("asterio") || levels.IsBoss("asterio_bi") || levels.IsAlly("robot_guard"));

            var texts = CCLocalizationToolbox.Instance;
            Assert.Equal("Ripara il circuito", texts.GetQuestTitle("QueZ1Q4_01"));
            // it-IT gives its own code; en-US and de-DE both give en-EN.
            Assert.Equal("it-IT", texts.GetDialogPathCurrentLanguage());
            try
            {
                LocalizationManager.CurrentLanguageCode = "en-US";
                Assert.Equal("Fix the circuit", texts.GetQuestTitle("QueZ1Q4_01"));
                Assert.Equal("en-EN", texts.GetDialogPathCurrentLanguage());
                LocalizationManager.CurrentLanguageCode = "de-DE";
                Assert.Equal("en-EN", texts.GetDialogPathCurrentLanguage());
            }
            finally { LocalizationManager.CurrentLanguageCode = "it-IT"; }
        }

        [Fact]
        public void InitTwiceOnlyWarnsAndEmptyDataThrows()
        {
            var o = Run.Scene("save", "call CCGameDataManagementToolbox Init {\"Z1Q1\":{\"_gdeSchema\":\"Levels\"}}");
            // A second Init only warns, and the data loaded first still answers.
            Assert.Contains("Warning: CCGameDataToolbox already initialized", o);
            Assert.Equal("Minigame", CCLevelToolbox.Instance.GetQuestData("QueZ1Q4_01").objective);

            o = Run.More("call CCGameDataManagementToolbox Reset", "call CCGameDataManagementToolbox Init {}", "call CCGameDataManagementToolbox get_Initialized");
            // After Reset, Init with {} throws and Initialized reads False, yet the quest lookup
            // still returns the earlier data.
            Assert.Contains("! CCException: Data not properly initialized.", o);
            Assert.Contains("= False", o);
            Assert.Equal("Minigame", CCLevelToolbox.Instance.GetQuestData("QueZ1Q4_01").objective);
            // an empty text (as an editor-wired call passes it) loads the shipped file
            CCGameDataManagementToolbox.Instance.Init("");
            Assert.True(CCGameDataManagementToolbox.Instance.Initialized);
        }

        [Fact]
        public void CharacterPrefabFollowsTheSelectedCharacter()
        {
            Run.Scene("save", "call CCSaveManagerToolbox DeleteAllData");
            Assert.Contains("= Tes", Run.More("call CCLevelToolbox get_CharacterPrefab"));
            // The lowercase diana still selects the Diana prefab.
            Assert.Contains("= Diana", Run.More("call CCSaveManagerToolbox SetSelectedCharacter diana", "call CCLevelToolbox get_CharacterPrefab"));
            Run.More("call CCSaveManagerToolbox DeleteAllData");
        }

        [Fact]
        public void LevelNamesGiveZoneDistrictAndNextLevel()
        {
            Assert.Equal(("2", "5"), (GameUtils.GetZoneFromLevelName("z2q5"), GameUtils.GetDistrictFormLevelName("z2q5")));
            // A name without the zone and district form, like intro, gives zone 1 and district 1.
            Assert.Equal(("1", "1"), (GameUtils.GetZoneFromLevelName("intro"), GameUtils.GetDistrictFormLevelName("intro")));
            Assert.Equal("Z2Q5", GameUtils.GetNextLevelToPlay("z2q4"));
            // Z2Q5 has no successor, so the fallback argument is returned; without one, as for the
            // last level Z4Q3, the result is empty.
            Assert.Equal("GUI_Map", GameUtils.GetNextLevelToPlay("Z2Q5", "GUI_Map"));
            Assert.Equal("", GameUtils.GetNextLevelToPlay("Z4Q3"));
            // Zone 9 has no levels, so its last level is empty.
            Assert.Equal(("Z3Q1", "Z2Q5", ""), (GameUtils.GetFirstLevelByZone("3"), GameUtils.GetLastLevelByZone("2"), GameUtils.GetLastLevelByZone("9")));
            Assert.True(GameUtils.CheckIfEndOfGame("z4q3"));
            Assert.False(GameUtils.CheckIfEndOfGame("Z3Q3") || GameUtils.CheckIfLevelExist("Z2Q6") || GameUtils.CheckIfLevelExist("Z1"));
        }

        [Fact]
        public void KitIdsConvertBetweenItemsTypesAndData()
        {
            Assert.Equal("ka", GameUtils.CovertItemIdToGDEid("item_kit_attack"));
            // Items that are not kits have no data id.
            Assert.Equal("", GameUtils.CovertItemIdToGDEid("item_passkey_blue"));
            Assert.Equal(CCKitType.Stamina, GameUtils.GetKitTypeByGdeId("ks"));
            // The leveled id ks_level_2 and the upper-case ITEM_KIT_TECH both give None.
            Assert.Equal(CCKitType.None, GameUtils.GetKitTypeByGdeId("ks_level_2"));
            Assert.Equal(CCKitType.None, GameUtils.GetKitTypeByScriptableId("ITEM_KIT_TECH"));
            // The Defense id with level 2 becomes kd_level_2.
            Assert.Equal("kd_level_2", GameUtils.GetKitGdeIdByLevel(GameUtils.GetKitIdFromType(CCKitType.Defense), 2));
        }
    }
}
