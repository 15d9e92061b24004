/*
 * Serializable record of one kit, holding its id, its kit type and its current level.
 */
using System;
using PrileRel.Cybercity.Tools;

namespace PrileRel.Cybercity
{
    /// <summary>
    /// Classe per rappresentare i kit e il loro livello {kit, tier}
    /// </summary>
    [Serializable]
    public class KitPersistentData
    {
		public string id = string.Empty;
		public CCKitType type;
		public int level;

        /// <summary>
        /// Leaves type at the enum's zero value, because nothing here derives a type from the empty
        /// id.
        /// </summary>
        public KitPersistentData()
		{
			id = string.Empty;
			level = 0;
		}

        public KitPersistentData(string id)
		{
			this.id = id;
            // Looks the type up from the id, so callers need not pass it, and a kit built this way
            // starts at level 0.
            type = GameUtils.GetKitTypeByGdeId(id);
            level = 0;
		}

        public KitPersistentData(string id, CCKitType type, int level)
		{
			this.id = id;
            this.type = type;
			this.level = level;
		}

		public void printInfo()
		{
            UnityEngine.Debug.LogFormat("id: {0}, type: {1}, level: {2}", id, type, level);
		}
	}
}
