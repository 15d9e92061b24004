using UnityEngine;

namespace PrileRel.Cybercity
{
    /// <summary>
    /// A challenge trap, disarmed through its drop zone; RestoreTrap sets it back up with its drop enabled again.
    /// </summary>
    public class CCChallengeTrap : MonoBehaviour
    {
        public ItemDropHandler drop;

        public void RestoreTrap()
        {
            drop.gameObject.SetActive(true);
            drop.DropEnabled = true;
        }
    }
}
