// Stand-in for the Spine runtime (Spine): holds values, no animation. Slots, bones and skins are
// created on demand by name, so callers always get an object back.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Spine
{
    public class Skeleton
    {
        public SkeletonData data = new SkeletonData();
        public bool FlipX;
        public bool FlipY;
        public float R = 1, G = 1, B = 1, A = 1;
        private readonly List<Slot> _slots = new List<Slot>();
        private readonly List<Bone> _bones = new List<Bone>();

        public SkeletonData Data { get { return data; } }
        public Skin Skin { get; set; }

        /// <summary>
        /// Spine returns -1 for a name that is not in the skeleton data. Here an unknown name
        /// appends a slot, and FindBoneIndex does the same for bones, so these lookups never give
        /// -1 or null.
        /// </summary>
        public int FindSlotIndex(string slotName)
        {
            int index = _slots.FindIndex(s => s.data.name == slotName);
            if (index < 0)
            {
                index = _slots.Count;
                _slots.Add(new Slot { data = new SlotData { index = index, name = slotName } });
            }
            return index;
        }

        public Slot FindSlot(string slotName)
        {
            return _slots[FindSlotIndex(slotName)];
        }

        public int FindBoneIndex(string boneName)
        {
            int index = _bones.FindIndex(b => b.data.name == boneName);
            if (index < 0)
            {
                index = _bones.Count;
                _bones.Add(new Bone { data = new BoneData { name = boneName }, skeleton = this });
            }
            return index;
        }

        public Bone FindBone(string boneName)
        {
            return _bones[FindBoneIndex(boneName)];
        }

        public void SetSkin(string skinName)
        {
            // In Spine, SetSkin by name throws when the skin is not found. Here FindSkin creates
            // and caches a skin for any name, where Spine returns null.
            Skin = data.FindSkin(skinName);
        }

        public Color GetColor()
        {
            return new Color(R, G, B, A);
        }

        public void SetColor(Color color)
        {
            R = color.r;
            G = color.g;
            B = color.b;
            A = color.a;
        }

        /// <summary>
        /// Empty here. Spine resets the setup pose, advances time or recomputes world transforms.
        /// </summary>
        public void SetToSetupPose() { }
        public void Update(float delta) { }
        public void UpdateWorldTransform() { }
    }

    public class SkeletonData
    {
        public Skin defaultSkin = new Skin("default");
        public ExposedList<Animation> animations = new ExposedList<Animation>();
        private readonly Dictionary<string, Skin> _skins = new Dictionary<string, Skin>();

        public Skin FindSkin(string skinName)
        {
            Skin skin;
            if (!_skins.TryGetValue(skinName, out skin))
            {
                _skins[skinName] = skin = new Skin(skinName);
            }
            return skin;
        }

        public Animation FindAnimation(string animationName)
        {
            for (int i = 0; i < animations.Count; i++)
            {
                if (animations.Items[i].name == animationName)
                {
                    return animations.Items[i];
                }
            }
            return null;
        }
    }

    public class SlotData
    {
        public int index;
        public string name;
        public BoneData boneData;
    }

    public class BoneData
    {
        public string name;
    }

    public class Slot
    {
        public SlotData data;
        public Attachment attachment;
        public SlotData Data { get { return data; } }
        public Attachment Attachment { get { return attachment; } set { attachment = value; } }
    }

    public class Bone
    {
        public BoneData data;
        public Skeleton skeleton;
        public Bone parent;
        public Skeleton Skeleton { get { return skeleton; } }
        public void SetToSetupPose() { }
    }

    public class Skin
    {
        private readonly Dictionary<KeyValuePair<int, string>, Attachment> _attachments = new Dictionary<KeyValuePair<int, string>, Attachment>();

        public Skin(string name)
        {
            Name = name;
        }

        public string Name { get; private set; }

        public void AddAttachment(int slotIndex, string name, Attachment attachment)
        {
            _attachments[new KeyValuePair<int, string>(slotIndex, name)] = attachment;
        }

        public Attachment GetAttachment(int slotIndex, string name)
        {
            Attachment attachment;
            _attachments.TryGetValue(new KeyValuePair<int, string>(slotIndex, name), out attachment);
            return attachment;
        }
    }

    public abstract class Attachment
    {
        protected Attachment(string name)
        {
            Name = name;
        }

        public string Name { get; private set; }
    }

    public class MeshAttachment : Attachment
    {
        public string Path;
        public float r = 1, g = 1, b = 1, a = 1;
        public bool InheritDeform;
        public MeshAttachment ParentMesh;
        public object RendererObject;
        public float RegionU, RegionV, RegionU2, RegionV2;
        public bool RegionRotate;
        public float regionOffsetX, regionOffsetY, regionWidth, regionHeight, regionOriginalWidth, regionOriginalHeight;

        public MeshAttachment(string name) : base(name) { }

        public void UpdateUVs() { }
    }

    public class Atlas
    {
        public AtlasRegion FindRegion(string name)
        {
            // Gives a region with zero coordinates for any name. Spine returns null when the atlas
            // has no such region.
            return new AtlasRegion { name = name };
        }
    }

    public class AtlasRegion
    {
        public string name;
        public float u, v, u2, v2;
        public bool rotate;
        public float offsetX, offsetY;
        public int width, height, originalWidth, originalHeight;
    }

    /// <summary>
    /// Tracks of named animations. Nothing plays: Start is raised when an entry is set, End when
    /// it is replaced or cleared; an added entry only starts at once on an empty track.
    /// </summary>
    public class AnimationState
    {
        public delegate void TrackEntryDelegate(TrackEntry trackEntry);

        public event TrackEntryDelegate Start;
        public event TrackEntryDelegate End;
        public float TimeScale = 1;
        private readonly Dictionary<int, TrackEntry> _tracks = new Dictionary<int, TrackEntry>();

        public TrackEntry GetCurrent(int trackIndex)
        {
            TrackEntry entry;
            _tracks.TryGetValue(trackIndex, out entry);
            return entry;
        }

        public TrackEntry SetAnimation(int trackIndex, string animationName, bool loop)
        {
            var old = GetCurrent(trackIndex);
            // Spine looks the name up in the skeleton data and throws for an unknown animation.
            // Here any name gives a new, empty Animation.
            var entry = new TrackEntry { TrackIndex = trackIndex, Animation = new Animation(animationName), Loop = loop };
            _tracks[trackIndex] = entry;
            if (old != null && End != null)
            {
                End(old);
            }
            if (Start != null)
            {
                Start(entry);
            }
            return entry;
        }

        public TrackEntry AddAnimation(int trackIndex, string animationName, bool loop, float delay)
        {
            if (GetCurrent(trackIndex) == null)
            {
                return SetAnimation(trackIndex, animationName, loop);
            }
            // On a busy track, Spine queues the entry after the last one. Here the entry is
            // returned but never stored, so it never starts or raises events.
            return new TrackEntry { TrackIndex = trackIndex, Animation = new Animation(animationName), Loop = loop };
        }

        public void ClearTracks()
        {
            var entries = new List<TrackEntry>(_tracks.Values);
            _tracks.Clear();
            foreach (var entry in entries)
            {
                if (End != null)
                {
                    End(entry);
                }
            }
        }

        public void Update(float delta) { }
    }

    public class TrackEntry
    {
        public int TrackIndex;
        public Animation Animation;
        public bool Loop;
    }

    public class Animation
    {
        public string name;
        public ExposedList<Timeline> timelines = new ExposedList<Timeline>();

        public Animation(string name)
        {
            this.name = name;
        }
    }

    public interface Timeline { }
    public class ColorTimeline : Timeline { public int slotIndex; }
    public class AttachmentTimeline : Timeline { public int slotIndex; }
    public class DeformTimeline : Timeline { public int slotIndex; }
    public class ShearTimeline : Timeline { public int boneIndex; }
    public class RotateTimeline : Timeline { public int boneIndex; }
    public class ScaleTimeline : Timeline { public int boneIndex; }
    public class TranslateTimeline : Timeline { public int boneIndex; }

    public class ExposedList<T>
    {
        public T[] Items = new T[4];
        public int Count;

        public void Add(T item)
        {
            if (Count == Items.Length)
            {
                Array.Resize(ref Items, Count * 2);
            }
            Items[Count++] = item;
        }

        public void Clear(bool clearArray = true)
        {
            if (clearArray)
            {
                Array.Clear(Items, 0, Items.Length);
            }
            Count = 0;
        }
    }
}
