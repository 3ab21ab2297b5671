/*
 * Exports an object's rendered size, world scale, position and z rotation in radians, writing only
 * JsonProperty members.
 */
using Newtonsoft.Json;
using UnityEngine;

namespace Assets.Code.Utils
{
    [JsonObject(MemberSerialization.OptIn)]
    public class GameObjectInfo:ComponentInfoToJson.BaseComponentInfo
    {
        [JsonProperty]
        [JsonConverter(typeof(VectorJsonConvertor))]
        public Vector3 Size;

        [JsonProperty]
        [JsonConverter(typeof(VectorJsonConvertor))]
        public Vector3 Scale;

        [JsonProperty]
        [JsonConverter(typeof(VectorJsonConvertor))]
        public Vector3 Position;

        [JsonProperty]
        public float Rotation;

        protected override void OnGenerateData()
        {
            Renderer render = GetComponent<Renderer>();
            // Without a Renderer, Size keeps whatever value it had before.
            if (render != null)
            {
                // Bounds are a world-space axis-aligned box, so a unit square rotated 45 degrees
                // reports about 1.414 on each side.
                Size = render.bounds.size;
            }
            Scale = transform.lossyScale;
            Position = transform.position;
            Rotation = Mathf.Deg2Rad * transform.rotation.eulerAngles.z;
        }
    }
}
