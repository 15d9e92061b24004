/*
 * Extends the CheckPoint trigger. After the base handling it plays ReachSfx at this position, and
 * if checkPointConnected is set it makes that checkpoint the current one in CCLevelManager.
 */
using UnityEngine;
using MoreMountains.CorgiEngine;
using UnityEngine.Timeline;
using MoreMountains.Tools;
using MoreMountains.Feedbacks;

namespace PrileRel.Cybercity
{
	[AddComponentMenu("Cybercity/Level/CCCheckPoint")]
	public class CCCheckPoint : CheckPoint
	{
		public AudioClip ReachSfx;

		[SerializeField]
		[Header("Se presente, Il personaggio viene spawnato in questo checkpoint")]
		protected CCCheckPoint checkPointConnected;

		protected override void OnTriggerEnter2D(Collider2D collider)
		{
			base.OnTriggerEnter2D(collider);

			//sound!
			if (ReachSfx != null)
			{
				SoundManager.Instance.PlaySound(ReachSfx, transform.position, false);
			}

			//CheckPoint Connected?
			if (checkPointConnected != null)
			{
				// Runs after the base call, so this is the last checkpoint assignment made in this
				// handler.
				CCLevelManager.Instance.SetCurrentCheckpoint(checkPointConnected);
			}
		}
	}
}
