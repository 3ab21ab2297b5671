/*
 * Serialized respawn area: world-scaled box size, position, radians rotation, maximum count, and
 * weight defaulting to 1.
 */
using Newtonsoft.Json;
using UnityEngine;

namespace Assets.Code.Utils.ComponentInfoToJson
{
    public class RespawnPositionInfo
    {
        [JsonProperty]
        [JsonConverter(typeof(VectorJsonConvertor))]
        public Vector2 Size;

        [JsonProperty]
        [JsonConverter(typeof(VectorJsonConvertor))]
        public Vector2 Position;

        [JsonProperty]
        public float Rotation;

        [JsonProperty]
        public int MaxNum;

        //保留位置权重
        [JsonProperty]
        public int Weight = 1;
    }
}
