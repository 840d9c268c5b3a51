/*
 * Plays short prompt sounds, each on a new thread, through SoundPlayer.PlaySync, with the file
 * paths read from MainWindow._fileControl. A shared isPlaying flag makes Payment, Click and Barkod
 * skip starting a thread while it is set. Kamera clears the flag first, so it always starts one.
 * Payment, barcode and camera sounds use the TR file when MainWindow._selectedLanguageCode is "TR"
 * and the EN file otherwise; click has a single file.
 */
using System.Windows;
using System.Windows.Interop;
using System.Windows.Controls;
using System.Threading;
using System.Windows.Threading;
using System.Net.NetworkInformation;
using System.Windows.Media.Effects;
using System.Media;
using System.Windows.Forms;

namespace Sunshine.Classes
{
    public static class Player
    {
        /// <summary>
        /// Set by the playing thread when it starts, not by the caller, so a second call made
        /// before that thread runs still sees false and starts another thread.
        /// </summary>
        static bool isPlaying;
        public static void Payment()
        {
            if (!isPlaying)
                new Thread(PlayPayment).Start();
        }

        private static void PlayPayment()
        {
            isPlaying = true;
            string filePath = string.Empty;
            // Any other code, including null, selects the EN file.
            if (MainWindow._selectedLanguageCode == "TR") filePath = MainWindow._fileControl.CashSound_TR; else filePath = MainWindow._fileControl.CashSound_EN;
            try
            {
                using (SoundPlayer simpleSound = new SoundPlayer(@filePath))
                {
                    // PlaySync blocks this thread until the sound ends, which keeps isPlaying set
                    // for the whole playback.
                    simpleSound.PlaySync();
                }
            }
            catch (System.Exception ex)
            {
                // A missing or unreadable sound file is only logged, and the flag is cleared
                // below so later prompts still play.
                Log.Write(LOG_TYPE.SYSTEM_ERROR, "Fonksiyon: Player.cs:PlayPayment, Hata: " + ex.Message);
            }
            isPlaying = false;
        }
        public static void Click()
        {
            if (!isPlaying)
                new Thread(PlayClick).Start();
        }

        private static void PlayClick()
        {
            isPlaying = true;
            try
            {
                // The click sound has no language variant.
                using (SoundPlayer simpleSound = new SoundPlayer(@MainWindow._fileControl.ClickSound))
                {
                    simpleSound.PlaySync();
                }
            }
            catch (System.Exception ex)
            {
                Log.Write(LOG_TYPE.SYSTEM_ERROR, "Fonksiyon: Player.cs:PlayClick, Hata: " + ex.Message);
            }
            isPlaying = false;
        }
        public static void Barkod()
        {
            if (!isPlaying)
                new Thread(PlayBarkod).Start();
        }

        private static void PlayBarkod()
        {
            isPlaying = true;
            string filePath = string.Empty;
            if (MainWindow._selectedLanguageCode == "TR") filePath = MainWindow._fileControl.BarcodeSound_TR; else filePath = MainWindow._fileControl.BarcodeSound_EN;
            try
            {
                using (SoundPlayer simpleSound = new SoundPlayer(@filePath))
                {
                    simpleSound.PlaySync();
                }
            }
            catch (System.Exception ex)
            {
                Log.Write(LOG_TYPE.SYSTEM_ERROR, "Fonksiyon: Player.cs:PlayBarkod, Hata: " + ex.Message);
            }
            isPlaying = false;
        }
        public static void Kamera()
        {
            // Clearing the flag first means the check below always passes, so a camera prompt
            // starts even while another sound is playing.
            isPlaying = false;
            if (!isPlaying)
                new Thread(PlayKamera).Start();
        }

        private static void PlayKamera()
        {
            isPlaying = true;
            string filePath = string.Empty;
            if (MainWindow._selectedLanguageCode == "TR") filePath = MainWindow._fileControl.CameraSound_TR; else filePath = MainWindow._fileControl.CameraSound_EN;
            try
            {
                using (SoundPlayer simpleSound = new SoundPlayer(@filePath))
                {
                    simpleSound.PlaySync();
                }
            }
            catch (System.Exception ex)
            {
                Log.Write(LOG_TYPE.SYSTEM_ERROR, "Fonksiyon: Player.cs:PlayKamera, Hata: " + ex.Message);
            }
            isPlaying = false;
        }
    }
}
