/*
 * Points the root canvas at a camera in response to scene events. Start renders the canvas in
 * camera space with the camera tagged WorldCamera, and later global battle events switch it to the
 * main camera in overlay mode.
 */
using UnityEngine;
using Assets.Code.Core;

public class CSCameraController : MonoBehaviour {

	public Camera WorldCamera;
	public Canvas RootCanvas;

	public CSCameraController () {

	}

	private void Start () {
		GlobalEvent.Instance.OnEvent += OnGameEvent;
		GameObject WorldCameraGameObject = GameObject.FindWithTag ("WorldCamera");
		if (WorldCameraGameObject != null) {
			WorldCamera = WorldCameraGameObject.GetComponent<Camera> ();
		}
		RootCanvas = GetComponent<Canvas> ();
		RootCanvas.renderMode = RenderMode.ScreenSpaceCamera;
		RootCanvas.worldCamera = WorldCamera;
		RootCanvas.planeDistance = 1;
	}

	private void OnDestroy () {
		// Unsubscribes from the global singleton, which would otherwise keep a delegate to this
		// destroyed component.
		GlobalEvent.Instance.OnEvent -= OnGameEvent;
	}

	private void OnGameEvent (string eventId, object sender, GlobalEventArgs args) {
		switch (eventId) {
		case "BattleRoomLoaded":
			RootCanvas = GetComponent<Canvas> ();
			if ((Camera.main != null) && (RootCanvas.worldCamera != Camera.main)) {
				RootCanvas.worldCamera = Camera.main;
				RootCanvas.renderMode = RenderMode.ScreenSpaceOverlay;
			}
			break;
		case "BattleEnd":
			RootCanvas = GetComponent<Canvas> ();
			RootCanvas.renderMode = RenderMode.ScreenSpaceOverlay;
			RootCanvas.worldCamera = Camera.main;
			break;
		case "BattleRoomQuit":
			break;
		}
	}
}
