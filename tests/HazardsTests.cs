/*
 * Checks the hazard objects of the "hazards" scene by scripting them with commands and searching
 * the text that comes back. Each test loads the scene with Run.Scene and sends later commands
 * through Run.More, so the waits add up: a time quoted below is the sum of the waits before a
 * show. The last test does not read output; it loads the achievement rules asset and asks the
 * event manager about its listeners.
 */
using MoreMountains.CorgiEngine;
using MoreMountains.Tools;
using PrileRel.Cybercity;
using PrileRel.Cybercity.Events;
using UnityEngine;
using Xunit;

namespace Tests
{
    public class HazardsTests
    {
        [Fact]
        public void LaserFlipsEachSecondUntilStoppedAndDisabled()
        {
            // At 0.98 s the laser is already in its off phase: its sound is stopped, both emitters
            // play their deactivate animation and no Beam is listed.
            var o = Run.Scene("hazards", "wait 0.98", "show Laser");
            Assert.Contains("Laser (-6, 2) sound=stopped\n  EmitterTop (-6, 3.5) anim=deactivate\n  EmitterBottom (-6, 0.5) anim=deactivate\n", o);
            Assert.DoesNotContain("Beam", o);
            // At 1.58 s the emitter has settled on OFF, while LaserGrid, which has no emitters, is
            // already playing.
            o = Run.More("wait 0.6", "show EmitterTop", "show LaserGrid");
            Assert.Contains("anim=OFF", o);
            Assert.Contains("LaserGrid (-3, 1) sound=playing\n", o);                   // no emitters to read: switching on
            // At 2.08 s the laser is on again, with its trigger, its sound and the Beam child.
            o = Run.More("wait 0.5", "show Laser");
            Assert.Contains("Laser (-6, 2) trigger sound=playing\n  EmitterTop (-6, 3.5) anim=activate", o);
            Assert.Contains("Beam (-6, 2) sprite=laser_beam", o);
            // After StopEffect the laser is still on 3 s later, past the points where it would
            // have flipped; the listing changes only after DisableEffect.
            o = Run.More("call Laser StopEffect", "wait 3", "show Laser", "call Laser DisableEffect", "wait 1", "show Laser");
            Assert.Contains("Laser (-6, 2) trigger sound=playing\n  EmitterTop (-6, 3.5) anim=ON", o);
            // The pattern is anchored at the end, so the last listing must be the Laser line with
            // no trigger flag and any sound state, followed only by its Beam child.
            Assert.Matches("Laser \\(-6, 2\\) sound=\\w+\n  Beam \\(-6, 2\\) sprite=laser_beam\n$", o);
        }

        [Fact]
        public void CounterActsOnTheThirdActionOnlyAndTheZoneCountsThePlayerOnce()
        {
            // The Robot enters the zone first, then the Player enters, leaves and enters again;
            // remaining=2 means the count fell once from 3, for the player only.
            var o = Run.Scene("hazards", "move Robot 0 -3", "move Player 0 -3", "move Player -8 -3", "move Player 0 -3", "show Counter", "call Counter ActionPerformed", "show Gate");
            Assert.Contains("remaining=2", o);
            Assert.Contains("Gate (8, -3) sprite=gate collider", o);
            // The second ActionPerformed takes the count from 1 to 0 and the gate goes inactive.
            Assert.Contains("Gate (inactive)", Run.More("call Counter ActionPerformed", "show Gate"));
            // With the gate switched back on, a further action leaves it standing: the counter
            // acts when it reaches zero and not after.
            Assert.Contains("Gate (8, -3)", Run.More("call Gate SetActive true", "call Counter ActionPerformed", "show Gate"));
        }

        [Fact]
        public void ObstacleFlipsAfterHalfASecondThenOneSecondInTurn()
        {
            // flips at 0.5, 1.5, 2, 3 s: looked at between them
            var o = Run.Scene("hazards", "wait 0.28", "show Obstacle", "wait 0.4", "show Obstacle", "wait 0.7", "show Obstacle", "wait 0.2", "show Obstacle",
                "wait 0.3", "show Obstacle", "wait 0.2", "show Obstacle", "wait 0.8", "show Obstacle", "wait 0.2", "show Obstacle");
            // Splitting on the obstacle's line prefix and dropping the text before the first match
            // leaves one piece per show, mapped to C when it starts with collider, else H. Traced:
            // 0.28 C, 0.68 H, 1.38 H, 1.58 C, 1.88 C, 2.08 H, 2.88 H, 3.08 C, one flip between
            // each pair.
            Assert.Equal("C H H C C H H C", string.Join(" ", System.Array.ConvertAll(o.Split("Obstacle (-4, -3) sprite=obstacle ")[1..], x => x.StartsWith("collider") ? "C" : "H")));
        }

        [Fact]
        public void CrateBlinksAwayOnlyAfterLandingOnAPlatform()
        {
            // On the floor at (8, -2) the crate keeps its collider for 2 s; at (6, 1.7) it loses
            // it, 1.46 s later its alpha is below 1, and 0.3 s after that it no longer exists.
            var o = Run.Scene("hazards", "move Crate 8 -2", "wait 2", "show Crate", "move Crate 6 1.7", "show Crate", "wait 1.46", "show Crate", "wait 0.3", "show Crate");
            Assert.Contains("Crate (8, -2) sprite=crate collider\n", o);
            Assert.Contains("Crate (6, 1.7) sprite=crate\n", o);
            Assert.Contains("color=RGBA(1.00, 1.00, 1.00, 0.", o);
            Assert.Contains("no object named Crate", o);
        }

        [Fact]
        public void MineGoesOffForThePlayerTagOnly()
        {
            // A Robot on the mine leaves it armed as a trigger.
            Assert.Contains("Mine (4, -3) sprite=mine trigger", Run.Scene("hazards", "move Robot 4 -3", "show Mine"));
            Assert.Contains("Mine (inactive)", Run.More("move Player 4 -3", "show Mine"));
        }

        [Fact]
        public void RestoreTrapsRestoresOnlyTrapsWhoseDropIsOff()
        {
            // DropB is the only drop switched off before RestoreTraps, so TrapB is the trap to be
            // restored.
            var o = Run.Scene("hazards", "call DropB SetActive false", "call Traps RestoreTraps", "show Traps");
            Assert.Contains("TrapA (-1, 3) drop=on\n    DropA (-1, 3) trigger\n  TrapB (1, 3) drop=on\n", o);
            // Only the text from the Traps listing on is searched.
            Assert.DoesNotContain("DropB", o.Substring(o.IndexOf("Traps (")));
        }

        [Fact]
        public void FanHumsWhileItIsInView()
        {
            var o = Run.Scene("hazards", "show Fan", "move Fan 7 0", "show Fan", "move Fan 12 0", "show Fan");
            // The four pieces must be contiguous: no sound state at (12, 0), the loop sound
            // starting when the fan moves to (7, 0), and stopping on the way back.
            Assert.Contains("Fan (12, 0) sprite=fan\n[sound] sfx_fan_loop (loop)\nFan (7, 0) sprite=fan sound=playing\nFan (12, 0) sprite=fan sound=stopped", o);
        }

        [Fact]
        public void AchievementRulesListenWhileLoadedAndIgnoreOtherCharacters()
        {
            Run.Scene("hazards");
            var rules = Resources.Load<CCAchievementsRules>("Achievements/CCAchievementsRules");
            Assert.True(MMEventManager.HasListener<CCQuestEvent>(rules) && MMEventManager.HasListener<MMGameEvent>(rules));
            var robot = Example.Host.Find("Robot", true).GetComponent<Character>();
            MMEventManager.TriggerEvent(new MMCharacterEvent(robot, MMCharacterEventTypes.Respawn));   // stops at the player check
            MMEventManager.TriggerEvent(new PickableItemEvent(null));   // no item: ignored
            // Destroying the asset must unregister it from both event types.
            Object.DestroyImmediate(rules);
            Assert.False(MMEventManager.HasListener<CCQuestEvent>(rules) || MMEventManager.HasListener<MMGameEvent>(rules));
        }
    }
}
