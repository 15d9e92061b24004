using System.Collections.Generic;
using DG.Tweening;
using PrileRel.Cybercity.Events;
using MoreMountains.Tools;
using UnityEngine;

namespace PrileRel.Cybercity
{
	public class CCQuestDescriptionManager : MonoBehaviour, MMEventListener<CCQuestEvent>
	{
		[SerializeField] protected CanvasGroup canvas;
		[SerializeField] [Header("Prefab da instanziare sulla scena")] protected CCQuestDescriptionBox boxReplicable;
		[SerializeField] [ReadOnly] [Header("Debug list dei box aggiunti")]
		protected List<CCQuestDescriptionBox> listOfQuest;

		/// <summary>
		/// This limit is compared against all boxes in the list, whether completed or not.
		/// </summary>
		[SerializeField] protected int MaxNumOfCompletedBox = 2;

        protected void OnEnable()
		{
            // Events arrive only while enabled. Quests that start or complete while disabled get
            // no box and no update.
            this.MMEventStartListening<CCQuestEvent>();
        }

        protected void OnDisable()
		{
            this.MMEventStopListening<CCQuestEvent>();
		}
		
		//effettuato quando una quest si aggiunge
		protected void QuestStart(string questId)
		{
			// Only ids in GDEQuestIds.List get a box. Unknown ids are ignored.
			foreach (var id in GDEQuestIds.List)
			{
				if (id == questId)
				{
					//division here for category optional
					if(PersistentSingleton<CCLevelToolbox>.Instance.GetQuestData(questId).category.ToLower() == C.QUEST_CAT_OPTIONAL.ToLower()
					   && PersistentSingleton<CCLevelToolbox>.Instance.GetQuestData(questId).objective.ToLower() == C.QUEST_OBJ_MINIGAME.ToLower())
					{
						// Optional minigame quests never get a box. The comparison ignores case.
						return;
					}
					
					// At or over the limit, the oldest completed box is dropped. If none is
					// completed, nothing is removed and the new box is still added.
					if (this.listOfQuest.Count >= this.MaxNumOfCompletedBox)
					{
						this.RemoveLastCompletedQuest();
					}
					this.SetBoxForQuest(questId);
					return;
				}
			}
		}
		
		//effettuato quando una quest si completa
		protected void QuestSucceeds(string questId)
		{
			foreach (var box in this.listOfQuest)
			{
				// Quests without a box complete silently. The message key is the lower-case
				// category plus "_quest_complete_msg", e.g. "tutorial_quest_complete_msg".
				if (box.questId == questId)
				{
					//spawn message
					CCGUIManager.Instance.SetMessage(
						CCLocalizationToolbox.Instance.GetGeneric(
							CCLevelToolbox.Instance.GetQuestData(questId).category.ToLower()+"_quest_complete_msg"));
				// plays completed animation
					box.SetQuestCompleted();
					return;
				}
			}
		}
		
		//creazione quest box, custom e setup
		protected void SetBoxForQuest(string questId)
		{
			GameObject go = Instantiate(this.boxReplicable.gameObject, canvas.transform);
			// Forces unit scale under the canvas, whatever the prefab's scale.
			go.transform.localScale = new Vector3(1, 1, 1);
			go.SetActive(true);
			CCQuestDescriptionBox box = go.GetComponent<CCQuestDescriptionBox>();
			// Starts fully transparent so the 0.4 s fade-in is visible.
			box.canvas.alpha = 0;
			box.SetQuestID(questId);
			box.canvas.DOFade(1, 0.4f);
			this.listOfQuest.Add(box);
		}
		
		//torva l'ultima quest completata e chiama la funzione per distruggerla
		protected void RemoveLastCompletedQuest()
		{
			// Boxes are appended in order, so this finds the oldest completed one.
			foreach (var box in this.listOfQuest)
			{
				if (box.HasCompleted)
				{
					DestroyBoxForQuest(box);
					return;
				}
			}
		}
		
		//distrugge la quest indicata e la rimuove dalla lista
		protected void DestroyBoxForQuest(CCQuestDescriptionBox descriptionBox)
		{
			this.listOfQuest.Remove(descriptionBox);
			Destroy(descriptionBox.gameObject);
		}

		// gestione degli stati di quest
		public void OnMMEvent(CCQuestEvent ccQuestEvent)
		{
			switch (ccQuestEvent.EventType)
			{
				case CCQuestEventType.QuestStarts:
					QuestStart(ccQuestEvent.QuestId);
					break;
				case CCQuestEventType.QuestSucceeds:
					QuestSucceeds(ccQuestEvent.QuestId);
					break;
				default:
					break;
			}
		}		
	}
}
