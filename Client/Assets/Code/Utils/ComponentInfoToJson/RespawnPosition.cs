/*
 * Builds a RespawnPositionInfo from this object's position and z rotation, the world-scaled size
 * of its BoxColliderInfo, and inspector-set weight and maximum count, both defaulting to 1.
 */
using Newtonsoft.Json;
using UnityEngine;

namespace Assets.Code.Utils.ComponentInfoToJson
{
    public class RespawnPosition: MonoBehaviour
    {
        public int Weight = 1;

        public int MaxNum = 1;

        public RespawnPositionInfo GenerateData()
        {
            RespawnPositionInfo tempInfo = new RespawnPositionInfo();
            tempInfo.Position = transform.position;
            // A BoxColliderInfo must be on the same object; its GenerateData runs first so Size
            // holds current world-scaled values.
            BoxColliderInfo boxColliderInfo = GetComponent<BoxColliderInfo>();
            boxColliderInfo.GenerateData();
            tempInfo.Size = boxColliderInfo.Size;
            tempInfo.Weight = Weight;
            tempInfo.MaxNum = MaxNum;
            tempInfo.Rotation = Mathf.Deg2Rad * transform.rotation.eulerAngles.z;
            return tempInfo;
        }
    }
}
