/*
 * Serializable record of one cyberbook entry, holding its id and whether it is marked seen, with a
 * console log helper.
 */
using System;

namespace PrileRel.Cybercity
{
	[System.Serializable]
	public class CyberbookPersistentData {
		public string id = string.Empty;
		public bool seen;

	    public CyberbookPersistentData()
	    {
			// Repeats the field defaults, so a record built without arguments is unseen with an
			// empty id.
			id = string.Empty;
			seen = false;
		}

		public CyberbookPersistentData(string id, bool seen)
		{
			this.id = id;
			this.seen = seen;
		}

	    public void printInfo()
	    {
            UnityEngine.Debug.LogFormat("id: {0}, already seen: {1}", id, seen);
	    }
	}
}
