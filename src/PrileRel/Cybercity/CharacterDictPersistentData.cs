/*
 * Wraps character records keyed by string in one serializable object.
 */
using System.Collections.Generic;
using System;

namespace PrileRel.Cybercity
{
    [Serializable]
    public class CharacterDictPersistentData
    {
        public Dictionary<string, CharacterPersistentData> character = new Dictionary<string, CharacterPersistentData>();
        
        public CharacterDictPersistentData(Dictionary<string, CharacterPersistentData> dict)
        {
            // Keeps the caller's dictionary instance rather than copying it, so passing null
            // leaves the field null.
            character = dict;
        }
    }
}
