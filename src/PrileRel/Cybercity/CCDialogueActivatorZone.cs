using MoreMountains.CorgiEngine;
using UnityEngine;
using MoreMountains.Tools;
using GameDataEditor;
using Sirenix.OdinInspector;
using PrileRel.Cybercity.Events;

namespace PrileRel.Cybercity
{
    /// <summary>
    /// Starts a dialogue when a character that meets the conditions enters this zone.
    /// </summary>
    [ExecuteInEditMode]
    public class CCDialogueActivatorZone : CCAbstractActivatorZone
    {
        /// Data from GDE
        public GDEDialoguesData Data { get; private set; }

        /// <summary>
        /// -----------------------------
        /// Dialogue Settings
        /// -----------------------------
        /// </summary>
        [ValueDropdown("GetIdList")]
        [Header("Dialogue Settings")]
        [SerializeField]
        [Tooltip("This id will be used to retrieve dialogue data.")]
        protected string _dialogueId;

        /// <summary>
        /// When triggering this activator, stores the object and checks if abilities (optionnal) allow for the activation to be performed
        /// </summary>
        protected override void OnTriggerEnter2D(Collider2D collider)
        {
            var character = collider.gameObject.GetComponentNoAlloc<Character>();

            // Colliders without a Character pass null here; CheckConditions alone decides, on
            // every entry, whether the dialogue starts.
            if (!CheckConditions(character))
                return;

            // The flag is set before StartDialogue, so it already holds when the dialogue begins.
            _activated = true;

            CCLevelToolbox.Instance.StartDialogue(_dialogueId);
        }

        public string GetDialogId()
        {
            return _dialogueId;
        }

        /// <summary>
        /// Read by the zone icon to decide whether the idle icon returns after the dialogue ends.
        /// </summary>
        public bool isMultipleActivations()
        {
            return _multipleActivations;
        }
    }
}
