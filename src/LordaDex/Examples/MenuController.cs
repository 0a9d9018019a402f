/*
 * Keeps the player's CameraController off until the menu button is clicked, then turns it on and
 * hides the menu.
 */
using UnityEngine;

namespace LordaDex.Examples
{
    public class MenuController : MonoBehaviour
    {
        public CameraController m_Player;

        private void Awake()
        {
            // m_Player must be assigned in the Inspector, or this throws.
            m_Player.enabled = false;
        }

        public void OnButtonClickCallback()
        {
            m_Player.enabled = true;
            gameObject.SetActive(false);
        }
    }
}
