using PrileRel.Cybercity.Events;
using MoreMountains.CorgiEngine;
using MoreMountains.Tools;
using UnityEngine;
using static PrileRel.Cybercity.CCQuestActivatorTap;

namespace PrileRel.Cybercity
{
	/// <summary>
	/// This class can be put on a collider zone. Whenever the player is inside this zone, it shows a tap icon and enables the linked tap zone.
	/// The icon is hidden when the linked quest succeeds.
	/// </summary>
	[ExecuteInEditMode]
	public class CCQuestActivatorTapIcon : MonoBehaviour, MMEventListener<CCQuestEvent>
	{
		#region Quest Settings

		public GameObject _questTapIcon;
		public CCQuestActivatorTap _questActivatorTap;
		protected BoxCollider2D collide;

		#endregion

		/// <summary>
		/// On start we initialize our zone.
		/// </summary>
		private void Start()
		{
			collide = GetComponent<BoxCollider2D>();

			_questTapIcon.SetActive(false);

			if (_questActivatorTap.Enabled)
				collide.enabled = true;
			else
				collide.enabled = false;
		}

		private void OnEnable()
		{
			this.MMEventStartListening<CCQuestEvent>();
			// The tap raises OnActive from Enable and Disable, and this keeps the proximity
			// collider in step. _questActivatorTap must be assigned before this runs.
			_questActivatorTap.OnActive += OnActiveQuest;
		}

		private void OnDisable()
		{
			this.MMEventStopListening<CCQuestEvent>();
			_questActivatorTap.OnActive -= OnActiveQuest;
		}

		private void OnActiveQuest(bool activated)
		{
			if (activated)
				collide.enabled = true;
			else
				collide.enabled = false;
		}

		/// <summary>
		/// On trigger enter, we show our icon if it's the player
		/// </summary>
		/// <param name="collider">what's entering our zone</param>
		protected void OnTriggerEnter2D(Collider2D collider)
		{
			// we check collision with player
			Character character = collider.gameObject.GetComponentNoAlloc<Character>();
			if (character == null)
			{
				return;
			}
			if (character.CharacterType != Character.CharacterTypes.Player)
			{
				return;
			}

			_questTapIcon.SetActive(true);
			// Taps only register while the player stands in this zone.
			_questActivatorTap.EnableCollider();
		}

		protected void OnTriggerStay2D(Collider2D collider)
		{
			// Repeats the enter logic every physics step while the player stays. A quest success
			// switches this zone off, so the icon it hid does not come back.
			OnTriggerEnter2D(collider);
		}

		protected void OnTriggerExit2D(Collider2D collider)
		{
			// we check collision with player
			Character character = collider.gameObject.GetComponentNoAlloc<Character>();
			if (character == null)
			{
				return;
			}
			if (character.CharacterType != Character.CharacterTypes.Player)
			{
				return;
			}

			_questTapIcon.SetActive(false);
			_questActivatorTap.DisableCollider();
		}

		public void OnMMEvent(CCQuestEvent ccEvent)
		{
			switch (ccEvent.EventType)
			{
				case CCQuestEventType.QuestSucceeds:
					// Only the tap's own quest hides the icon, and switches this zone off until the
					// tap is enabled again, so the player staying inside does not bring it back.
					if (ccEvent.QuestId == _questActivatorTap.GetQuestId())
					{
						_questTapIcon.SetActive(false);
						collide.enabled = false;
					}

					break;
				default:
					break;
			}
		}
	}
}
