/*
 * Opens and closes a door by toggling its blocking collider and switching its Spine hologram
 * effect. The effect loops "on" while closed and plays "loop" once when opened. Animation changes
 * are skipped if the effect or its state is missing.
 */
using Spine.Unity;
using UnityEngine;

namespace PrileRel.Cybercity.Props
{
    public class CCQuestDoor : MonoBehaviour
    {
        [SerializeField]
        protected Collider2D _doorCollider;

        [SerializeField]
        protected SkeletonAnimation _holoFX;
        protected float _holoStartScaleY = 1f;
        
        void Start()
        {
            if (_holoFX != null && _holoFX.AnimationState != null) _holoFX.AnimationState.SetAnimation(0, "on", true);
        }

        public void Open()
        {
            _doorCollider.enabled = false;
            if (_holoFX != null && _holoFX.AnimationState != null) _holoFX.AnimationState.SetAnimation(0, "loop", false);
        }

        public void Close()
        {
            _doorCollider.enabled = true;
            if (_holoFX != null && _holoFX.AnimationState != null) _holoFX.AnimationState.SetAnimation(0, "on", true);
        }

    }
}
