/*
 * Collects the challenge traps among its child objects and can restore those whose drop is
 * currently disabled. Other components call RestoreTraps.
 */
#region Using

using System.Collections.Generic;
using UnityEngine;
using PrileRel.Cybercity;

#endregion

namespace PrileRel.Cybercity
{
    /// <summary>
    /// ExecuteInEditMode makes Unity run Start in the editor as well, so the read-only list fills
    /// in there.
    /// </summary>
    [ExecuteInEditMode]
    public class CCChallengeTrapRestorer : MonoBehaviour
    {
        [SerializeField]
        [ReadOnly]
        protected List<CCChallengeTrap> _trapList;

        /// <summary>
        /// GetComponentsInChildren without arguments skips inactive children. A trap under an
        /// inactive child at Start is not in the list and is never restored.
        /// </summary>
        private void Start()
        {
            _trapList = new List<CCChallengeTrap>(GetComponentsInChildren<CCChallengeTrap>());
        }

        /// <summary>
        /// Only traps whose drop.DropEnabled is false are restored. Traps that are still enabled
        /// are left unchanged.
        /// </summary>
        public void RestoreTraps()
        {
            foreach (var trap in _trapList)
            {
                if (!trap.drop.DropEnabled) trap.RestoreTrap();
            }
        }
    }
}
