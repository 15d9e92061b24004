/*
 * Drives the camera scene by moving the player into trigger zones and reads back virtual camera
 * priorities, live flags, follow targets and the player's condition. The live camera is dumped at
 * priority 100 and the others at 10. Run.More continues from the state the previous Run.Scene or
 * Run.More left.
 */
using Xunit;

namespace Tests
{
    public class CameraTests
    {
        /// <summary>
        /// Splitting on s gives one more piece than there are occurrences, so "a,b,c" split on ","
        /// gives 3 pieces and a count of 2.
        /// </summary>
        static int Count(string o, string s) => o.Split(s).Length - 1;

        [Fact]
        public void ZoneSwitchesToItsCameraAndFocusesBack()
        {
            var o = Run.Scene("camera", "move Player 0 0", "show ZoneVCam", "show MainVCam", "show Player");
            Assert.Contains("CCCameraEvent EventType=EnableCamera EventVO={type=Custom customCamera=ZoneVCam", o);
            Assert.Contains("ZoneVCam (4, 3) vcam priority=100 live follow=TargetGroup", o);
            Assert.Contains("MainVCam (0, 0) vcam priority=10 not live", o);
            Assert.Contains("condition=Frozen", o);
            o = Run.More("wait 1.9", "show Player", "wait 0.2", "show MainVCam", "show ZoneVCam", "show Player");
            // Before EnableMainCamera appears in the log, 1.9 s in, the player is still frozen;
            // IndexOf returning -1 there would make Substring throw, so the event must be logged.
            Assert.Contains("condition=Frozen", o.Substring(0, o.IndexOf("EnableMainCamera")));
            Assert.Contains("MainVCam (0, 0) vcam priority=100 live follow=PlayerFollower", o);
            Assert.Contains("ZoneVCam (4, 3) vcam priority=10 not live", o);
            Assert.Contains("condition=Normal", o);
        }

        [Fact]
        public void ZoneFiresOnceAndRejectsMissingTargets()
        {
            var o = Run.Scene("camera", "move Player 0 0", "wait 2.1", "move Player -6 0", "move Player 0 0", "show ZoneVCam", "show Player");
            // Leaving and re-entering the zone after its camera timed out fires no second
            // EnableCamera.
            Assert.Equal(1, Count(o, "EventType=EnableCamera"));
            Assert.Contains("ZoneVCam (4, 3) vcam priority=10 not live", o);
            Assert.Contains("condition=Normal", o);
            // The zone at x 12 has no target group target: the exception is logged, no camera
            // switches and the player stays Normal.
            o = Run.More("move Player 12 0", "show Player");
            Assert.Contains("! CCException: No target set for Camera Target Group.", o);
            Assert.DoesNotContain("EnableCamera", o);
            Assert.Contains("condition=Normal", o);
        }

        [Fact]
        public void SwitchingBetweenCamerasGivesBackTheirPriorities()
        {
            // the zone's camera, then the quest's, then the zone's timeout brings the main one back
            var o = Run.Scene("camera", "move Player 0 0", "move Player 24 0", "show ZoneVCam", "show QuestVCam");
            Assert.Contains("EventType=QuestStarts QuestId=QueZ1Q4_01", o);
            Assert.Contains("ZoneVCam (4, 3) vcam priority=10 not live", o);
            Assert.Contains("QuestVCam (24, 0) vcam priority=100 live follow=PlayerFollower", o);
            o = Run.More("wait 2", "show QuestVCam", "show MainVCam");
            Assert.Contains("QuestVCam (24, 0) vcam priority=10 not live", o);
            Assert.Contains("MainVCam (24, 0) vcam priority=100 live", o);
        }

        [Fact]
        public void ShakeMovesTheLiveCameraForItsDuration()
        {
            var o = Run.Scene("camera", "move Player 0 0", "call Shaker SetActive true", "show ZoneVCam", "show MainVCam", "show \"Main Camera\"");
            Assert.Contains("ZoneVCam (4, 3) vcam priority=100 live follow=TargetGroup shaking=0.8", o);
            // Only the live camera shakes.
            Assert.DoesNotContain("MainVCam (0, 0) vcam priority=10 not live follow=PlayerFollower shaking", o);
            Assert.DoesNotContain("Main Camera (4, 3)", o);
            o = Run.More("wait 0.4", "show ZoneVCam", "show \"Main Camera\"");
            // 0.4 s later the shake has ended and the Main Camera has reached the zone camera's
            // (4, 3).
            Assert.DoesNotContain("shaking", o);
            Assert.Contains("Main Camera (4, 3)", o);
        }
    }
}
