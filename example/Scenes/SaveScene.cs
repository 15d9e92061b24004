// Scene `save`: the game's toolboxes (data, levels, texts, saved progress), a backpack and a kit inventory that load the saved
// inventories on start, the bytecoin counter text, and the two playable characters' prefabs.
using System.Linq;
using MoreMountains.CorgiEngine;
using MoreMountains.InventoryEngine;
using PrileRel.Cybercity;
using PrileRel.Cybercity.UI;
using TMPro;
using UnityEngine;
using static Example.Build;

namespace Example
{
    public static partial class Scenes
    {
        /// <summary>
        /// Registers describers by component type before building any object. Each describer casts
        /// its component to the type it is registered under.
        /// </summary>
        [Scene("save")]
        static void Save()
        {
            // The chained assignment gives both inventory types one describer, since
            // SaveInventoryLine needs only the Inventory base type.
            Host.Describers[typeof(CCBackpackInventory)] = Host.Describers[typeof(CCKitInventory)] = SaveInventoryLine;
            // GetSettings runs each time the describer is called, so the line shows current
            // values.
            Host.Describers[typeof(CCSaveManagerToolbox)] = c =>
            {
                var s = ((CCSaveManagerToolbox)c).GetSettings();
                return $"settings: privacy={s.startgame_privacy_policy} sfx={s.audio_sfx} music={s.music} language={s.language}";
            };
            MainCamera();
            // The data toolbox is kept so the loader's enable event can be wired to its Init.
            var data = Go("CCGameDataManagementToolbox").Add<CCGameDataManagementToolbox>();
            Go("CCLevelToolbox").Add<CCLevelToolbox>();
            Go("CCLocalizationToolbox").Add<CCLocalizationToolbox>();
            Go("CCSaveManagerToolbox").Add<CCSaveManagerToolbox>();
            // the game data is loaded when the scene starts (Init with the inspector's empty text: the shipped file)
            Go("GameDataLoader").Add<PlayActionOnEnable>().onEnableEvent.Wire(data, "Init", "");

            // Each item is registered under "Pack/<id>" or "Kit/<id>" before the inventories are
            // added, and its id matches an Items key.
            foreach (var id in new[] { "item_passkey_blue", "item_connector_usb", "item_generic_note" })
                Resources.Register("Pack/" + id, SaveItem<BaseItem>(id, "BackpackInventory", 5));
            foreach (var id in new[] { "item_kit_attack", "item_kit_defense", "item_kit_stamina", "item_kit_tech" })
                Resources.Register("Kit/" + id, SaveItem<CCInventoryItem>(id, "KitInventory", 3));
            // The backpack gets six slots and the kit inventory four, one per kit id. New slots
            // are null, and SaveInventoryLine skips null slots.
            Go("BackpackInventory").Add<CCBackpackInventory>(i => i.Content = new InventoryItem[6]);
            Go("KitInventory").Add<CCKitInventory>(i => i.Content = new InventoryItem[4]);

            var text = Go("BytecoinText", null, 7, 4);
            text.Add<TextMeshProUGUI>();
            text.Add<ChallengeCoinsTextValueUpdater>();

            Prefab(C.PLAYER_F_NAME, C.PLAYER_F_PREFAB_PATH).Add<Character>(c => c.CharacterType = Character.CharacterTypes.Player);
            Prefab(C.PLAYER_M_NAME, C.PLAYER_M_PREFAB_PATH).Add<Character>(c => c.CharacterType = Character.CharacterTypes.Player);
        }

        /// <summary>
        /// Lists each non-null slot as "&lt;ItemID&gt; x&lt;Quantity&gt;". For example, slots
        /// [passkey x2, null, note x1] give "items: item_passkey_blue x2, item_generic_note x1",
        /// and all-null slots give "items: (empty)".
        /// </summary>
        static string SaveInventoryLine(Component c)
        {
            var items = ((Inventory)c).Content.Where(i => !InventoryItem.IsNull(i)).Select(i => i.ItemID + " x" + i.Quantity).ToList();
            return "items: " + (items.Count > 0 ? string.Join(", ", items) : "(empty)");
        }

        /// <summary>
        /// Makes one item asset whose name and ItemID are both the id, aimed at the named inventory
        /// and capped at maxStack.
        /// </summary>
        static T SaveItem<T>(string id, string inventory, int maxStack) where T : InventoryItem
        {
            var item = ScriptableObject.CreateInstance<T>();
            item.name = id; item.ItemID = id; item.TargetInventoryName = inventory; item.MaximumStack = maxStack;
            // Only a CCInventoryItem also gets its private _itemId set to the same id.
            if (item is CCInventoryItem) item.Set("_itemId", id);
            return item;
        }
    }
}
