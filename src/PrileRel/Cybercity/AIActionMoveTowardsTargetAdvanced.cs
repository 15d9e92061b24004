/*
 * Makes the Corgi Engine move-towards-target action chase the first player in the level manager's
 * player list and, when AvoidFalling is set, stop at ledges. Initialization always assigns that
 * player as the brain target, and Move assigns it again only when the target has become null. Move
 * then runs the base movement before CheckForHoles. Keep that order: the zero horizontal move
 * written by the hole check must come after the base move, or the base would overwrite it.
 */
using MoreMountains.CorgiEngine;
using MoreMountains.Tools;
using UnityEngine;

namespace PrileRel.Cybercity
{
    public class AIActionMoveTowardsTargetAdvanced : AIActionMoveTowardsTarget
    {
        /// <summary>
        /// The x part is added to half the collider width in the facing direction, and the y part
        /// shifts the ray origin up or down.
        /// </summary>
        public Vector3 HoleDetectionOffset = new(0f, 0f, 0f);
        public float HoleDetectionRaycastLength = 1f;
        public bool AvoidFalling;

        protected CorgiController _controller;
        protected Character _character;

        protected override void Initialization()
        {
            base.Initialization();

            _brain.Target = CCLevelManager.Instance.Players[0].transform;
            _controller = GetComponent<CorgiController>();
            _character = GetComponent<Character>();
        }

        protected override void Move()
        {
            if (_brain.Target == null)
            {
                _brain.Target = CCLevelManager.Instance.Players[0].transform;
            }
            base.Move();
            CheckForHoles();
        }

        protected virtual void CheckForHoles()
        {
            // The check only runs while grounded, so jumps and falls never cast the ray.
            if (!AvoidFalling || !_controller.State.IsGrounded)
            {
                return;
            }

            // Worked example: at x = 5 facing left, with a collider 1 wide and offset x 0.2, the
            // origin x is 5 - (0.2 + 0.5) = 4.3. The origin y is position y + offset y -
            // localScale.y / 2.
            Vector2 rayOriginHole = new Vector2(transform.position.x + Direction.x * (HoleDetectionOffset.x + Mathf.Abs(gameObject.GetComponent<BoxCollider2D>().bounds.size.x) / 2), transform.position.y + HoleDetectionOffset.y - transform.localScale.y / 2);
            RaycastHit2D hitPlatformAhead = MMDebug.RayCast(rayOriginHole, -transform.up, HoleDetectionRaycastLength,
                _controller.PlatformMask | _controller.MovingPlatformMask | _controller.OneWayPlatformMask | _controller.MovingOneWayPlatformMask, Color.gray, true);
            // No hit on any of the four platform masks within the ray length means a gap ahead, so
            // horizontal movement is cancelled.
            if (!hitPlatformAhead)
            {
                _characterHorizontalMovement.SetHorizontalMove(0);
            }
        }

        Vector2 Direction => (_character.IsFacingRight) ? Vector2.right : Vector2.left;
    }
}
