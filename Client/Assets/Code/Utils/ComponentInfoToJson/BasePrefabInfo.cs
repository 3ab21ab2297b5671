/*
 * Export component adding a PrefabDefine value to base fields.
 */
using Assets.Code.Network;
using Newtonsoft.Json;

namespace Assets.Code.Utils.ComponentInfoToJson
{
    public class BasePrefabInfo: BaseComponentInfo
    {
        [JsonProperty]
        public PrefabDefine Prefab;
    }
}
