/*
 * Wraps kit records keyed by string in one serializable object.
 */
using System.Collections.Generic;
using System;

namespace PrileRel.Cybercity
{
    [Serializable]
    public class KitDictPersistentData
    {
        public Dictionary<string, KitPersistentData> kit = new Dictionary<string, KitPersistentData>();
        
        public KitDictPersistentData(Dictionary<string, KitPersistentData> dict)
        {
            // Keeps the caller's dictionary instance rather than copying it, so passing null
            // leaves the field null.
            kit = dict;
        }
    }
}
