/*
 * Serializable map of inventory records keyed by string, which starts empty because it has no
 * constructor.
 */
using System.Collections.Generic;
using System;

namespace PrileRel.Cybercity
{
    [Serializable]
    public class InventoryDictPersistentData
    {
        public Dictionary<string, InventoryPersistentData> inventory = new Dictionary<string, InventoryPersistentData>();
    }
}
