/*
 * Runs the flow scene through the checkpoint, the finish line, the game-over canvas and the
 * give-item ability, checking the set checkpoint, scene loads and pause events. Scene loads are
 * checked after waits long enough for the loading screen, 4.1 to 4.2 s.
 */
using Example;
using PrileRel.Cybercity;
using UnityEngine;
using Xunit;

namespace Tests
{
    public class FlowTests
    {
        [Fact]
        public void CheckpointSetsTheConnectedOneAndTheDeadPlayerRespawnsThereFrozen()
        {
            var o = Run.Scene("flow", "move Player 0 0", "show LevelManager", "call Player Kill", "wait 1.1", "show Player");
            Assert.Contains("[sound] sfx_checkpoint", o);
            Assert.Contains("checkpoint=RespawnCheckPoint", o);
            // 1.1 s after the kill the player is back at (-2, 0), frozen; by 1.3 s it is Normal.
            Assert.Contains("Player (-2, 0) collider condition=Frozen", o);
            Assert.Contains("condition=Normal", Run.More("wait 0.2", "show Player"));
        }

        [Fact]
        public void FinishLoadsTheRecapOnceOrTheNextLevelThroughTheLoadingScreen()
        {
            var o = Run.Scene("flow", "move Player 10 0", "wait 0.2", "move Player 3 0", "move Player 10 0", "wait 0.2", "show LevelManager");
            Assert.Contains("tr0_obscured_menu", o);
            // The second walk across the finish after 0.2 s must not load the recap twice.
            Assert.Single(System.Text.RegularExpressions.Regex.Matches(o, "loaded GUI_Popup_LevelRecap"));
            Assert.Contains("scenes=2", o);
            o = Run.Scene("flow", "move Player 20 0", "wait 3.9");
            Assert.Contains("loaded LoadingScreen", o);
            // At 3.9 s the loading screen is up but the next level Z1Q2 is not; it follows by 4.1
            // s.
            Assert.DoesNotContain("loaded Z1Q2", o);
            Assert.Contains("loaded Z1Q2", Run.More("wait 0.2"));
        }

        [Fact]
        public void GameOverShowsTheLevelPausesAndItsButtonsLeave()
        {
            var o = Run.Scene("flow", "click GameOverButton", "wait 0.1", "show GameOverCanvas", "show LevelManager");
            Assert.Contains("text=\"Il risveglio\"", o);
            Assert.Contains("text=\"ZONA_1_QUARTIERE_1\"", o);
            Assert.Contains("paused", o);
            o = Run.More("click HomeButton", "wait 4.2");
            Assert.Contains("EventType=UnPause", o);
            Assert.Contains("loaded GUI_District_1", o);
            o = Run.Scene("flow", "click GameOverButton", "wait 0.1", "click TryAgainButton", "wait 4.2");
            // Try Again reloads the current level.
            Assert.Contains("loaded Z1Q1", o);
            // the district is the part after Q: the popups scene is level Z1Q3
            Assert.Contains("text=\"ZONA_1_QUARTIERE_3\"", Run.Scene("popups", "click GameOverButton", "wait 0.1", "show LevelZone"));
        }

        [Fact]
        public void GiveItemAbilitySetsItsAnimatorBoolWhileGivingAnItem()
        {
            Run.Scene("flow", "wait 0.1");
            var player = Host.Find("Player", true).GetComponent<CCCharacter>();
            // The animator bool follows the state within 0.02 s and is cleared once the state
            // returns to None.
            player.InteractionConditionState.ChangeState(CCCharacterStates.InteractionConditions.GivingItem);
            Assert.Contains("animator=GivingItem", Run.More("wait 0.02", "show Player"));
            player.InteractionConditionState.ChangeState(CCCharacterStates.InteractionConditions.None);
            Assert.DoesNotContain("GivingItem", Run.More("wait 0.02", "show Player"));
        }
    }
}
