/*
 * Inspector-set body settings (damping, density, body type, collision category) exported as
 * entered, since OnGenerateData is not overridden.
 */
using FarseerPhysics.Dynamics;
using Newtonsoft.Json;
using UnityEngine;

namespace Assets.Code.Utils.ComponentInfoToJson
{
    public class ItemPhysConfig : BaseComponentInfo
    {
        [JsonProperty]
        public float LinearDamping;

        [JsonProperty]
        public float AngularDamping;

        [JsonProperty]
        public float Density;

        [JsonProperty]
        public BodyType BodyType;

        [JsonProperty]
        public Category CollisionCategories = Category.All;
    }
}
