/*
 * Turns the camera with the mouse while enabled; MenuController keeps it off until its button.
 */
using UnityEngine;

namespace LordaDex.Examples
{
    public class CameraController : MonoBehaviour
    {
        public float sensitivity = 2f;
        private float m_Yaw;
        private float m_Pitch;

        private void Update()
        {
            m_Yaw += Input.GetAxis("Mouse X") * sensitivity;
            m_Pitch -= Input.GetAxis("Mouse Y") * sensitivity;
            transform.rotation = Quaternion.Euler(m_Pitch, m_Yaw, 0f);
        }
    }
}
