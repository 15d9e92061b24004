/*
 * A Stimpack subtype that adds no members of its own.
 */
using MoreMountains.CorgiEngine;
using MoreMountains.InventoryEngine;

namespace PrileRel.Cybercity
{
	public class CCMedKit : Stimpack
	{
		
	}
}
