/*
 * Holds a rune's position and skin name and reads or writes them as two floats followed by a
 * string. Both methods must keep that same field order.
 */
using System.IO;
using GameServer.ServerGameEngine;
using GameServer.ServerGameEngine.Network;
using UnityEngine;

//安置神符的信息
public class RuneCreateInfo
{
    public Vector2 Position;
    public string SkinName;

    public void OnDeserialize(BinaryReader reader)
    {
        var px = reader.ReadSingle();
        var py = reader.ReadSingle();
        Position = new Vector2(px, py);

        SkinName = reader.ReadString();
    }

    public void OnSerialize(BinaryWriter writer)
    {
        writer.Write(Position.x);
        writer.Write(Position.y);
        writer.Write(SkinName);
    }
}
