/*
 * Builds the Cyberbook popup, a scrollable list of the terms the save data says the player owns,
 * with a description panel for the term that was clicked. Start reads the save manager once. It
 * places unseen terms first, in their data-list order, and then seen terms sorted by localized
 * title. Each item's click listener calls selectItemList, which highlights the item, fills the
 * panel, records the term as seen in the save data and broadcasts a select event. In level Z1Q3 an
 * indicator stays lit while a particular quest is unfinished, and the first selection dims it.
 */
namespace PrileRel.Cybercity
{
    using System.Collections.Generic;
    using DG.Tweening;
    using GameDataEditor;
    using MoreMountains.CorgiEngine;
    using MoreMountains.Tools;
    using TMPro;
    using UnityEngine;
    using UnityEngine.SceneManagement;
    using UnityEngine.UI;
    using PrileRel.Cybercity.Events;
    using PrileRel.Cybercity.UI;

    public class GUI_Popup_Cyberbook : MonoBehaviour
    {
        [Header("Elementi di GUI")]
        public GameObject listItemPrefab;
        public GameObject listContent;
        public GameObject descriptionBox;
        public TextMeshProUGUI descriptionText;
        public TextMeshProUGUI descriptionTitle;

        /// <summary>
        /// Every instantiated list item, in display order. selectItemList walks this list to clear
        /// the previous highlight, so it must be created in Start before any item exists.
        /// </summary>
        List<GameObject> listItemArray;
        /// <summary>
        /// Seen terms gathered during Start, so they can be sorted and then instantiated after the
        /// unseen ones.
        /// </summary>
        List<string> idListOrdered;

        public CanvasGroup indicator;

        // Start is called before the first frame update
        void Start()
        {
            listItemArray = new List<GameObject>();
            idListOrdered = new List<string>();

            foreach (string id in GDECyberbookTermIds.List)
            {
                if (PersistentSingleton<CCSaveManagerToolbox>.Instance.CyberbookHasWord(id))
                {
                    if (!PersistentSingleton<CCSaveManagerToolbox>.Instance.CyberbookWordSeen(id))
                    {
                        CreateListItem(id);
                    }
                    else
                    {
                        idListOrdered.Add(id);
                    }
                }
            }

            // This guard matters because an empty list would give right = -1, the pivot index
            // would work out to 0, and elements[0] would throw.
            if (idListOrdered.Count > 0)
            {
                Quicksort(idListOrdered, 0, idListOrdered.Count - 1);
                foreach (string id in idListOrdered)
                {
                    CreateListItem(id);
                }
            }

            // The panel stays hidden until a term is chosen.
            this.descriptionBox.SetActive(false);

            // Outside a level scene there is no level manager, so the quest check is skipped
            // instead of touching CCLevelManager.Instance.
            if (FindObjectOfType<CCLevelManager>() == null) return;

            if (CCLevelManager.Instance.LevelId == "Z1Q3")
            {
                this.CheckQuests();
            }
        }

        private void CheckQuests()
        {
            // Scans every quest box in the scene. The first unfinished match lights the indicator
            // and starts its tween, and any later matches are ignored.
            CCQuestDescriptionBox[] quests = FindObjectsOfType<CCQuestDescriptionBox>();

            foreach (CCQuestDescriptionBox quest in quests)
            {
                if (quest.questId == GDEItemKeys.Quests_QueZ1Q3_01 && !quest.HasCompleted)
                {
                    indicator.alpha = 1f;
                    indicator.GetComponent<DOTweenAnimation>().enabled = true;

                    break;
                }
            }
        }

        public void BackButtonPressed()
        {
            // The pause call is made only inside a level, and only when the Arianna popup is not
            // open.
            if (FindObjectOfType<GUI_Popup_Arianna>() == null && FindObjectOfType<CCLevelManager>() != null)
            {
                GameManager.Instance.Pause(PauseMethods.NoPauseMenu);
            }

            // The toolbar button may be absent in this scene. When it is found it is refreshed so
            // it reflects the terms just read.
            UI_Cyberbook_Button cyberbookButton = FindObjectOfType<UI_Cyberbook_Button>();
            if (cyberbookButton)
            {
                cyberbookButton.UpdateButton();
            }
        }

        public void selectItemList(GameObject itemList)
        {
            // Clears the highlight on every item, so at most one stays selected after the click.
            for (int i = 0; i < listItemArray.Count; i++)
            {
                GameObject listItem = listItemArray[i];
                GUI_Popup_Cyberbook_ItemList list = listItem.GetComponent<GUI_Popup_Cyberbook_ItemList>();
                list.UnselectWord();
            }

            GUI_Popup_Cyberbook_ItemList itemTerm = itemList.GetComponent<GUI_Popup_Cyberbook_ItemList>();
            itemTerm.SelectWord();
            itemTerm.MarkAsRead();

            this.descriptionText.text = CCLocalizationToolbox.Instance.GetCyberbookTermDescr(itemTerm.idCyberbookTerm);
            this.descriptionTitle.text = CCLocalizationToolbox.Instance.GetCyberbookTermTitle(itemTerm.idCyberbookTerm);
            this.descriptionBox.SetActive(true);

            // Because seen status is saved here, the next Start lists this term among the sorted,
            // already-read ones.
            PersistentSingleton<CCSaveManagerToolbox>.Instance.SetSeenForWord(true, itemTerm.idCyberbookTerm);

            MMEventManager.TriggerEvent(new CCCyberbookEvent(CCCyberbookEventType.Select, itemTerm.idCyberbookTerm));

            // This needs a DOTweenAnimation on the indicator. The first selection after the
            // indicator was lit hides it and stops the tween, and later selections skip this
            // block.
            if(indicator.GetComponent<DOTweenAnimation>().enabled)
            {
                indicator.alpha = 0f;
                indicator.GetComponent<DOTweenAnimation>().enabled = false;
            }
        }

        public void CreateListItem(string id)
        {
            // Items are parented under listContent, so creation order is display order.
            GameObject item = Instantiate(listItemPrefab, listContent.transform);
            item.name = "CyberbookTerm_" + id;

            GUI_Popup_Cyberbook_ItemList itemList = item.GetComponent<GUI_Popup_Cyberbook_ItemList>();
            itemList.idCyberbookTerm = id;
            itemList.word.text = CCLocalizationToolbox.Instance.GetCyberbookTermTitle(id);
            // New items start unhighlighted, and the unread badge is shown only for terms not yet
            // seen.
            itemList.UnselectWord();

            if (!PersistentSingleton<CCSaveManagerToolbox>.Instance.CyberbookWordSeen(id))
            {
                itemList.ShowNotification();
            }
            else
            {
                itemList.MarkAsRead();
            }

            // The lambda captures this item, so each button passes its own GameObject to
            // selectItemList.
            item.GetComponent<Button>().onClick.AddListener(() =>
            {
                this.selectItemList(item);
                CCSoundManager.Instance.PlaySoundFx(C.AUDIO_DATA_ACCESS, false);
            });

            item.SetActive(true);
            listItemArray.Add(item);
        }

        #region Quicksort

        /// <summary>
        /// In-place quicksort of term ids by their localized titles, compared case-insensitively,
        /// with the middle element as pivot and Hoare-style partitioning; titles are looked up
        /// again on every comparison. Example with titles beta, Alpha, gamma: the pivot is Alpha,
        /// so beta and Alpha swap to give Alpha, beta, gamma. The right part, beta and gamma, is
        /// then sorted the same way and stays in place.
        /// </summary>
        public static void Quicksort(List<string> elements, int left, int right)
        {
            int i = left, j = right;
            string pivot = CCLocalizationToolbox.Instance.GetCyberbookTermTitle(elements[(left + (right - left) / 2)]);

            while (i <= j)
            {
                while (string.Compare(CCLocalizationToolbox.Instance.GetCyberbookTermTitle(elements[i]), pivot, true) < 0)
                {
                    i++;
                }

                while (string.Compare(CCLocalizationToolbox.Instance.GetCyberbookTermTitle(elements[j]), pivot, true) > 0)
                {
                    j--;
                }

                // Elements equal to the pivot are swapped as well and both indexes move on, so the
                // loop keeps advancing when titles repeat.
                if (i <= j)
                {
                    // Swap
                    string tmp = elements[i];
                    elements[i] = elements[j];
                    elements[j] = tmp;

                    i++;
                    j--;
                }
            }

            // Recursive calls
            if (left < j)
            {
                Quicksort(elements, left, j);
            }

            if (i < right)
            {
                Quicksort(elements, i, right);
            }
        }
        #endregion
    }
}
