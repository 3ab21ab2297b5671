/*
 * Counts physics steps: each FixedUpdate of any instance adds one to static FrameCount.
 */
using UnityEngine;
using Debug = UnityEngine.Debug;

namespace GameServer.ServerGameEngine.Network.Client {
    internal class PhysicsFrameCount : MonoBehaviour {
        public static uint FrameCount { get; private set; }

        private void FixedUpdate() {
            ++FrameCount;
        }
    }
}
