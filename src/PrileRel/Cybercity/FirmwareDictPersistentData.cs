/*
 * Wraps firmware records keyed by string in one serializable object.
 */
using System.Collections.Generic;
using System;

namespace PrileRel.Cybercity
{
    [Serializable]
    public class FirmwareDictPersistentData
    {
        public Dictionary<string, FirmwarePersistentData> firmware = new Dictionary<string, FirmwarePersistentData>();
        
        public FirmwareDictPersistentData(Dictionary<string, FirmwarePersistentData> dict)
        {
            // Keeps the caller's dictionary instance rather than copying it, so passing null
            // leaves the field null.
            firmware = dict;
        }
    }
}
