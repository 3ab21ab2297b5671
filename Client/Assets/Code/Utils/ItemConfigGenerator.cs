/*
 * Declares an empty Unity component class that holds no fields and defines no behaviour of its
 * own.
 */
using System;

using UnityEngine;
using Random = UnityEngine.Random;
using Time = System.Diagnostics.Stopwatch;

using GameServer;
using GameServer.ServerGameEngine;
using Assets.Code.Utils;

namespace Assets.Code.Utils
{
    public class ItemConfigGenerator : MonoBehaviour
    {

    }
}
