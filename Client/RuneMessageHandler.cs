/*
 * Network behaviour under handler id 68 that decodes each payload into ObjectInfo. It then raises
 * OnDeserialized so subscribers such as RuneController.Reset see the new data.
 */
using System;
using System.IO;
using GameServer.ServerGameEngine.Network.Client;

public class RuneMessageHandler : LidgrenNetworkBehaviour
{
    //安置Rune的信息
    public RuneCreateInfo ObjectInfo = new RuneCreateInfo();

    public event Action OnDeserialized;

    protected override uint MyHandlerId()
    {
        return 68;
    }

    public override void OnDeserialize(BinaryReader reader, bool init)
    {
        ObjectInfo.OnDeserialize(reader);
        if (OnDeserialized != null)
        {
            OnDeserialized();
        }
    }

}
