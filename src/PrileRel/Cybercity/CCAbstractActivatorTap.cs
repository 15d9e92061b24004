/*
 * Provides a base for tap-driven activators on an object that must carry a 2D collider. Subclasses
 * override the tap handler and use CheckConditions to decide whether an activation may happen.
 */
#region Using

using System;
using MoreMountains.CorgiEngine;
using MoreMountains.Tools;
using UnityEngine;

#endregion

namespace PrileRel.Cybercity
{
    /// <summary>
    /// The RequireComponent attribute makes Unity add a Collider2D when this component is attached,
    /// so a collider is present for the tap handling to rely on.
    /// </summary>
    [RequireComponent(typeof(Collider2D))]
    public class CCAbstractActivatorTap : MonoBehaviour
    {
        [SerializeField]
        [Tooltip("Lets the activator active after the first activation")]
        protected bool _multipleActivations;

        protected bool _activated;

        /// <summary>
        /// Throws in the base class, so any subclass that can receive taps must override this
        /// method and not call the base version.
        /// </summary>
        protected virtual void OnTriggerTap(Collider2D collider)
        {
            throw new Exception("Abstract method.");
        }

        /// <summary>
        /// Returns false once the activator has fired, unless repeated activations are allowed in
        /// the Inspector; returns true in every other case.
        /// </summary>
        protected virtual bool CheckConditions()
        {
            if (_activated && !_multipleActivations)
            {
                return false;
            }

            return true;
        }
    }
}
