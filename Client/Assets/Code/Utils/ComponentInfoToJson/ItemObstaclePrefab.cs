/*
 * Exports an obstacle prefab's sprite name and world scale; OnGenerateData leaves ConfigName as
 * set in the inspector.
 */
using Newtonsoft.Json;
using UnityEngine;

namespace Assets.Code.Utils.ComponentInfoToJson
{
    public class ItemObstaclePrefab: BasePrefabInfo
    {
        [JsonProperty]
        public string Sprite;

        [JsonProperty]
        [JsonConverter(typeof(VectorJsonConvertor))]
        public Vector3 Scale;

        [JsonProperty]
        public string ConfigName;

        protected override void OnGenerateData()
        {
            // Throws if the object lacks a SpriteRenderer or it has no sprite.
            SpriteRenderer render = GetComponent<SpriteRenderer>();
            Sprite = render.sprite.name;
            Scale = transform.lossyScale;
        }
    }
}
