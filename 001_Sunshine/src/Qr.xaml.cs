/*
 * Shows a QR code for this device and waits for a photo to arrive for it. The constructor encodes
 * a fixed address followed by DeviceId, saves the image to QrPath and displays it. Load then polls
 * GetLastQRImage once a second on a background thread until a reply decodes. The decoded photo is
 * saved as qrCaptured.jpg under Captured, its path is added to the camera's list and the preview
 * opens. The shared IsQrWaiting flag starts and stops the polling.
 */
using QRCoder;
using Sunshine.Classes;
using System;
using System.Drawing;
using System.IO;
using System.Threading;
using System.Windows.Controls;
using System.Windows.Media.Imaging;

namespace Sunshine
{
    /// <summary>
    /// Qr.xaml etkileşim mantığı
    /// </summary>
    public partial class QR : Page
    {
        private int _deviceId;

        public QR()
        {
            InitializeComponent();

            _deviceId = MainWindow._fileControl.DeviceId;

            // A negative id is only logged, and the QR image and info text are left unset.
            if (_deviceId < 0)
            {
                Log.Write(LOG_TYPE.SYSTEM_ERROR, "Fonksiyon: QR.cs:Load, Hata: GetDeviceID 0'dan küçük döndürdü.");
            }
            else
            {
                QRCodeGenerator qrGenerator = new QRCodeGenerator();
                // ECC level Q keeps the code readable with roughly a quarter of it damaged.
                // GetGraphic(20) draws each module as 20 × 20 pixels.
                QRCodeData qrCodeData = qrGenerator.CreateQrCode("http://photo-print.example/print/" + _deviceId.ToString(), QRCodeGenerator.ECCLevel.Q);
                QRCode qrCode = new QRCode(qrCodeData);
                using Bitmap qrCodeImage = qrCode.GetGraphic(20);
                // The file at QrPath is overwritten on each construction and then loaded into the
                // image by its path.
                qrCodeImage.Save(MainWindow._fileControl.QrPath);

                QRImage.Source = new BitmapImage(new Uri(MainWindow._fileControl.QrPath));
                QrInfo.Text = MainWindow._language.QRInfo;
            }
        }

        public void Load()
        {
            try
            {
                MainWindow._helper.IsQrWaiting = true;

                new Thread(() =>
                {
                    while (true)
                    {
                        // Any code that clears IsQrWaiting stops this thread at its next check,
                        // within about one second.
                        if (!MainWindow._helper.IsQrWaiting)
                        {
                            break;
                        }

                        string response = MainWindow._helper.GetLastQRImage(_deviceId);
                        if (!string.IsNullOrEmpty(response))
                        {
                            // An empty reply, or data that fails to decode, falls through to the
                            // one-second sleep and is retried.
                            if (Base64StringToBitmap(response))
                            {
                                MainWindow._helper.IsQrWaiting = false;

                                MainWindow._camera.CapturedPhotoPathList.Add(Path.Combine(MainWindow._fileControl.Captured, "qrCaptured.jpg"));
                                if (!CheckAccess())
                                {
                                    Dispatcher.Invoke(() => MainWindow._helper.Open(MENU.PREVIEW, false, true));
                                }
                                else
                                {
                                    MainWindow._helper.Open(MENU.PREVIEW, false, true);
                                }
                                // continue skips the sleep. Since IsQrWaiting is now false, the
                                // next pass breaks out of the loop.
                                continue;
                            }
                        }

                        Thread.Sleep(1000);
                    }
                }).Start();
            }
            catch (Exception e)
            {
                Log.Write(LOG_TYPE.SYSTEM_ERROR, "Fonksiyon: QR.cs:Load, Hata: " + e.Message);
            }
        }

        /// <summary>
        /// Decodes base64 image data and saves it as qrCaptured.jpg under Captured, replacing any
        /// earlier file; this is the same path Load adds to the camera list. Returns false and logs
        /// on bad base64 or image data that cannot be decoded, so the poller tries again.
        /// </summary>
        public bool Base64StringToBitmap(string base64String)
        {
            try
            {
                byte[] bitmapData = Convert.FromBase64String(base64String);
                using MemoryStream streamBitmap = new MemoryStream(bitmapData, 0, bitmapData.Length);
                streamBitmap.Write(bitmapData, 0, bitmapData.Length);
                using System.Drawing.Image image = System.Drawing.Image.FromStream(streamBitmap, true);
                image.Save(Path.Combine(MainWindow._fileControl.Captured, "qrCaptured.jpg"));
                return true;
            }
            catch (Exception e)
            {
                Log.Write(LOG_TYPE.SYSTEM_ERROR, "Fonksiyon: QR.cs:Base64StringToBitmap, Hata: " + e.Message);
                return false;
            }
        }
    }
}
