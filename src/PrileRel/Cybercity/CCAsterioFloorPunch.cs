using System;
using UnityEngine;

namespace PrileRel.Cybercity
{
    /// <summary>
    /// Asterio's floor punch: EnablePunch arms its damaging collider; it reports OnHit when it strikes the player.
    /// </summary>
    public class CCAsterioFloorPunch : MonoBehaviour
    {
        [SerializeField] private Collider2D punchCollider;

        public event Action OnHit;

        public void EnablePunch()
        {
            punchCollider.enabled = true;
        }

        public void DisablePunch()
        {
            punchCollider.enabled = false;
        }

        private void OnTriggerEnter2D(Collider2D other)
        {
            if (punchCollider.enabled && other.CompareTag(C.TAG_PLAYER))
            {
                OnHit?.Invoke();
            }
        }
    }
}
