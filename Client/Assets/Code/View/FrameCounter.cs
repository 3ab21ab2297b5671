/*
 * Measures the frame rate and shows it on screen. Update counts frames, and every 0.1 real seconds
 * it divides the count by the elapsed time. OnGUI draws the latest value.
 */
using UnityEngine;

namespace Assets.Code.View
{
    /// <summary>
    ///     test game fps rate
    /// </summary>
    public class FrameCounter : MonoBehaviour
    {
        float m_LastUpdateShowTime;
        int m_FrameUpdate;
        float m_FPS;
        float m_UpdateShowDeltaTime = 0.1f;
        GUIStyle bb = new GUIStyle();

        void Awake()
        {
            // With vsync off, the 30 fps target takes effect.
            QualitySettings.vSyncCount = 0;
            Application.targetFrameRate = 30;
            bb.fontSize = 20;
        }

        void Start()
        {
            m_LastUpdateShowTime = Time.realtimeSinceStartup;
            InvokeRepeating("Interval", 1, 1);
        }

        void Update()
        {
            m_FrameUpdate++;

            if (Time.realtimeSinceStartup - m_LastUpdateShowTime >= m_UpdateShowDeltaTime)
            {
                // For example, 4 frames over 0.12 s gives an FPS of about 33.3.
                m_FPS = m_FrameUpdate / (Time.realtimeSinceStartup - m_LastUpdateShowTime);
                m_FrameUpdate = 0;
                m_LastUpdateShowTime = Time.realtimeSinceStartup;
            }
        }

        void OnGUI()
        {
            // The label starts at the horizontal middle of the screen, at the top edge.
            GUI.Label(new Rect(Screen.width / 2, 0, 100, 100), "FPS: " + m_FPS, bb);
        }
    }
}
