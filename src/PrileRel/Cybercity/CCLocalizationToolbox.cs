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
			return GetTitle("Allies/" + id);
		}
		public string GetAllyDescr(string id) {
			return GetDescription("Allies/" + id);
		}
		public string GetBossTitle(string id) {
			return GetTitle("Bosses/" + id);
		}
		public string GetBossDescr(string id) {
			return GetDescription("Bosses/" + id);
		}

		protected override void Awake() {
			base.Awake();
			this.gameObject.name = "CCLocalizationToolbox";
		}
		private string GetTitle(string path) {
			return ((LocalizedString)(path + ".title")).ToString();
		}
		private string GetDescription(string path) {
			return ((LocalizedString)(path + ".descr")).ToString();
		}
		public string GetGeneric(string key) {
			return ((LocalizedString)("Generic/" + key)).ToString();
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
			return GetTitle("CyberbookTerms/" + id);
		}
		public string GetCyberbookTermDescr(string id) {
			return GetDescription("CyberbookTerms/" + id);
		}
		public TextAsset GetDialogue(string id) {
			var basePath = GetDialogPathCurrentLanguage();
			var path = "Dialogues/" + basePath + "/" + id;
			return Resources.Load<TextAsset>(path);
		}
		public string GetEnemyTitle(string id) {
			return GetTitle("Enemies/" + id);
		}
		public string GetEnemyDescr(string id) {
			return GetDescription("Enemies/" + id);
		}
		public string GetFirmwareTitle(string id) {
			return GetTitle("Firmware/" + id);
		}
		public string GetFirmwareDescr(string id) {
			return GetDescription("Firmware/" + id);
		}
		public string GetItemTitle(string id) {
			return GetTitle("Items/" + id);
		}
		public string GetItemDescr(string id) {
			return GetDescription("Items/" + id);
		}
		public string GetLevelTitle(string id) {
			return GetTitle("Levels/" + id);
		}
		public string GetLevelDescr(string id) {
			return GetDescription("Levels/" + id);
		}
		public string GetQuestTitle(string id) {
			return GetTitle("Quests/" + id);
		}
		public string GetQuestDescr(string id) {
			return GetDescription("Quests/" + id);
		}
		public string GetRuleTitle(string id) {
			return GetTitle("Rules/" + id);
		}
		public string GetRuleDescr(string id) {
			return GetDescription("Rules/" + id);
		}
		public string GetWeaponTitle(string id) {
			return GetTitle("Weapons/" + id);
		}
		public string GeteaponDescr(string id) {
			return GetDescription("Weapons/" + id);
		}
	}
}
