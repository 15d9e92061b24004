using MoreMountains.CorgiEngine;
using UnityEngine;
using MoreMountains.Tools;
using GameDataEditor;
using Sirenix.OdinInspector;
using PrileRel.Cybercity.Events;

namespace PrileRel.Cybercity
{
	/// <summary>
	/// Starts a dialogue when the player taps on this object.
	/// </summary>
	[ExecuteInEditMode]
	public class CCDialogueActivatorTap : CCAbstractActivatorTap, MMEventListener<CCDialogEvent>
	{
		/// Data from GDE
		public GDEDialoguesData Data { get; private set; }

		/// <summary>
		/// -----------------------------
		/// Dialogue Settings
		/// -----------------------------
		/// </summary>
		[Header("Dialogue Settings")]
		public bool useGenericDialogKey = false;

		[ValueDropdown("GetIdList")]
		[Tooltip("This id will be used to retrieve dialogue data from generic file.")]
		[ShowIf("useGenericDialogKey", true)]
		public string _genericDialogKey;

		[Tooltip("This id will be used to retrieve dialogue data from generic file.")]
		[ShowIf("useGenericDialogKey", true)]
		[ValueDropdown("GetCharacterIdList")]
		public string _genericCharacterId;

		/// <summary>
		/// The identifier of the dialog to be activated
		/// </summary>
		[HideIf("useGenericDialogKey", true)]
		[Tooltip("This id will be used to retrieve dialogue data.")]
		[ValueDropdown("GetIdList")]
		[SerializeField]
		protected string _dialogueId;

		protected bool _tapped;

		private void OnEnable()
		{
			this.MMEventStartListening<CCDialogEvent>();
		}

		private void OnDisable()
		{
			this.MMEventStopListening<CCDialogEvent>();
		}

		/// <summary>
		/// When triggering this activator, stores the object and checks if abilities (optionnal) allow for the activation to be performed
		/// </summary>
		protected override void OnTriggerTap(Collider2D collider)
		{
			// Only this object's own collider goes on, not another one that shares its name.
			if (collider != this.GetComponent<Collider2D>())
				return;

			CCDialogueActivatorTap activator = collider.gameObject.GetComponent<CCDialogueActivatorTap>();

			if (activator != null)
			{
				if(!CheckConditions())
					return;

				// In generic mode this still compares _dialogueId, not the generic key.
				if (activator._dialogueId != _dialogueId)
					return;

				if (useGenericDialogKey)
				{
					CCLevelToolbox.Instance.StartDialogue(_genericDialogKey, true, _genericCharacterId);
				}
				else
				{
					CCLevelToolbox.Instance.StartDialogue(_dialogueId);
				}

				_activated = true;
				if (!_multipleActivations)
				{
					// GetComponentInChildren checks this GameObject first, so this deactivates the
					// object holding this component, which also stops its event listening.
					this.GetComponentInChildren<CCDialogueActivatorTap>().gameObject.SetActive(false);
				}
			}
		}


		/// <summary>
		/// On each frame, checks whether this object has been tapped (a press or release is seen only
		/// in the frame it happens)
		/// </summary>
		private void Update()
		{
			// _tapped stays set until the button is released, so holding the button handles a tap
			// only once.
			if (!_activated && Input.GetMouseButtonDown(0) && !_tapped)
			{
				_tapped = true;

				// Start and end are the same world point, so only colliders at the tapped point
				// are reported.
				RaycastHit2D[] hits = Physics2D.LinecastAll(Camera.main.ScreenToWorldPoint(Input.mousePosition),
					Camera.main.ScreenToWorldPoint(Input.mousePosition));
				if (hits.Length > 0)
				{
					foreach (RaycastHit2D hit in hits)
					{
						if (hit.collider != null)
						{
							this.OnTriggerTap(hit.collider);
						}
					}
				}
			}

			if (Input.GetMouseButtonUp(0))
			{
				_tapped = false;
			}
		}

		public void OnMMEvent(CCDialogEvent ccEvent)
		{
            switch (ccEvent.EventType)
            {
                // _activated mirrors this dialogue's run: set on start and cleared on end, so taps
                // are ignored while it plays and accepted again afterwards.
                case CCDialogEventType.DialogStoryStart:
					if (useGenericDialogKey)
					{
						if (ccEvent.DialogId == _genericDialogKey)
							_activated = true;
					}
					else
					{
						if (ccEvent.DialogId == _dialogueId)
							_activated = true;
					}
					break;
				case CCDialogEventType.DialogStoryEnd:
					if (useGenericDialogKey)
					{
						if (ccEvent.DialogId == _genericDialogKey)
							_activated = false;
					}
					else
					{
						if (ccEvent.DialogId == _dialogueId)
							_activated = false;
					}
					break;
            }
		}

        public string GetDialogId()
        {
			// The id the dialogue events carry: the generic key in generic mode.
			return useGenericDialogKey ? _genericDialogKey : _dialogueId;
        }
    }
}
