/*
 * Drives the props scene through Run.Scene and Run.More, which share one loaded scene, so each
 * More call picks up where the previous one stopped and its waits add to the elapsed time. The
 * tests check the delivery drone, the path-moving platform and the animated scenery by matching
 * the text that "show" and "call" print.
 */
using Xunit;

namespace Tests
{
    public class PropsTests
    {
        [Fact]
        public void DroneDeliversABobbingPackAboveThePlayerAndLeaves()
        {
            // Level bounds centre (10,5) extents (20,8): in at the top right (30,13), one frame of a 2 s flight gone.
            var o = Run.Scene("props", "call DronesManager ShipNewDelivery Pack", "show DeliveryDrone(Clone)");
            // The offsets from (30, 13) are 0.26 of the 26 units to x 4 and 0.09 of the 9.5 units
            // to y 3.5, about one hundredth of the path each.
            Assert.Contains("DeliveryDrone(Clone) (29.74, 12.91) sprite=drone arms=0/0", o);
            // Above the player: its top (y 1) plus 2.5; the carried copy has its collider off.
            o = Run.More("wait 2", "show DeliveryDrone(Clone)");
            Assert.Contains("DeliveryDrone(Clone) (4, 3.5) sprite=drone arms=0/0", o);
            // The trailing newline proves no trigger flag follows the carried pack.
            Assert.Contains("    Pack(Clone) (4, 2.9) sprite=delivery_pack\n", o);
            // 1.5 s later the arms open, turning the short way round (0 to -40 and 40).
            Assert.Contains("arms=-16/16", Run.More("wait 1.62", "show DeliveryDrone(Clone)"));
            o = Run.More("wait 0.38", "show");
            Assert.Contains("arms=-40/40", o);
            // The released pack shows 0.4 above the carried copy's y, with its trigger on and the
            // pickup particles spawned at the same point.
            Assert.Contains("Pack(Clone) (4, 3.3) trigger sprite=delivery_pack\n  CCItemPickerParticles(Clone) (4, 3.3)", o);
            // 0.48 s later it is back at y 2.9, which is the bob.
            Assert.Contains("Pack(Clone) (4, 2.9) trigger", Run.More("wait 0.48", "show Pack(Clone)"));
            o = Run.More("wait 1.5", "show DeliveryDrone(Clone)", "show Pack(Clone)");
            Assert.Contains("no object named DeliveryDrone(Clone)", o);
            // Only the x is checked, because the pack keeps bobbing after the drone is gone.
            Assert.Contains("Pack(Clone) (4,", o);
        }

        [Fact]
        public void WithoutATaggedPlayerTheDroneStaysUnused()
        {
            // With the player inactive, three seconds pass and the drone stays at the origin with
            // its arms closed, and no pack is spawned.
            var o = Run.Scene("props", "call Player SetActive false", "call DronesManager ShipNewDelivery Pack", "wait 3", "show DeliveryDrone(Clone)", "show Pack(Clone)");
            Assert.Contains("DeliveryDrone(Clone) (0, 0) sprite=drone arms=0/0", o);
            Assert.Contains("no object named Pack(Clone)", o);
        }

        [Fact]
        public void PlatformMovesOnCueAndRestoreSendsItBack()
        {
            var o = Run.Scene("props", "wait 1", "show Platform", "call Platform StartMovement", "wait 1", "show Platform",
                "call Platform StopMovement", "wait 1", "show Platform", "call Platform RestoreObject", "wait 0.5", "show Platform", "wait 1", "show Platform");
            // A second of waiting before StartMovement leaves the platform at its start.
            Assert.Contains("Platform (-6, -2) collider moving=False\n> call Platform.CCPathMovement.StartMovement()", o);
            // One second of movement covers 2.04 units, and StopMovement holds that spot through
            // the next second.
            Assert.Contains("Platform (-3.96, -2) collider moving=True\n> call Platform.CCPathMovement.StopMovement()\nPlatform (-3.96, -2) collider moving=False", o);
            // Half a second after RestoreObject it has gone back 1.04 units, at about the same
            // speed.
            Assert.Contains("Platform (-5, -2) collider moving=True", o);
            Assert.EndsWith("Platform (-6, -2) collider moving=False\n", o);
        }

        [Fact]
        public void RestoreFromThePathsEndReturnsAndStartMovementStartsOver()
        {
            var o = Run.Scene("props", "call Platform StartMovement", "wait 3", "show Platform", "call Platform RestoreObject", "wait 3", "show Platform",
                "call Platform StartMovement", "show Platform");
            // Three seconds are enough to reach the path's end at x -2, 4 units on, where it
            // stops, and the same wait after RestoreObject brings it back to -6.
            Assert.Contains("Platform (-2, -2) collider moving=False\n> call Platform.CCPathMovement.RestoreObject()\nPlatform (-6, -2) collider moving=False", o);
            // Right after the restart it has moved 0.04 units from -6, so the path starts over.
            Assert.EndsWith("Platform (-5.96, -2) collider moving=True\n", o);
        }

        [Fact]
        public void SceneryAnimatesOnCue()
        {
            // The silhouette starts hidden, showing the attachments it picked, and fades in over 2 s; the sky plane follows the camera.
            var o = Run.Scene("props", "seed 4", "load props", "show Silhouette", "wait 2.5", "show Silhouette", "move \"Main Camera\" 8 2", "show SkyPlane");
            // Seed 4 fixes the random attachment choice, which the reload then picks as hat and
            // suit.
            Assert.Contains("skeleton=silhouette_woman alpha=0 slots=hat,suit\n", o);
            Assert.Matches("alpha=0 slots=.*\n(.|\n)*alpha=1 slots=", o);
            Assert.Contains("sky tint=RGBA(0.20, 0.10, 0.40, 1.00) exposure=0.6 camera=(8, 2)", o);
            o = Run.More("show HoloTerminal", "call HoloTerminal ShowHolo", "wait 0.5", "show HoloTerminal", "call HoloTerminal HideHolo", "wait 0.5", "show HoloTerminal");
            // The zero values appear twice: once before ShowHolo and once half a second after
            // HideHolo.
            Assert.Equal(2, o.Split("holos=0/0/0").Length - 1);
            Assert.Contains("holos=1/0.8/1.5", o);
            o = Run.More("call QuestDoor Open", "show QuestDoor", "call QuestDoor Close", "show QuestDoor");
            Assert.Contains("QuestDoor (16, 0)\n  DoorHolo (16, 0) anim=loop\n", o);
            // Close brings the collider back and reports anim=on (loop), while Open showed only
            // the loop with no collider.
            Assert.Contains("QuestDoor (16, 0) collider\n  DoorHolo (16, 0) anim=on (loop)", o);
            o = Run.More("call Workstation ChangeAnimation working", "show Workstation", "call Workstation ChangeAnimation dance", "show Workstation");
            Assert.Contains("Animation not found: dance", o);
            // The unknown name is logged, and the animation stays on working for both shows.
            Assert.Equal(2, o.Split("Workstation (20, 0) anim=working\n").Length - 1);
        }
    }
}
