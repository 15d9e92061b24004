using PrileRel.Cybercity.Events;
using UnityEngine;
using UnityEngine.Events;
using MoreMountains.Tools;
using Sirenix.OdinInspector;

namespace PrileRel.Cybercity
{
	/// <summary>
	/// Esegue l'azione indicata quando si verifica l'evento di dialogo scelto
	/// </summary>
	[AddComponentMenu("Cybercity/Level/CCDialogueActionPerformer")]
	public class CCDialogueActionPerformer : MonoBehaviour, MMEventListener<CCDialogEvent>
	{
		/// <summary>
		/// -----------------------------
		/// Dialogue Settings
		/// -----------------------------
		/// </summary>
		[Header("Dialogue Settings")]
		[SerializeField]
		[ValueDropdown("GetIdList")]
		[Tooltip("This id will be used to retrieve dialogue data.")]
		protected string _dialogueId;

		/// <summary>
		/// The type of event to be considered
		/// </summary>
		[SerializeField]
		[Tooltip("The type of event to be considered.")]
		protected CCDialogEventType _eventType;

		/// <summary>
		/// The method that should be triggered afterwards
		/// </summary>
		[Space]
		[SerializeField]
		[Tooltip("The method that should be triggered when the dialogue is performed.")]
		protected UnityEvent _Action;

		/// <summary>
		/// Receives dialogue events
		/// </summary>
		public void OnMMEvent(CCDialogEvent ccDialogueEvent)
		{
			// Both the event type and the dialogue id must match; an event with the right id but
			// another type does nothing.
			if (ccDialogueEvent.EventType == _eventType)
			{
				if (ccDialogueEvent.DialogId == _dialogueId)
				{
					// Runs on every matching event, so a dialogue event sent twice with this type
					// invokes the action twice.
					PerformAction();
				}
			}
		}

		/// <summary>
		/// Triggers the action to be performed when dialogue is performed
		/// </summary>
		protected virtual void PerformAction()
		{
			if (_Action != null)
			{
				_Action.Invoke();
			}
		}

		/// <summary>
		/// On OnEnable(), we register to various events
		/// </summary>
		protected void OnEnable()
		{
			// Listening happens only while enabled, so a disabled performer misses dialogue events
			// fired meanwhile and never runs its action for them.
			this.MMEventStartListening<CCDialogEvent>();
		}

		/// <summary>
		/// On disable, we remove ourself as a listener
		/// </summary>
		protected void OnDisable()
		{
			this.MMEventStopListening<CCDialogEvent>();
		}
	}
}
