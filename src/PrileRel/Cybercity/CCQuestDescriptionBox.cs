/*
 * One row of the quest list. SetQuestID stores the id, picks an icon from the quest's category,
 * and writes the category and localized title as the description. SetQuestCompleted marks the row
 * done: it swaps the check box sprite, strikes the text through, and plays a completion tween.
 * HasCompleted exposes the completed flag, which CCQuestDescriptionManager reads when choosing an
 * old box to remove.
 */
using DG.Tweening;
using MoreMountains.Tools;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace PrileRel.Cybercity
{
	public class CCQuestDescriptionBox : MonoBehaviour
	{
        [Header("UI Reference")]
		[SerializeField] private Image questImage;
        [SerializeField] private TextMeshProUGUI questDescription;

        [SerializeField] private Image checkBox;
		[SerializeField] public CanvasGroup canvas;
		
        [Header("quest corrente")]
		[ReadOnly] public string questId;
		[ReadOnly] [SerializeField] private bool _questCompleted;

        [Header("Reference sprites del tipo di quest")]
		[SerializeField] private Sprite spriteQuestStory;
		[SerializeField] private Sprite spriteQuestTutorial;
		[SerializeField] private Sprite spriteQuestOptional;
		
		[Space]
		[SerializeField] private Sprite spriteCheckboxCompleted;
		

		public bool HasCompleted => _questCompleted;
		
		//imposta la quest, connotandola con un certo stile di UI
		public void SetQuestID(string idQuest)
		{
			questId = idQuest;
			// A category matching none of the three constants leaves the image as it was.
			switch (MoreMountains.Tools.PersistentSingleton<CCLevelToolbox>.Instance.GetQuestData(idQuest).category)
			{
					
				case C.QUEST_CAT_TUTORIAL:
					this.SetQuestImage(spriteQuestTutorial);
					break;
				case C.QUEST_CAT_STORYLINE:
					this.SetQuestImage(spriteQuestStory);
					break;
				case C.QUEST_CAT_OPTIONAL:
					this.SetQuestImage(spriteQuestOptional);
					break;
			}
            // For example, category "story" with title "Escape" gives "<b>STORY:</b> Escape".
            SetQuestDescription(string.Format("<b>{0}:</b> {1}", MoreMountains.Tools.PersistentSingleton<CCLevelToolbox>.Instance.GetQuestData(idQuest).category.ToUpper(),
                MoreMountains.Tools.PersistentSingleton<CCLocalizationToolbox>.Instance.GetQuestTitle(idQuest)));
            
		}
		
		//imposta la quest al ottenimento, il box diventa barrato
		public void SetQuestCompleted()
		{
			// The flag is set before any tween runs, so HasCompleted is true immediately.
			this.canvas.interactable = false;
			this._questCompleted = true;
			
            this.checkBox.sprite = spriteCheckboxCompleted;
            
            questDescription.fontStyle = FontStyles.Strikethrough;
			// The check box pops in from half scale with an elastic ease. Only after that do the
			// text recolour and the group fade to half opacity, each after a 0.4 s delay.
			this.checkBox.transform.DOScale(0.5f,0.8f).From().SetEase(Ease.OutElastic).OnComplete(() => {
                questDescription.DOColor(new Color(0.2745098f, 0.7333333f, 0.827451f), 0.8f).SetEase(Ease.InQuad).SetDelay(0.4f); canvas.DOFade(0.5f, 0.8f).SetEase(Ease.InQuad).SetDelay(0.4f); });
		}
		
		public void SetQuestImage(Sprite sprite)
		{
			questImage.sprite = sprite;
        }
		
		
		public void SetQuestDescription(string text)
		{
			questDescription.text = text;
		}
	}
}
