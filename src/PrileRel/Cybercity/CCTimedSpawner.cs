/*
 * A timed spawner that limits how many objects it spawns per activation. The cap numSpawns is
 * drawn from [minSpawns, maxSpawns] on enable or by Initializzation, with spawnCount reset to
 * zero. Spawn does nothing unless SpawnEnabled has been set from outside. Each spawn takes a
 * pooled object, activates and revives it, plays optional effects, records the timestamp and moves
 * the object to the spawner. Reaching the cap turns SpawnEnabled off, so another batch needs
 * SpawnEnabled set again, and, when the count has reached the cap, RestSpawnCount or a larger
 * SetNumSpawns.
 */
using MoreMountains.CorgiEngine;
using MoreMountains.Tools;
using System;
using UnityEngine;
using PrileRel.Cybercity.Tools;

namespace PrileRel.Cybercity
{
    public class CCTimedSpawner : TimedSpawner
    {
        [ReadOnlyAttribute] public int numSpawns;
        [ReadOnlyAttribute] public int spawnCount;

        [Header("Spawn Events")]
        [SerializeField] [Header("Effects")] protected GameObject _spawnFx;
        [SerializeField] protected AudioClip _spawnSfx;

        [Header("Spawn Count")]
        public int minSpawns = 5;
        public int maxSpawns = 5;

        public bool SpawnEnabled { get; set; }

        protected virtual void OnEnable()
        {
            spawnCount = 0;
            // The int overload of Random.Range excludes its upper bound, hence the + 1. For
            // example, min 3 and max 5 yield 3, 4 or 5.
            numSpawns = UnityEngine.Random.Range(minSpawns, maxSpawns + 1);
        }

        public void Initializzation()
        {
            spawnCount = 0;
            numSpawns = UnityEngine.Random.Range(minSpawns, maxSpawns + 1);
        }

        protected override void Spawn()
        {
            // A disabled spawner or a reached cap skips the spawn without touching the timestamp.
            if (!SpawnEnabled || spawnCount >= numSpawns) return;

            GameObject nextGameObject = ObjectPooler.GetPooledGameObject();

            // mandatory checks
            if (nextGameObject == null) { return; }
            if (nextGameObject.GetComponent<MMPoolableObject>() == null)
            {
                // A pooled object without MMPoolableObject is treated as a setup error and throws.
                throw new Exception(gameObject.name + " is trying to spawn objects that don't have a PoolableObject component.");
            }

            // we activate the ennemy
            nextGameObject.gameObject.SetActive(true);

            // we set its components again (the enemy may be dead when we get it)
            nextGameObject.gameObject.GetComponentNoAlloc<MMPoolableObject>().TriggerOnSpawnComplete();

            if(_spawnFx != null)
            {
                GameObject instantiatedFx = Instantiate(_spawnFx);
                instantiatedFx.transform.position = this.transform.position;
            }

            // The sound plays only when the spawner's transform is visible to the camera; the
            // effect object plays regardless.
            if(_spawnSfx != null && GameUtils.IsElementVisibleByCamera(transform))
            {
                CCSoundManager.Instance.PlaySound(_spawnSfx, transform.position, false);
            }

            Health enemyHealth = nextGameObject.gameObject.GetComponentNoAlloc<Health>();
            if (enemyHealth != null)
            {
                // Revive resets pooled enemies that were returned dead.
                enemyHealth.Revive();
            }

            // we remember when we last spawned
            _lastSpawnTimestamp = Time.time;
            // The timestamp and the next interval are updated before counting, so they are reset
            // even on the spawn that hits the cap.
            DetermineNextFrequency();

            ++this.spawnCount;
            // For example, with numSpawns 3, the third spawn turns SpawnEnabled off.
            if(this.spawnCount >= this.numSpawns)
            {
                SpawnEnabled = false;
            }

            // The position is set last, after activation and revival.
            nextGameObject.transform.position = this.transform.position;
        }

        /// <summary>
        /// Reset the spawnCount to zero again.
        /// </summary>
        public void RestSpawnCount()
        {
            // SpawnEnabled is left off, so it must be set again before spawning resumes.
            this.spawnCount = 0;
        }

        public void SetNumSpawns(int i)
        {
            // This replaces the random cap but keeps spawnCount, so a value at or below the
            // current count stops further spawns.
            this.numSpawns = i;
        }
    }
}
