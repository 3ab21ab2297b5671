/*
 * Prefab export with no extra fields; Type becomes FallTrapPrefab.
 */
namespace Assets.Code.Utils.ComponentInfoToJson
{
    public class FallTrapPrefab: BasePrefabInfo
    {
    }
}
