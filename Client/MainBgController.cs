/*
 * Hides the main background while a battle room is loaded and shows it again on quit, driven by
 * global events. It also points the canvas at the camera tagged WorldCamera, at distance 1.
 */
using Assets.Code.Core;
using Code.Utils;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class MainBgController : MonoBehaviour {
    public GameObject MainBg;
    public Canvas Canvas;
    public Camera WorldCamera;

    private void Start() {
        GlobalEvent.Instance.OnEvent += OnGameEvent;

        var worldCameraObject = GameObject.FindWithTag("WorldCamera");
        // If no tagged camera exists, the WorldCamera assigned in the inspector is kept.
        if (worldCameraObject != null) {
            WorldCamera = worldCameraObject.GetComponent<Camera>();
        }

        Canvas.worldCamera = WorldCamera;
        Canvas.planeDistance = 1f;
    }

    private void OnDestroy() {
        // Unsubscribes so the global event no longer calls into a destroyed object.
        GlobalEvent.Instance.OnEvent -= OnGameEvent;
    }

    private void OnGameEvent(string eventId, object sender, GlobalEventArgs args) {
        switch (eventId) {
            case "BattleRoomLoaded":
                MainBg.SetActive(false);
                break;
            case "BattleRoomQuit":
                MainBg.SetActive(true);
                break;
        }
    }
}
