/*
 * Swaps a slot's attachment on a SkeletonAnimation for a Spine linked mesh. A linked mesh is a new
 * MeshAttachment that takes vertices, deform keys and UVs from an existing parent mesh but draws a
 * different atlas region. The nested utilities find the parent attachment in a slot and skin,
 * build the linked mesh, and copy an AtlasRegion's texture coordinates and sizes onto a mesh.
 * Start runs as a coroutine that installs the new mesh, waits two seconds and then re-points the
 * same attachment at a second region.
 */
using UnityEngine;
using System.Collections;
using Spine;
using Spine.Unity;
public class LinkedMeshSwapper : MonoBehaviour
{
    

    public static class LinkedMeshUtilities
    {


        public static Attachment FindAttachment(Skeleton skeleton, string slotName, string skinName, string attachmentName)
        {
            int slotIndex = skeleton.FindSlotIndex(slotName);
            // An empty skin name selects the default skin, matching the inspector field's
            // defaultAsEmptyString option; a named skin must exist in the skeleton data.
            Skin skin = string.IsNullOrEmpty(skinName) ? skeleton.data.defaultSkin : skeleton.data.FindSkin(skinName);
            Attachment attachment = skin.GetAttachment(slotIndex, attachmentName);
            return attachment;
        }

        public static MeshAttachment NewLinkedMeshAttachment(string attachmentName, AtlasRegion region, MeshAttachment parentMesh, bool inheritDeform = true)
        {
            if (string.IsNullOrEmpty(attachmentName)) throw new System.ArgumentException("attachmentName can't be null or empty.", "attachmentName");
            if (region == null) throw new System.ArgumentNullException("region");
            if (parentMesh == null) throw new System.ArgumentNullException("parentMesh");


            MeshAttachment mesh = new MeshAttachment(attachmentName);
            // UVs are not computed yet because they depend on the parent mesh linked below;
            // UpdateUVs runs once after that.
            LinkedMeshSwapper.LinkedMeshUtilities.SetRegion(mesh, region, updateUVs: false);

            mesh.Path = attachmentName;

            // Color
            mesh.r = 1;
            mesh.g = 1;
            mesh.b = 1;
            mesh.a = 1;

            // Linking:
            mesh.InheritDeform = inheritDeform;
            // With InheritDeform set, deform keys animated on the parent also apply to this mesh.
            mesh.ParentMesh = parentMesh;

            mesh.UpdateUVs();

            return mesh;
        }


        public static void SetRegion(MeshAttachment attachment, AtlasRegion region, bool updateUVs = true)
        {
            // Copies the region's UV corners, rotation flag, trim offsets and sizes; with
            // updateUVs false the mesh keeps its old UVs until UpdateUVs is called.
            attachment.RendererObject = region;
            attachment.RegionU = region.u;
            attachment.RegionV = region.v;
            attachment.RegionU2 = region.u2;
            attachment.RegionV2 = region.v2;
            attachment.RegionRotate = region.rotate;
            attachment.regionOffsetX = region.offsetX;
            attachment.regionOffsetY = region.offsetY;
            attachment.regionWidth = region.width;
            attachment.regionHeight = region.height;
            attachment.regionOriginalWidth = region.originalWidth;
            attachment.regionOriginalHeight = region.originalHeight;
            if (updateUVs) attachment.UpdateUVs();
        }
    }


    private SkeletonAnimation skeletonAnimation;

    /// <summary>
    /// The Spine attributes give inspector pickers; the picker for parentAttachment is filtered by
    /// the slot named in slotName.
    /// </summary>
    [SpineSlot]
    public string slotName;

    [Header("New Linked Mesh")]
    public string linkedMeshName = "New Linked Mesh";

    [Header("Parent/Master Mesh")]
    [SpineSkin(defaultAsEmptyString: true)]
    public string skinOfParent;

    [SpineAttachment(true, slotField: "slotName")]
    public string parentAttachment;

    public AtlasAsset atlasAsset;

    [SpineAtlasRegion]
    public string regionName;

    [SpineAtlasRegion]
    public string anotherRegionForFun;

    IEnumerator Start()
    {

        
        skeletonAnimation = GetComponent<SkeletonAnimation>();

        // 1. New linkedMesh requires a parent MeshAttachment to inherit vertex data, deform keys, and UV's.
        MeshAttachment parentMesh = LinkedMeshUtilities.FindAttachment(skeletonAnimation.skeleton, slotName, skinOfParent, parentAttachment) as MeshAttachment;
        if (parentMesh == null)
        {
            Logger.LogError(parentAttachment+" in [" + skinOfParent + "] is not a MeshAttachment.");
            yield break;
        }

        // 2. Access to an AtlasRegion region from an atlas asset.
        AtlasRegion region = atlasAsset.GetAtlas().FindRegion(regionName);

        // 3. Create new mesh and react as needed when swapping attachments.
        MeshAttachment newLinkedMesh = LinkedMeshUtilities.NewLinkedMeshAttachment(linkedMeshName, region, parentMesh);
        // Setting the slot's attachment swaps the mesh at once; the parent attachment stays in its
        // skin.
        skeletonAnimation.skeleton.FindSlot(slotName).Attachment = newLinkedMesh;
        yield return new WaitForSeconds(2);
        AtlasRegion region2 = atlasAsset.GetAtlas().FindRegion(anotherRegionForFun);

        // Passing a new region to the same attachment, with UVs rebuilt by default, changes its
        // texture without creating another attachment.
        LinkedMeshUtilities.SetRegion(newLinkedMesh, region2);
    }
}
