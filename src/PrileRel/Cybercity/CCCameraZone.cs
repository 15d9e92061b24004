/*
 * Switches the camera to the framing in cameraData when a player-type Character enters this 2D
 * trigger, by raising an EnableCamera event through MMEventManager. On entry it can collect camera
 * targets by tag and can freeze characters through LevelManager. It can also schedule FocusBack,
 * which restores the main camera and can unfreeze characters. The _activated flag, checked in
 * CheckConditions, stops the zone from firing again when activableMoreThanOnce is false.
 */
using System.Collections.Generic;
using UnityEngine;
using MoreMountains.Tools;
using MoreMountains.CorgiEngine;
using PrileRel.Cybercity.Events;
using PrileRel.Cybercity.Errors;

namespace PrileRel.Cybercity {
	/// <summary>
	/// Classe per definire le zone dove è attiva una determinata inquadratura della camera
	/// </summary>
	[RequireComponent(typeof(Collider2D))]
	public class CCCameraZone : MonoBehaviour
	{
		#region UI
		[Header("Target Settings")]
		public bool findByTag;
		[Sirenix.OdinInspector.InfoBox("Finding camera targets by tag will override transforms set in Camera Data. Use only if really needed as it may have performance issues.", Sirenix.OdinInspector.InfoMessageType.Warning)]
		[Sirenix.OdinInspector.ShowIf("findByTag")]
		public string targetTag;

		[Header("Activation")]
		public bool focusBackAfterTimeout;

		/// <summary>
		/// Set on the first accepted entry, and nothing in this class clears it, so a zone with
		/// activableMoreThanOnce false fires only once for its lifetime.
		/// </summary>
		protected bool _activated = false;

		[Sirenix.OdinInspector.InlineProperty]
		[Sirenix.OdinInspector.InfoBox("Use Custom Camera if you need a camera not handled directly by the CCCameraManager.", Sirenix.OdinInspector.InfoMessageType.Info)]
		[Space]
		public CCCameraEventVO cameraData;

		[Header("Character Settings")]
		public bool freezeCharacter = true;
		[Sirenix.OdinInspector.ShowIf("freezeCharacter")]
		public bool unfreezeOnFocusBack = true;

		[Sirenix.OdinInspector.ShowIf("focusBackAfterTimeout")]
		public float focusBackTimeout = 3f;

		[Space]
		public bool activableMoreThanOnce = true;
		#endregion


		protected virtual void OnTriggerEnter2D(Collider2D collision)
		{
			//verifica collisione
			Character character = collision.gameObject.GetComponentNoAlloc<Character>();
			// A missing Character, a non-player, or an already used single-shot zone ends the
			// handler before any state changes.
			if (!CheckConditions(character)) { return; }

			//attiva la camera del trigger
			_activated = true;

			//imposta target
			if (findByTag && !string.IsNullOrEmpty(targetTag)) {

				// The tag search runs on every accepted entry and replaces cameraData.targets with
				// whatever is tagged at that moment.
				GameObject[] targets = GameObject.FindGameObjectsWithTag(targetTag);
				List<Transform> listTargets = new List<Transform>();

				foreach (GameObject go in targets) { 
					listTargets.Add(go.transform);
				}

				cameraData.targets = listTargets.ToArray();
			}

			// This check also covers the tag path: if no object carries the tag, the array is
			// empty and the exception is thrown before the freeze or the camera event.
			if (cameraData.targets == null || cameraData.targets.Length == 0) {
				throw new CCException("No target set for Camera Target Group.");
			}

			//freeze character
			if (freezeCharacter) {
				LevelManager.Instance.FreezeCharacters();
			}

			//focus back
			if (focusBackAfterTimeout) {
				// Calls FocusBack by name after focusBackTimeout seconds, so 3 seconds with the
				// default value.
				Invoke("FocusBack", focusBackTimeout);
			}

			//enable camera in all the scripts referencing the singleton
			MMEventManager.TriggerEvent(new CCCameraEvent(CCCameraEventType.EnableCamera, cameraData, null));
		}


		protected void FocusBack() {
			MMEventManager.TriggerEvent(new CCCameraEvent(CCCameraEventType.EnableMainCamera, null, null));

			// This does not depend on freezeCharacter, so characters are unfrozen here even if
			// this zone did not freeze them.
			if (unfreezeOnFocusBack) {
				LevelManager.Instance.UnFreezeCharacters();
			}
		}

		/// <summary>
		/// Entry is accepted only for a non-null Character whose type is Player, and only if the
		/// zone is reusable or has not fired yet.
		/// </summary>
		protected virtual bool CheckConditions(Character character) 
		{
			//valida su personaggio
			if (character == null) { return false; }
			if (character.CharacterType != Character.CharacterTypes.Player) { return false; }

			//esclude se già attivato e check activableMoreThanOnce
			if (!activableMoreThanOnce && _activated) { return false; }

			return true;
		}
	}
}
