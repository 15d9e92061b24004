using MoreMountains.CorgiEngine;
using MoreMountains.Tools;
using UnityEngine;
using System.Linq;
using PrileRel.Cybercity.Events;
using Sirenix.OdinInspector;

namespace PrileRel.Cybercity
{
	/// <summary>
	/// This class can be put on a collider zone. Whenever the zone is tapped, it dispatches a quest event.
	/// The zone is turned on or off depending on the state of its quest.
	/// </summary>
	[RequireComponent(typeof(BoxCollider2D))]
	[ExecuteInEditMode]
	public class CCQuestActivatorTap : CCAbstractActivatorTap, MMEventListener<CCQuestEvent>
	{
		[SerializeField, Tooltip("The quest event dispatched when the player tap on the zone."), Space, Header("Quest Settings")]
		protected CCQuestEventType _eventType;

		[SerializeField, Tooltip("Choose from GDE data or a custom string.")]
		protected bool _useCustomQuest = false;

		[SerializeField, ValueDropdown("GetIdList"), HideIf("_useCustomQuest", true)]
		protected string _questId = "";

		[SerializeField, Tooltip("Use this if you want to activate a custom quest."), ShowIf("_useCustomQuest", true)]
		protected string _customQuestId = "";

		protected Collider2D _collider;

		public delegate void ActivatedDelegate(bool activated);
		public ActivatedDelegate OnActive;
		
		protected bool _tapped = false;

		protected bool _enabled = true;

		public bool Enabled { get { return _enabled; } }

		[SerializeField, Tooltip("Should the tap be disabled when the game starts.")]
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

		public void Enable()
		{
			_collider.enabled = true;
			_enabled = true;
			if (OnActive != null)
			{
				OnActive(true);
			}
		}

		public void Disable()
		{
			_collider.enabled = false;
			_enabled = false;

			if (OnActive != null)
			{
				OnActive(false);
			}
		}

		public void EnableCollider()
		{
			// Fetches the collider itself, so it works before Start; it changes neither Enabled
			// nor OnActive.
			_collider = GetComponent<Collider2D>();
			_collider.enabled = true;
		}

		public void DisableCollider()
		{
			_collider = GetComponent<Collider2D>();
			_collider.enabled = false;
		}

		/// <summary>
		/// On start we turn our zone to false if needed.
		/// </summary>
		protected virtual void Start()
		{
			_collider = GetComponent<Collider2D>();
			_enabled = _enableAtStart;
			if (!_enableAtStart)
				_collider.enabled = false;

		}

		/// <summary>
		/// Triggered when a collider is tapped.
		/// We check if it's this zone, and if it is, we dispatch our quest event.
		/// </summary>
		/// <param name="collider">The tapped collider.</param>
		protected override void OnTriggerTap(Collider2D collider)
		{
			// Every activator sees every hit of every tap, so only this zone's own collider passes,
			// not another one that shares its name.
			if (collider != GetComponent<Collider2D>())
				return;

			CCQuestActivatorTap zone = collider.gameObject.GetComponent<CCQuestActivatorTap>();

			if (zone != null)
			{
				if (!CheckConditions())
				{
					return;
				}

				// This zone also hears its own event and switches its collider off, because the
				// dispatched type always equals _eventType.
				MMEventManager.TriggerEvent(new CCQuestEvent(_eventType, QuestId));
				_activated = true;
				if (!_multipleActivations)
				{
					// GetComponentInChildren checks this GameObject first, so this deactivates the
					// activator itself, which also stops it listening.
					GetComponentInChildren<CCQuestActivatorTap>().gameObject.SetActive(false);
				}
			}
		}

		/// <summary>
		/// We use our update to check whether the zone has been tapped, since a press or release is
		/// seen only in the frame it happens.
		/// </summary>
		void Update()
		{
			if (_activated == true)
				return;

			// _tapped holds until the button is released, so one press raycasts at most once.
			if (Input.GetMouseButtonDown(0) && !_tapped)
			{
				_tapped = true;

				RaycastHit2D[] hits;
				// A zero-length linecast returns every collider under the pointer. Disabled
				// colliders are not hit, which is how the zone is switched off for taps.
				hits = Physics2D.LinecastAll(Camera.main.ScreenToWorldPoint(Input.mousePosition),
					Camera.main.ScreenToWorldPoint(Input.mousePosition));

				if (hits.Length > 0)
				{
					foreach (RaycastHit2D hit in hits)
					{
						if (hit.collider != null)
						{
							OnTriggerTap(hit.collider);
						}
					}
				}
			}
			if (Input.GetMouseButtonUp(0))
				_tapped = false;
		}

		public void OnMMEvent(CCQuestEvent ccQuestEvent)
		{
			if (ccQuestEvent.QuestId != QuestId)
				return;

			if (ccQuestEvent.EventType == CCQuestEventType.Started && _eventType != CCQuestEventType.Started)
			{
				_enabled = true;
				_collider.enabled = true;
			}
			else
			{
				_enabled = false;
				_collider.enabled = false;
			}

			// Runs after the branch above has disabled everything, so a failed quest re-arms a
			// multi-use zone.
			if (ccQuestEvent.EventType == CCQuestEventType.QuestFails && ccQuestEvent.QuestId == QuestId && _multipleActivations)
			{
				_activated = false;
				_enabled = true;
				_collider.enabled = true;
			}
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

		public string GetQuestId()
		{
			if (_useCustomQuest)
				return _customQuestId;

			return _questId;
		}
	}
}
