/*
 * Fires a UnityEvent when a trigger collider enters and its tag is in the configured list. Any
 * destroying is left to the event's listeners.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

namespace PrileRel.Cybercity
{
    [RequireComponent(typeof(Collider2D))]
    public class DestroyOnCollide : MonoBehaviour
    {
        [SerializeField]
        protected List<string> destroyOnTags = new List<string>();

        public UnityEvent Action = new UnityEvent();

        public virtual void OnTriggerEnter2D(Collider2D collider)
        {
            // OnTriggerEnter2D runs only when one of the two colliders is a trigger. The tag must
            // match a list entry exactly, including case.
            if(destroyOnTags.Contains(collider.gameObject.tag))
            {
                Action.Invoke();
            }
        }
    }
}
