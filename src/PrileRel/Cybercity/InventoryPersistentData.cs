/*
 * Serializable record of one inventory item, holding its id and the quantity held, with a console
 * log helper.
 */
using System;

namespace PrileRel.Cybercity
{
    [Serializable]
    public class InventoryPersistentData
    {
		public string id = string.Empty;
		public int quantity;

	    public InventoryPersistentData()
		{
			id = string.Empty;
			quantity = 0;
		}

		/// <summary>
		/// Stores the quantity as given, with no check on its range.
		/// </summary>
		public InventoryPersistentData(string id, int quantity)
		{
			this.id = id;
			this.quantity = quantity;
		}

		public void printInfo()
		{
            // Writes the id and the quantity as two separate console messages.
            UnityEngine.Debug.Log("id " + id);
            UnityEngine.Debug.Log("current quantity " + quantity);
		}
	}
}
