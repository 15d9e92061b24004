/*
 * Counts deaths of enemies that a timed spawner's MMMultipleObjectPooler is set up to create, and
 * invokes _action when the count reaches _killNumber. On each Death, the dead character's Id is
 * compared against every pooled object that has a CCEnemyCharacter. The death counts only if its
 * Health reads zero. Without a spawner or pooler, nothing is counted.
 */
using PrileRel.Cybercity.Events;
using MoreMountains.Tools;
using UnityEngine;
using UnityEngine.Events;
using MoreMountains.CorgiEngine;

namespace PrileRel.Cybercity
{
    public class CCKillSpawnCounter : MonoBehaviour, MMEventListener<CCCharacterEvent>
    {
        [SerializeField]
        protected CCTimedSpawner _spawner;

        [SerializeField]
        protected int _killNumber;

        [SerializeField]
        protected UnityEvent _action;

        [ReadOnly]
        [SerializeField]
        protected int _killCount;

        private void Start()
        {
            _killCount = 0;
        }

        public virtual void OnMMEvent(CCCharacterEvent ccCharacterEvent)
        {
            switch (ccCharacterEvent.EventType)
            {
                case CCCharacterEventType.Death:
                    CCAbstractEnemyCharacter character = ccCharacterEvent.Character.GetComponent<CCAbstractEnemyCharacter>();
                    if (character == null) return;

                    if (_spawner == null) return;
                    var pooler = _spawner.GetComponent<MMMultipleObjectPooler>();
                    if (pooler == null) return;

                    // The loop has no break, so one death is counted once per matching pool entry.
                    // For example, two entries of the same enemy add 2.
                    foreach (var spawnerPoolerObject in pooler.Pool)
                    {
                        var enemy = spawnerPoolerObject.GameObjectToPool.GetComponent<CCEnemyCharacter>();
                        if (enemy == null) continue;
                        if (enemy.Id == character.Id && character.GetComponent<Health>().CurrentHealth == 0)
                        {
                            _killCount += 1;
                            // Equality means the action fires only once, when the count lands
                            // exactly on _killNumber. If duplicate counting steps past that value,
                            // the action is skipped.
                            if (_killCount == _killNumber && _action != null)
                            {
                                _action.Invoke();
                            }
                        }
                    }
                    break;
            }
        }

        protected virtual void OnEnable()
        {
            this.MMEventStartListening<CCCharacterEvent>();
        }

        protected virtual void OnDisable()
        {
            this.MMEventStopListening<CCCharacterEvent>();
        }
    }
}
