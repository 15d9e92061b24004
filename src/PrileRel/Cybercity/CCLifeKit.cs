/*
 * A life pickup that can only be collected while the character's life is below its maximum. At
 * full life it shows a localized "life_full" floating message on the pickup instead. Picking
 * raises a CCPickableItemEvent with its pickable type (default Life), and the base pick is not
 * run.
 */
using MoreMountains.CorgiEngine;
using MoreMountains.InventoryEngine;
using MoreMountains.Tools;
using Sirenix.OdinInspector;
using UnityEngine;

namespace PrileRel.Cybercity
{
    public class CCLifeKit : PickableItem
    {
        public PrileRel.Cybercity.Events.PickableType pickableType = PrileRel.Cybercity.Events.PickableType.Life;
        public InventoryItem Item;
        
        protected override bool CheckIfPickable()
        {
            bool checkInit=base.CheckIfPickable();
            if (checkInit) 
            {
                if (CCGUIManager.Instance.lifeCharacter.CheckMaxLifeReached())
				{
					CCGUIManager.Instance.SetFloatingMessage(CCLocalizationToolbox.Instance.GetGeneric("life_full"), this.gameObject);
					return false;
				}
				else
				{
                        // This branch is reached only when the check above was false, so the
                        // second check normally returns true.
                        return !(CCGUIManager.Instance.lifeCharacter.CheckMaxLifeReached());
				}
            }
            // A false result from the base check is returned unchanged, with no message shown.
            return checkInit;
		}

        protected override void Pick()
        {
            MMEventManager.TriggerEvent(new Events.CCPickableItemEvent(this, pickableType));
        }
    }
}
