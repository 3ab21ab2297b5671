using UnityEngine;

public class BattleObjectCanvasViewController : MonoBehaviour {
	
	// Update is called once per frame
	void LateUpdate () {
        // Runs after movement so the canvas faces the camera's final rotation in each frame.
        if (Camera.main != null && transform != null)
        {
           transform.rotation= Camera.main.transform.rotation;
        }
	}
}
