/*
 * Extension and helper methods for Spine skeletons. The two Reload overloads drop cached skeleton
 * and atlas data and reinitialize the renderer or UI graphic, so the data is loaded afresh.
 * ChangeSlot and ReplaceAnimation each move one named slot and bone from newSkeleton into
 * oldSkeleton. ChangeSlot rewires the slot, the bone and the skin attachment, while
 * ReplaceAnimation swaps the old skeleton's timelines for that slot and bone with the new
 * skeleton's timelines and remaps their indices. Both mutate objects in both skeletons and share
 * data between them rather than copying it.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using UnityEngine;
using UnityEngine.UI;
using SmartLocalization;
using Spine;
using Spine.Unity;
using Component = UnityEngine.Component;

public static class SpineUtils
{
    /// <summary>
    /// Each non-null atlas asset is cleared, then the skeleton data asset, before Initialize(true)
    /// rebuilds the component even if it is already initialized; a null data asset skips the
    /// clearing but still reinitializes.
    /// </summary>
    public static void Reload(this SkeletonRenderer component)
    {
        if (component.skeletonDataAsset != null)
        {
            foreach (var atlasAsset in component.skeletonDataAsset.atlasAssets)
            {
                if (atlasAsset != null)
                {
                    atlasAsset.Clear();
                }
            }
            component.skeletonDataAsset.Clear();
        }
        component.Initialize(true);
    }

    /// <summary>
    /// Same steps as the SkeletonRenderer overload, applied to the UI graphic.
    /// </summary>
    public static void Reload(this SkeletonGraphic component)
    {
        if (component.skeletonDataAsset != null)
        {
            foreach (var atlasAsset in component.skeletonDataAsset.atlasAssets)
            {
                if (atlasAsset != null)
                {
                    atlasAsset.Clear();
                }
            }
            component.skeletonDataAsset.Clear();
        }
        component.Initialize(true);
    }

    /// <summary>
    /// Both skeletons must contain slotName and slotBoneName; only null skeletons are guarded, and
    /// a missing slot or bone fails at its first use.
    /// </summary>
    public static void ChangeSlot(Skeleton newSkeleton, Skeleton oldSkeleton, string slotName, string slotBoneName)
    {
        if (newSkeleton == null || oldSkeleton == null)
        {
            return;
        }
        Skin skin = oldSkeleton.data.defaultSkin;
        Slot oldSlot = oldSkeleton.FindSlot(slotName);
        Bone oldBone = oldSkeleton.FindBone(slotBoneName);
        Slot newSlot = newSkeleton.FindSlot(slotName);
        Bone newBone = newSkeleton.FindBone(slotBoneName);
        // The new slot and bone take the old slot's draw-order index and the old bone's data,
        // skeleton and parent, so they sit where the old ones did in the old hierarchy.
        newSlot.data.index = oldSlot.data.index;
        newSlot.data.boneData = oldBone.data;
        newBone.data = oldBone.data;
        newBone.skeleton = oldBone.Skeleton;
        newBone.parent = oldBone.parent;
        newBone.SetToSetupPose();
        Attachment sa = newSlot.Attachment;
        int oldIndex = oldSkeleton.FindSlotIndex(slotName);
        int newIndex = newSkeleton.FindSlotIndex(slotName);
        // The old slot now shares the new slot's SlotData object, which by this point already
        // carries the old index and bone.
        oldSlot.data = newSlot.Data;
        if (sa == null)
        {
            oldSlot.attachment = null;
        }
        else
        {
            string name = sa.Name;
            // If the old slot had an attachment, the new attachment is registered under that name
            // so existing lookups by name in the old skin find it; otherwise the new attachment's
            // own name is used.
            if (oldSlot.attachment != null)
            {
                name = oldSlot.attachment.Name;
            }
            // The attachment is added to the old skeleton's default skin at the old slot index,
            // which lets the setup-pose resets below pick it up.
            skin.AddAttachment(oldIndex, name, sa);
        }
        oldSkeleton.SetToSetupPose();
        newSkeleton.SetToSetupPose();
    }

    /// <summary>
    /// For every animation of oldSk, timelines that target the named slot or bone are removed and
    /// replaced by those from newSk's animation of the same name. A name that is not found gives
    /// index -1, which no timeline matches, so nothing is removed or added for it.
    /// </summary>
    public static void ReplaceAnimation(Skeleton newSk, Skeleton oldSk, string boneName, string slotName)
    {
        int count = oldSk.data.animations.Count;
        int oldSlotIndex = oldSk.FindSlotIndex(slotName);
        int oldBoneIndex = oldSk.FindBoneIndex(boneName);
        int newSlotIndex = newSk.FindSlotIndex(slotName);
        int newBoneIndex = newSk.FindBoneIndex(boneName);
        for (int i = 0; i < count; i++)
        {
            var oldAnimation = oldSk.data.animations.Items[i];
            int num = oldAnimation.timelines.Count;
            var retain = new List<Timeline>();
            for (int j = 0; j < num; j++)
            {
                var oldTimeline = oldAnimation.timelines.Items[j];
                // Exact runtime types are compared, so any timeline of another type, including a
                // subclass of those listed, falls through and is kept. Color, attachment and
                // deform timelines match by slot index; shear, rotate, scale and translate
                // timelines match by bone index.
                var timelineType = oldTimeline.GetType();
                if (timelineType == typeof(ColorTimeline))
                {
                    var colorTimeline = (oldTimeline as ColorTimeline);
                    if (colorTimeline.slotIndex == oldSlotIndex)
                    {
                        continue;
                    }
                }
                else if (timelineType == typeof(AttachmentTimeline))
                {
                    var attachmentTimeline = (oldTimeline as AttachmentTimeline);
                    if (attachmentTimeline.slotIndex == oldSlotIndex)
                    {
                        continue;
                    }
                }
                else if (timelineType == typeof(DeformTimeline))
                {
                    var deformTimeline = (oldTimeline as DeformTimeline);
                    if (deformTimeline.slotIndex == oldSlotIndex)
                    {
                        continue;
                    }
                }
                else if (timelineType == typeof(ShearTimeline))
                {
                    var shearTimeline = (oldTimeline as ShearTimeline);
                    if (shearTimeline.boneIndex == oldBoneIndex)
                    {
                        continue;
                    }
                }
                else if (timelineType == typeof(RotateTimeline))
                {
                    var rotateTimeline = (oldTimeline as RotateTimeline);
                    if (rotateTimeline.boneIndex == oldBoneIndex)
                    {
                        continue;
                    }
                }
                else if (timelineType == typeof(ScaleTimeline))
                {
                    var scaleTimeline = (oldTimeline as ScaleTimeline);
                    if (scaleTimeline.boneIndex == oldBoneIndex)
                    {
                        continue;
                    }
                }
                else if (timelineType == typeof(TranslateTimeline))
                {
                    var translateTimeline = (oldTimeline as TranslateTimeline);
                    if (translateTimeline.boneIndex == oldBoneIndex)
                    {
                        continue;
                    }
                }
                retain.Add(oldTimeline);
            }
            // Animations are paired by name; if newSk has none with this name, the targeted
            // timelines are still dropped and nothing replaces them.
            var newAnimation = newSk.data.FindAnimation(oldAnimation.name);
            var append = new List<Timeline>();
            if (newAnimation != null)
            {
                // Matching timelines are retargeted in place to the old indices. For example, a
                // slot at index 3 in newSk and 5 in oldSk has a ColorTimeline with slotIndex 3,
                // which becomes 5. The same objects stay in newSk's animation, so that animation
                // now points at the old indices too.
                for (int j = newAnimation.timelines.Count, num2 = 0; num2 < j; num2++)
                {
                    var newTimeline = newAnimation.timelines.Items[num2];
                    var tType = newTimeline.GetType();
                    if (tType == typeof(ColorTimeline))
                    {
                        var colorTimeline = (newTimeline as ColorTimeline);
                        if (colorTimeline.slotIndex == newSlotIndex)
                        {
                            append.Add(newTimeline);
                            colorTimeline.slotIndex = oldSlotIndex;
                        }
                    }
                    else if (tType == typeof(AttachmentTimeline))
                    {
                        var attachmentTimeline = (newTimeline as AttachmentTimeline);
                        if (attachmentTimeline.slotIndex == newSlotIndex)
                        {
                            append.Add(newTimeline);
                            attachmentTimeline.slotIndex = oldSlotIndex;
                        }
                    }
                    else if (tType == typeof(DeformTimeline))
                    {
                        var deformTimeline = (newTimeline as DeformTimeline);
                        if (deformTimeline.slotIndex == newSlotIndex)
                        {
                            append.Add(newTimeline);
                            deformTimeline.slotIndex = oldSlotIndex;
                        }
                    }
                    else if (tType == typeof(ShearTimeline))
                    {
                        var shearTimeline = (newTimeline as ShearTimeline);
                        if (shearTimeline.boneIndex == newBoneIndex)
                        {
                            append.Add(newTimeline);
                            shearTimeline.boneIndex = oldBoneIndex;
                        }
                    }
                    else if (tType == typeof(RotateTimeline))
                    {
                        var rotateTimeline = (newTimeline as RotateTimeline);
                        if (rotateTimeline.boneIndex == newBoneIndex)
                        {
                            append.Add(newTimeline);
                            rotateTimeline.boneIndex = oldBoneIndex;
                        }
                    }
                    else if (tType == typeof(ScaleTimeline))
                    {
                        var scaleTimeline = (newTimeline as ScaleTimeline);
                        if (scaleTimeline.boneIndex == newBoneIndex)
                        {
                            append.Add(newTimeline);
                            scaleTimeline.boneIndex = oldBoneIndex;
                        }
                    }
                    else if (tType == typeof(TranslateTimeline))
                    {
                        var translateTimeline = (newTimeline as TranslateTimeline);
                        if (translateTimeline.boneIndex == newBoneIndex)
                        {
                            append.Add(newTimeline);
                            translateTimeline.boneIndex = oldBoneIndex;
                        }
                    }
                }
            }
            // The list is rebuilt with the kept timelines first and the moved ones after, and each
            // group keeps its original order.
            oldAnimation.timelines.Clear(true);
            foreach (Timeline timeline3 in retain)
            {
                oldAnimation.timelines.Add(timeline3);
            }
            foreach (Timeline timeline4 in append)
            {
                oldAnimation.timelines.Add(timeline4);
            }
        }
    }

}
