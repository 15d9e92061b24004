using PrileRel.Cybercity.Events;
using UnityEngine;
using UnityEngine.Events;
using MoreMountains.Tools;
using Sirenix.OdinInspector;

namespace PrileRel.Cybercity
{
	/// <summary>
	/// Invia un evento di quest quando si verifica l'evento di dialogo scelto
	/// </summary>
	[AddComponentMenu("Cybercity/Level/CCDialogueQuestPerformer")]
	public class CCDialogueQuestPerformer : MonoBehaviour, MMEventListener<CCDialogEvent>
	{
		/// <summary>
		/// -----------------------------
		/// Dialogue Settings
		/// -----------------------------
		/// </summary>
		[Tooltip("This id will be used to retrieve dialogue data.")]
		[Header("Dialogue Settings")]
		[SerializeField]
		[ValueDropdown("GetIdDialogueList")]
		protected string _dialogueId;

		/// <summary>
		/// The type of event to be considered
		/// </summary>
		[SerializeField]
		[Tooltip("The type of event to be considered.")]
		protected CCDialogEventType _dialogueEventType;

		/// <summary>
		/// -----------------------------
		/// Quest Settings
		/// -----------------------------
		/// </summary>
		[Header("Quest Settings")]
		[Space]
		[Tooltip("Choose from GDE data or a custom string.")]
		[SerializeField]
		protected bool _useCustomQuest;

		/// <summary>
		/// The quest's id
		/// </summary>
		[SerializeField]
		[ValueDropdown("GetIdQuestsList")]
		[HideIf("_useCustomQuest", true)]
		protected string _questId;

		/// <summary>
		/// The custom quest's id
		/// </summary>
		[ShowIf("_useCustomQuest", true)]
		[Tooltip("Use this if you want to activate a custom quest.")]
		[SerializeField]
		protected string _customQuestId;

		/// <summary>
		/// The type of event that will be sent to the quest manager
		/// </summary>
		[SerializeField]
		[Tooltip("Which event should activate this action?")]
		protected CCQuestEventType _questeventType;

		/// <summary>
		/// On OnEnable(), we register to various events
		/// </summary>
		protected void OnEnable()
		{
			// Registered only while enabled; dialogue events fired while disabled are not
			// received.
			this.MMEventStartListening<CCDialogEvent>();
		}

		/// <summary>
		/// On disable, we remove ourself as a listener
		/// </summary>
		protected void OnDisable()
		{
			this.MMEventStopListening<CCDialogEvent>();
		}
		/// <summary>
		/// Triggers action to be performed when quest is activated
		/// </summary>
		protected virtual void PerformQuestAction()
		{
			// The flag only picks which id goes into the event; the other id is ignored even when
			// it is set.
			if (_useCustomQuest)
			{
				// MMEventManager delivers this to every CCQuestEvent listener registered at this
				// moment.
				MMEventManager.TriggerEvent(new CCQuestEvent(_questeventType, _customQuestId));
			}
			else
			{
				MMEventManager.TriggerEvent(new CCQuestEvent(_questeventType, _questId));
			}
		}
		/// <summary>
		/// Receives dialogue events
		/// </summary>
		public void OnMMEvent(CCDialogEvent ccDialogueEvent)
		{
			// Both the chosen dialogue event type and the dialogue id must match; each match sends
			// one quest event, so repeated dialogue events repeat it.
			if (ccDialogueEvent.EventType == _dialogueEventType)
			{
				if (ccDialogueEvent.DialogId == _dialogueId)
				{
					PerformQuestAction();
				}
			}
		}
	}
}
