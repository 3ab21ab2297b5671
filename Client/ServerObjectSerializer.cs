/*
 * Builds a GameObjectStructure for the object this component is attached to: name, tag, world
 * scale and position, and z rotation in radians, followed by every IComponentInfo on the object
 * after each has regenerated its data.
 */
using System.Collections.Generic;
using Assets.Code.Models;
using Newtonsoft.Json;
using UnityEngine;
using Assets.Code.Utils;

public class ServerObjectSerializer : MonoBehaviour
{
    public string FileName = string.Empty;

    public Formatting Format = Formatting.Indented;

    public bool AutoFileName = true;

    void Start()
    {
    }

    void Update()
    {
    }

    public GameObjectStructure GenerateGameObjectData()
    {
        IComponentInfo[] componentInfos = GetComponents<IComponentInfo>();

        GameObjectStructure objInfo = new GameObjectStructure();
        objInfo.Name = name;
        objInfo.Tag = tag;
        objInfo.Scale = transform.lossyScale;
        objInfo.Position = transform.position;
        // Degrees to radians, matching the other exported rotations.
        objInfo.Rotation = transform.rotation.eulerAngles.z * Mathf.Deg2Rad;
        foreach (IComponentInfo componentInfo in componentInfos)
        {
            // Regenerates first so the components added below hold current values.
            componentInfo.GenerateData();
        }
        objInfo.ComponentList.AddRange(componentInfos);
        return objInfo;
    }
}
