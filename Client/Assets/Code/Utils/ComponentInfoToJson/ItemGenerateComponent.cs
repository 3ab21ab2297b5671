/*
 * Captures an item spawn point as an ItemGeneratePointInfo: world scale and position, z rotation
 * in radians, lift type and item kind. For Normal items it also reads the Spine skin name and maps
 * it through ItemGeneratePointInfo.GetItemId to an item id.
 */
using Newtonsoft.Json;
using Spine.Unity;
using UnityEngine;
using UnityEngine.Serialization;

namespace Assets.Code.Utils.ComponentInfoToJson
{
    public class ItemGenerateComponent: MonoBehaviour
    {
        public ItemGeneratePointInfo.LiftType PlayerLiftType;
        public ItemGeneratePointInfo.ItemType ItemConfigType;
        //用于指定需要生成哪种物品
        public SkeletonAnimation TargetSpine;

        public ItemGeneratePointInfo GenerateData()
        {
            ItemGeneratePointInfo tempInfo = new ItemGeneratePointInfo();
            // Assigning the Vector3 to a Vector2 field drops z.
            tempInfo.Scale = transform.lossyScale;
            tempInfo.Position = transform.position;
            // Degrees to radians, e.g. 90 becomes about 1.5708.
            tempInfo.Rotation = Mathf.Deg2Rad * transform.rotation.eulerAngles.z;
            tempInfo.PlayerLiftType = PlayerLiftType;
            tempInfo.ItemConfigType = ItemConfigType;
            if (ItemGeneratePointInfo.ItemType.Normal == ItemConfigType)
            {
                SkeletonAnimation targetSpine = TargetSpine;
                if (targetSpine == null)
                {
                    // Uses a SkeletonAnimation on this object when none is assigned in the
                    // inspector.
                    targetSpine = GetComponent<SkeletonAnimation>();
                }
                // Replaces the rotation set above with the Spine object's own, which can differ
                // when the skeleton sits on a child.
                tempInfo.Rotation = Mathf.Deg2Rad * targetSpine.gameObject.transform.rotation.eulerAngles.z;
                string skinName = targetSpine.Skeleton.Skin.Name;
                tempInfo.ItemId = ItemGeneratePointInfo.GetItemId(skinName);
                // A skin missing from the map gives -1, and the whole point is returned as null,
                // so callers must handle null; non-Normal items keep ItemId 0.
                if (tempInfo.ItemId < 0)
                {
                    return null;
                }
            }
            return tempInfo;
        }
    }
}
