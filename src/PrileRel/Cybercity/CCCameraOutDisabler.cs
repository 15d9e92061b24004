/*
 * Disables or destroys a target object once its renderer is no longer seen by any camera. Nothing
 * happens until EnableDeactivation has been called, so objects that start off-screen are left
 * alone. Awake makes this GameObject the target when none is assigned.
 */
using UnityEngine;

namespace PrileRel.Cybercity
{
    /// <summary>
    /// A Renderer is required because Unity only sends OnBecameInvisible to objects that have one.
    /// </summary>
    [RequireComponent(typeof(Renderer))]
    public class CCCameraOutDisabler : MonoBehaviour
    {
        [Header("Settings")]
        [SerializeField]
        [Tooltip("Leave this null if you want to disable the gameobject with this component")]
        protected GameObject _target;

        [Tooltip("Should the object be destroyed or just disabled?")]
        [SerializeField]
        protected bool _destroyOnDisable;

        [ReadOnly]
        [SerializeField]
        protected bool _deactivationEnabled;

        private void Awake()
        {
            _target = _target != null ? _target : gameObject;
        }

        public void EnableDeactivation()
        {
            _deactivationEnabled = true;
        }

        private void OnBecameVisible()
        {

        }

        private void OnBecameInvisible()
        {
            if (!_deactivationEnabled) return;

            if (_destroyOnDisable)
            {
                // Unity compares a destroyed target as null, so if the target was destroyed after
                // Awake, this GameObject is acted on instead.
                if (_target != null)
                {
                    Destroy(_target);
                }
                else
                {
                    Destroy(gameObject);
                }
            }
            else
            {
                if (_target != null)
                {
                    _target.SetActive(false);
                }
                else
                {
                    gameObject.SetActive(false);
                }
            }

        }
    }
}
