/*
 * Pins the object to the world position and rotation it had at Start, reapplying them every frame
 * after Update.
 */
using UnityEngine;

public class FixRotation : MonoBehaviour
{

    Quaternion _originalRotation;
    Vector3 _originalPosition;
    // Use this for initialization
    void Start()
    {
        _originalRotation = transform.rotation;
        _originalPosition = transform.position;
    }

    void LateUpdate()
    {
        transform.rotation = _originalRotation;
        transform.position = _originalPosition;
    }
}
