using GameDataEditor;
using UnityEngine;

namespace PrileRel.Cybercity
{
    /// <summary>
    /// On a player's projectile: the game data of the weapon that shot it (its damage multipliers).
    /// </summary>
    public class CCPlayerAmmo : MonoBehaviour
    {
        [SerializeField] private string weaponId;

        public GDEWeaponsData Data { get; private set; }

        private void Awake()
        {
            Data = CCLevelToolbox.Instance.GetWeaponData(weaponId);
        }
    }
}
