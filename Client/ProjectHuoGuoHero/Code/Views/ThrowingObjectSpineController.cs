/*
 * Drives a Spine skeleton as the view of a thrown object, implementing the base view's calls for
 * animation, skin, scale, render order, colour, opacity and visibility. Awake caches the skeleton,
 * renderer and sorting group, records the starting sort order and flips the skeleton vertically,
 * and the other methods work through those cached references. Animation choice depends on
 * LeftCount: above one plays the plain clip, otherwise the "_B" variant.
 */
using Spine.Unity;
using UnityEngine;
using UnityEngine.Rendering;

namespace ProjectHuoGuoHero.Code.Views
{
    public class ThrowingObjectSpineController : ThrowingObjectViewController
    {
        public SkeletonAnimation Animation;
        private Renderer _render;
        public Color OriginColor;

        private SortingGroup _sortingGroup;

        private void Awake()
        {
            Type = ThrowingObjectViewType.Spine;
            if (Animation == null)
            {
                Animation = GetComponent<SkeletonAnimation>();
                // The starting colour is read here only when the skeleton was not assigned in the
                // inspector; otherwise OriginColor keeps its serialized value, and ChangeOpacity
                // scales whichever value it holds.
                OriginColor = Animation.Skeleton.GetColor();
            }
            if (_render == null)
            {
                _render = Animation.GetComponent<Renderer>();
            }
            if (_sortingGroup == null)
            {
                _sortingGroup = GetComponent<SortingGroup>();
            }
            Animation.Skeleton.FlipY = true;
            // The initial sorting order becomes the base that SetRenderOrder adds to, so offsets
            // do not accumulate: with a base of 5, SetRenderOrder(3) gives 8 and a later
            // SetRenderOrder(1) gives 6.
            BaseOrder = GetRenderOrder();
        }

        public override void OnHandAnimation()
        {
            if (LeftCount > 1)
            {
                ChangeAnimation("onhand");
            }
            else
            {
                ChangeAnimation("onhand_B");
            }
        }

        public override void OnLandAnimation()
        {
            if (LeftCount > 1)
            {
                ChangeAnimation("onland");
            }
            else
            {
                ChangeAnimation("onland_B");
            }
        }

        public override void OnAirAnimation()
        {
            // While in the air the object reuses the same clips as when it is held.
            if (LeftCount > 1)
            {
                ChangeAnimation("onhand");
            }
            else
            {
                ChangeAnimation("onhand_B");
            }
        }

        public override void ChangeSkin(string skinName, float scale, bool updateOnce = false)
        {
            Animation.Skeleton.SetSkin(skinName);
            // With updateOnce the pose is rebuilt at once: the landing clip is set, Update(0)
            // applies it without advancing time, and ForceLateUpdate regenerates the mesh so the
            // new skin is visible this frame.
            if (updateOnce)
            {
                Logger.LogFormat("update skin name, new skin name={0}", skinName);
                ChangeAnimation("onland");
                Animation.Update(0);
                Animation.ForceLateUpdate();

            }
            // The scale is kept in the base class field and applied uniformly on all three axes.
            _originScale = scale;
            transform.localScale =new Vector3(scale,scale,scale);
        }

        public override void SetRenderOrder(int order)
        {
            // Without a sorting group the order is ignored, and GetRenderOrder reports 0.
            if (_sortingGroup != null)
            {
                _sortingGroup.sortingOrder = BaseOrder + order;
            }
        }


        public override int GetRenderOrder()
        {
            if (_sortingGroup != null)
            {
                return _sortingGroup.sortingOrder;
            }
            return 0;
        }
        public override void SetColor(Color color)
        {
            Animation.Skeleton.SetColor(color);
        }

        public override Color GetColor()
        {
            return Animation.Skeleton.GetColor();
        }


        private void ChangeAnimation(string animationName)
        {
            // Sets a looping clip on track 0, replacing whatever was playing there.
            Animation.AnimationState.SetAnimation(0, animationName, true);
        }

        public override void Hide(bool needHide)
        {
            // Only the renderer is switched, so the animation keeps running while hidden.
            _render.enabled = !needHide;
        }

        public override void ChangeOpacity(float v)
        {
            // Every channel is multiplied, alpha included, so v = 0.5 on white (1,1,1,1) gives
            // (0.5,0.5,0.5,0.5), which is darker as well as more transparent.
            Animation.skeleton.SetColor(OriginColor * v);
        }

        public override void SetAnimationEnable(bool enable)
        {
            // Disabling the component stops its per-frame updates, freezing the current pose.
            Animation.enabled = enable;
        }
    }
}
