/*
 * Exports a CircleCollider2D's radius and offset converted to world scale.
 */
using System;
using Newtonsoft.Json;
using UnityEngine;

namespace Assets.Code.Utils.ComponentInfoToJson
{
    public class CircleColliderInfo: BaseColliderInfo
    {
        [JsonProperty]
        public float Radius;

        [JsonProperty]
        [JsonConverter(typeof(VectorJsonConvertor))]
        public Vector2 Offset;

        protected override void OnGenerateData()
        {
            CircleCollider2D collider = MyCollider as CircleCollider2D;
            if (collider == null)
            {
                collider = GetComponent<CircleCollider2D>();
            }
            Offset = collider.offset;
            Radius = collider.radius;
            Vector2 scale = transform.lossyScale;
            // The radius takes the larger of the x and y scales: radius 0.5 at scale (2,3) becomes
            // 1.5, while the offset scales per axis.
            Radius *= Math.Max(scale.x, scale.y);
            Offset.Scale(scale);
        }
    }
}
