using System;
using System.Runtime.InteropServices;

namespace Sunshine.Classes
{
    /// <summary>
    /// Hides and shows the Windows taskbar, so the kiosk covers the whole screen.
    /// </summary>
    public static class Taskbar
    {
        private const int SW_HIDE = 0;
        private const int SW_SHOW = 5;

        [DllImport("user32.dll")]
        private static extern IntPtr FindWindow(string className, string windowText);

        [DllImport("user32.dll")]
        private static extern bool ShowWindow(IntPtr hwnd, int command);

        public static void Hide()
        {
            ShowWindow(FindWindow("Shell_TrayWnd", null), SW_HIDE);
        }

        public static void Show()
        {
            ShowWindow(FindWindow("Shell_TrayWnd", null), SW_SHOW);
        }
    }
}
