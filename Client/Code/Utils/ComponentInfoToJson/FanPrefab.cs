/*
 * Prefab export with no extra fields; Type becomes FanPrefab.
 */
using Assets.Code.Utils.ComponentInfoToJson;

namespace Code.Utils.ComponentInfoToJson
{
    public class FanPrefab: BasePrefabInfo
    {
    }
}
