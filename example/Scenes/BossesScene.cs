// Scene `bosses`: Mr Spam (shields, botnet attack through a timed spawner, kill-spawn counter), Asterio (chase with ledge
// check, charge fist, floor punch), Lady Ransom (attack by chance, self-destruct) and a gatekeeper whose brain waits for a
// dialogue and a quest. Each brain with a CCAIBrainDebugger prints its state as it changes.
using System.Collections.Generic;
using System.Linq;
using MoreMountains.CorgiEngine;
using MoreMountains.Tools;
using PrileRel.Cybercity;
using PrileRel.Cybercity.Events;
using UnityEngine;
using UnityEngine.Events;
using static Example.Build;

namespace Example
{
    public static partial class Scenes
    {
        static class Bosses
        {
            static readonly Dictionary<AIBrain, string> seen = new Dictionary<AIBrain, string>();
            static bool hooked;

            static T New<T>(GameObject g, System.Action<T> init = null) where T : Component { var c = g.AddComponent<T>(); init?.Invoke(c); return c; }
            static AIAction[] A(params AIAction[] a) => a;
            static AIState State(string name, AIAction[] actions, params AITransition[] t) => new AIState { StateName = name, Actions = actions.ToList(), Transitions = t.ToList() };
            static AITransition To(AIDecision d, string trueState, string falseState = null) => new AITransition { Decision = d, TrueState = trueState, FalseState = falseState };
            static UnityEvent Event(Object target, string method, params object[] args) { var e = new UnityEvent(); e.Wire(target, method, args); return e; }
            static GameObject Solid(string name, float x, float y, float w, float h, string layer = "Default") { var g = Go(name, null, x, y); g.layer = LayerMask.NameToLayer(layer); g.Box(w, h, false); return g; }
            static GameObject Body(string name, float x, float y, float w, float h) { var g = Solid(name, x, y, w, h); g.Add<Animator>(); return g; }

            [Scene("bosses")]
            static void Level()
            {
                if (!CCGameDataManagementToolbox.Instance.Initialized) CCGameDataManagementToolbox.Instance.Init(); // the game loads its data at startup
                if (!hooked)
                {
                    hooked = true; // the inspector's view of the brains: a line when one changes state
                    Engine.PerFrame += () =>
                    {
                        foreach (var b in Object.FindObjectsOfType<CCAIBrainDebugger>().Select(d => d.GetComponent<AIBrain>()))
                            if (b.CurrentState != null && (!seen.TryGetValue(b, out var old) || old != b.CurrentState.StateName))
                                System.Console.WriteLine($"[brain] {b.name} -> {seen[b] = b.CurrentState.StateName}");
                    };
                }
                Host.Describers[typeof(CCAIBrainDebugger)] = c => { var b = c.GetComponent<AIBrain>(); return "state=" + b.CurrentState?.StateName + (b.BrainActive ? "" : " (brain off)"); };
                Host.Describers[typeof(Health)] = c => { var h = (Health)c; return $"health={h.CurrentHealth}/{h.MaximumHealth}" + (h.Invulnerable ? " invulnerable" : ""); };
                Host.Describers[typeof(Animator)] = c =>
                {
                    var a = (Animator)c; var on = a.values.Where(v => v.Value is bool b && b && !a.triggers.Contains(v.Key)).Select(v => v.Key).ToList();
                    return c.GetComponent<AIBrain>() == null ? null : ((on.Count > 0 ? "anim=" + Host.Format(on) + " " : "") + (a.triggers.Count > 0 ? "trigger=" + a.triggers.Last() : "")).TrimEnd();
                };
                Host.Describers[typeof(CCTimedSpawner)] = c => { var s = (CCTimedSpawner)c; return $"spawned={s.spawnCount}/{s.numSpawns}" + (s.SpawnEnabled ? " enabled" : ""); };
                Host.Describers[typeof(CCKillSpawnCounter)] = c => $"kills={c.Get("_killCount")}/{c.Get("_killNumber")}";

                MainCamera(0, 0, 8);
                Go("LevelManager").Add<CCLevelManager>(m => m.LevelId = "Z1Q5");
                var player = Player(0, 0);
                player.Add<Health>(h => { h.InitialHealth = h.MaximumHealth = 100; h.DestroyOnDeath = false; });
                Solid("Ground", -11, -1.5f, 38, 1, C.LAYER_PLATFORMS);
                Solid("Ledge", 18, -1.5f, 12, 1, C.LAYER_PLATFORMS);

                // Mr Spam: shields up for 2 s after 2 s away from them, every second turn the botnet attack instead.
                var spawner = Go("BotnetSpawner", null, -5, 0);
                spawner.tag = C.TAG_BOSS_ENVIRONMENT;
                var bot = Prefab("Spambot");
                bot.Box(1, 1, false);
                bot.Add<CCEnemyCharacter>(e => e.Set("_enemyId", "spambot"));
                bot.Add<CCHealth>();
                bot.Add<MMPoolableObject>();
                spawner.Add<MMMultipleObjectPooler>(p => p.Pool.Add(new MMMultipleObjectPoolerObject { GameObjectToPool = bot, PoolSize = 3 }));
                var spawnerC = spawner.Add<CCTimedSpawner>(s => { s.MinFrequency = s.MaxFrequency = 0.5f; s.minSpawns = s.maxSpawns = 1; });
                var firewall = Solid("Firewall", -3, 0, 0.5f, 4);
                Go("KillSpawnCounter").Add<CCKillSpawnCounter>(k => k.Set("_spawner", spawnerC).Set("_killNumber", 3).Set("_action", Event(firewall, "SetActive", false)));

                var spam = Body("MrSpam", -8, 0.5f, 2, 3);
                spam.Add<CCBossCharacter>(b => b.Set("_bossId", "mrspam"));
                var spamHealth = spam.Add<CCArmoredHealth>(h => h.HitSfxList = new[] { new AudioClip("spam_hit") });
                var shield = Go("Shield", spam.transform).Box(3, 4, false);
                var spamBrain = spam.Add<AIBrain>();
                spam.Add<CCAIBrainDebugger>();
                var attack = spam.Add<CCSpamBossBotnetAttack>(a => a.Set("armoredHealth", spamHealth).Set("activateSpawnerEventName", "BotnetSpawner"));
                var done = New<AIDecisionUnityEvent>(spam);
                attack.Set("DoneEvent", Event(done, "Trigger"));
                var idle = New<AIActionDoNothing>(spam);
                spamBrain.States = new List<AIState> {
                    State("Idle", A(idle), To(New<AIDecisionTimeSinceState>(spam, d => d.state = "Shield"), "Choose")),
                    State("Choose", A(idle), To(New<AIDecisionCount>(spam, d => d.Set("countTo", 1)), "Attack", "Shield")),
                    State("Shield", A(New<AIActionMrSpamActivateShields>(spam, a => { a.shieldCollider = shield; a.shieldOnParameter = "ShieldOn"; a.shieldOffParameter = "ShieldOff";
                        a._beamOnSfx = new AudioClip("beam_on"); a._beamLoopSfx = new AudioClip("beam_loop"); })), To(New<AIDecisionTimeInState>(spam), "Idle")),
                    State("Attack", A(New<AIActionPlaySoundEffect>(spam, a => a.Set("clip", new AudioClip("botnet_call"))),
                        New<AIActionUnityEvent>(spam, a => a.ActivateEvent = Event(attack, "StartAttack"))), To(done, "Idle")),
                };

                // Asterio: walks toward the player (not off a ledge), then by chance charges (the fist ends it on a hit, or
                // stuns him on a wall) or punches the floor.
                var ast = Body("Asterio", 18, 0, 1, 2);
                ast.Add<CCHealth>(h => { h.InitialHealth = h.MaximumHealth = 150; h.DestroyOnDeath = false; });
                ast.Add<CorgiController>(c => c.PlatformMask = LayerMask.GetMask(C.LAYER_PLATFORMS));
                ast.Add<CharacterHorizontalMovement>(m => m.WalkSpeed = 2);
                var zone = Prefab("AsterioSpawnZone");
                zone.Box(2, 2);
                zone.Add<SpriteRenderer>(r => r.sprite = Sprite("spawn_zone"));
                ast.Add<CCAsterioCharacter>(a => a.Set("_asterioType", AsterioType.Normal).Set("_spawnZonePrefab", zone).Set("_normalSizeParameter", "Normal")
                    .Set("_bigSizeParameter", "Big").Set("_forceWalkingDisabledParameter", "WalkingDisabled"));
                var fist = Go("ChargeFist", ast.transform, 1.1f, 0.5f);
                var punch = Go("FloorPunch", ast.transform, 1.5f, -0.75f);
                foreach (var part in new[] { fist, punch })
                {
                    part.Box(1, 0.5f).enabled = false;
                    part.Add<DamageOnTouch>(d => { d.Owner = ast; d.DamageCaused = 10; d.TargetLayerMask = LayerMask.GetMask(C.LAYER_PLAYER); });
                }
                var fistC = fist.Add<CCAsterioChargeFist>(f => f.Set("fistCollider", fist.GetComponent<Collider2D>()));
                var punchC = punch.Add<CCAsterioFloorPunch>(f => f.Set("punchCollider", punch.GetComponent<Collider2D>()));
                var astBrain = ast.Add<AIBrain>();
                ast.Add<CCAIBrainDebugger>();
                var astIdle = New<AIActionDoNothing>(ast);
                var astTime = New<AIDecisionTimeInState>(ast, d => d.AfterTimeMin = d.AfterTimeMax = 3);
                AITransition Fist(AsterioCollisionType type, string next) => To(New<AIDecisionAsterioChargeFistCollision>(ast, d => d.Set("_chargeFist", fistC).Set("_collisionType", type)), next);
                astBrain.States = new List<AIState> {
                    State("Walk", A(New<AIActionMoveTowardsTargetAdvanced>(ast, a => { a.AvoidFalling = true; a.MinimumDistance = 1.5f; })), To(astTime, "Choose")),
                    State("Choose", A(astIdle), To(New<AIDecisionAsterioRandomDecision>(ast), "Charge", "Punch")),
                    State("Charge", A(astIdle), Fist(AsterioCollisionType.Hit, "Walk"), Fist(AsterioCollisionType.Stun, "Stunned")),
                    State("Stunned", A(astIdle), To(astTime, "Walk")),
                    State("Punch", A(astIdle), To(New<AIDecisionAsterioFloorPunchCollision>(ast, d => d.Set("_floorPunch", punchC)), "Walk"), To(astTime, "Walk")),
                };
                Solid("Wall", 26, 0, 0.5f, 3, C.LAYER_PLATFORMS);

                // Lady Ransom: one of two attacks, by chance, while the player is 0..6 away; self-destructs when closer than 2.
                var lady = Body("LadyRansom", -20, 0, 1, 2);
                lady.Add<CCBossCharacter>(b => b.Set("_bossId", "ladyransom"));
                lady.Add<CCArmoredHealth>(h => h.HitSfxList = new AudioClip[0]);
                var ladyBrain = lady.Add<AIBrain>(b => b.Target = player.transform);
                lady.Add<CCAIBrainDebugger>();
                var ladyIdle = New<AIActionDoNothing>(lady);
                var ladyTime = New<AIDecisionTimeInStateCommentable>(lady, d => { d.AfterTimeMin = d.AfterTimeMax = 1; d.Set("_comment", "attack length"); });
                AIState Attack(string name) => State(name, A(New<AIActionPlayAnimation>(lady, a => a.Set("_animationParameter", name).Set("_sfx", new AudioClip("ransom_" + name)))), To(ladyTime, "Rest"));
                ladyBrain.States = new List<AIState> {
                    State("Wait", A(ladyIdle), To(New<AIDecisionDistanceToTargetRange>(lady, d => d.range = new Vector2(0, 6)), "Pick")),
                    State("Pick", A(ladyIdle), To(New<AIDecisionLadyRansomAttackType>(lady, d => d.Set("_chance", 0.5f)), "Slash", "Encrypt")),
                    Attack("Slash"),
                    Attack("Encrypt"),
                    State("Rest", A(ladyIdle), To(New<AIDecisionDistanceToTargetCommentable>(lady, d => { d.Distance = 2; d.ComparisonMode = AIDecisionDistanceToTarget.ComparisonModes.StrictlyLowerThan; }),
                        "SelfDestruct"), To(ladyTime, "Wait")),
                    State("SelfDestruct", A(New<AIActionSelfDestruct>(lady))),
                };

                // The gatekeeper opens the gate once the dialogue of its zone has ended and then the quest of its zone starts.
                Go("CCDialogsManager").Add<CCDialogsManager>();
                Go("GateDialogueZone", null, 30, 0).Box(2, 2).gameObject.Add<CCDialogueActivatorZone>(z => z.Set("_dialogueId", "DiaZ1Q1_01"));
                Go("GateQuestZone", null, 34, 0).Box(2, 2).gameObject.Add<CCQuestActivatorZone>(z => z.Set("_eventType", CCQuestEventType.QuestStarts).Set("_questId", "QueZ1Q1_02"));
                var gate = Solid("Gate", 37, 0, 0.5f, 4);
                var keeper = Go("Gatekeeper", null, 32, 0);
                var keeperIdle = New<AIActionDoNothing>(keeper);
                keeper.Add<AIBrain>().States = new List<AIState> {
                    State("WaitDialogue", A(keeperIdle), To(New<AIDecisionDialogue>(keeper, d => d.Set("_dialogueId", "DiaZ1Q1_01").Set("_eventType", CCDialogEventType.DialogStoryEnd)), "WaitQuest")),
                    State("WaitQuest", A(keeperIdle), To(New<AIDecisionTimeQuest>(keeper, d => d.Set("_questId", "QueZ1Q1_02").Set("_eventType", CCQuestEventType.QuestStarts)), "Open")),
                    State("Open", A(New<AIActionUnityEvent>(keeper, a => a.ActivateEvent = Event(gate, "SetActive", false)))),
                };
                keeper.Add<CCAIBrainDebugger>();
            }
        }
    }
}
