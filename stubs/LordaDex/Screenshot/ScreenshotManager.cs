/*
 * Stand-in for the screenshot plug-in's manager: Capture tells the begin delegates, captures the
 * screen to a time-stamped file through ScreenCapture, and tells the end delegates.
 */
using System;
using UnityEngine;

namespace LordaDex.Screenshot
{
    public class ScreenshotManager : MonoBehaviour
    {
        public delegate void CaptureDelegate();

        public static CaptureDelegate onCaptureBeginDelegate;
        public static CaptureDelegate onCaptureEndDelegate;

        public void Capture()
        {
            onCaptureBeginDelegate?.Invoke();
            ScreenCapture.CaptureScreenshot("Screenshot_" + DateTime.Now.ToString("yyyyMMdd_HHmmss_fff") + ".png");
            onCaptureEndDelegate?.Invoke();
        }
    }
}
