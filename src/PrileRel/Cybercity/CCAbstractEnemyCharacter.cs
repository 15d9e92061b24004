/*
 * A base for enemies, with a virtual Id defaulting to null and CountAsKill defaulting to true, for
 * subclasses to override.
 */
using UnityEngine;
using MoreMountains.CorgiEngine;
using Sirenix.OdinInspector;

namespace PrileRel.Cybercity
{
    public class CCAbstractEnemyCharacter : MonoBehaviour
    {
        public virtual string Id => null;
        public virtual bool CountAsKill => true;
    }
}
