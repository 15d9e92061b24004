// Stand-in for the Spine runtime (Spine, Spine.Unity): skeleton data (slots, skins, attachments, animations), a skeleton
// with colour, skin and attachments, an AnimationState playing and queueing animations on tracks in time, and the Unity components.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Spine
{
    public class Attachment
    {
        public string Name { get; }
        public Attachment(string name) { Name = name; }
        public override string ToString() => Name;
    }

    public class SlotData
    {
        public int index;
        public string Name { get; }
        public string AttachmentName { get; set; }   // the setup pose's attachment
        public SlotData(int index, string name, string attachmentName = null) { this.index = index; Name = name; AttachmentName = attachmentName; }
    }

    public class Skin
    {
        public struct SkinEntry
        {
            public int SlotIndex; public string Name; public Attachment Attachment;
        }
        readonly Dictionary<(int, string), SkinEntry> entries = new Dictionary<(int, string), SkinEntry>();
        public string Name { get; }
        public Skin(string name) { Name = name; }
        public void SetAttachment(int slotIndex, string name, Attachment attachment) => entries[(slotIndex, name)] = new SkinEntry { SlotIndex = slotIndex, Name = name, Attachment = attachment };
        public Attachment GetAttachment(int slotIndex, string name) => name != null && entries.TryGetValue((slotIndex, name), out var e) ? e.Attachment : null;
        public void FindAttachmentsForSlot(int slotIndex, List<Attachment> attachments)
        {
            foreach (var e in entries.Values) if (e.SlotIndex == slotIndex) attachments.Add(e.Attachment);
        }
    }

    public class Animation
    {
        public string Name { get; }
        public float Duration { get; set; }
        public Animation(string name, float duration) { Name = name; Duration = duration; }
    }

    public class SkeletonData
    {
        public string Name { get; set; }
        public List<SlotData> Slots { get; } = new List<SlotData>();
        public List<Skin> Skins { get; } = new List<Skin>();
        public Skin DefaultSkin { get; set; } = new Skin("default");
        public List<Animation> Animations { get; } = new List<Animation>();
        public Animation FindAnimation(string name) => Animations.Find(a => a.Name == name);
        public Skin FindSkin(string name) => DefaultSkin != null && DefaultSkin.Name == name ? DefaultSkin : Skins.Find(s => s.Name == name);
    }

    public class Slot
    {
        public SlotData Data { get; }
        public Attachment Attachment { get; set; }
        public Slot(SlotData data) { Data = data; }
    }

    public class Skeleton
    {
        public SkeletonData Data { get; }
        public List<Slot> Slots { get; } = new List<Slot>();
        public Skin Skin { get; private set; }
        public float R = 1, G = 1, B = 1, A = 1;
        public Skeleton(SkeletonData data)
        {
            Data = data ?? throw new ArgumentNullException(nameof(data));
            foreach (var sd in data.Slots) Slots.Add(new Slot(sd));
            SetSlotsToSetupPose();
        }
        public Color GetColor() => new Color(R, G, B, A);
        public void SetColor(Color c) { R = c.r; G = c.g; B = c.b; A = c.a; }
        public void SetSkin(string skinName) => SetSkin(Data.FindSkin(skinName) ?? throw new ArgumentException("Skin not found: " + skinName, nameof(skinName)));
        public void SetSkin(Skin skin)
        {
            Skin = skin;
            // Sets each slot's setup-pose attachment from the new skin and keeps the current one
            // where the skin lacks it; the Spine runtime instead swaps only the attachments that
            // came from the old skin when one was set, and returns early when the skin is
            // unchanged.
            foreach (var s in Slots) { var a = skin?.GetAttachment(s.Data.index, s.Data.AttachmentName); if (a != null) s.Attachment = a; }
        }
        public void SetAttachment(string slotName, string attachmentName)
        {
            var slot = Slots.Find(s => s.Data.Name == slotName) ?? throw new ArgumentException("Slot not found: " + slotName, nameof(slotName));
            slot.Attachment = attachmentName == null ? null : Skin?.GetAttachment(slot.Data.index, attachmentName) ?? Data.DefaultSkin?.GetAttachment(slot.Data.index, attachmentName)
                ?? throw new ArgumentException("Attachment not found: " + attachmentName, nameof(attachmentName));
        }
        public void SetSlotsToSetupPose()
        {
            foreach (var s in Slots)
                s.Attachment = Skin?.GetAttachment(s.Data.index, s.Data.AttachmentName) ?? Data.DefaultSkin?.GetAttachment(s.Data.index, s.Data.AttachmentName);
        }
    }

    public class TrackEntry
    {
        public int TrackIndex { get; internal set; }
        public Animation Animation { get; internal set; }
        public bool Loop { get; set; }
        public float Delay { get; set; }      // track time of the previous entry at which this one starts
        public float TrackTime { get; set; }
        public TrackEntry Next { get; internal set; }
    }

    public class AnimationState
    {
        readonly Dictionary<int, TrackEntry> tracks = new Dictionary<int, TrackEntry>();
        public SkeletonData Data { get; }
        public AnimationState(SkeletonData data) { Data = data; }

        Animation Find(string name) => Data.FindAnimation(name) ?? throw new ArgumentException("Animation not found: " + name, "animationName");
        public TrackEntry GetCurrent(int trackIndex) => tracks.TryGetValue(trackIndex, out var e) ? e : null;

        public TrackEntry SetAnimation(int trackIndex, string animationName, bool loop) => SetAnimation(trackIndex, Find(animationName), loop);
        public TrackEntry SetAnimation(int trackIndex, Animation animation, bool loop)
        {
            var e = new TrackEntry { TrackIndex = trackIndex, Animation = animation, Loop = loop };
            tracks[trackIndex] = e;   // replaces the current entry and drops its queue
            return e;
        }

        public TrackEntry AddAnimation(int trackIndex, string animationName, bool loop, float delay) => AddAnimation(trackIndex, Find(animationName), loop, delay);
        // A delay <= 0 is counted from the end of the previous entry (its current loop when looping).
        public TrackEntry AddAnimation(int trackIndex, Animation animation, bool loop, float delay)
        {
            var last = GetCurrent(trackIndex);
            if (last == null) { var first = SetAnimation(trackIndex, animation, loop); first.TrackTime = -Math.Max(delay, 0); return first; }
            while (last.Next != null) last = last.Next;
            if (delay <= 0)
            {
                float d = last.Animation.Duration;
                float end = !last.Loop || d <= 0 ? Math.Max(d, last.TrackTime) : d * (1 + (int)(Math.Max(last.TrackTime, 0) / d));
                delay = Math.Max(end + delay, 0);
            }
            var e = new TrackEntry { TrackIndex = trackIndex, Animation = animation, Loop = loop, Delay = delay };
            last.Next = e;
            return e;
        }

        public void ClearTrack(int trackIndex) => tracks.Remove(trackIndex);

        public void Update(float delta)
        {
            foreach (var i in new List<int>(tracks.Keys))
            {
                var e = tracks[i];
                e.TrackTime += delta;
                while (e.Next != null && e.TrackTime >= e.Next.Delay)
                {
                    var n = e.Next;
                    n.TrackTime = e.TrackTime - n.Delay;
                    e = n;
                }
                tracks[i] = e;
            }
        }
    }
}

namespace Spine.Unity
{
    public class SkeletonDataAsset : ScriptableObject
    {
        public SkeletonData skeletonData;   // stands in for the exported skeleton file
        public SkeletonData GetSkeletonData(bool quiet)
        {
            if (skeletonData == null && !quiet) Debug.LogError("SkeletonDataAsset '" + name + "' has no skeleton data.");
            return skeletonData;
        }
    }

    // Builds its skeleton from skeletonDataAsset on Awake (or when read after the asset changed); null without data.
    public class SkeletonRenderer : MonoBehaviour
    {
        public SkeletonDataAsset skeletonDataAsset;
        Skeleton built;
        protected SkeletonDataAsset builtFrom;
        public bool valid => built != null;
        public Skeleton skeleton { get { if (builtFrom != skeletonDataAsset) Initialize(false); return built; } }

        void Awake() => Initialize(false);

        public virtual void Initialize(bool overwrite)
        {
            if (built != null && !overwrite && builtFrom == skeletonDataAsset) return;
            built = null; builtFrom = skeletonDataAsset;
            var data = skeletonDataAsset != null ? skeletonDataAsset.GetSkeletonData(false) : null;
            if (data == null) return;
            built = new Skeleton(data);
            AfterInitialize(data);
        }
        protected virtual void AfterInitialize(SkeletonData data) { }
    }

    public class SkeletonAnimation : SkeletonRenderer
    {
        [SerializeField] protected string _animationName;
        public bool loop = true;
        AnimationState state;

        public AnimationState AnimationState { get { if (builtFrom != skeletonDataAsset) Initialize(false); return valid ? state : null; } }

        public string AnimationName
        {
            get { var s = AnimationState; if (s == null) return _animationName; var e = s.GetCurrent(0); return e == null ? null : e.Animation.Name; }
            set
            {
                _animationName = value;
                var s = AnimationState;
                if (s == null || AnimationName == value) return;
                if (string.IsNullOrEmpty(value)) s.ClearTrack(0); else s.SetAnimation(0, value, loop);
            }
        }

        protected override void AfterInitialize(SkeletonData data)
        {
            state = new AnimationState(data);
            // An unknown name throws here, through AnimationState.SetAnimation, while spine-unity
            // skips a start animation it cannot find.
            if (!string.IsNullOrEmpty(_animationName)) state.SetAnimation(0, _animationName, loop);
        }

        /// <summary>
        /// Only advances track times, so playing animations never change the skeleton's attachments
        /// or colour, unlike spine-unity, which scales time by timeScale and also applies the state
        /// to the skeleton each frame.
        /// </summary>
        void Update() { if (valid) state.Update(Time.deltaTime); }
    }

    // Driven by a Mecanim Animator in Unity; here it holds the skeleton (colour, skin, attachments).
    public class SkeletonAnimator : SkeletonRenderer { }
}
