/*
 * Shared collider export fields: a name, a Collider2D that subclasses check before searching their
 * GameObject, and collision category and collide-with settings, both defaulting to All.
 */
using FarseerPhysics.Dynamics;
using Newtonsoft.Json;
using UnityEngine;
using Assets.Code.Utils.Constant;

namespace Assets.Code.Utils.ComponentInfoToJson
{
    public class BaseColliderInfo : BaseComponentInfo
    {
        [JsonProperty]
        public string ColliderName;

        public Collider2D MyCollider;

        [JsonProperty]
        public Category CollisionCategories = Category.All;

        [JsonProperty]
        public CollideWith CollideWith = CollideWith.All;
    }
}
