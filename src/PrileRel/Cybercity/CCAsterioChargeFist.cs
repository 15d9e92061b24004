using System;
using UnityEngine;

namespace PrileRel.Cybercity
{
    /// <summary>
    /// Asterio's charging fist: EnableFist arms its damaging collider; it reports OnHit when it strikes the player and
    /// OnStun when it strikes a wall.
    /// </summary>
    public class CCAsterioChargeFist : MonoBehaviour
    {
        [SerializeField] private Collider2D fistCollider;

        public event Action OnHit;
        public event Action OnStun;

        public void EnableFist()
        {
            fistCollider.enabled = true;
        }

        public void DisableFist()
        {
            fistCollider.enabled = false;
        }

        private void OnTriggerEnter2D(Collider2D other)
        {
            if (!fistCollider.enabled) return;
            if (other.CompareTag(C.TAG_PLAYER))
            {
                OnHit?.Invoke();
            }
            else if (other.gameObject.layer == LayerMask.NameToLayer(C.LAYER_PLATFORMS))
            {
                OnStun?.Invoke();
            }
        }
    }
}
