/*
 * Connects the attached Button's click to Capture on the first ScreenshotManager found in the
 * scene when Start runs.
 */
using LordaDex.Screenshot;
using UnityEngine;
using UnityEngine.UI;

namespace LordaDex.Examples
{
    [RequireComponent(typeof(Button))]
    public class TakeScreenshotButton : MonoBehaviour
    {
        private Button m_Button;
        private ScreenshotManager m_ScreenshotManager;

        private void Start()
        {
            // The lookup runs only once, so a manager that is created later is never picked up.
            m_ScreenshotManager = FindObjectOfType <ScreenshotManager>();
            m_Button = GetComponent<Button>();

            m_Button.onClick.AddListener(OnClickCallback);
        }

        private void OnClickCallback()
        {
            // Unity's null check makes a click do nothing when no manager was found or the manager
            // has been destroyed.
            if (m_ScreenshotManager)
            {
                m_ScreenshotManager.Capture();
            }
        }
    }
}
