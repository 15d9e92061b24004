using System;
using PrileRel.Cybercity;
using PrileRel.Cybercity.Errors;
using PrileRel.Cybercity.Events;
using UnityEngine;
using MoreMountains.Tools;
using GameDataEditor;
using MoreMountains.CorgiEngine;
using I2.Loc;
using Type = System.Type;
using System.Collections.Generic;
using PrileRel.Cybercity.Tools;
using GC = PrileRel.Cybercity.GameConstants;

namespace PrileRel.Cybercity
{
	public class CCLevelToolbox : PersistentSingleton<CCLevelToolbox>
	{
		
		Dictionary<string, GDELevelsData> _levelsDict;
		Dictionary<string, GDEEnemiesData> _enemiesDict;
		Dictionary<string, GDEAlliesData> _alliesDict;
		Dictionary<string, GDEWeaponsData> _weaponsDict;
		Dictionary<string, GDEItemsData> _itemsDict;
		Dictionary<string, GDEQuestsData> _questsDict;
		Dictionary<string, GDEDialoguesData> _dialoguesDict;
		Dictionary<string, GDECyberbookTermsData> _cyberbookTermDict;
		Dictionary<string, GDEKitAttackData> _kitAttackDict;
		Dictionary<string, GDEKitDefenseData> _kitDefenseDict;
		Dictionary<string, GDEKitStaminaData> _kitStaminaDict;
		Dictionary<string, GDEKitTechData> _kitTechDataDict;
		Dictionary<string, GDEFirmwareData> _firmwareDataDict;
		Dictionary<string, GDEBossesData> _bossesDataDict;

		public string selectedLevelId;

		public CCLevelToolbox () : base ()
		{
			

		}

		protected override void Awake ()
		{
			base.Awake ();

			this.gameObject.name = "CCLevelToolbox";
		}

		protected IGDEData GetGDEData<T> (string id, Dictionary<string, T> dictionary) where T:IGDEData {
			if (dictionary == null) {
				dictionary = new Dictionary<string, T> ();
			}
			T item;
			dictionary.TryGetValue (id, out item);
			if (item == null) {
				item = (T)Activator.CreateInstance (typeof(T), id);
				dictionary.Add (id, item);
			}
			return item;
		}

		#region Character related
		public Character CharacterPrefab {
			get {
				if (PersistentSingleton<CCSaveManagerToolbox>.Instance.GetNameOfSelectedCharacter ().ToLower() == GC.TEKESEI_KEY.ToLower() ) {
					return UnityEngine.Resources.Load<Character> (Def.CHARACTER_COMPLETE_PREFAB_PATH_DIANA);	
				} else {
					return UnityEngine.Resources.Load<Character> (Def.CHARACTER_COMPLETE_PREFAB_PATH_TUORE);	
				}
				
			}

		}

		public string PlayerSexKey {
			get { return C.PLAYER_SEX_M;}
		}
		#endregion
		#region Weapons
		public GDEWeaponsData GetWeaponData (string id) {
			return GetGDEData<GDEWeaponsData> (id, _weaponsDict) as GDEWeaponsData;
		}
		#endregion
		#region Items
		public GDEItemsData GetItemData(string id) {
			return GetGDEData<GDEItemsData>(id, _itemsDict) as GDEItemsData;
		}
		#endregion


		#region Levels
		public GDELevelsData SelectedLevelData { 
			get {
				if (string.IsNullOrEmpty (selectedLevelId)) {
					return null;
				}
				return GDELevelsData (selectedLevelId);
			}
		}

		public GDELevelsData GDELevelsData (string id)
		{
			return GetGDEData<GDELevelsData> (id, _levelsDict) as GDELevelsData;
		}

		public Transform PlayerFollower {
			get {
				return Singleton<CCCameraManager>.Instance.PlayerFollower;
			}
		}


		#endregion
		#region Quests
		public GDEQuestsData GetQuestData(string id) {
			return GetGDEData<GDEQuestsData> (id, _questsDict) as GDEQuestsData;
		}
		#endregion
		#region Cyberbook Terms
		public GDECyberbookTermsData GetCyberbookTermData(string id) {
			return GetGDEData<GDECyberbookTermsData> (id, _cyberbookTermDict) as GDECyberbookTermsData;
		}
		#endregion
		#region Firmware
		public GDEFirmwareData GetFirmwareData (string id) {
			return GetGDEData<GDEFirmwareData> (id, _firmwareDataDict) as GDEFirmwareData;
		}
		#endregion
		#region Allies
		public GDEAlliesData GetAllyData(string id) {
			return GetGDEData<GDEAlliesData>(id, _alliesDict) as GDEAlliesData;
		}

		public bool IsAlly(string id) {
			foreach (var item in GDEAllyIds.List) {
				if (item == id) {
					return true;
				}
			}
			return false;
		}

		#endregion

		#region Enemies
		public GDEEnemiesData GetEnemyData(string id) {
			return GetGDEData<GDEEnemiesData>(id, _enemiesDict) as GDEEnemiesData;
		}

		public bool IsEnemy(string id) {
			foreach (var item in GDEEnemyIds.List) {
				if (item == id) {
					return true;
				}
			}
			return false;
		}
		#endregion

		#region Bosses
		public GDEBossesData GetBossData(string id) {
			return GetGDEData<GDEBossesData>(id, _bossesDataDict) as GDEBossesData;
		}

		public bool IsBoss(string id) {
			foreach (var item in GDEBossIds.List) {
				if (item == id) {
					return true;
				}
			}
			return false;
		}

		#endregion

		#region Player Kits
		public GDEKitStaminaData GetKitStaminaData(int level) {
			return GetKitStaminaData(GameUtils.GetKitGdeIdByLevel(C.KIT_STAMINA_PREFIX, level));
		}

		public GDEKitStaminaData GetKitStaminaData(string id) {
			return GetGDEData<GDEKitStaminaData>(id, _kitStaminaDict) as GDEKitStaminaData;
		}
		public GDEKitAttackData GetKitAttackData (int level) {
			return GetKitAttackData (GameUtils.GetKitGdeIdByLevel (C.KIT_ATTACK_PREFIX, level));
		}

		public GDEKitAttackData GetKitAttackData (string id) {
			return GetGDEData<GDEKitAttackData> (id, _kitAttackDict) as GDEKitAttackData;
		}

		public GDEKitDefenseData GetKitDefenseData (int level) {
			return GetKitDefenseData (GameUtils.GetKitGdeIdByLevel (C.KIT_DEFENSE_PREFIX, level));
		}

		public GDEKitDefenseData GetKitDefenseData (string id) {
			return GetGDEData<GDEKitDefenseData> (id, _kitDefenseDict) as GDEKitDefenseData;
		}

		public GDEKitTechData GetKitTechData (int level) {
			return GetKitTechData (GameUtils.GetKitGdeIdByLevel (C.KIT_TECH_PREFIX, level));
		}

		public GDEKitTechData GetKitTechData (string id) {
			return GetGDEData<GDEKitTechData> (id, _kitTechDataDict) as GDEKitTechData;
		}

		#endregion

		#region Dialogues
		public GDEDialoguesData GetDialogueData (string id )
		{
			return GetGDEData<GDEDialoguesData> (id, _dialoguesDict) as GDEDialoguesData;
		}

		public void StartDialogue ( string dialogueId, bool genericDialog = false, string genericCharacterId = null) {
			Debug.Log ("StartDialogue "+dialogueId+" by: "+genericCharacterId);
			CCDialogueActivatorVO vo = new CCDialogueActivatorVO ();
			vo.type = CCDialogueActivatorType.Start;
			vo.dialogueId = dialogueId;
			vo.genericDialog = genericDialog;
			vo.genericCharacterId = genericCharacterId;
			CCLevelEventVO levelEventVO = new CCLevelEventVO ();
			levelEventVO.dialogueActivatorVO = vo;
			MMEventManager.TriggerEvent (new CCLevelEvent (CCLevelEventType.DialogueActivation, levelEventVO));
		}
		#endregion
	}
}
