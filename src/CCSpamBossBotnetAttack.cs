/*
 * Starts a boss spawn attack by configuring a timed spawner and announcing its activation on the
 * level event channel. OnEnable must run first, because it subscribes to CCLevelEvent and finds
 * the spawner. StartAttack resets the spawner's count and sets a health-based spawn number, then
 * broadcasts SpawnActivation. OnMMEvent switches spawning on only when the event names the
 * spawner's GameObject, so activateSpawnerEventName must equal that object's name.
 */
using PrileRel.Cybercity.Events;
using MoreMountains.Tools;
using UnityEngine;
using UnityEngine.Events;
using PrileRel.Cybercity;

public class CCSpamBossBotnetAttack : MonoBehaviour, MMEventListener<CCLevelEvent>
{
    [SerializeField] private UnityEvent DoneEvent;
    [SerializeField] private string activateSpawnerEventName;
    [SerializeField] private string deactivateSpawnerEventName;
    [SerializeField] private PrileRel.Cybercity.CCArmoredHealth armoredHealth;
    [SerializeField] private string objectTagName = C.TAG_BOSS_ENVIRONMENT;
    
    private PrileRel.Cybercity.CCTimedSpawner timedSpawner;
    
    void OnEnable()
    {
        this.MMEventStartListening<CCLevelEvent>();
        // An object with this tag that carries CCTimedSpawner must exist by the time this
        // component is enabled.
        timedSpawner = GameObject.FindGameObjectWithTag(objectTagName).GetComponent<PrileRel.Cybercity.CCTimedSpawner>();
    }

    void OnDisable()
    {
        this.MMEventStopListening<CCLevelEvent>();
    }
    
    public void OnMMEvent(CCLevelEvent ccLevelEvent)
    {
        if (ccLevelEvent.EventType == CCLevelEventType.SpawnActivation && ccLevelEvent.EventVO.spawnActivatorVO.spawnerName == timedSpawner.name) timedSpawner.SpawnEnabled = true;
    }
    
    private int getSpawnNumer()
    {
        // Integer math truncates to a whole percentage, which picks more spawns as health drops.
        // For example, 399 of 1000 gives 39, so 3 spawns. MaximumHealth must not be zero.
        int healthPercent = armoredHealth.CurrentHealth * 100 / armoredHealth.MaximumHealth;
        return (healthPercent >= 80 ? 1 : healthPercent >= 40 ? 2 : 3);
    }

    public void StartAttack()
    {
        timedSpawner.RestSpawnCount();
        timedSpawner.SetNumSpawns(getSpawnNumer());
        var spawnActivatorVO = new CCSpawnActivatorVO
        {
            spawnerName = activateSpawnerEventName
        };
        var ccLevelEventVO = new CCLevelEventVO
        {
            spawnActivatorVO = spawnActivatorVO
        };

        CCLevelEvent lev = new CCLevelEvent(CCLevelEventType.SpawnActivation, ccLevelEventVO);
        MMEventManager.TriggerEvent(lev);
    }
    
    private void AttackEnded()
    {
        Debug.Log("AttackEnded");
        if (DoneEvent != null) DoneEvent.Invoke();
    }

}
