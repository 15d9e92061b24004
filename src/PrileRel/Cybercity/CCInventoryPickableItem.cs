/*
 * Makes an inventory pickup react to the weapon inventory finishing its load and to respawns, and
 * adds stricter pickup rules. When CCWeaponInventory raises InventoryLoaded, an active pickup
 * waits frame by frame for its target inventory. It then hides weapons that are already owned, and
 * for ammo it stores the inventory's starting ammo as its reset quantity. AutoRespawn's OnRevive
 * restores that quantity and shows the pickup again, and a successful pickup raises a
 * CCPickableInventoryItemEvent.
 */
using System.Collections;
using PrileRel.Cybercity.Events;
using MoreMountains.CorgiEngine;
using MoreMountains.InventoryEngine;
using MoreMountains.Tools;
using Sirenix.OdinInspector;
using UnityEngine;

namespace PrileRel.Cybercity
{
    public class CCInventoryPickableItem : MoreMountains.CorgiEngine.InventoryPickableItem
    {
        /// <summary>
        /// The pickup's own Quantity, and for ammo the inventory's starting ammo once the target
        /// inventory is ready; respawn resets Quantity to this value.
        /// </summary>
        [ReadOnly]
        [SerializeField]
        [ShowIf("checkAmmo")] private int _initialQuantity;

        [Space]
        [SerializeField]
        [Header("Initial State")]
        protected bool HideOnInitializzation;
        /// <summary>
        /// These are cached in Awake. EnableObject and DisableObject toggle them instead of the
        /// GameObject, so the object stays active and keeps its event subscriptions.
        /// </summary>
        private SpriteRenderer _spriteRenderer;
        private Collider2D _collider;

        protected AutoRespawn _autoRespawn;

        [Header("Additional Weapon")]
        [Information("Item is pickable multiple time", InformationAttribute.InformationType.Info, false)]
        public int quantitySameWeapon = 1;

        [SerializeField]
        [Information("Hide Weapon if is already in inventory", InformationAttribute.InformationType.Info, false)]
        bool hideIfIsInInventory = true;

        private void Awake()
        {
            _autoRespawn = GetComponent<AutoRespawn>();
            _spriteRenderer = GetComponent<SpriteRenderer>();
            _collider = GetComponent<Collider2D>();
            _initialQuantity = Quantity;
        }

        private void OnEnable()
        {
            // Subscribing here and unsubscribing in OnDisable keeps the static event from calling
            // into a disabled or destroyed pickup.
            CCWeaponInventory.InventoryLoaded += WeaponInventoryLoaded;

            if (_autoRespawn)
            {
                _autoRespawn.OnRevive += ObjectRespawn;
            }
        }

        private void OnDisable()
        {
            CCWeaponInventory.InventoryLoaded -= WeaponInventoryLoaded;

            if (_autoRespawn)
            {
                _autoRespawn.OnRevive -= ObjectRespawn;
            }
        }

        public void EnableObject()
        {
            _spriteRenderer.enabled = true;
            _collider.enabled = true;
        }

        public void DisableObject()
        {
            _spriteRenderer.enabled = false;
            _collider.enabled = false;
        }

        protected virtual void WeaponInventoryLoaded()
        {
            // Coroutines cannot start on an inactive GameObject, so inactive pickups skip the
            // wait. The coroutine is started by name, so renaming WaitTargetInventory breaks this
            // call.
            if (gameObject.activeSelf)
            {
                StartCoroutine("WaitTargetInventory");
            }
        }

        protected void ObjectRespawn()
        {
            Quantity = _initialQuantity;
            EnableObject();
        }

        protected virtual void PickableLoaded()
        {
            if (Item.ItemClass == ItemClasses.Weapon && _targetInventory.InventoryContains(Item.ItemID).Count > 0)
            {
                if (hideIfIsInInventory)
                {
                    // Deactivating also runs OnDisable, which unsubscribes from InventoryLoaded
                    // and OnRevive.
                    gameObject.SetActive(false);
                }
            }

            if (Item.ItemClass == ItemClasses.Ammo)
            {
                // The target inventory must be a CCWeaponInventory here, because the as-cast
                // yields null for any other type.
                _initialQuantity = (_targetInventory as CCWeaponInventory).FindStartingAmmoFoWeapon(Item);

                if (HideOnInitializzation)
                {
                    // Only the sprite and collider are hidden, so a later ObjectRespawn can show
                    // the pickup again.
                    DisableObject();
                }
            }
        }

        private IEnumerator WaitTargetInventory()
        {
            while (_targetInventory == null)
            {
                yield return new WaitForEndOfFrame();
            }

            PickableLoaded();
        }

        protected override void PickSuccess()
        {
            base.PickSuccess();
            MMEventManager.TriggerEvent(new CCPickableInventoryItemEvent(this, PickableType.Army));
        }

        public override bool Pickable()
        {
            // The base result is taken first; the checks below can only turn it into false, never
            // allow a pickup the base refused.
            bool retvalue = base.Pickable();

            if (Item.ItemClass == ItemClasses.Weapon)
            {
                if (_targetInventory.GetQuantity(Item.ItemID) >= quantitySameWeapon)
                {
                    return false;
                }

                // Weapon pickup is refused when the inventory is exactly CCWeaponInventory and has
                // no free slot left (MaxWeaponReached).
                if (_targetInventory.GetType() == typeof(CCWeaponInventory) && (_targetInventory as CCWeaponInventory).MaxWeaponReached())
                {
                    return false;
                }
            }

            if (Item.ItemClass == ItemClasses.Ammo)
            {
                // For example, with MaximumStack 30 and 30 held the pickup is refused, while at 29
                // it falls through to the base result.
                if (_targetInventory.GetQuantity(Item.ItemID) >= Item.MaximumStack)
                {
                    return false;
                }
            }

            return retvalue;
        }
    }
}
