using MoreMountains.CorgiEngine;
using MoreMountains.Tools;

namespace PrileRel.Cybercity
{
    /// <summary>
    /// The game's input buttons that the HUD presses: each kit button starts that kit on the player.
    /// </summary>
    public class CCInputManager : Singleton<CCInputManager>
    {
        public void KitAttackButtonDown() { UseKit(CCKitType.Attack); }
        public void KitDefenseButtonDown() { UseKit(CCKitType.Defense); }
        public void KitStaminaButtonDown() { UseKit(CCKitType.Stamina); }
        public void KitTechButtonDown() { UseKit(CCKitType.Tech); }

        private void UseKit(CCKitType type)
        {
            foreach (Character player in LevelManager.Instance.Players)
            {
                CCCharacterUseKit useKit = player.GetComponent<CCCharacterUseKit>();
                if (useKit != null) useKit.UseKit(type);
            }
        }
    }
}
