using System;

using UnityEngine;
using Logger = ClientCommon.Logger;
using UnityLogger = ClientCommon.UnityLogger;
using Random = UnityEngine.Random;
using Time = System.Diagnostics.Stopwatch;

using ClientCommon;
using GameServer;
using GameServer.ServerGameEngine;
using Assets.Code.Utils;

namespace Assets.Code.Utils
{
    public class ItemConfigGenerator : MonoBehaviour
    {

    }
}
