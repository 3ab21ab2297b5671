/*
 * JSON record for one exported GameObject: name, tag, world scale and position, z rotation in
 * radians, and its exported component infos.
 */
using System.Collections.Generic;
using Newtonsoft.Json;
using UnityEngine;

public class GameObjectStructure
{
    public string Name = string.Empty;

    public string Tag = string.Empty;

    [JsonProperty]
    [JsonConverter(typeof(Assets.Code.Utils.VectorJsonConvertor))]
    public Vector3 Scale;

    [JsonProperty]
    [JsonConverter(typeof(Assets.Code.Utils.VectorJsonConvertor))]
    public Vector3 Position;

    [JsonProperty]
    public float Rotation;


    /// <summary>
    /// Holds the component objects themselves, so JSON output reflects their fields at
    /// serialization time.
    /// </summary>
    public List<Assets.Code.Utils.IComponentInfo> ComponentList = new List<Assets.Code.Utils.IComponentInfo>();
}
