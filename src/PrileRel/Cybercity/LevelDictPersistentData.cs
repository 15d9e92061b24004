/*
 * Wraps level progress records keyed by string in one serializable object.
 */
using System.Collections.Generic;
using System;
namespace PrileRel.Cybercity
{
    [Serializable]
    public class LevelDictPersistentData
    {
        public Dictionary<string, LevelPersistentData> levels = new Dictionary<string, LevelPersistentData>();
        
        public LevelDictPersistentData(Dictionary<string, LevelPersistentData> dict)
        {
            // Keeps the caller's dictionary instance rather than copying it, so passing null
            // leaves the field null.
            levels = dict;
        }
    }
}
