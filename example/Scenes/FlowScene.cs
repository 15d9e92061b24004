// Scenes `flow` (level Z1Q1: checkpoints, respawn, finish, a LoadLevelAction), the game-over popup and the loading screen.
using System.Linq;
using MoreMountains.CorgiEngine;
using PrileRel.Cybercity;
using PrileRel.Cybercity.Tools;
using PrileRel.Cybercity.UI;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using static Example.Build;

namespace Example
{
    public static partial class Scenes
    {
        /// <summary>
        /// Registers status describers in Host.Describers, keyed by component type; each one
        /// receives the component and returns a short text. Assigning through the indexer
        /// overwrites any entry already there for that type, so building the scene again replaces
        /// these entries instead of adding new ones.
        /// </summary>
        static void FlowDescribers()
        {
            // When ConditionState is null, the ?. yields null, which the concatenation treats as
            // empty, so the text is just "condition=".
            Host.Describers[typeof(Character)] = c => "condition=" + ((Character)c).ConditionState?.CurrentState;
            // The cast to Character only works because CCCharacter is a Character. The animator
            // part lists only the keys whose value is the bool true. For example, values {Run:
            // true, Jump: false, Speed: 1.5} give "animator=Run". With no Animator, ?? substitutes
            // an empty array and the text ends in "animator=".
            Host.Describers[typeof(CCCharacter)] = c => "condition=" + ((Character)c).ConditionState?.CurrentState
                + " animator=" + string.Join(",", c.GetComponent<Animator>()?.values.Where(v => v.Value is bool b && b).Select(v => v.Key) ?? new string[0]);
            // The checkpoint test uses Unity's object-to-bool conversion, so a missing or
            // destroyed checkpoint prints "none". " paused" is added only when a GameManager
            // exists and Paused is true. sceneCount goes from 1 to 2 once the game-over popup is
            // loaded additively.
            Host.Describers[typeof(LevelManager)] = c => "checkpoint=" + (((LevelManager)c).CurrentCheckPoint ? ((LevelManager)c).CurrentCheckPoint.name : "none")
                + (Object.FindObjectOfType<GameManager>()?.Paused == true ? " paused" : "") + " scenes=" + SceneManager.sceneCount;
        }

        [Scene("flow")]
        static void Flow()
        {
            FlowDescribers();
            MainCamera(0, 0, 8);
            Go("GUIManager").Add<CCGUIManager>();
            // LevelId "Z1Q1" matches the Scene("Z1Q1") alias below, so a reload by level id
            // rebuilds this same setup. The player respawns 1 s after death.
            Go("LevelManager").Add<CCLevelManager>(m => { m.LevelId = "Z1Q1"; m.RespawnDelay = 1f; });

            var player = Go("Player", null, -4, 0);
            player.tag = "Player";
            player.Box(1, 2, false);
            player.Add<Rigidbody2D>();
            player.Add<CCCharacter>(c => c.CharacterType = Character.CharacterTypes.Player);
            player.Add<Health>(h => { h.InitialHealth = 10; h.MaximumHealth = 10; });
            player.Add<Animator>();
            player.Add<CCCharacterGiveItem>();

            // The checkpoints sit at x = -10, -2 and 0, with the player starting at -4.
            var start = FlowCheckPoint("StartCheckPoint", -10, null);
            var respawn = FlowCheckPoint("RespawnCheckPoint", -2, null);
            // Only this last checkpoint gets a connected checkpoint, RespawnCheckPoint; the other
            // two store null.
            FlowCheckPoint("CheckPoint", 0, respawn.GetComponent<CCCheckPoint>());

            var finish = Go("Finish", null, 10, 0);
            finish.Box(1, 3);
            // Both finishes load Z1Q2. They differ only in that this one shows the recap screen
            // and plays a sound, while LastFinish at x = 20 does neither.
            finish.Add<CCFinishLevel>(f => { f.LevelName = "Z1Q2"; f.showRecapScreen = true; f.ReachSfx = new AudioClip("sfx_finish"); });

            var last = Go("LastFinish", null, 20, 0);
            last.Box(1, 3);
            last.Add<CCFinishLevel>(f => { f.LevelName = "Z1Q2"; f.showRecapScreen = false; });

            FlowGameOverButton(null);
            // Single mode replaces every loaded scene, unlike the game-over button's Additive
            // load.
            var next = Go("NextLevelButton").Add<LoadLevelAction>(a => { a.levelToLoad = "Z1Q2"; a.loadMode = LoadSceneMode.Single; });
            next.gameObject.Add<Button>().onClick.Wire(next, "LoadLevel");
        }

        // Try again reloads the level by its id.
        [Scene("Z1Q1")]
        static void FlowLevel() => Flow();

        /// <summary>
        /// Builds a 1 × 3 box at (x, 0) carrying a CCCheckPoint with the checkpoint sound. Its
        /// non-public checkPointConnected field is set by name.
        /// </summary>
        static GameObject FlowCheckPoint(string name, float x, CCCheckPoint connected)
        {
            var g = Go(name, null, x, 0);
            g.Box(1, 3);
            g.Add<CCCheckPoint>(c => { c.ReachSfx = new AudioClip("sfx_checkpoint"); c.Set("checkPointConnected", connected); });
            return g;
        }

        /// <summary>A button whose LoadLevelAction opens the game-over popup over the level.</summary>
        static void FlowGameOverButton(Transform parent)
        {
            // Additive mode loads the popup scene on top of the level while keeping the level
            // loaded.
            var gameOver = Go("GameOverButton", parent).Add<LoadLevelAction>(a => { a.levelToLoad = "GUI_Popup_Gameover"; a.loadMode = LoadSceneMode.Additive; });
            gameOver.gameObject.Add<Button>().onClick.Wire(gameOver, "LoadLevel");
        }

        /// <summary>
        /// This scene name equals the levelToLoad of FlowGameOverButton, so pressing that button
        /// builds this popup.
        /// </summary>
        [Scene("GUI_Popup_Gameover")]
        static void FlowGameOver()
        {
            var canvas = Go("GameOverCanvas");
            var panel = new GameObject("Panel", typeof(RectTransform));
            panel.transform.SetParent(canvas.transform, false);
            var title = Go("LevelName", panel.transform).Add<TextMeshProUGUI>();
            var zone = Go("LevelZone", panel.transform).Add<TextMeshProUGUI>();
            var popup = canvas.Add<GUI_Popup_Gameover>(p => { p.levelName = title; p.levelZone = zone; p.panel = (RectTransform)panel.transform; });
            Go("HomeButton", panel.transform).Add<Button>().onClick.Wire(popup, "ButtonPressedHome");
            Go("TryAgainButton", panel.transform).Add<Button>().onClick.Wire(popup, "ButtonPressedTryAgain");
        }

        [Scene("LoadingScreen")]
        static void FlowLoadingScreen()
        {
            // The loading screen's manager gets a DelayTime of 4.
            Go("LoadingSceneManager").Add<CCLoadingSceneManager>(m => m.DelayTime = 4);
        }
    }
}
