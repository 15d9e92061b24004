/*
 * Serializable record of one certificate, holding the zone it belongs to and whether it is
 * unlocked, with a console log helper.
 */
using System;
using UnityEngine;

namespace PrileRel.Cybercity
{
    [Serializable]
    public class CertificatePersistentData
    {
		public bool unlocked;
	    public string zone = "1";

        public CertificatePersistentData()
	    {
			// Runs after the field initializer, so a record built without arguments has an empty
			// zone, not "1".
			zone = string.Empty;
			unlocked = false;
		}

		public CertificatePersistentData(string zone, bool unlocked = false)
		{
			this.zone = zone;
			this.unlocked = unlocked;
		}

        public void printInfo()
		{
            Debug.LogFormat("zone: {0} - {1}", zone, unlocked);
		}
	}
}
