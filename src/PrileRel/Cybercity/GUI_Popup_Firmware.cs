/*
 * Drives the Firmware popup, which lists the firmware entries the save data marks as owned and
 * switches between a selection view and a description view. Start fires PopupOpened and builds one
 * row per owned id in data-list order. In level Z1Q3 it also lights an indicator while a
 * particular quest is unfinished. Clicking a row goes through selectItemList, which fills the
 * description, shows a random illustration, saves the entry as seen and raises a select event.
 * backToFirmwareSelection returns to the list, and BackButtonPressed fires PopupClosed and
 * refreshes the toolbar button.
 */
namespace PrileRel.Cybercity
{
    using System.Collections.Generic;
    using DG.Tweening;
    using PrileRel.Cybercity.Events;
    using PrileRel.Cybercity.UI;
    using GameDataEditor;
    using MoreMountains.CorgiEngine;
    using MoreMountains.Tools;
    using TMPro;
    using UnityEngine;
    using UnityEngine.SceneManagement;
    using UnityEngine.UI;

    public class GUI_Popup_Firmware : MonoBehaviour
    {
        [Header("Elementi di GUI")]
        public GameObject firmwareSelectionBox;
        public GameObject firmwareDescriptionBox;
        /// <summary>
        /// Illustrations: index 0 belongs to the selection view, and the others are picked at
        /// random for descriptions.
        /// </summary>
        public GameObject[] firmwareImages;
        public TextMeshProUGUI firmwareDescriptionTitle;
        public TextMeshProUGUI firmwareDescriptionText;
        public GameObject listContent;
        public GameObject listItemPrefab;

        private List<GameObject> listItemArray;

        /// <summary>
        /// Static hooks initialised to empty delegates, so they can be invoked even when nothing
        /// has subscribed.
        /// </summary>
        public static System.Action PopupOpened = () => { };
        public static System.Action PopupClosed = () => { };

        public CanvasGroup indicator;

        // Start is called before the first frame update
        void Start()
        {
            PopupOpened();

            listItemArray = new List<GameObject>();

            // Unlike the Cyberbook, these rows are not sorted and follow the order of the data
            // list.
            foreach (string id in GDEFirmwareIds.List)
            {
                if (PersistentSingleton<CCSaveManagerToolbox>.Instance.FirmwareHasWord(id))
                {
                    this.CreateListItem(id);
                }
            }

            // Skips the quest check outside a level scene, where there is no level manager.
            if (FindObjectOfType<CCLevelManager>() == null) return;

            if (CCLevelManager.Instance.LevelId == "Z1Q3")
            {
                this.CheckQuests();
            }
        }

        public void CreateListItem(string id)
        {
            GameObject item = Instantiate(listItemPrefab, listContent.transform);
            item.name = "Firmware_" + id;

            GUI_Popup_Firmware_ItemList itemList = item.GetComponent<GUI_Popup_Firmware_ItemList>();
            itemList.idFirmwareTerm = id;
            itemList.word.text = PersistentSingleton<CCLocalizationToolbox>.Instance.GetFirmwareTitle(id);

            if (!PersistentSingleton<CCSaveManagerToolbox>.Instance.FirmwareWordSeen(id))
            {
                itemList.ShowNotification();
            }
            else
            {
                itemList.MarkAsRead();
            }

            // Captures this row's GameObject, so the listener passes it to selectItemList.
            item.GetComponent<Button>().onClick.AddListener(() =>
            {
                this.selectItemList(item);
                CCSoundManager.Instance.PlaySoundFx(C.AUDIO_DATA_ACCESS, false);
            });

            item.SetActive(true);
            listItemArray.Add(item);
        }

        private void CheckQuests()
        {
            CCQuestDescriptionBox[] quests = FindObjectsOfType<CCQuestDescriptionBox>();

            foreach (CCQuestDescriptionBox quest in quests)
            {
                if (quest.questId == GDEItemKeys.Quests_QueZ1Q3_02 && !quest.HasCompleted)
                {
                    indicator.alpha = 1f;
                    indicator.GetComponent<DOTweenAnimation>().enabled = true;

                    break;
                }
            }
        }

        public void selectItemList(GameObject itemList)
        {
            GUI_Popup_Firmware_ItemList itemTerm = itemList.GetComponent<GUI_Popup_Firmware_ItemList>();
            itemTerm.MarkAsRead();

            var termTitle = PersistentSingleton<CCLocalizationToolbox>.Instance.GetFirmwareTitle(itemTerm.idFirmwareTerm);
            var termDescript = PersistentSingleton<CCLocalizationToolbox>.Instance.GetFirmwareDescr(itemTerm.idFirmwareTerm);

            this.firmwareDescriptionTitle.text = termTitle;
            this.firmwareDescriptionText.text = termDescript;

            // Swaps the views; backToFirmwareSelection reverses this.
            this.firmwareSelectionBox.SetActive(false);
            this.firmwareDescriptionBox.SetActive(true);

            // The int overload excludes its upper bound, so with 4 images the index is 1, 2 or 3,
            // never the selection view's image 0.
            int indexOfFirmwareImage = Random.Range(1, this.firmwareImages.Length);
            this.showFirmwareImage(indexOfFirmwareImage);

            // Segno come visitato 
            PersistentSingleton<CCSaveManagerToolbox>.Instance.SetFirmwareSeenForWord(true, itemTerm.idFirmwareTerm);

            MMEventManager.TriggerEvent(new CCFirmwareEvent(CCFirmwareEventType.Select, itemTerm.idFirmwareTerm));
            // This needs a DOTweenAnimation on the indicator. The first selection after the
            // indicator was lit hides it and stops the tween.
            if(indicator.GetComponent<DOTweenAnimation>().enabled)
            {
                indicator.alpha = 0f;
                indicator.GetComponent<DOTweenAnimation>().enabled = false;
            }
        }

        public void backToFirmwareSelection()
        {
            this.firmwareSelectionBox.SetActive(true);
            this.firmwareDescriptionBox.SetActive(false);
            this.showFirmwareImage(0);
        }

        /// <summary>
        /// Activates only the image at index and hides the others; an index outside the array hides
        /// them all.
        /// </summary>
        public void showFirmwareImage(int index)
        {
            for (int i = 0; i < this.firmwareImages.Length; i++)
            {
                if (i == index)
                {
                    this.firmwareImages[i].SetActive(true);
                }
                else
                {
                    this.firmwareImages[i].SetActive(false);
                }
            }
        }

        public void BackButtonPressed()
        {
            PopupClosed();

            // The pause call is made only inside a level, and only when the Arianna popup is not
            // open.
            if (FindObjectOfType<GUI_Popup_Arianna>() == null && FindObjectOfType<CCLevelManager>() != null)
            {
                GameManager.Instance.Pause(PauseMethods.NoPauseMenu);
            }

            UI_Firmware_Button firmwareButton = FindObjectOfType<UI_Firmware_Button>();
            if (firmwareButton)
            {
                firmwareButton.UpdateButton();
            }
        }
    }
}
