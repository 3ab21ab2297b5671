/*
 * Network behaviour registered under handler id 66; it adds nothing else to its base class.
 */
using GameServer.ServerGameEngine.Network.Client;

namespace Assets.Code.Control
{
    using GameServer.ServerGameEngine.Network.Client;
    using UnityEngine;

    public class StickTrapController : LidgrenNetworkBehaviour
    {
        protected override uint MyHandlerId()
        {
            return 66;
        }
    }
}
