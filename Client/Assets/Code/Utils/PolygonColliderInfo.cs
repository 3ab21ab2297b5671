/*
 * Exports the first path of a PolygonCollider2D with every point and the offset scaled by the
 * collider's world scale. IsLoop and ColliderType are not set here and go out as set in the
 * inspector, Polygon and true by default.
 */
using Newtonsoft.Json;
using UnityEngine;

namespace Assets.Code.Utils
{
    [JsonObject(MemberSerialization.OptIn)]
    public class PolygonColliderInfo : ComponentInfoToJson.BaseColliderInfo
    {
        public enum ShapeType
        {
            Polygon,
            Chain,
        }

        [JsonProperty]
        public bool IsLoop = true;
        [JsonProperty]
        [JsonConverter(typeof(VectorArrayJsonConvertor))]
        public Vector2[] Points;

        [JsonProperty]
        [JsonConverter(typeof(VectorJsonConvertor))]
        public Vector2 Offset;    //在该版本并不使用

        [JsonProperty]
        public ShapeType ColliderType = ShapeType.Polygon;

        protected override void OnGenerateData()
        {
            PolygonCollider2D collider = MyCollider as PolygonCollider2D;
            if (collider == null)
            {
                collider = GetComponent<PolygonCollider2D>();
            }
            Offset = collider.offset;
            // Only path 0 is read, so any further paths on the collider are left out.
            Points = collider.GetPath(0);
            Vector2 scale = collider.transform.lossyScale;
            // Each point is scaled in place, e.g. (1,-0.5) at scale (2,4) becomes (2,-2).
            for (int i = 0; i < Points.Length; ++i)
            {
                Points[i].Scale(scale);
            }
            Offset.Scale(scale);
        }
    }
}
