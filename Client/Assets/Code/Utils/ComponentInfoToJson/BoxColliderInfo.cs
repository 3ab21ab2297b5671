/*
 * Exports a BoxCollider2D's offset and size, both scaled by the object's world scale; OptIn makes
 * Json.NET write only members marked JsonProperty.
 */
using Newtonsoft.Json;
using UnityEngine;

namespace Assets.Code.Utils.ComponentInfoToJson
{
    [JsonObject(MemberSerialization.OptIn)]
    public class BoxColliderInfo : BaseColliderInfo
    {
        [JsonProperty]
        [JsonConverter(typeof(VectorJsonConvertor))]
        public Vector2 Offset;

        [JsonProperty]
        [JsonConverter(typeof(VectorJsonConvertor))]
        public Vector2 Size;

        protected override void OnGenerateData()
        {
            BoxCollider2D collider = MyCollider as BoxCollider2D;
            if (collider == null)
            {
                collider = GetComponent<BoxCollider2D>();
            }

            // With neither an assigned nor an attached BoxCollider2D, Offset and Size keep their
            // previous values.
            if (collider == null)
            {
                return;
            }
            Offset = collider.offset;
            Size = collider.size;
            // Componentwise in place, with lossyScale's z dropped: size (1,2) at scale (2,3,1)
            // becomes (2,6).
            Offset.Scale(transform.lossyScale);
            Size.Scale(transform.lossyScale);
        }
    }
}
