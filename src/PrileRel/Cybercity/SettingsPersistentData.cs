/*
 * Serializable player settings, with sound effects and music on by default and the privacy policy
 * flag starting false.
 */
using System;
using UnityEngine;

namespace PrileRel.Cybercity
{
    [Serializable]
    public class SettingsPersistentData
    {
		public bool startgame_privacy_policy;
		public bool audio_sfx = true;
		public bool music = true;
		public string language = "it";
		
		public void printInfo()
		{
			Debug.LogFormat("settings: {0} - {1} - {2} - {3}", startgame_privacy_policy, audio_sfx, music, language);
		}

	}
}
