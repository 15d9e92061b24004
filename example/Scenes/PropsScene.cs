// Scene `props`: level objects that move or animate on cue: a delivery drone bringing a bobbing pack above the player,
// a path-moving platform, a holo terminal, a quest door, a workstation, a fading silhouette and a weather sky plane.
using System.Linq;
using DigitalRuby.WeatherMaker;
using MoreMountains.Tools;
using PrileRel.Cybercity;
using PrileRel.Cybercity.Props;
using Spine;
using Spine.Unity;
using UnityEngine;
using static Example.Build;

namespace Example
{
    public static partial class Scenes
    {
        /// <summary>
        /// Helpers for the props scene: skeleton data, number formatting, the animation describer
        /// and the drone arms.
        /// </summary>
        static class Props
        {
            /// <summary>A skeleton data asset: slots written "slot:attachment,attachment" (the first is the setup pose's),
            /// and its animations, one second long.</summary>
            public static SkeletonDataAsset Skeleton(string name, string[] animations, params string[] slots)
            {
                var data = new SkeletonData { Name = name };
                for (int i = 0; i < slots.Length; i++)
                {
                    // "head:cap,hair" gives slot 0 named head with setup attachment cap, and
                    // registers both cap and hair in the default skin. A string without ':' throws
                    // on parts[1].
                    var parts = slots[i].Split(':'); var atts = parts[1].Split(',');
                    data.Slots.Add(new SlotData(i, parts[0], atts[0]));
                    foreach (var a in atts) data.DefaultSkin.SetAttachment(i, a, new Attachment(a));
                }
                // Every animation is given a duration of 1 second.
                foreach (var a in animations) data.Animations.Add(new Spine.Animation(a, 1f));
                var asset = ScriptableObject.CreateInstance<SkeletonDataAsset>();
                asset.name = name; asset.skeletonData = data;
                return asset;
            }

            /// <summary>
            /// Formats with at most two decimals in invariant culture: 40 becomes "40", 0.333
            /// becomes "0.33", and a dot is always used.
            /// </summary>
            public static string F(float v) => v.ToString("0.##", System.Globalization.CultureInfo.InvariantCulture);

            public static string Anim(SkeletonAnimation s)
            {
                // Reads track 0 only. If there is no AnimationState or no entry on track 0, the
                // result is "anim=none".
                var e = s.AnimationState?.GetCurrent(0);
                return e == null ? "anim=none" : $"anim={e.Animation.Name}{(e.Loop ? " (loop)" : "")}";
            }

            public static TweenRotation Arm(string name, Transform drone, float x, float angle)
            {
                // The arm rotates to the given z angle in 0.3 s. It starts disabled until enabled.
                var arm = Go(name, drone, x, 0).Add<TweenRotation>(t => { t.to = new Vector3(0, 0, angle); t.duration = 0.3f; });
                arm.enabled = false;
                return arm;
            }
        }

        [Scene("props")]
        static void PropsLevel()
        {
            // DeltaAngle(0, z) maps 320° to -40, so closed arms read "arms=0/0" and open arms read
            // "arms=-40/40".
            Host.Describers[typeof(CCDeliveryDrone)] = c => "arms=" + string.Join("/", new[] { "tweenOpenLeftArm", "tweenOpenRightArm" }
                .Select(f => Props.F(Mathf.DeltaAngle(0, ((Component)c.Get(f)).transform.localEulerAngles.z))));
            Host.Describers[typeof(CCPathMovement)] = c => "moving=" + ((CCPathMovement)c).CanMove;
            Host.Describers[typeof(CCEJHoloTerminalController)] = c => "holos=" + string.Join("/", new[] { "_holo1", "_holo2", "_holoEJ" }
                .Select(f => Props.F(((GameObject)c.Get(f)).transform.localScale.x)));
            Host.Describers[typeof(SkeletonAnimation)] = c => Props.Anim((SkeletonAnimation)c);
            Host.Describers[typeof(SkeletonAnimator)] = c =>
            {
                var s = (SkeletonAnimator)c; var sk = s.skeleton;
                // Lists each slot's current attachment name; for the man skeleton in setup pose
                // this gives "cap,coat".
                return sk == null ? "skeleton=none" : $"skeleton={s.skeletonDataAsset.name} alpha={Props.F(sk.A)} slots="
                    + string.Join(",", sk.Slots.Select(sl => sl.Attachment?.Name));
            };
            Host.Describers[typeof(WeatherMakerSkyPlaneScript)] = c =>
            {
                var m = ((WeatherMakerSkyPlaneScript)c).MeshRenderer.sharedMaterial;
                // Returns "sky=not updated" until the material has the camera-position property.
                if (!m.HasProperty("_WeatherMakerSkyCameraPosition")) return "sky=not updated";
                var p = m.GetVector("_WeatherMakerSkyCameraPosition");
                return $"sky tint={m.GetColor("_WeatherMakerSkyTintColor")} exposure={Props.F(m.GetFloat("_WeatherMakerSkyExposure"))} camera=({Props.F(p.x)}, {Props.F(p.y)})";
            };

            MainCamera(4, 3, 8);
            // The level spans x -10..30 and y -3..13: deliveries come in at its top right corner and leave at its top left.
            Go("LevelManager").Add<CCLevelManager>(m => { m.LevelId = "Z1Q1"; m.LevelBounds = new Bounds(new Vector3(10, 5, 0), new Vector3(40, 16, 0)); });
            Player(4, 0);

            // The particles every picker gets, and the pack a drone delivers (the template ShipNewDelivery is given).
            Prefab("CCItemPickerParticles", "Items/CCItemPickerParticles").Add<ParticleSystem>();
            var pack = Prefab("Pack", "Pack");
            pack.Box(0.8f, 0.8f);
            pack.Add<SpriteRenderer>(r => r.sprite = Sprite("delivery_pack"));
            // The pack bobs up and down with a movement duration of 0.5 s.
            pack.Add<CCPickerUpDownMover>(m => m.Set("_movementDuration", 0.5f));

            // The drone: it flies in to above the player, waits, opens its arms to drop the pack, then flies out.
            var drone = Prefab("DeliveryDrone");
            drone.Add<SpriteRenderer>(r => r.sprite = Sprite("drone"));
            // Enter and exit are two TweenPosition components on the same object, told apart only
            // by the references passed below. Both last 2 s and start disabled.
            var enter = drone.AddComponent<TweenPosition>(); enter.duration = 2f; enter.enabled = false;
            var exit = drone.AddComponent<TweenPosition>(); exit.duration = 2f; exit.enabled = false;
            var left = Props.Arm("LeftArm", drone.transform, -0.4f, -40);
            var right = Props.Arm("RightArm", drone.transform, 0.4f, 40);
            var lodging = Go("Lodging", drone.transform, 0, -0.6f);
            var dd = drone.Add<CCDeliveryDrone>(d => d.Set("playerTag", "Player").Set("lodging", lodging.transform).Set("tweenEnter", enter)
                .Set("tweenExit", exit).Set("tweenOpenLeftArm", left).Set("tweenOpenRightArm", right));
            // When the enter tween finishes it calls DestinationReached; when the exit tween
            // finishes it calls ExitDone.
            enter.onFinished.Wire(dd, "DestinationReached");
            exit.onFinished.Wire(dd, "ExitDone");
            Go("DronesManager").Add<CCDeliveryDronesManager>(m => m.Set("DeliveryDrone", drone));

            // A platform that carries the player once from its start to 4 units right, at 2 units a second.
            var platform = Go("Platform", null, -6, -2);
            // This box is created with false as its third argument, unlike the pickups' boxes.
            platform.Box(3, 0.5f, false);
            platform.Add<CCPathMovement>(p =>
            {
                // OnlyOnce stops at the last point; 4 units at 2 units per second takes 2 s, and
                // the goal counts as reached within 0.05 units.
                p.CycleOption = MMPathMovement.CycleOptions.OnlyOnce; p.MovementSpeed = 2f; p.MinDistanceToGoal = 0.05f;
                p.PathElements.Add(new MMPathMovementElement { PathElementPosition = Vector3.zero });
                p.PathElements.Add(new MMPathMovementElement { PathElementPosition = new Vector3(4, 0, 0) });
            });

            var terminal = Go("HoloTerminal", null, 12, 0);
            // Places each holo 1.5 units above the terminal at scale (s, s, 1), with a sprite
            // named after its lowercased name, for example "holo1".
            GameObject Holo(string name, float x, float scale) { var h = Go(name, terminal.transform, x, 1.5f); h.transform.localScale = new Vector3(scale, scale, 1); h.Add<SpriteRenderer>(r => r.sprite = Sprite(name.ToLower())); return h; }
            var holo1 = Holo("Holo1", -1, 1f); var holo2 = Holo("Holo2", 1, 0.8f); var holoEJ = Holo("HoloEJ", 0, 1.5f);
            terminal.Add<CCEJHoloTerminalController>(t => t.Set("_holo1", holo1).Set("_holo2", holo2).Set("_holoEJ", holoEJ));

            var door = Go("QuestDoor", null, 16, 0);
            var doorCollider = door.Box(1, 3, false);
            // The door holo has one slot, holo, and two animations, on and loop.
            var doorHolo = Go("DoorHolo", door.transform).Add<SkeletonAnimation>(s => s.skeletonDataAsset = Props.Skeleton("door_holo", new[] { "on", "loop" }, "holo:holo"));
            door.Add<CCQuestDoor>(d => d.Set("_doorCollider", doorCollider).Set("_holoFX", doorHolo));

            var workstation = Go("Workstation", null, 20, 0);
            // Set returns the SkeletonAnimation, so skeletonDataAsset is assigned on the same
            // object after _animationName.
            workstation.Add<SkeletonAnimation>(s => s.Set("_animationName", "idle").skeletonDataAsset = Props.Skeleton("workstation", new[] { "idle", "working", "broken" }, "screen:screen"));
            workstation.Add<CCWorkstationChangeAnimation>();

            var silhouette = Go("Silhouette", null, 24, 0);
            silhouette.Add<SkeletonAnimator>();
            // The fade time is bounded between 3 and 4 s, and the silhouette uses one of two
            // skeletons, each with two attachment options per slot.
            silhouette.Add<CCSilhouetteCharacter>(s => s.Set("_minFadeTime", 3f).Set("_maxFadeTime", 4f).Set("_dataAssets", new[]
            {
                Props.Skeleton("silhouette_man", new[] { "walk" }, "head:cap,hair", "body:coat,jacket"),
                Props.Skeleton("silhouette_woman", new[] { "walk" }, "head:bun,hat", "body:dress,suit"),
            }));

            var sky = Go("SkyPlane", null, 4, 10);
            sky.Add<MeshRenderer>(r => r.sharedMaterial = new Material { name = "SkyPlaneMaterial" });
            var profile = ScriptableObject.CreateInstance<WeatherMakerSkyProfileScript>();
            // The tint and exposure set here are what the sky describer reads back from the
            // material.
            profile.name = "NightSkyProfile"; profile.SkyTintColor = new Color(0.2f, 0.1f, 0.4f, 1f); profile.SkyExposure = 0.6f;
            sky.Add<WeatherMakerSkyPlaneScript>(s => s.SkyPlaneProfile = profile);
        }
    }
}
