/*
 * Wraps cyberbook records keyed by string in one serializable object.
 */
using System.Collections.Generic;
using System;

namespace PrileRel.Cybercity
{
    [Serializable]
    public class CyberbookDictPersistentData
    {
        public Dictionary<string, CyberbookPersistentData> cyberbook = new Dictionary<string, CyberbookPersistentData>();
        
        public CyberbookDictPersistentData(Dictionary<string, CyberbookPersistentData> dict)
        {
            // Keeps the caller's dictionary instance rather than copying it, so passing null
            // leaves the field null.
            cyberbook = dict;
        }
    }
}
