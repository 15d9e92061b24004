// Scene `hazards`: a timed laser, a laser grid without emitters, an intermittent obstacle, a falling crate over a floor,
// a player-only DestroyOnCollide, two challenge traps with their restorer, an action counter fed by an action zone, a
// looping sound out of view, a picker smoke, random-sprite tiles, an alpha-threshold button, an alarm played on enable and
// the achievements rules asset.
using System.Collections.Generic;
using MoreMountains.CorgiEngine;
using PrileRel.Cybercity;
using Spine.Unity;
using UnityEngine;
using UnityEngine.UI;
using static Example.Build;

namespace Example
{
    public static partial class Scenes
    {
        /// <summary>The achievements rules asset: Unity loads it once and keeps it while the game runs.</summary>
        static CCAchievementsRules HazardsRules;

        [Scene("hazards")]
        static void Hazards()
        {
            Host.Describers.TryAdd(typeof(SkeletonAnimation), c => "anim=" + ((SkeletonAnimation)c).AnimationName);
            Host.Describers.TryAdd(typeof(_2dxFX_Smoke), c => "smoke=" + Host.Format(((_2dxFX_Smoke)c)._Value2));
            Host.Describers[typeof(CCTimedLaserEffects)] = c => HazardsSound(c.Get("laserAudioSource"));
            Host.Describers[typeof(CCLoopableSfx)] = c => HazardsSound(c.Get("audioSource"));
            Host.Describers[typeof(CCActionCounterPerformer)] = c => "remaining=" + c.Get("_remainingActions");
            Host.Describers[typeof(CCChallengeTrap)] = c => "drop=" + (((CCChallengeTrap)c).drop.DropEnabled ? "on" : "off");

            MainCamera();
            Player(-8, -3);
            var robot = Go("Robot", null, -8, 3);
            robot.Box(1, 2, false);
            robot.Add<Character>(c => c.CharacterType = Character.CharacterTypes.AI);

            // the laser: two emitters starting "ON", a beam to flip, its hitbox, 1 s a step, forever, with a looping hum
            var data = new Spine.SkeletonData { Name = "laser" };
            foreach (var (n, d) in new[] { ("ON", 1f), ("OFF", 1f), ("activate", 0.5f), ("deactivate", 0.5f) }) data.Animations.Add(new Spine.Animation(n, d));
            var asset = ScriptableObject.CreateInstance<SkeletonDataAsset>(); asset.name = "laser_SkeletonData"; asset.skeletonData = data;
            var laser = Go("Laser", null, -6, 2);
            var hitbox = laser.Box(0.5f, 3);
            var skeletons = new List<SkeletonAnimation>();
            foreach (var (n, y) in new[] { ("EmitterTop", 1.5f), ("EmitterBottom", -1.5f) })
                skeletons.Add(Go(n, laser.transform, 0, y).Add<SkeletonAnimation>(s => { s.skeletonDataAsset = asset; s.Set("_animationName", "ON"); }));
            var beam = Go("Beam", laser.transform);
            beam.Add<SpriteRenderer>(r => r.sprite = Sprite("laser_beam"));
            laser.Add<CCTimedLaserEffects>(l => l.Set("timeInterval", 1f).Set("loopTime", -1).Set("gameobjects", new List<GameObject> { beam })
                .Set("skeletons", skeletons).Set("colliders", new List<Collider2D> { hitbox }).Set("laserSfx", new AudioClip("sfx_laser_loop")));

            // a laser grid without emitters: only its beam flips, with the same hum
            var grid = Go("LaserGrid", null, -3, 1);
            var gridBeam = Go("GridBeam", grid.transform);
            gridBeam.Add<SpriteRenderer>(r => r.sprite = Sprite("laser_beam"));
            grid.Add<CCTimedLaserEffects>(l => l.Set("timeInterval", 1f).Set("loopTime", -1).Set("gameobjects", new List<GameObject> { gridBeam })
                .Set("skeletons", new List<SkeletonAnimation>()).Set("colliders", new List<Collider2D>()).Set("laserSfx", new AudioClip("sfx_laser_loop")));

            // an obstacle that flickers: 0.5 s, then 1 s, and again
            var obstacle = Go("Obstacle", null, -4, -3);
            obstacle.Add<SpriteRenderer>(r => r.sprite = Sprite("obstacle"));
            obstacle.Box(1, 2, false);
            obstacle.Add<CCIntermittentObstacle>(o => o.intervalSequence = new[] { 0.5f, 1f });

            // a crate that blinks away once it lands on the floor (Platforms layer)
            var floor = Go("Floor", null, 6, 1);
            floor.layer = LayerMask.NameToLayer(C.LAYER_PLATFORMS);
            floor.Add<SpriteRenderer>(r => r.sprite = Sprite("floor"));
            floor.Box(3, 0.5f, false);
            var crate = Go("Crate", null, 6, 4);
            crate.Add<SpriteRenderer>(r => r.sprite = Sprite("crate"));
            crate.Box(1, 1, false);
            crate.Add<Rigidbody2D>();
            crate.Add<CCOnFallDestroyer>();

            // a mine that only the player sets off: it hides itself
            var mine = Go("Mine", null, 4, -3);
            mine.Add<SpriteRenderer>(r => r.sprite = Sprite("mine"));
            mine.Box();
            mine.Add<DestroyOnCollide>(d => d.Set("destroyOnTags", new List<string> { "Player" })).Action.Wire(mine, "SetActive", false);

            // two challenge traps under their restorer; TrapA was disarmed (its drop is off)
            var traps = Go("Traps", null, -1, 3);
            foreach (var (n, x, on) in new[] { ("A", 0f, false), ("B", 2f, true) })
            {
                var trap = Go("Trap" + n, traps.transform, x, 0);
                var drop = Go("Drop" + n, trap.transform);
                drop.Box();
                var h = drop.Add<ItemDropHandler>(d => d.Set("_useCustomString", true).Set("_customItemId", "Connector").Set("_dropEnabled", on));
                trap.Add<CCChallengeTrap>(t => t.drop = h);
            }
            traps.Add<CCChallengeTrapRestorer>();

            // a counter of 3 that opens the gate; the action zone (player only, once) counts one
            var gate = Go("Gate", null, 8, -3);
            gate.Add<SpriteRenderer>(r => r.sprite = Sprite("gate"));
            gate.Box(0.5f, 2, false);
            var counter = Go("Counter").Add<CCActionCounterPerformer>(c => c.Set("_numActions", 3).Set("_action", new UnityEngine.Events.UnityEvent()));
            ((UnityEngine.Events.UnityEvent)counter.Get("_action")).Wire(gate, "SetActive", false);
            var zone = Go("ActionZone", null, 0, -3);
            zone.Box(2, 2);
            zone.Add<CCActionPerformerZone>(z => z.Set("_action", new UnityEngine.Events.UnityEvent()));
            ((UnityEngine.Events.UnityEvent)zone.GetComponent<CCActionPerformerZone>().Get("_action")).Wire(counter, "ActionPerformed");

            // a fan out of view whose hum loops while it is seen
            Go("Fan", null, 12, 0).Add<SpriteRenderer>(r => r.sprite = Sprite("fan")).gameObject
                .Add<CCLoopableSfx>(f => f.Set("sfx", new AudioClip("sfx_fan_loop")));

            // a picker's smoke that fades each time it is enabled
            var smoke = Go("PickerSmoke", null, 2, 4);
            smoke.Add<SpriteRenderer>(r => r.sprite = Sprite("smoke"));
            smoke.Add<_2dxFX_Smoke>();
            smoke.Add<CCItemPickerEnableAnimator>();

            // small behaviours: random tile sprites, a button that ignores clicks on its clear pixels, an alarm light
            for (int i = 0; i < 2; i++)
                Go("Tile" + (i + 1), null, -8 + i, 4).Add<SetRandomSpriteOnAwake>(s => s.Set("sprites", new[] { Sprite("tile_a"), Sprite("tile_b"), Sprite("tile_c") }));
            Go("MapButton", null, 7, 4).Add<Image>(im => im.sprite = Sprite("map_button")).gameObject.Add<UIAlphaThreshold>(u => u.minimumAlphaThreshold = 0.5f);
            var light = Go("AlarmLight", null, 2, -1);
            light.Add<SpriteRenderer>(r => r.sprite = Sprite("alarm_light"));
            light.SetActive(false);
            var alarm = Go("Alarm", null, 2, -1).Add<PlayActionOnEnable>();
            alarm.onEnableEvent.Wire(light, "SetActive", true);
            alarm.onDisableEvent.Wire(light, "SetActive", false);

            if (HazardsRules == null) { HazardsRules = ScriptableObject.CreateInstance<CCAchievementsRules>(); HazardsRules.name = "CCAchievementsRules"; }
            Resources.Register("Achievements/CCAchievementsRules", HazardsRules);
        }

        static string HazardsSound(object source) => source is AudioSource s && s != null ? "sound=" + (s.isPlaying ? "playing" : "stopped") : "";
    }
}
