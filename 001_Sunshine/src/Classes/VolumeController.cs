using System;
using System.Runtime.InteropServices;

namespace Sunshine.Classes
{
    /// <summary>
    /// Steps the system volume with the volume keys; Windows moves it 2% a step.
    /// </summary>
    public class VolumeController
    {
        private const byte VK_VOLUME_DOWN = 0xAE;
        private const byte VK_VOLUME_UP = 0xAF;
        private const uint KEYEVENTF_KEYUP = 0x0002;

        [DllImport("user32.dll")]
        private static extern void keybd_event(byte virtualKey, byte scanCode, uint flags, UIntPtr extraInfo);

        public void Up()
        {
            Press(VK_VOLUME_UP);
        }

        public void Down()
        {
            Press(VK_VOLUME_DOWN);
        }

        private static void Press(byte key)
        {
            keybd_event(key, 0, 0, UIntPtr.Zero);
            keybd_event(key, 0, KEYEVENTF_KEYUP, UIntPtr.Zero);
        }
    }
}
