/*
 * Drives the boss scene and single AI decisions, asserting on log lines and object dumps. The two
 * scene tests chain Run.Scene with Run.More, so each later call acts on the state the earlier ones
 * left. The decision tests share Decision<T>, which resets the engine and builds a lone brain
 * object, then call Decide directly, advancing time with Engine.Run or Engine.Step where the
 * decision depends on elapsed time.
 */
using MoreMountains.Tools;
using PrileRel.Cybercity;
using PrileRel.Cybercity.Events;
using UnityEngine;
using Xunit;
using static Example.Build;

namespace Tests
{
    public class BossesTests
    {
        [Fact]
        public void MrSpamShieldsBlockDamageAndTheBotnetGrowsAsHisHealthFalls()
        {
            var o = Run.Scene("bosses", "wait 2.1", "call MrSpam Damage 50 Player 0 0", "show MrSpam");
            Assert.Contains("[brain] MrSpam -> Shield", o);
            // While shielded, the 50 damage leaves health at 300/300 and the Shield child at (-8,
            // 0.5) carries a collider; two seconds later the same child is dumped without one.
            foreach (var part in new[] { "trigger=ShieldOn", "health=300/300 invulnerable state=Shield\n  Shield (-8, 0.5) collider\n" }) Assert.Contains(part, o);
            o = Run.More("wait 2", "show MrSpam");
            foreach (var part in new[] { "trigger=ShieldOff", "health=300/300 state=Idle\n  Shield (-8, 0.5)\n" }) Assert.Contains(part, o);
            Assert.Contains("spawned=1/1", Run.More("wait 2.2", "show BotnetSpawner"));
            // 240/300 is 80 %: one bot; 237 is 79 %: two; 120 is 40 %: two; 117 is 39 %: three.
            foreach (var (damage, bots) in new[] { (60, 1), (3, 2), (117, 2), (3, 3) })
            {
                // Each round damages the boss, ends its current attack and waits 5.5 s, so the log
                // holds a fresh switch to Attack and the spawner's count for the new health share.
                o = Run.More($"call MrSpam Damage {damage} Player 0 0", "call MrSpam AttackEnded", "wait 5.5", "show BotnetSpawner");
                Assert.Contains("[brain] MrSpam -> Attack", o);
                Assert.Contains($"spawned={bots}/{bots}", o);
            }
            // Three kills match the three bots of the last round, after which the Firewall is
            // dumped as inactive.
            Assert.Contains("Firewall (inactive)", Run.More("call Spambot Kill", "call Spambot Kill", "call Spambot Kill", "show Firewall"));
        }

        [Fact]
        public void MrSpamLeavingTheShieldsBeforeTheBeamStartsPlaysNoBeam()
        {
            // Switching to Idle 2.1 s in, after the brain has entered Shield, must end the shield
            // phase before any beam_ entry reaches the log.
            var o = Run.Scene("bosses", "wait 2.1", "call MrSpam TransitionToState Idle", "wait 1");
            Assert.Contains("[brain] MrSpam -> Shield", o);
            Assert.DoesNotContain("beam_", o);
        }

        /// <summary>
        /// Each call resets the engine, so objects from earlier tests are not left behind, and puts
        /// the decision on the same object as its AIBrain, which the tests later reach through
        /// GetComponent&lt;AIBrain&gt;.
        /// </summary>
        static T Decision<T>() where T : AIDecision
        {
            Engine.Reset();
            var g = new GameObject("Brain");
            g.AddComponent<AIBrain>();
            return g.AddComponent<T>();
        }

        [Fact]
        public void CountIsFalseCountToTimesThenTrueOnceAndStartsOver()
        {
            // With countTo 2 the cycle is three calls long: two false, one true, then the count
            // restarts.
            var d = Decision<AIDecisionCount>().Set("countTo", 2);
            Assert.Equal(new[] { false, false, true, false, false, true }, new[] { d.Decide(), d.Decide(), d.Decide(), d.Decide(), d.Decide(), d.Decide() });
        }

        [Fact]
        public void DistanceRangeHonoursEachIntervalKindAtItsBoundsAndOutsideInverts()
        {
            var d = Decision<AIDecisionDistanceToTargetRange>();
            d.GetComponent<AIBrain>().Target = new GameObject("Target").transform;
            d.range = new Vector2(5, 8);
            var kinds = new[] { AIDecisionDistanceToTargetRange.RangeTypes.Closed, AIDecisionDistanceToTargetRange.RangeTypes.LeftOpen,
                AIDecisionDistanceToTargetRange.RangeTypes.RightOpen, AIDecisionDistanceToTargetRange.RangeTypes.Open };
            // The target sits at the origin, so (3, 4) is exactly 5, the lower bound, and (8, 0)
            // exactly 8, the upper: Closed takes both, LeftOpen only 8, RightOpen only 5, Open
            // neither; 6 is inside for all, 4.9 outside for all.
            foreach (var (x, y, expected) in new[] { (3f, 4f, new[] { true, false, true, false }), (8f, 0f, new[] { true, true, false, false }),
                (6f, 0f, new[] { true, true, true, true }), (4.9f, 0f, new[] { false, false, false, false }) })
            {
                d.transform.position = new Vector3(x, y, 0);
                for (int i = 0; i < 4; i++)
                {
                    d.intervalType = kinds[i]; d.outside = false;
                    Assert.True(expected[i] == d.Decide(), $"{x},{y} {kinds[i]}");
                    d.outside = true;
                    Assert.Equal(!expected[i], d.Decide());
                }
            }
            d.GetComponent<AIBrain>().Target = null;
            Assert.False(d.Decide()); // no target: false even when outside is set
        }

        [Fact]
        public void TimeSinceStateCountsOnlyOutsideTheNamedState()
        {
            var d = Decision<AIDecisionTimeSinceState>();
            d.state = "Shield"; d.AfterTimeMin = d.AfterTimeMax = 0.5f;
            var brain = d.GetComponent<AIBrain>();
            brain.States = new() { new AIState { StateName = "Shield" }, new AIState { StateName = "Idle" } };
            Engine.Run(1);
            Assert.False(d.Decide());
            brain.TransitionToState("Idle");
            Engine.Run(0.4f);
            Assert.False(d.Decide());
            // With min and max both 0.5, 0.4 + 0.12 = 0.52 s outside Shield passes the mark;
            // re-entering Shield turns it false after one step.
            Engine.Run(0.12f);
            Assert.True(d.Decide());
            brain.TransitionToState("Shield");
            Engine.Step();
            Assert.False(d.Decide());
        }

        [Fact]
        public void TimeQuestPassesOnceForEachMatchingEventOrAlwaysWhenSkipped()
        {
            var d = Decision<AIDecisionTimeQuest>().Set("_questId", "QueZ1Q1_02").Set("_eventType", CCQuestEventType.QuestStarts);
            MMEventManager.TriggerEvent(new CCQuestEvent(CCQuestEventType.QuestSucceeds, "QueZ1Q1_02"));
            MMEventManager.TriggerEvent(new CCQuestEvent(CCQuestEventType.QuestStarts, "QueZ1Q1_01"));
            Assert.False(d.Decide());
            MMEventManager.TriggerEvent(new CCQuestEvent(CCQuestEventType.QuestStarts, "QueZ1Q1_02"));
            MMEventManager.TriggerEvent(new CCQuestEvent(CCQuestEventType.QuestStarts, "QueZ1Q1_02"));
            // The succeeded event and the other quest's start are ignored; the two matching starts
            // together yield one true, and the next call is false again.
            Assert.True(d.Decide());
            Assert.False(d.Decide());
            d.Set("skipQuest", true);
            Assert.True(d.Decide() && d.Decide());
        }
    }
}
