/*
 * Serializable record holding one character id, with a console log helper.
 */
using System;

namespace PrileRel.Cybercity
{
    [Serializable]
    public class CharacterPersistentData
    {
		public string id = C.PLAYER_F_NAME;

        public CharacterPersistentData()
	    {
			// Runs after the field initializer, so a record built without arguments has an empty
			// id.
			id = string.Empty;
		}

		public CharacterPersistentData(string id)
	    {
			this.id = id;
		}

        public void printInfo()
		{
            UnityEngine.Debug.LogFormat("id: {0} ", id);
		}
	}
}
