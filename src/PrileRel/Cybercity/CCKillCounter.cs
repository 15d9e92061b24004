/*
 * Counts deaths of specific enemies and invokes _action when the count reaches _killNumber. It
 * listens for character events from enable to disable. A Death counts only if the dead character's
 * Id matches an entry in _enemyList and its Health reads zero.
 */
using PrileRel.Cybercity.Events;
using MoreMountains.Tools;
using UnityEngine;
using UnityEngine.Events;
using MoreMountains.CorgiEngine;

namespace PrileRel.Cybercity
{
    public class CCKillCounter : MonoBehaviour, MMEventListener<CCCharacterEvent>
    {
        [SerializeField]
        protected CCEnemyCharacter[] _enemyList;

        [SerializeField]
        protected int _killNumber;

        [ReadOnly]
        [SerializeField]
        protected int _killCount;

        [SerializeField]
        protected UnityEvent _action;

        private void Start()
        {
            _killCount = 0;
        }

        public virtual void OnMMEvent(CCCharacterEvent ccCharacterEvent)
        {
            switch (ccCharacterEvent.EventType)
            {
                case CCCharacterEventType.Death:
                    // Deaths of characters without CCAbstractEnemyCharacter are ignored.
                    CCAbstractEnemyCharacter character = ccCharacterEvent.Character.GetComponent<CCAbstractEnemyCharacter>();
                    if (character == null) return;

                    if (_enemyList.Length == 0) return;
                    foreach (var enemy in _enemyList)
                    {
                        if (enemy == null) continue;
                        // The break below ensures each death adds at most one, even when several
                        // list entries share the same Id.
                        if (enemy.Id == character.Id && character.GetComponent<Health>().CurrentHealth == 0)
                        {
                            _killCount += 1;
                            // Because the check is for equality, the action fires once, on the
                            // exact kill. Later kills go past the target without firing again, and
                            // a _killNumber of zero or less never fires. The count is only reset
                            // in Start, so it carries over across disable and enable.
                            if (_killCount == _killNumber && _action != null)
                            {
                                _action.Invoke();
                            }
                            break;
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
