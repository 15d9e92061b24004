/*
 * Serializable holder for the saved bytecoin balance, which starts at zero.
 */
using System;

namespace PrileRel.Cybercity
{
    [Serializable]
    public class EconomyPersistentData
    {
	    //persistent data
        public int bytecoin;
    }
}
