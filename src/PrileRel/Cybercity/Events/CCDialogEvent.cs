/*
 * Describes a dialog event by type, dialog id and speaker name; properties are read-only outside
 * the constructor.
 */
using UnityEngine;

namespace PrileRel.Cybercity.Events {
  public struct CCDialogEvent {

    /// <summary>
    /// DialogText stays null when the caller omits it.
    /// </summary>
    public CCDialogEvent(CCDialogEventType eventType, string dialogId, string characterName, string dialogText = null) {
      EventType = eventType;
      DialogId = dialogId;
      CharacterName = characterName;
      DialogText = dialogText;
    }

    public CCDialogEventType EventType { get; private set; }

    public string DialogId { get; private set; }

    public string CharacterName { get; private set; }

    public string DialogText { get; private set; }

  }

}
