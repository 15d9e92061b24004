/*
 * Flies a copy of a pack above the player and drops it. Deliver clones the pack and turns off its
 * mover, path movement and collider so it rides in lodging. It then places the drone at the
 * top-right corner of the level bounds and points tweenEnter above the player. DestinationReached
 * waits, then release opens the arms, frees the pack, re-enables its components and sends the
 * drone toward the top-left corner. ExitDone destroys the drone. Deliver must run first, because
 * release uses the stored pack and bounds.
 */
using UnityEngine;
using MoreMountains.Tools;
using PrileRel.Cybercity.Props;

namespace PrileRel.Cybercity
{
	public class CCDeliveryDrone : MonoBehaviour
	{
		#region UI
		[SerializeField] private string playerTag;
		[SerializeField] private Transform lodging;
		[SerializeField] private TweenPosition tweenEnter;
		[SerializeField] private TweenPosition tweenExit;
		[SerializeField] private TweenRotation tweenOpenLeftArm;
		[SerializeField] private TweenRotation tweenOpenRightArm;

		[SerializeField] private float heightDeliveryDelta = 2.5f;

		[SerializeField] private float waitTimeBeforeRelease = 1.5f;
		#endregion

		private GameObject pack;
		private CCPickerUpDownMover packDownMover;
		private MMPathMovement pathMovement;
		private Collider2D packCollider;
		private Bounds levelBounds;

		public void Deliver(GameObject pack)
		{
			//pack object & components
			GameObject player = GameObject.FindGameObjectWithTag(playerTag);
			// With no tagged player, nothing is cloned and the drone stays where it is.
			if(player == null) {
				return;
			}

			this.pack = Object.Instantiate<GameObject>(pack);
			packDownMover = this.pack.GetComponentInChildren<CCPickerUpDownMover>();
			if(packDownMover != null) {
				packDownMover.enabled = false;
			}
			pathMovement = this.pack.GetComponent<MMPathMovement>();
			if(pathMovement != null) {
				pathMovement.enabled = false;
			}
			packCollider = this.pack.GetComponent<Collider2D>();
			if (packCollider != null) {
				packCollider.enabled = false;
			}

			//pack and drone under same parent
			this.pack.transform.parent = lodging;
			this.pack.transform.localPosition = Vector3.zero;

			//drone outside of the right of the screen
			levelBounds = CCLevelManager.Instance.LevelBounds;
			// Bounds centered at (0,0) with extents (10,5) put the drone at (10,5), the top-right
			// corner.
			float posDroneX_toRightBound = (levelBounds.center.x + (levelBounds.extents.x));
			float posDroneY_fromUpBound = (levelBounds.center.y + (levelBounds.extents.y));
			transform.localPosition = new Vector3(posDroneX_toRightBound, posDroneY_fromUpBound, 0f);

			//drone move above player
			float posPackX = player.transform.position.x;
			// With the player at y 1, a collider height of 2 and the default delta of 2.5, the
			// target y is 1 + 1 + 2.5 = 4.5. The player must have a BoxCollider2D.
			float posPackY = (player.transform.position.y + player.GetComponent<BoxCollider2D>().size.y * 0.5f) + heightDeliveryDelta;
			tweenEnter.endPostion = new Vector3(posPackX, posPackY, 0f);
			tweenEnter.enabled = true;
		}

		public void DestinationReached() {

			// Calls release by name after waitTimeBeforeRelease seconds, 1.5 by default.
			Invoke("release", waitTimeBeforeRelease);
		}

		private void release()
		{
			//opens arms
			tweenOpenLeftArm.enabled = true;
			tweenOpenRightArm.enabled = true;

			//releases pack
			pack.transform.parent = null;
			if (packCollider != null) {
				packCollider.enabled = true;
			}
			if (packDownMover != null) {
				packDownMover.enabled = true;
			}
			if (pathMovement != null) {
				pathMovement.enabled = true;
			}

			//drone goes outside of the left of the screen
			float posDroneX_toLeftBound = (levelBounds.center.x - (levelBounds.extents.x));
			float posDroneY_fromUpBound = (levelBounds.center.y + (levelBounds.extents.y));

			// Turning the entry tween off leaves tweenExit as the only tween moving the drone.
			tweenEnter.enabled = false;
			tweenExit.endPostion = new Vector3(posDroneX_toLeftBound, posDroneY_fromUpBound, 0f);
			tweenExit.enabled = true;
		}

		public void ExitDone()
		{
			// The pack was unparented in release, so it survives the drone's destruction.
			Destroy(this.gameObject);
		}
	}
}
