using UnityEngine;
using UnityEngine.UI.Extensions;

namespace UnityEngine.UI.Extensions
{
    [AddComponentMenu("UI/Extensions/VR Cursor")]
    public class VRCursor : MonoBehaviour
    {
        /// <summary>
        /// Multipliers from mouse pixel coordinates to world units, per axis.
        /// </summary>
        public float xSens, ySens;
        private Collider currentCollider;
        void Update()
        {
            // Here we manage the cursor movement
            // You can place this code in another class
            // But don't forget to get a reference of 
            // the VRInputModule component

            // Position of the image corresponding
            // to mouse position (x,y)
            Vector3 result;
            result.x = Input.mousePosition.x * xSens;
            // After scaling, y is shifted down by one world unit.
            result.y = Input.mousePosition.y * ySens - 1;

            // Keep it at the same z
            result.z = transform.position.z;

            // Move Cursor
            transform.position = result;

            // Share cursor position with VRInputModule
            VRInputModule.cursorPosition = transform.position;

            // Mouse left button click
            if (Input.GetMouseButtonDown(0))
            {
                // Send Button press to colliders
                // that we are currently pointing at
                if (currentCollider)
                {
                    VRInputModule.PointerSubmit(currentCollider.gameObject);
                }
            }

        }

        /// <summary>
        /// Unity sends trigger messages only if a collider is a trigger and one object has a
        /// Rigidbody.
        /// </summary>
        private void OnTriggerEnter(Collider other)
        {
            VRInputModule.PointerEnter(other.gameObject);
            // Only the latest collider is kept; leaving any collider clears it, so a click while
            // still inside another submits nothing.
            currentCollider = other;
        }

        private void OnTriggerExit(Collider other)
        {
            VRInputModule.PointerExit(other.gameObject);
            currentCollider = null;
        }
    }
}
