// Stand-in for the ProCamera2D plug-in (Com.LuisPedroFonseca.ProCamera2D): holds the camera
// targets and applies zoom to the camera size at once; no following or shaking.
using System.Collections.Generic;
using UnityEngine;

namespace Com.LuisPedroFonseca.ProCamera2D
{
    public enum EaseType { EaseInOut, EaseOut, EaseIn, Linear }

    public enum UpdateType { LateUpdate, FixedUpdate, ManualUpdate }

    public class ProCamera2D : MonoBehaviour
    {
        private static ProCamera2D _instance;
        public UpdateType UpdateType;
        public readonly List<Transform> CameraTargets = new List<Transform>();

        public static ProCamera2D Instance
        {
            get { return _instance != null ? _instance : (_instance = FindObjectOfType<ProCamera2D>()); }
        }

        public Camera GameCamera { get { return GetComponent<Camera>(); } }

        public void AddCameraTarget(Transform targetTransform, float targetInfluenceH = 1f, float targetInfluenceV = 1f, float duration = 0f, Vector2 targetOffset = default(Vector2))
        {
            // The influence, duration and offset are ignored. ProCamera2D weighs each target by
            // its influences and offset when it places the camera.
            CameraTargets.Add(targetTransform);
        }

        public void RemoveAllCameraTargets(float duration = 0f)
        {
            CameraTargets.Clear();
        }

        public void Zoom(float zoomAmount, float duration = 1f, EaseType zoomEase = EaseType.EaseInOut)
        {
            var camera = GameCamera;
            if (camera != null)
            {
                camera.orthographicSize += zoomAmount;
            }
        }

        public void UpdateScreenSize(float newSize, float duration = 0f, EaseType easeType = EaseType.EaseInOut)
        {
            var camera = GameCamera;
            if (camera != null)
            {
                camera.orthographicSize = newSize;
            }
        }
    }

    public class ProCamera2DShake : MonoBehaviour
    {
        private static ProCamera2DShake _instance;

        public static ProCamera2DShake Instance
        {
            get { return _instance != null ? _instance : (_instance = FindObjectOfType<ProCamera2DShake>()); }
        }

        public void ShakeUsingPreset(int presetIndex) { }
    }
}
