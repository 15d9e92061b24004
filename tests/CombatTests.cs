/*
 * Runs the combat scene to check enemy stats, shot damage with ammo, kit and armor factors, death
 * effects and the kill counter that opens the door. Some tests script the player through Run.More;
 * others call Health.Damage directly on objects found with Host.Find to isolate the arithmetic.
 * Damage results are whole numbers, with fractions dropped before armor is subtracted.
 */
using System.Linq;
using Example;
using MoreMountains.CorgiEngine;
using MoreMountains.Tools;
using PrileRel.Cybercity;
using PrileRel.Cybercity.Events;
using UnityEngine;
using UnityEngine.Events;
using Xunit;

namespace Tests
{
    public class CombatTests
    {
        /// <summary>
        /// Each shot is a ShootStart followed by 0.4 s, so n shots take n x 0.4 s.
        /// </summary>
        static string[] Shots(int n) => Enumerable.Range(0, n).SelectMany(_ => new[] { "call Player ShootStart", "wait 0.4" }).ToArray();
        static Health H(string name) => Host.Find(name, false).GetComponent<Health>();

        [Fact]
        public void ShotsKillBothEnemiesAndTheCounterOpensTheDoor()
        {
            var o = Run.Scene("combat", "wait 1", "show");
            // The regex accepts a walk speed from 1.7 up to just under 2.4, not a single value.
            Assert.Matches(@"Robot \(2, 0\) .*health=30/30 .*robot_guard robot armor=2 walk=(1\.[789]\d*|2(\.[0-3]\d*)?) melee=10 state=Idle", o);
            Assert.Matches(@"Thug \(-14, 0\) .*health=40/40 .*thug human armor=1 walk=(1\.[6-9]\d*|2) melee=15 state=Idle", o);
            Assert.Contains("robot_sentry robot armor=3 walk=1.5 melee=12", o);    // no walk speed in its data: the prefab's
            o = Run.More("call Player ShootStart", "wait 0.08", "show EmpShot", "wait 0.04", "show EmpShot", "wait 0.8", "show Robot");
            Assert.True(o.IndexOf("EmpShot (inactive)") < o.IndexOf("EmpShot (-5.2, 0.2) trigger"));   // it leaves after SpawnDelay
            Assert.Contains("health=22/30", o);                                   // (7 x 1.5 = 10) - 2
            // 22 health minus 8 a shot drops to -2 on the third, killing Robot; the door keeps its
            // collider since only one of two enemies is dead.
            o = Run.More(Shots(3).Concat(new[] { "show Door", "wait 2.5", "show Robot" }).ToArray());
            Assert.Contains("[event] CCCharacterEvent EventType=Death Character=Robot", o);
            Assert.Contains("Door (10, 0) collider", o);
            Assert.Contains("Robot (inactive)", o);
            // Facing the other way, Thug at 40 health loses 2 a shot, (7 x 0.5 = 3) - 1, so the
            // twentieth shot kills it.
            o = Run.More(new[] { "call Player Flip" }.Concat(Shots(20)).Concat(new[] { "wait 0.5", "show Door" }).ToArray());
            Assert.Contains("Death Character=Thug", o);
            Assert.DoesNotContain("Door (10, 0) collider", o.Substring(o.IndexOf("Door (")));
        }

        [Fact]
        public void DeadEnemyBlinksOutBeforeItGoes()
        {
            var o = Run.Scene("combat", "wait 1.5", "call Robot Kill", "show Robot", "wait 1.8", "show Robot", "wait 0.3", "show Robot");
            // Splitting on "Robot (" puts each dump in its own piece after the leading text, in
            // order: just killed, 1.8 s later, 0.3 s after that.
            var shows = o.Split("Robot (");
            Assert.Contains("EnemyDeathEffect(Clone)", shows[1]);
            Assert.Contains("alpha=1.00", shows[1]);
            Assert.Contains("alpha=0.00", shows[2]);
            Assert.StartsWith("inactive)", shows[3]);
        }

        [Fact]
        public void ArmorSubtractsAfterTheAmmoAndKitFactors()
        {
            Run.Scene("combat");
            var shot = Host.Find("EmpShot", false);
            shot.GetComponent<DamageOnTouch>().Owner = Host.Find("Player", false);   // as the weapon does when it fires it
            H("Robot").Damage(7, shot, 0, 0);
            H("Thug").Damage(7, shot, 0, 0);
            H("SpamTurret").Damage(7, shot, 0, 0);                                   // a prop: no ammo or kit factor
            // Robot 30 - 8 = 22, Thug 40 - ((7 x 0.5 = 3) - 1) = 38.
            Assert.Equal((22, 38, 6), (H("Robot").CurrentHealth, H("Thug").CurrentHealth, H("SpamTurret").CurrentHealth));
            H("Robot").Damage(7, Host.Find("Player", false), 0, 0);                 // no DamageOnTouch: the raw damage
            // 22 - (7 - 2) = 17.
            Assert.Equal(17, H("Robot").CurrentHealth);

            Run.More("call Player UseKit Tech");
            H("Robot").Damage(7, shot, 0, 0);                                        // 7 x 1.5 = 10, x 1.5 = 15, - 2
            H("Thug").Damage(7, shot, 0, 5f);                                        // 7 x 0.5 = 3, x 0.5 = 1, - 1: absorbed
            Assert.Equal((4, 38), (H("Robot").CurrentHealth, H("Thug").CurrentHealth));
            H("Thug").Damage(20, shot, 0, 0);                                        // the absorbed hit left no invincibility
            // 20 x 0.5 = 10, x 0.5 = 5, - 1 = 4, so 38 drops to 34.
            Assert.Equal(34, H("Thug").CurrentHealth);
        }

        [Fact]
        public void KillIsCountedOnceAtZeroHealthAndTheActionRunsAtExactlyTheCount()
        {
            Run.Scene("combat");
            // Tallies how often the counter's private _action fires, hooked up through the Get
            // helper.
            int runs = 0;
            ((UnityEvent)Host.Find("KillCounter", false).GetComponent<CCKillCounter>().Get("_action")).AddListener(() => runs++);
            var thug = Host.Find("Thug", false).GetComponent<Character>();
            MMEventManager.TriggerEvent(new CCCharacterEvent(CCCharacterEventType.Death, thug));   // a living enemy: not counted
            var o = Run.More("call Robot Kill", "call Robot Kill", "call SpamTurret Kill");
            // Robot's second Kill and the SpamTurret log no further death event.
            Assert.Single(o.Split('\n'), l => l.Contains("CCCharacterEvent"));              // one death a kill, none without a Character
            Assert.Equal(0, runs);
            Run.More("call Thug Kill");
            // Thug's death is the second counted kill and runs the action.
            Assert.Equal(1, runs);
            MMEventManager.TriggerEvent(new CCCharacterEvent(CCCharacterEventType.Death, thug));   // a third count: no second run
            Assert.Equal(1, runs);
            Assert.DoesNotContain("collider", Run.More("show Door"));
        }
    }
}
