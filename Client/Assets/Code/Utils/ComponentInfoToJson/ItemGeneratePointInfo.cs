/*
 * Serialized spawn-point record holding world scale, position, z rotation in radians, the player
 * lift type and the item kind, plus a fixed static lookup from Spine skin names to server item ids
 * that ItemGenerateComponent uses for Normal items.
 */
using System.Collections.Generic;
using Newtonsoft.Json;
using UnityEngine;

namespace Assets.Code.Utils.ComponentInfoToJson
{
    public class ItemGeneratePointInfo
    {
        public enum ItemType
        {
            Normal = 0,
            RandomnAbility = 1,
            HealRune = 2,
        }

        public enum LiftType
        {
            Normal = 0,
            Bigger = 1,
        }

        [JsonProperty]
        [JsonConverter(typeof(VectorJsonConvertor))]
        public Vector2 Scale;

        [JsonProperty]
        [JsonConverter(typeof(VectorJsonConvertor))]
        public Vector2 Position;

        [JsonProperty]
        public int ItemId;

        [JsonProperty]
        public float Rotation;

        [JsonProperty]
        public LiftType PlayerLiftType;

        [JsonProperty]
        public ItemType ItemConfigType;

        //spine皮肤名到服务器物品Id的映射
        private static Dictionary<string, int> SkinToServerItemId = new Dictionary<string, int>
        {
            {"1", 101},
            {"2", 102},
            {"3", 103},
            {"4", 104},
            {"5", 105},
            {"6", 106},
            {"7", 107},
            {"8", 108},
            {"bomb1", 301},
            {"bomb2", 302},
            {"bomb3", 303},
            {"giftA", 205},
            {"giftB", 201},
        };

        /// <summary>
        /// Lookup is exact and case-sensitive with the default string comparer: bomb2 gives 302,
        /// while Bomb2 or any unlisted name gives -1, and a null name makes TryGetValue throw.
        /// </summary>
        public static int GetItemId(string skinName)
        {
            int itemId;
            if (SkinToServerItemId.TryGetValue(skinName, out itemId))
            {
                return itemId;
            }
            return -1;
        }
    }
}
