using PrileRel.Cybercity;
using PrileRel.Cybercity.Errors;
using PrileRel.Cybercity.Events;
using UnityEngine;
using MoreMountains.Tools;
using System;
using Type = System.Type;
using I2.Loc;

namespace PrileRel.Cybercity {
	public class CCLocalizationToolbox : PersistentSingleton<CCLocalizationToolbox> {
		public CCLocalizationToolbox() : base() {
		}
		public string GetAllyTitle(string id) {
			return GetTitle(C.LOC_ALLIES_PATH + id);
		}
		public string GetAllyDescr(string id) {
			return GetDescription(C.LOC_ALLIES_PATH + id);
		}
		public string GetBossTitle(string id) {
			return GetTitle(C.LOC_BOSSES_PATH + id);
		}
		public string GetBossDescr(string id) {
			return GetDescription(C.LOC_BOSSES_PATH + id);
		}

		protected override void Awake() {
			base.Awake();
			this.gameObject.name = "CCLocalizationToolbox";
		}
		private string GetTitle(string path) {
			return ((LocalizedString)(path + C.LOC_TITLE_SUFFIX)).ToString();
		}
		private string GetDescription(string path) {
			return ((LocalizedString)(path + C.LOC_DESCR_SUFFIX)).ToString();
		}
		public string GetGeneric(string key) {
			return ((LocalizedString)(C.LOC_GENERIC_PATH + key)).ToString();
		}
		public string GetDialogPathCurrentLanguage() {
			string ci = LocalizationManager.CurrentLanguageCode;
			if (ci.StartsWith("it")) {
				return "it-IT";
			}
			if (ci.StartsWith("en")) {
				return "en-EN";
			}
			return "en-EN";
		}
		public string GetCyberbookTermTitle(string id) {
			return GetTitle(C.LOC_CYBERBOOK_TERMS_PATH + id);
		}
		public string GetCyberbookTermDescr(string id) {
			return GetDescription(C.LOC_CYBERBOOK_TERMS_PATH + id);
		}
		public TextAsset GetDialogue(string id) {
			var basePath = GetDialogPathCurrentLanguage();
			var path = C.INK_DIALOGUES_PATH + basePath + "/" + id;
			return Resources.Load<TextAsset>(path);
		}
		public string GetEnemyTitle(string id) {
			return GetTitle(C.LOC_ENEMIES_PATH + id);
		}
		public string GetEnemyDescr(string id) {
			return GetDescription(C.LOC_ENEMIES_PATH + id);
		}
		public string GetFirmwareTitle(string id) {
			return GetTitle(C.LOC_FIRMWARE_PATH + id);
		}
		public string GetFirmwareDescr(string id) {
			return GetDescription(C.LOC_FIRMWARE_PATH + id);
		}
		public string GetItemTitle(string id) {
			return GetTitle(C.LOC_ITEMS_PATH + id);
		}
		public string GetItemDescr(string id) {
			return GetDescription(C.LOC_ITEMS_PATH + id);
		}
		public string GetLevelTitle(string id) {
			return GetTitle(C.LOC_LEVELS_PATH + id);
		}
		public string GetLevelDescr(string id) {
			return GetDescription(C.LOC_LEVELS_PATH + id);
		}
		public string GetQuestTitle(string id) {
			return GetTitle(C.LOC_QUESTS_PATH + id);
		}
		public string GetQuestDescr(string id) {
			return GetDescription(C.LOC_QUESTS_PATH + id);
		}
		public string GetRuleTitle(string id) {
			return GetTitle(C.LOC_RULES_PATH + id);
		}
		public string GetRuleDescr(string id) {
			return GetDescription(C.LOC_RULES_PATH + id);
		}
		public string GetWeaponTitle(string id) {
			return GetTitle(C.LOC_WEAPONS_PATH + id);
		}
		public string GeteaponDescr(string id) {
			return GetDescription(C.LOC_WEAPONS_PATH + id);
		}
	}
}
