// Stand-in for the Spine Unity runtime (Spine.Unity): components that hold a Skeleton and an
// AnimationState, no rendering or animation.
using System;
using UnityEngine;
using UnityEngine.UI;

namespace Spine.Unity
{
    public class AtlasAsset : ScriptableObject
    {
        private Atlas _atlas;

        public Atlas GetAtlas()
        {
            return _atlas ?? (_atlas = new Atlas());
        }

        public void Clear()
        {
            _atlas = null;
        }
    }

    public class SkeletonDataAsset : ScriptableObject
    {
        public AtlasAsset[] atlasAssets = new AtlasAsset[0];

        public void Clear() { }
    }

    public class SkeletonRenderer : MonoBehaviour
    {
        public SkeletonDataAsset skeletonDataAsset;
        public Skeleton skeleton = new Skeleton();

        public Skeleton Skeleton { get { return skeleton; } }

        public virtual void Initialize(bool overwrite) { }
    }

    public class SkeletonAnimation : SkeletonRenderer
    {
        public AnimationState state = new AnimationState();
        public float timeScale = 1;

        public AnimationState AnimationState { get { return state; } }

        public string AnimationName
        {
            get
            {
                var entry = state.GetCurrent(0);
                return entry == null ? null : entry.Animation.name;
            }
        }

        /// <summary>
        /// Does nothing here, so the AnimationState never advances and no animation reaches the
        /// skeleton; in Spine's runtime this advances the state by deltaTime times timeScale and
        /// applies it.
        /// </summary>
        public void Update(float deltaTime) { }
        public void ForceLateUpdate() { }
    }

    public class SkeletonGraphic : MaskableGraphic
    {
        public SkeletonDataAsset skeletonDataAsset;
        private readonly Skeleton _skeleton = new Skeleton();
        private readonly AnimationState _state = new AnimationState();

        public Skeleton Skeleton { get { return _skeleton; } }
        public AnimationState AnimationState { get { return _state; } }

        public void Initialize(bool overwrite) { }
        public void Update(float deltaTime) { }
    }

    public class SpineSlot : Attribute { }

    public class SpineSkin : Attribute
    {
        public SpineSkin(bool defaultAsEmptyString = false) { }
    }

    public class SpineAttachment : Attribute
    {
        public SpineAttachment(bool currentSkinOnly = true, string slotField = "") { }
    }

    public class SpineAtlasRegion : Attribute { }
}
