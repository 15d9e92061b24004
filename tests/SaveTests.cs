/*
 * Checks what CCSaveManagerToolbox keeps between scene loads: each Run.Scene reloads the save
 * scene, so values survive only through the persistent data directory that Run points at a
 * per-process temp folder. Engine.Reset gives new toolbox instances that must read the stored data
 * again.
 */
using PrileRel.Cybercity;
using UnityEngine;
using Xunit;

namespace Tests
{
    public class SaveTests
    {
        /// <summary>
        /// Prefix that turns a method name and arguments into a scene call on the toolbox.
        /// </summary>
        const string Save = "call CCSaveManagerToolbox ";

        [Fact]
        public void ProgressAndInventoriesComeBackInAFreshToolbox()
        {
            // Clears files left by earlier tests, which share the same data directory.
            Run.Scene("save", Save + "DeleteAllData");
            var o = Run.Scene("save", Save + "SetSelectedCharacter Diana", Save + "AddBytecoin 120", "show BytecoinText",
                Save + "SetKitItem ka Attack 1", Save + "UpgradeKitItem ka", Save + "SetLevelInfo 3 5 1200 80 2 5000 95.5 Z1Q1 true",
                Save + "SetCyberbookWord Term01 false", Save + "SetSeenForWord true Term01", Save + "SetCertificateUnlocked 1 true",
                "call BackpackInventory AddItem Pack/item_connector_usb 2", "call BackpackInventory SaveCurrentInventory",
                "call KitInventory AddItem Kit/item_kit_attack 1", "call KitInventory SaveCurrentInventory");
            Assert.Contains("text=\"120\"", o);

            o = Run.Scene("save", Save + "CheckAllPersistentData", "show");
            // 120 bytecoin minus the upgrade of ka from level 1 to 2 leaves 20, so that upgrade
            // cost 100.
            foreach (var s in new[] { "id: Diana", "id: ka, type: Attack, level: 2", "bytecoin: 20", "id: Term01, already seen: True", "zone: 1 - True",
                "quest passed: 3, enemy killed: 5, minigame score: 1200 bytecoin collected: 80 rank: 2 level high score: 5000 completed time: 95.5 already played: True",
                "items: item_connector_usb x2", "items: item_kit_attack x1", "BytecoinText (7, 4) text=\"20\"" })
                Assert.Contains(s, o);
        }

        [Fact]
        public void AnEmptiedInventorySavedStaysEmpty()
        {
            Run.Scene("save", Save + "DeleteAllData", "call BackpackInventory AddItem Pack/item_connector_usb 2", "call BackpackInventory SaveCurrentInventory");
            // After the pack's 2 items are removed and the inventory is saved, the next load shows
            // it empty.
            Run.Scene("save", "call BackpackInventory RemoveItem 0 2", "call BackpackInventory SaveCurrentInventory");
            Assert.Contains("BackpackInventory (0, 0) items: (empty)", Run.Scene("save", "show BackpackInventory"));

            // Moving to (-4, -3) picks up a weapon, which the next load removes and saves, leaving
            // all three slots empty.
            Run.Scene("pickups", "wait 0.02", "move Player -4 -3", "call WeaponInventory SaveCurrentInventory");
            Run.Scene("pickups", "wait 0.02", "call WeaponInventory RemoveItem 0 1", "call WeaponInventory SaveCurrentInventory");
            Assert.Contains("content=[-, -, -]", Run.Scene("pickups", "wait 0.02", "show WeaponInventory"));
        }

        [Fact]
        public void SpendingIsRefusedBeyondTheBalanceAndTheTopLevel()
        {
            Run.Scene("save", Save + "DeleteAllData", Save + "AddBytecoin 150", Save + "SetKitItem ka Attack 1", Save + "SetKitItem kd Defense 7");
            Engine.Reset(); // fresh toolboxes that have read nothing yet
            var save = CCSaveManagerToolbox.Instance;
            // The upgrade costs 100 of the 150, leaving 50.
            Assert.True(save.UpgradeKitItem("ka"));
            Assert.Equal(50, save.bytecoin);
            Engine.Reset();
            save = CCSaveManagerToolbox.Instance;
            // After the reload, the balance of 50 is refused for both this upgrade and a 51 spend,
            // and the unknown id kt is refused too.
            Assert.False(save.UpgradeKitItem("ka"));
            Assert.False(save.RemoveBytecoin(51));
            Assert.False(save.UpgradeKitItem("kt"));
            Assert.Equal((2, 50), (save.GetKitInfo("ka").level, save.bytecoin));
            save.AddBytecoin(2000);
            Assert.True(save.UpgradeKitItem("kd"));
            Assert.False(save.UpgradeKitItem("kd"));
            // From 2050, the kd upgrade from 7 to 8 costs 1150, and the next kd upgrade is refused
            // even with 900 left.
            Assert.Equal((8, 900), (save.GetKitInfo("kd").level, save.bytecoin));
        }

        [Fact]
        public void NewGameClearsProgressButKeepsSettings()
        {
            Run.Scene("save", Save + "DeleteAllData", Save + "SetSelectedCharacter Diana", Save + "AddBytecoin 70", Save + "SetSettingsForMusic false",
                "call BackpackInventory AddItem Pack/item_generic_note 1", "call BackpackInventory SaveCurrentInventory", Save + "DeleteDataForNewGame");
            var o = Run.Scene("save", Save + "CheckAllPersistentData", "show");
            // The new game removes the chosen character, the bytecoin and the backpack items but
            // keeps music off.
            Assert.DoesNotContain("CHARACTER", o);
            Assert.Contains("bytecoin: 0", o);
            Assert.Contains("music=False", o);
            Assert.Contains("BackpackInventory (0, 0) items: (empty)", o);

            // DeleteAllData, unlike the new game, resets music to on.
            Assert.Contains("music=True", Run.More(Save + "DeleteAllData", "show CCSaveManagerToolbox"));
        }
    }
}
