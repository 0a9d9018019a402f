/*
 * Hides its GameObject while a screenshot is being captured and shows it again afterwards, by
 * handling ScreenshotManager's static begin and end capture delegates.
 */
using LordaDex.Screenshot;
using UnityEngine;

namespace LordaDex.Examples
{
    public class HideOnCapture : MonoBehaviour
    {
        private void Start()
        {
            // The delegates are static, so Show still runs after Hide has deactivated this object.
            ScreenshotManager.onCaptureBeginDelegate += Hide;
            ScreenshotManager.onCaptureEndDelegate += Show;
        }

        private void OnDestroy()
        {
            // Unsubscribing keeps the static delegates from calling into a destroyed component.
            ScreenshotManager.onCaptureBeginDelegate -= Hide;
            ScreenshotManager.onCaptureEndDelegate -= Show;
        }

        private void Hide()
        {
            gameObject.SetActive(false);
        }

        private void Show()
        {
            gameObject.SetActive(true);
        }
    }
}
