/*
 * Toggles the 2D collider, and optionally the sprite renderer, on a repeating timetable while
 * enabled. Each entry of intervalSequence is the wait in seconds before the next flip, and the
 * sequence wraps after its last entry. Each step flips the current state rather than setting a
 * fixed one.
 */
using System.Collections;
using UnityEngine;

namespace PrileRel.Cybercity
{
   [RequireComponent(typeof(Collider2D))]
   public class CCIntermittentObstacle : MonoBehaviour
   {
      public float[] intervalSequence;
      protected Collider2D _collider;
      protected SpriteRenderer _renderer;

      [Tooltip("Should the renderer be enabled/disabled with the collider")]
      public bool syncRenderer = true;

      void Start()
      {

      }

      private IEnumerator FlickerSequence()
      {
         var count = -1;
         while (true)
         {
            count++;
            // intervalSequence needs at least one entry, or indexing at 0 throws.
            yield return new WaitForSeconds(intervalSequence[count]);
            _collider.enabled = !_collider.enabled;
            if (syncRenderer && _renderer != null)
            {
               _renderer.enabled = !_renderer.enabled;
            }
            // Restarting at -1 wraps the sequence. With {1, 2}, flips happen at 1 s, 3 s, 4 s, 6 s
            // and so on.
            if (count >= intervalSequence.Length - 1)
            {
               count = -1;
            }
         }
      }

      private void OnEnable()
      {
         _collider = GetComponent<Collider2D>();
         _renderer = GetComponent<SpriteRenderer>();
         StartCoroutine("FlickerSequence");
      }

      private void OnDisable()
      {
         StopCoroutine("FlickerSequence");
      }
   }
}
