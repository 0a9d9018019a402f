/*
 * Turns the camera with the mouse while enabled; MenuController keeps it off until its button.
 */
using UnityEngine;

namespace LordaDex.Examples
{
    public class CameraController : MonoBehaviour
    {
        public float sensitivity = 2f;

        // Each frame's mouse move turns the camera from the way it faces: yaw about the world's
        // up, pitch about the camera's own right.
        private void Update()
        {
            float yaw = Input.GetAxis("Mouse X") * sensitivity;
            float pitch = -Input.GetAxis("Mouse Y") * sensitivity;
            transform.rotation = Quaternion.Euler(0f, yaw, 0f) * transform.rotation * Quaternion.Euler(pitch, 0f, 0f);
        }
    }
}
