// Scene `inventory`: HUD slots with a connector and a passkey (backpack) to drag onto drop zones in the level, and a timed
// attack kit slot that the player's CCCharacterUseKit runs for the kit's duration; a second player with its own kits.
using System;
using System.Linq;
using MoreMountains.CorgiEngine;
using MoreMountains.InventoryEngine;
using PrileRel.Cybercity;
using PrileRel.Cybercity.Props;
using TMPro;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using static Example.Build;

namespace Example
{
    public static partial class Scenes
    {
        [Scene("inventory")]
        static void Inventory()
        {
            Host.Describers[typeof(ItemDropHandler)] = c => { var h = (ItemDropHandler)c; return $"drop={(h.DropEnabled ? "on" : "off")} state={h.DropZoneState}"; };
            Host.Describers[typeof(CCCharacterUseKit)] = c => { var k = (CCCharacterUseKit)c; return $"kit={k.ActiveKit} remaining={Host.Format(k.RemainingTime())}"; };
            Func<Component, string> items = c => "items: " + string.Join(", ", ((MoreMountains.InventoryEngine.Inventory)c).Content.Where(i => !InventoryItem.IsNull(i)).Select(i => i.ItemID + " x" + i.Quantity).DefaultIfEmpty("(empty)"));
            Host.Describers.TryAdd(typeof(CCBackpackInventory), items);   // the save scene shows them the same way
            Host.Describers.TryAdd(typeof(CCKitInventory), items);
            // The game loads its data at startup; the attack kit was bought (level 2) before this level. Kept in memory only.
            if (!CCGameDataManagementToolbox.Instance.Initialized) CCGameDataManagementToolbox.Instance.Init();
            CCSaveManagerToolbox.Instance.LockAutomaticSave();
            CCSaveManagerToolbox.Instance.SetKitItem(C.KIT_ATTACK_PREFIX, CCKitType.Attack, 2);

            MainCamera();
            var gui = Go("GUI Camera"); gui.tag = "GUICamera"; gui.transform.position = new Vector3(0, 0, -10); gui.Add<Camera>();
            Go("LevelManager").Add<LevelManager>();
            Go("GUIManager").Add<CCGUIManager>();

            // Item assets (registered where the inventories load them from) and the inventories' content.
            var usb = InventoryItemAsset<BaseItem>("item_connector_usb", "BackpackInventory", "Pack/");
            var key = InventoryItemAsset<BaseItem>("item_passkey_blue", "BackpackInventory", "Pack/");
            var kit = InventoryItemAsset<CCInventoryItem>(C.ITEM_KIT_ATTACK, "KitInventory", "Kit/");
            var backpack = Go("BackpackInventory").Add<CCBackpackInventory>(i => { i.loadPersistentInventoryOnStartup = false; i.Content = new InventoryItem[4]; });
            var kits = Go("KitInventory").Add<CCKitInventory>(i => { i.loadPersistentInventoryOnStartup = false; i.Content = new InventoryItem[4]; });
            backpack.Content[0] = usb.Copy(); backpack.Content[0].Quantity = 2;
            backpack.Content[1] = key.Copy();
            kits.Content[0] = kit.Copy();

            // HUD: the two backpack slots (draggable) and the kit slot (a button with its timer labels).
            var hud = Go("HUD").transform;
            InventorySlot(hud, "SlotConnector", -6, backpack.Content[0]);
            InventorySlot(hud, "SlotPasskey", -4.5f, backpack.Content[1]);
            var kitSlot = Go("SlotKit", hud, 6, 4);
            kitSlot.Add<Image>(); kitSlot.Add<CanvasGroup>(); kitSlot.Add<Button>();
            var label = Go("KitTimer", kitSlot.transform, 0, -0.6f).Add<TextMeshProUGUI>();
            var glow = Go("KitTimerGlow", kitSlot.transform, 0, -0.6f);
            glow.Add<CanvasGroup>(g => g.alpha = 0);
            kitSlot.Add<ItemInGameTimed>(t => t.Set("timerLabel", label).Set("timerLabelGlowed", glow.Add<TextMeshProUGUI>()).Set("item", kits.Content[0]));

            // Level: two connector zones (this connector's, another connector's) and a passkey zone.
            InventoryZone("ZoneUsb", 4, "item_connector_usb", true);
            InventoryZone("ZoneLan", 0, "item_connector_lan", true);
            InventoryZone("ZonePasskey", -4, "item_passkey_blue", false);

            var p = Go("Player", null, -7, -4.5f);
            p.tag = "Player";
            p.Box(1, 2, false);
            p.Add<CCCharacter>(c => c.CharacterType = Character.CharacterTypes.Player);
            p.Add<CCCharacterUseKit>();
            // A second player (as Corgi allows) with its own kits.
            var p2 = Go("Player2", null, -8, -4.5f);
            p2.tag = "Player";
            p2.Box(1, 2, false);
            p2.Add<CCCharacter>(c => c.CharacterType = Character.CharacterTypes.Player);
            p2.Add<CCCharacterUseKit>();
        }

        static T InventoryItemAsset<T>(string id, string inventory, string folder) where T : InventoryItem
        {
            var item = ScriptableObject.CreateInstance<T>();
            item.name = item.ItemID = id; item.TargetInventoryName = inventory; item.MaximumStack = 3; item.Icon = Sprite("icon_" + id);
            if (item is CCInventoryItem) item.Set("_itemId", id);
            Resources.Register(folder + id, item);
            return item;
        }

        static void InventorySlot(Transform hud, string name, float x, InventoryItem item)
        {
            var slot = Go(name, hud, x, 4);
            slot.Add<Image>(); slot.Add<CanvasGroup>();
            Go(name + "Quantity", slot.transform, 0.4f, -0.4f).Add<TextMeshProUGUI>().gameObject.Add<InventoryLabelWatch>();
            slot.Add<ItemInGame>(i => i.Set("item", item));
            slot.Add<ItemDragHandler>();
        }

        /// <summary>A drop zone for itemId, its state actions wired to its colorizer (and connector) as in the editor.</summary>
        static void InventoryZone(string name, float x, string itemId, bool connector)
        {
            var z = Go(name, null, x, -2);
            z.Add<SpriteRenderer>(r => r.sprite = Sprite("drop_zone"));
            z.Box(2, 2);
            var h = z.Add<ItemDropHandler>(d => d.Set("_gdeItemId", itemId).Set("_dropEnabled", true).Set("disableObjectWhenCompleted", true));
            var col = z.Add<ItemDropColorizer>(c => c.Set("_collisionMismatchColor", Color.yellow));
            UnityEvent On(string field, string method) { var e = new UnityEvent(); h.Set(field, e); e.Wire(col, method); return e; }
            var normal = On("_stateNormalAction", "SetNormalState");
            var highlight = On("_stateHighlightAction", "SetHighlightState");
            var collide = On("_stateCollisionAction", "SetCollisionState");
            On("_stateCollisionMismatchAction", "SetCollisionMismatchState");
            h.OnDropStateChange += () => Console.WriteLine($"[zone] {name} {h.DropZoneState} color={z.GetComponent<SpriteRenderer>().color}");
            if (!connector) return;

            SpriteRenderer Part(string part, string sprite) => Go(name + part, z.transform).Add<SpriteRenderer>(r => r.sprite = sprite != null ? Sprite(sprite) : null);
            var cc = z.Add<CCConnector>(c => c.Set("_dropHighlight", Sprite("drop_highlight")).Set("_dropComplete", Sprite("drop_complete"))
                .Set("_idleRenderer", Part("Idle", "socket_idle")).Set("_actionRenderer", Part("Action", null)).Set("_connector", Part("Plug", "plug_" + itemId)));
            normal.Wire(cc, "SetNormalState"); highlight.Wire(cc, "SetHighlightState"); collide.Wire(cc, "SetCollisionState");
            var complete = new UnityEvent(); h.Set("_dropCompleteAction", complete); complete.Wire(cc, "SetCompleteState");

            var icons = Go(name + "Icons", z.transform, 0, 1.5f);
            GameObject Icon(string state) { var g = Go(name + state, icons.transform); g.Add<SpriteRenderer>(r => r.sprite = Sprite("icon_" + state.ToLowerInvariant())); return g; }
            z.Add<CCDragAndDropActionIcon>(a => a.Set("DropObject", h).Set("_dropZoneEnabled", icons).Set("_dropZoneNormalIcon", Icon("Normal"))
                .Set("_dropZoneHighlightIcon", Icon("Highlight")).Set("_dropZoneCollisionOKIcon", Icon("Ok")).Set("_dropZoneCollisionMismatchIcon", Icon("Mismatch")));
        }

        /// <summary>The host's view of a HUD quantity label: prints when the game hides or shows it (after the scene started).</summary>
        class InventoryLabelWatch : MonoBehaviour
        {
            bool started;
            void Start() { started = true; }
            void OnEnable() { if (started) Console.WriteLine($"[hud] {name} shown"); }
            void OnDisable() { if (started && !gameObject.activeSelf) Console.WriteLine($"[hud] {name} hidden"); }
        }
    }
}
