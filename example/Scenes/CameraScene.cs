// Scene `camera`: the camera manager with the main virtual camera on the player, a camera zone framing two targets, a
// zone without targets, a quest camera and a dialogue camera, a camera shaker and an object with CCCameraOutDisabler.
using Cinemachine;
using MoreMountains.CorgiEngine;
using PrileRel.Cybercity;
using PrileRel.Cybercity.Events;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using static Example.Build;

namespace Example
{
    public static partial class Scenes
    {
        [Scene("camera")]
        static void CameraScene()
        {
            Host.Describers[typeof(CinemachineVirtualCamera)] = c =>
            {
                var v = (CinemachineVirtualCamera)c; var noise = v.GetComponent<CinemachineBasicMultiChannelPerlin>();
                return $"vcam priority={v.Priority} {(v.IsLive ? "live" : "not live")} follow={(v.Follow ? v.Follow.name : "none")}"
                    + (noise != null && noise.m_AmplitudeGain > 0 ? " shaking=" + Host.Format(noise.m_AmplitudeGain) : "");
            };
            Host.Describers[typeof(CinemachineBrain)] = c => "brain live=" + Host.Format(((CinemachineBrain)c).ActiveVirtualCamera);
            Host.Describers.TryAdd(typeof(Character), c => ((Character)c).ConditionState != null ? "condition=" + ((Character)c).ConditionState.CurrentState : null);

            Go("LevelManager").Add<CCLevelManager>(l => l.LevelId = "Z1Q4");
            Player(-8, 0);

            // the manager: the player follower, the target group and the main virtual camera (Cinemachine's default priority 10)
            var manager = Go("CameraManager");
            var follower = Go("PlayerFollower", manager.transform);
            var group = Go("TargetGroup", manager.transform).Add<CinemachineTargetGroup>();
            var main = CameraVCam("MainVCam", manager.transform, follower.transform);
            manager.Add<CCCameraManager>(m => { m.MainVirtualCamera = main; m.PlayerFollower = follower.transform; m.TargetGroup = group; });

            // a zone that frames two targets, freezes the player and focuses back after 2 s, once
            var zoneCam = CameraVCam("ZoneVCam", null, null);
            var targets = new[] { Go("ZoneTargetA", null, 2, 3).transform, Go("ZoneTargetB", null, 6, 3).transform };
            CameraZone("CameraZone", 0, new CCCameraEventVO { type = CCCameraType.Custom, customCamera = zoneCam, targets = targets }, false);
            // a zone whose camera data has no targets (the inspector's empty array)
            CameraZone("NoTargetZone", 12, new CCCameraEventVO { type = CCCameraType.Custom, customCamera = zoneCam, targets = new Transform[0] }, true);

            // the quest camera: QuestStarts from a quest zone, QuestSucceeds from a resolver (enabled later) 2 s after it is enabled
            const string quest = "QueZ1Q4_01";
            Go("QuestZone", null, 24, 0).Box(2, 4).gameObject.Add<CCQuestActivatorZone>(z => z.Set("_eventType", CCQuestEventType.QuestStarts).Set("_questId", quest));
            Go("QuestCamera").Add<CCCameraQuestZone>(z => z.Set("_questId", quest).Set("_questCamera", CameraVCam("QuestVCam", null, null)));
            var resolver = Go("QuestResolver");
            resolver.Add<QuestResolver>(r => r.Set("_questId", quest));
            resolver.SetActive(false);

            // the dialogue camera: a dialogue zone starts the dialogue, clicking the balloon advances it to its end
            const string dialogue = "DiaZ1Q3_01";
            Go("DialogCamera").Add<CCCameraDialogZone>(z => z.Set("_dialogId", dialogue).Set("_dialogCamera", CameraVCam("DialogVCam", null, null)));
            Go("DialogueZone", null, 36, 0).Box(2, 4).gameObject.Add<CCDialogueActivatorZone>(z => z.Set("_dialogueId", dialogue));
            var dialogs = Go("CCDialogsManager");
            var balloon = Go("Balloon", dialogs.transform, 0, -3);
            var balloonText = Go("BalloonText", balloon.transform).Add<TextMeshProUGUI>();
            balloon.Add<Button>().onClick.Wire(dialogs.Add<CCDialogsManager>(m => m.Set("_baloon", balloon).Set("_baloonText", balloonText)), "NextBaloon");
            balloon.SetActive(false);

            // a shaker, enabled later
            var shaker = Go("Shaker", null, 4, 0);
            shaker.Add<CCCameraShaker>(s => s.Set("_shakeType", CCCameraShakeType.Medium).Set("_cameraShakeAmplitudeGrain", 0.8f));
            shaker.SetActive(false);

            // a sign that disables its crate once out of the view
            var sign = Go("Sign", null, -4, -3);
            sign.Add<SpriteRenderer>(r => r.sprite = Sprite("sign"));
            sign.Add<CCCameraOutDisabler>(d => d.Set("_target", Go("Crate", null, -3, -3)));

            MainCamera(-8, 0).Add<CinemachineBrain>();
        }

        static CinemachineVirtualCamera CameraVCam(string name, Transform parent, Transform follow)
        {
            var g = Go(name, parent);
            g.transform.position = new Vector3(0, 0, -10);
            g.Add<CinemachineBasicMultiChannelPerlin>();
            return g.Add<CinemachineVirtualCamera>(v => v.m_Follow = follow);
        }

        static void CameraZone(string name, float x, CCCameraEventVO data, bool again)
        {
            var zone = Go(name, null, x, 0);
            zone.Box(2, 4);
            zone.Add<CCCameraZone>(z => { z.cameraData = data; z.focusBackAfterTimeout = true; z.focusBackTimeout = 2f; z.freezeCharacter = true; z.activableMoreThanOnce = again; });
        }
    }
}
