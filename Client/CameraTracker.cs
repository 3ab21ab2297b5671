/*
 * Makes the main camera smoothly follow the player's transform and widen its field of view as the
 * player grows. While the player is dead, it parks the camera at the respawn point.
 */
using UnityEngine;
using Assets.Code.Network;

public class CameraTracker : MonoBehaviour
{
    public Transform PlayerTransform;
    public float Speed = 5f;
    public Vector3  cameraVelocity = Vector3.zero;
    public float MinZoom = 60;
    public float MaxZoom = 70;

    // Use this for initialization
    void Start()
    {
    }

    void LateUpdate()
    {
		if (PlayerTransform != null)
		{
            var originPosition = PlayerTransform.position;
            // Smooths toward a point 10 units behind the player in z over about half a second.
            var adjstPos = Vector3.SmoothDamp(transform.position, PlayerTransform.position + new Vector3(0, 0, -10), ref cameraVelocity, 0.5f);
            Camera.main.transform.position = adjstPos;

            // Maps player scale from MinScaler..MaxScaler onto MinZoom..MaxZoom; a scale halfway
            // between gives 65.
            Camera.main.fieldOfView = Mathf.Lerp(MinZoom, MaxZoom, (PlayerTransform.localScale.x - HeroObject.MinScaler) / (HeroObject.MaxScaler - HeroObject.MinScaler));
		}
    }

    public void OnPlayerDie(object obj)
    {
        var msg = obj as MeltaLin.Protocol.PlayerRespawnRsp;
        PlayerTransform = null;
        var postion = msg.RespawnPosition.Convert();
        this.transform.position = new Vector3(postion.Value.x, postion.Value.y, this.transform.position.z);
    }

    public void OnPlayerRespawn(object obj)
    {
        PlayerTransform = obj as Transform;
    }
}
