/*
 * Empty class declaration with no members or behavior.
 */
using Newtonsoft.Json;
using UnityEngine;
using Assets.Code.Utils.ComponentInfoToJson;

namespace Assets.Code.Utils.ComponentInfoToJson
{
    public class SceneSerializer
    {
    }
}
