using MoreMountains.CorgiEngine;
using MoreMountains.Tools;
using UnityEngine;
using System.Linq;
using PrileRel.Cybercity.Events;
using Sirenix.OdinInspector;

namespace PrileRel.Cybercity
{
	/// <summary>
	/// This class can be put on a collider zone. Whenever something enters this zone and the conditions are met, it dispatches a quest event.
	/// The zone is turned on or off depending on the state of its quest.
	/// </summary>
	[RequireComponent(typeof(BoxCollider2D))]
	[ExecuteInEditMode]
	public class CCQuestActivatorZone : CCAbstractActivatorZone, MMEventListener<CCQuestEvent>
	{
		[SerializeField, Tooltip("The quest event dispatched when the player enters the zone."), Header("Quest Settings"), Space]
		protected CCQuestEventType _eventType;

		[SerializeField, Tooltip("Choose from GDE data or a custom string.")]
		protected bool _useCustomQuest = false;

		#region Quest Settings

		[SerializeField, HideIf("_useCustomQuest", true), ValueDropdown("GetIdList")]
		protected string _questId = "";

		#endregion

		[SerializeField, Tooltip("Use this if you want to activate a custom quest."), ShowIf("_useCustomQuest", true)]
		protected string _customQuestId = "";

		protected Collider2D _collider;

		[SerializeField, Tooltip("Should the zone be disabled when the game starts.")]
		public bool _enableAtStart = true;

		public string QuestId
		{
			get
			{
				if (_useCustomQuest)
					return _customQuestId;

				return _questId;
			}
		}

		/// <summary>
		/// On start we initialize our zone.
		/// </summary>
		protected virtual void Start()
		{
			_collider = GetComponent<Collider2D>();
			// Unlike the tap activator, the start setting is applied to the collider itself.
			_collider.enabled = _enableAtStart;
		}

		/// <summary>
		/// On trigger enter, we trigger our action if needed
		/// </summary>
		/// <param name="collider">what's entering our zone</param>
		protected override void OnTriggerEnter2D(Collider2D collider)
		{
			// we check collision with player
			Character character = collider.gameObject.GetComponentNoAlloc<Character>();
			// character is null for colliders without a Character, and CheckConditions receives it
			// as is.
			if (!CheckConditions(character))
			{
				return;
			}

			// Marked activated before dispatch, so listeners reacting to the event already see it.
			// The event also reaches this zone's own OnMMEvent, which then switches its collider
			// off.
			_activated = true;
			MMEventManager.TriggerEvent(new CCQuestEvent(_eventType, QuestId));
		}

		public void OnMMEvent(CCQuestEvent ccQuestEvent)
		{
			if (ccQuestEvent.QuestId != QuestId)
				return;

			// Only a Started event enables the zone, and only when this zone does not send Started
			// itself. Any other event for this quest disables it.
			if (ccQuestEvent.EventType == CCQuestEventType.Started && _eventType != CCQuestEventType.Started)
				_collider.enabled = true;
			else
				_collider.enabled = false;
		}

		/// <summary>
		/// When this object gets enabled, we start to listen for events.
		/// </summary>
		protected virtual void OnEnable()
		{
			this.MMEventStartListening<CCQuestEvent>();
		}

		/// <summary>
		/// When this object gets disabled, we stop listening for events.
		/// </summary>
		protected virtual void OnDisable()
		{
			this.MMEventStopListening<CCQuestEvent>();
		}
	}
}
