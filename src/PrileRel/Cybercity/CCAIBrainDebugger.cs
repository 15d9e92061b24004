/*
 * Requires an AIBrain on the same object; it holds brain and state fields and has no methods.
 */
using MoreMountains.Tools;
using UnityEngine;

namespace PrileRel.Cybercity
{
    [RequireComponent(typeof(AIBrain))]
    public class CCAIBrainDebugger : MonoBehaviour
    {
        AIBrain _brain;
        AIState _state;
    }
}
