/*
 * Serializable record of one firmware entry, holding its id and whether it is marked seen.
 */
using System;

namespace PrileRel.Cybercity
{
    [Serializable]
	public class FirmwarePersistentData {
		public string id = string.Empty;
		public bool seen;

	    public FirmwarePersistentData()
		{
			id = string.Empty;
			seen = false;
		}

		public FirmwarePersistentData(string id, bool seen)
		{
			this.id = id;
			this.seen = seen;
		}

        public void printInfo(){
            // Writes the id and seen flag to the Unity console for debugging.
            UnityEngine.Debug.LogFormat("id: {0}, already seen {1}", id, seen);
		}
	}
}
