// Scene `pickups`: a player with health and a weapon inventory walks over bytecoins, a strongbox, a challenge coin, a life
// kit, a medkit, a reachable point, weapons and ammo; the HUD flies the icons to its slots and shows the saved bytecoins.
using MoreMountains.CorgiEngine;
using MoreMountains.InventoryEngine;
using MoreMountains.Tools;
using PrileRel.Cybercity;
using PrileRel.Cybercity.Events;
using PrileRel.Cybercity.UI;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using static Example.Build;

namespace Example
{
    public static partial class Scenes
    {
        /// <summary>Stands for whatever steals the player's bytecoins (nothing in src/ sends Steal): `call Thief Steal N`.</summary>
        public class PickupsThief : MonoBehaviour
        {
            /// <summary>
            /// Raises a CCBytecoinsEvent of type Steal with the given amount through
            /// MMEventManager, so any listener for that event type receives it. For example,
            /// Steal(30) broadcasts a theft of 30 bytecoins.
            /// </summary>
            public void Steal(int bytecoins) => MMEventManager.TriggerEvent(new CCBytecoinsEvent(CCBytecoinsEventType.Steal, bytecoins));
        }

        /// <summary>
        /// Helpers for the pickups scene that build HUD objects, inventory items and pickups. They
        /// hold no state, so they can be called in any order.
        /// </summary>
        static class Pickups
        {
            /// <summary>A HUD object with a RectTransform, as the editor makes under a canvas.</summary>
            public static GameObject Ui(string name, Transform parent, float x = 0, float y = 0)
            {
                // If the parent's gameObject reports IsAsset, the child comes from
                // Engine.NewAsset; otherwise it comes from the GameObject constructor. Either way
                // it has a RectTransform from creation.
                var g = parent != null && parent.gameObject.IsAsset ? Engine.NewAsset(name, typeof(RectTransform)) : new GameObject(name, typeof(RectTransform));
                // Passing false to SetParent keeps the local values as given instead of preserving
                // world position, so the localPosition on the next line is relative to the parent.
                // A null parent leaves the object at the root.
                if (parent != null) g.transform.SetParent(parent, false);
                // Under the HUD canvas, which is scaled by 1/108, x = -860 lands about 7.96 world
                // units left of the canvas origin.
                g.transform.localPosition = new Vector3(x, y, 0);
                return g;
            }

            /// <summary>
            /// Builds an in-memory item of type T. quantity sets Quantity and stack sets
            /// MaximumStack, both defaulting to 1. The icon is looked up as "icon_" + id, so
            /// "weapon_pistol" asks for "icon_weapon_pistol".
            /// </summary>
            public static T Item<T>(string name, string id, ItemClasses cls, string inventory, int quantity = 1, int stack = 1) where T : InventoryItem
            {
                // InventoryItem is a ScriptableObject, so it is made with CreateInstance rather
                // than new.
                var item = ScriptableObject.CreateInstance<T>();
                item.name = name; item.ItemID = id; item.ItemClass = cls; item.TargetInventoryName = inventory;
                item.Quantity = quantity; item.MaximumStack = stack; item.Icon = Sprite("icon_" + id);
                return item;
            }

            /// <summary>
            /// Gives a root object at (x, y) a 0.6 by 0.6 box and a SpriteRenderer showing the
            /// named sprite. Callers then add the component that decides what the pickup does.
            /// </summary>
            public static GameObject Pickup(string name, float x, float y, string sprite)
            {
                var g = Go(name, null, x, y);
                g.Box(0.6f, 0.6f);
                g.Add<SpriteRenderer>(r => r.sprite = Sprite(sprite));
                return g;
            }

            /// <summary>
            /// Bytecoins sit on the top row at y = 0. Each gets its value as _bytecoinsToAdd plus
            /// three sprites named after the values 10, 50 and 100.
            /// </summary>
            public static void Bytecoin(string name, float x, int value)
            {
                var g = Pickup(name, x, 0, "bytecoin");
                // GetComponent runs after Pickup has added the SpriteRenderer, so it finds that
                // renderer; in the opposite order it would return null.
                g.Add<CCBytecoin>(c => c.Set("_renderer", g.GetComponent<SpriteRenderer>()).Set("_bytecoinsToAdd", value)
                    .Set("_sprite0", Sprite("bytecoin_10")).Set("_sprite1", Sprite("bytecoin_50")).Set("_sprite2", Sprite("bytecoin_100")));
            }

            /// <summary>
            /// Places weapon pickups on the bottom row at y = -3, using the item's icon name as
            /// their sprite. This reads item.Icon.name, so the item needs a non-null Icon.
            /// </summary>
            public static void Weapon(string name, float x, InventoryItem item, int quantity)
            {
                Pickup(name, x, -3, item.Icon.name).Add<CCInventoryPickableItem>(p => { p.Item = item; p.Quantity = quantity; });
            }
        }

        [Scene("pickups")]
        static void PickupsLevel()
        {
            // A describer turns a component into a status string, for example "health=7/10".
            Host.Describers[typeof(Health)] = c => $"health={((Health)c).CurrentHealth}/{((Health)c).MaximumHealth}";
            // Each inventory slot becomes "-" when empty or "id xN" when filled, for example
            // "weapon_pistol x1". The array is then passed to Host.Format.
            Host.Describers[typeof(CCWeaponInventory)] = c => "content=" + Host.Format(System.Array.ConvertAll(((Inventory)c).Content, i => InventoryItem.IsNull(i) ? "-" : i.ItemID + " x" + i.Quantity));
            Host.Describers[typeof(CCLifeCharacter)] = c => $"full={((CCLifeCharacter)c).CheckMaxLifeReached()}";
            MainCamera();
            Go("LevelManager").Add<CCLevelManager>(m => m.LevelId = "Z1Q1");

            var player = Player(-6, 0);
            // InitialHealth equals MaximumHealth, so the player starts at full health.
            player.Add<Health>(h => { h.InitialHealth = 10; h.MaximumHealth = 10; });
            // Three empty slots for the weapon and ammo pickups of the bottom row.
            Go("WeaponInventory", player.transform).Add<CCWeaponInventory>(i => i.Content = new InventoryItem[3]);

            // The HUD: a camera canvas over the level's view, in pixels (1920x1080 over the camera's 10 units of height).
            var hudCamera = Go("HUDCamera");
            // An orthographic size of 5 gives the HUD camera 10 world units of height.
            hudCamera.Add<Camera>(c => c.orthographicSize = 5);
            var hud = Pickups.Ui("HUD", hudCamera.transform);
            hud.Add<Canvas>(c => c.worldCamera = hudCamera.GetComponent<Camera>());
            // With a scale of 1/108, 1080 px map to 10 units, matching the camera height. A slot
            // at y = 480 px therefore sits about 4.44 units above centre, inside the 5-unit
            // half-height.
            hud.transform.localScale = new Vector3(1 / 108f, 1 / 108f, 1);
            // The ghost is the trail object that the flying icon clone carries.
            var ghost = Prefab("CollectibleGhost");
            ghost.Add<Image>();
            var icon = Prefab("CollectibleIcon");
            icon.Add<Image>();
            icon.Add<CCCollectibleObjectAnimationTrail>(t => t.Set("trailObject", ghost));
            // The cloned icon flies to one of four slots, all at y = 480 px: life and kit on the
            // left, backpack and weapon on the right.
            Pickups.Ui("Collectibles", hud.transform).Add<CCCollectibleObjectAnimation>(a => a.Set("collectibleCloneObject", icon)
                .Set("lifePosition", Pickups.Ui("LifeSlot", hud.transform, -860, 480).transform).Set("kitPosition", Pickups.Ui("KitSlot", hud.transform, -640, 480).transform)
                .Set("backPackPosition", Pickups.Ui("BackpackSlot", hud.transform, 640, 480).transform).Set("armyPosition", Pickups.Ui("WeaponSlot", hud.transform, 860, 480).transform));
            // The bytecoin counter sits at top centre, between the left and right slots.
            var coins = Pickups.Ui("BytecoinText", hud.transform, 0, 480);
            coins.Add<TextMeshProUGUI>();
            coins.Add<ChallengeCoinsTextValueUpdater>();
            var life = Pickups.Ui("LifeCharacter", hud.transform, -860, 400).Add<CCLifeCharacter>();
            var box = Prefab("FloatingMessage");
            box.Add<CanvasGroup>();
            var boxText = Pickups.Ui("Text", box.transform).Add<TextMeshProUGUI>();
            // GetComponent finds the CanvasGroup added two lines above, so that line must stay
            // before this one.
            box.Add<CCMessageFloatingBox>(b => b.Set("textMessage", boxText).Set("canvas", box.GetComponent<CanvasGroup>()));
            Go("GUIManager", hud.transform).Add<CCGUIManager>(g => g.Set("lifeCharacter", life).Set("floatingBoxPrefab", box.GetComponent<CCMessageFloatingBox>())
                .Set("messageAnchor", Pickups.Ui("Messages", hud.transform).transform));

            // Top row: bytecoins, strongbox, challenge coin, life kit, medkit, reachable point.
            Pickups.Bytecoin("Bytecoin10", -4, 10);
            // The top row is spaced 1.5 units apart, from x = -4 to 6.5.
            Pickups.Bytecoin("Bytecoin50", -2.5f, 50);
            Pickups.Bytecoin("Bytecoin100", -1, 100);
            // The strongbox starts holding 20 bytecoins.
            Pickups.Pickup("Strongbox", 0.5f, 0, "strongbox").Add<CCBytecoinStrongbox>(s => s.Set("_startingBytecoins", 20));
            // The Thief has no position or visuals; it exists only so that Steal can be called on
            // it.
            Go("Thief").Add<PickupsThief>();
            Pickups.Pickup("ChallengeCoin", 2, 0, "challenge_coin").Add<CCChallengeCoin>();
            // The life kit item targets "MainInventory", not the WeaponInventory on the player.
            Pickups.Pickup("LifeKit", 3.5f, 0, "life_kit").Add<CCLifeKit>(k => k.Item = Pickups.Item<InventoryItem>("LifeKitItem", "life_kit", ItemClasses.HealthBonus, "MainInventory"));
            // The medkit gives 3 health.
            Pickups.Pickup("MedKit", 5, 0, "medkit").Add<CCMedKit>(m => m.HealthToGive = 3);
            Pickups.Pickup("ReachablePoint", 6.5f, 0, "flag").Add<CCReachablePoint>();

            // Bottom row: a pistol, a second pistol, its ammo twice (a full stack each), an EMP, a jammer.
            var pistol = Pickups.Item<InventoryEngineWeapon>("WeaponPistol", "weapon_pistol", ItemClasses.Weapon, "WeaponInventory");
            var emp = Pickups.Item<InventoryEngineWeapon>("WeaponEmp", "weapon_emp", ItemClasses.Weapon, "WeaponInventory");
            var jammer = Pickups.Item<InventoryEngineWeapon>("WeaponJammer", "weapon_jammer", ItemClasses.Weapon, "WeaponInventory");
            // Quantity 10 with MaximumStack 10 means each ammo pickup of 10 is exactly one stack.
            var ammo = Pickups.Item<BaseItem>("AmmoPistol", "ammo_pistol", ItemClasses.Ammo, "WeaponInventory", 10, 10);
            // Registers each item as "Weapons/" + its name, for example "Weapons/WeaponPistol", so
            // lookups by that path find these in-memory items.
            foreach (var item in new InventoryItem[] { pistol, emp, jammer, ammo }) Resources.Register("Weapons/" + item.name, item);
            Pickups.Weapon("Pistol", -4, pistol, 1);
            // The second pistol pickup shares the same item as the first, so it is picked up while
            // that weapon is already held.
            Pickups.Weapon("Pistol2", -2.5f, pistol, 1);
            Pickups.Weapon("Ammo", -1, ammo, 10);
            Pickups.Weapon("Ammo2", 0.5f, ammo, 10);
            // The EMP may be held twice, and its pickup comes back when the player respawns.
            var empPickup = Pickups.Pickup("Emp", 2, -3, emp.Icon.name);
            empPickup.Add<AutoRespawn>();
            empPickup.Add<CCInventoryPickableItem>(p => { p.Item = emp; p.Quantity = 1; p.quantitySameWeapon = 2; });
            Pickups.Weapon("Jammer", 3.5f, jammer, 1);
        }
    }
}
