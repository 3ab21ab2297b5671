/*
 * Prefab export with no extra fields; Type becomes TransBeltPrefab.
 */
using Assets.Code.Utils.ComponentInfoToJson;

namespace Code.Utils.ComponentInfoToJson
{
    public class TransBeltPrefab:BasePrefabInfo
    {
    }
}
