/*
 * Wraps certificate records keyed by string in one serializable object.
 */
using System.Collections.Generic;
using System;

namespace PrileRel.Cybercity
{
    [Serializable]
    public class CertificateDictPersistentData
    {
        public Dictionary<string, CertificatePersistentData> certificates = new Dictionary<string, CertificatePersistentData>();
        
        public CertificateDictPersistentData(Dictionary<string, CertificatePersistentData> dict)
        {
            // Keeps the caller's dictionary instance rather than a copy, replacing the
            // initializer's empty one, so passing null leaves the field null.
            certificates = dict;
        }
    }
}
