/*
 * Unity component that collects point objects: AddPoint reparents each one under this object's
 * transform and appends it to PointList in call order.
 */
using System;
using System.Collections.Generic;

using UnityEngine;
using Random = UnityEngine.Random;
using Time = System.Diagnostics.Stopwatch;

using GameServer;
using GameServer.ServerGameEngine;
using Assets.Code.Utils;

namespace Assets.Editor
{
    public class PolygonDrawer : MonoBehaviour
    {
        public List<GameObject> PointList = new List<GameObject> ();

        public void AddPoint (GameObject point)
        {
            point.transform.SetParent (this.transform);
            this.PointList.Add (point);
        }

    }
}
