/*
 * Turns captured photos into print-ready image files for several booth modes, and asks the
 * configured printer for presence, status, error text and counts. The printer backend is picked by
 * substring of MainWindow._fileControl.Printer. A name with "dnp" reads the CspStat.Instance list.
 * A name with "kodak" sends a request through AsynchronousClient.KodakSocket, then reads a JSON
 * reply with GetResult. Each image builder makes a timestamped path under PrintedFolder and loads
 * the newest entry of MainWindow._camera.CapturedPhotoPathList. It crops that photo to the paper
 * size, may lay a frame PNG over it or tile it, converts it to 24bpp and rotates it per printer
 * before saving. Only isPrinterExists starts the PrinterApi process, so Kodak queries made before
 * it rely on that process already running.
 */
#region

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Printing;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows;
using System.Windows.Media.Imaging;
using LazZiya.ImageResize;
using Newtonsoft.Json.Linq;
using PrinterInfo;
using Color = System.Drawing.Color;
using Encoder = System.Drawing.Imaging.Encoder;
using EncoderParameter = System.Drawing.Imaging.EncoderParameter;
using EncoderParameters = System.Drawing.Imaging.EncoderParameters;
using ImageCodecInfo = System.Drawing.Imaging.ImageCodecInfo;
using ImageFormat = System.Drawing.Imaging.ImageFormat;
using PixelFormat = System.Drawing.Imaging.PixelFormat;
using Point = System.Windows.Point;
using Rectangle = System.Drawing.Rectangle;
using SolidBrush = System.Drawing.SolidBrush;

#endregion

namespace Sunshine.Classes
{
    /// <summary>
    /// Holds no fields of its own. Every method reads its inputs and settings from static members
    /// of MainWindow, so results depend on what the UI has set just before the call.
    /// </summary>
    public class PrinterHelper
    {
        #region CONSTRUCTOR

        /// <summary>
        /// Nothing to set up, because the class keeps no state between calls.
        /// </summary>
        public PrinterHelper()
        {
        }

        #endregion

        #region PRINTER FUNCTIONS

        /// <summary>
        /// Reports whether a printer can be reached. For DNP it needs at least one entry in
        /// CspStat.Instance; for Kodak it needs a SEARCH reply whose ErrorCode is "0" or "1018".
        /// The two name checks run one after the other, so a name holding neither substring returns
        /// false. There is no try block here, so a socket reply that is not JSON, or lacks
        /// ErrorCode, throws to the caller.
        /// </summary>
        public bool isPrinterExists()
        {
            #region DNP

            // ToLower makes the match case-insensitive, so any configured name containing "DNP" in
            // any casing takes this branch.
            if (MainWindow._fileControl.Printer.ToLower().Contains("dnp"))
            {
                // The CspStat.Instance list stands for the connected DNP printers; only its count
                // matters here, not any status.
                List<IPrintable> printers = CspStat.Instance;
                if (printers.Count > 0) return true;
            }

            #endregion

            #region KODAK

            // This is the only place the PrinterApi helper process is started, with the current
            // directory as its working folder. Other Kodak queries in this class assume it already
            // runs.
            if (MainWindow._fileControl.Printer.ToLower().Contains("kodak"))
            {
                //Check process 
                if (!ExeHelper.IsProcessRunning("PrinterApi"))
                    ExeHelper.RunProcess("PrinterApi", "printerApi.exe", Directory.GetCurrentDirectory(), true);

                // A new client is made per request; KodakSocket sends the request and GetResult is
                // read afterwards to fetch the reply text.
                AsynchronousClient client = new();
                client.KodakSocket(KODAK_REQUEST.SEARCH, "", 0, 0, 1, true, false);
                string result = client.GetResult();
                JObject obj = JObject.Parse(result);
                // "1018" is accepted as well as "0". GetPrinterErrorCode maps "1018" to a command
                // error, so a printer that answers with that code still counts as present.
                if (string.Equals(obj["ErrorCode"].ToString(), "0") ||
                    string.Equals(obj["ErrorCode"].ToString(), "1018")) return true;
            }

            #endregion

            return false;
        }

        /// <summary>
        /// Reports whether the printer is ready to print. DNP is ready when any listed printer has
        /// STATUS_OK. Kodak sends a CHECK request, but unlike isPrinterExists it does not start
        /// PrinterApi first.
        /// </summary>
        public bool isPrinterOK()
        {
            #region DNP

            if (MainWindow._fileControl.Printer.ToLower().Contains("dnp"))
            {
                List<IPrintable> printers = CspStat.Instance;

                // Returns on the first healthy printer; with an empty list the loop does nothing
                // and the method falls through to the Kodak check and then false.
                foreach (IPrintable printer in printers)
                    if (printer.Status == Cx_Native.PrinterStatus.STATUS_OK)
                        return true;
            }

            #endregion

            #region KODAK

            if (MainWindow._fileControl.Printer.ToLower().Contains("kodak"))
            {
                AsynchronousClient client = new();
                client.KodakSocket(KODAK_REQUEST.CHECK, "", 0, 0, 1, true, false);
                string result = client.GetResult();
                JObject obj = JObject.Parse(result);
                // The double negation reduces to "ErrorCode is 0 or 1018", with "104" accepted as
                // well. Worked through: "104" gives !(true && true) = false, then || true = true.
                // "1001" gives false || false = false.
                if (!(!string.Equals(obj["ErrorCode"].ToString(), "0") &&
                      !string.Equals(obj["ErrorCode"].ToString(), "1018")) ||
                    string.Equals(obj["ErrorCode"].ToString(), "104"))
                    return true;
            }

            #endregion

            return false;
        }

        /// <summary>
        /// Returns a pair of error code and operator message. Unlike the other queries, the Kodak
        /// part has no name check, so every printer name without "dnp" sends a Kodak CHECK request.
        /// </summary>
        public Tuple<string, string> GetPrinterErrorCode()
        {
            #region DNP

            if (MainWindow._fileControl.Printer.ToLower().Contains("dnp"))
            {
                List<IPrintable> printers = CspStat.Instance;
                // The first printer whose status is not STATUS_OK supplies its enum name as the
                // code, with an empty message.
                foreach (IPrintable printer in printers)
                    if (printer.Status != Cx_Native.PrinterStatus.STATUS_OK)
                    {
                        Cx_Native.PrinterStatus status = printer.Status;
                        return new Tuple<string, string>(status.ToString(), "");
                    }

                // Reached when every DNP printer is OK or none is listed; the literal "Bilinmiyor"
                // is returned in the code slot.
                return new Tuple<string, string>("Bilinmiyor", "Dnp printer hatası");
            }

            #endregion

            #region KODAK

            // Runs for any name not containing "dnp", including names without "kodak".
            AsynchronousClient client = new();
            client.KodakSocket(KODAK_REQUEST.CHECK, "", 0, 0, 1, true, false);
            string result = client.GetResult();
            JObject obj = JObject.Parse(result);
            // The ErrorCode string is matched exactly against the table below. Each known code is
            // returned unchanged beside a fixed Turkish message for the operator.
            string errorCode = obj["ErrorCode"].ToString();
            if (errorCode.Equals("100"))
                return new Tuple<string, string>(errorCode, "Printer bulunamıyor usb kablosunu kontrol et - Power OFF/ON");
            if (errorCode.Equals("101")) return new Tuple<string, string>(errorCode, "Printer cevap vermiyor - Power OFF/ON");
            if (errorCode.Equals("102")) return new Tuple<string, string>(errorCode, "Veri transfer hatası baskıyı bekle");
            if (errorCode.Equals("104")) return new Tuple<string, string>(errorCode, "Usb port açılamadı usb kablosunu kontrol et");
            if (errorCode.Equals("106")) return new Tuple<string, string>(errorCode, "Komut yollanamadı baskıyı iptal et");
            if (errorCode.Equals("1000")) return new Tuple<string, string>(errorCode, "Geçersiz parametre uygun parametre gönder");
            if (errorCode.Equals("1001")) return new Tuple<string, string>(errorCode, "Kağıt beslemesi yok kağıt ve ribon değiştir");
            if (errorCode.Equals("1002")) return new Tuple<string, string>(errorCode, "Kağıt yok kağıt ve ribon değiştir");
            if (errorCode.Equals("1003")) return new Tuple<string, string>(errorCode, "Kağıt sıkışması kağıt ve ribon yeniden yükle");
            if (errorCode.Equals("1004")) return new Tuple<string, string>(errorCode, "Ribon sıkışması kağıt ve ribon yeniden yükle");
            if (errorCode.Equals("1006")) return new Tuple<string, string>(errorCode, "Kağıt ve ribon uyumlu değil kağıt ve ribon değiştir");
            if (errorCode.Equals("1008")) return new Tuple<string, string>(errorCode, "Kağıt boyu uygun değil kağıt ve ribon değiştir");
            if (errorCode.Equals("1011")) return new Tuple<string, string>(errorCode, "Aşırı ısınma soğumasını bekle");
            if (errorCode.Equals("1013")) return new Tuple<string, string>(errorCode, "Kapak açık kapağı kapat");
            if (errorCode.Equals("1014")) return new Tuple<string, string>(errorCode, "Ribon uyumlu değil kağıt ve ribon değiştir");
            if (errorCode.Equals("1015")) return new Tuple<string, string>(errorCode, "Ribon okunamıyor ribonu tekrar tak");
            if (errorCode.Equals("1016")) return new Tuple<string, string>(errorCode, "Kağıt sonu kağıt ve ribon değiştir");
            if (errorCode.Equals("1017")) return new Tuple<string, string>(errorCode, "Kağıt bitti kağıt ve ribon değiştir");
            if (errorCode.Equals("1018")) return new Tuple<string, string>(errorCode, "Hatalı komut komutu düzelt");
            if (errorCode.Equals("1103")) return new Tuple<string, string>(errorCode, "Mekanik hata kağıt çıkar, Power OFF/ON");
            if (errorCode.Equals("1106")) return new Tuple<string, string>(errorCode, "Güç kaybı Power OFF/ON");
            if (errorCode.Equals("1109")) return new Tuple<string, string>(errorCode, "Printer hatası Power OFF/ON");
            if (errorCode.Equals("1111")) return new Tuple<string, string>(errorCode, "Atık kutusu takılmamış atık kutusunu tak");
            if (errorCode.Equals("1112")) return new Tuple<string, string>(errorCode, "Baskı sırasında kapak açılıdı kağıt ve ribon yeniden yükle");
            if (errorCode.Equals("1113")) return new Tuple<string, string>(errorCode, "Kağıt hatası kağıt ve ribon yeniden yükle");
            if (errorCode.Equals("1114")) return new Tuple<string, string>(errorCode, "Kağıt sayma hatası kağıt ve ribon yeniden yükle");

            // Any code not in the table lands here, "0" among them, since the table has no entry
            // for it; the pair then carries the literal "Bilinmiyor" rather than the code.
            return new Tuple<string, string>("Bilinmiyor", "Kodak printer hatası");

            #endregion
        }

        /// <summary>
        /// Returns the remaining media count. There is no try block and no Kodak name check, so any
        /// name without "dnp" asks the Kodak socket.
        /// </summary>
        public int GetPrinterPaperCount()
        {
            #region DNP

            if (MainWindow._fileControl.Printer.ToLower().Contains("dnp"))
            {
                List<IPrintable> printers = CspStat.Instance;
                // Only the first listed printer is read; an empty list throws
                // ArgumentOutOfRangeException to the caller.
                return Convert.ToInt32(printers[0].MediaRemaining);
            }

            #endregion

            #region KODAK

            AsynchronousClient client = new();
            client.KodakSocket(KODAK_REQUEST.PAPER, "", 0, 0, 1, true, false);
            string resultPaper = client.GetResult();
            JObject objectPaper = JObject.Parse(resultPaper);
            // The PAPER reply carries the count in its "restNum" field, parsed as a decimal
            // integer.
            return Convert.ToInt32(objectPaper["restNum"].ToString());

            #endregion
        }

        /// <summary>
        /// Returns the printer's lifetime print count. DNP reads PrinterLifeCount of the first
        /// listed printer; Kodak reads "pdwCount" from a PRINTCOUNT reply. A name matching neither
        /// gives 0.
        /// </summary>
        public int GetPrinterTotalMediaCount()
        {
            #region DNP

            if (MainWindow._fileControl.Printer.ToLower().Contains("dnp"))
            {
                List<IPrintable> printers = CspStat.Instance;
                return printers[0].PrinterLifeCount;
            }

            #endregion

            #region KODAK

            if (MainWindow._fileControl.Printer.ToLower().Contains("kodak"))
            {
                AsynchronousClient client = new();
                client.KodakSocket(KODAK_REQUEST.PRINTCOUNT, "", 0, 0, 1, true, false);
                string resultPaper = client.GetResult();
                JObject objectPaper = JObject.Parse(resultPaper);
                return Convert.ToInt32(objectPaper["pdwCount"].ToString());
            }

            #endregion

            return 0;
        }

        #endregion

        #region PRINTER HELPERS

        /// <summary>
        /// Rotates the source in place and returns a clone of it. The using block disposes the
        /// source, so the bitmap passed in cannot be used after this call. Every caller in this
        /// class drops its source afterwards, and owns and disposes the returned clone.
        /// </summary>
        private Bitmap RotateImage(Bitmap source, RotateFlipType type)
        {
            using (Image img = source)
            {
                img.RotateFlip(type);
                return (Bitmap) img.Clone();
            }
        }

        /// <summary>
        /// Draws the image onto a new 24bpp RGB bitmap of the same pixel size, which drops any
        /// alpha channel before saving. The destination rectangle is given explicitly, so the
        /// source's DPI does not resize the drawing. The input is not disposed.
        /// </summary>
        public static Bitmap ConvertTo24bpp(Image img)
        {
            Bitmap bmp = new Bitmap(img.Width, img.Height, PixelFormat.Format24bppRgb);
            using (Graphics gr = Graphics.FromImage(bmp))
            {
                gr.DrawImage(img, new Rectangle(0, 0, img.Width, img.Height));
            }

            return bmp;
        }

        /// <summary>
        /// Builds the print file and a mail JPEG for the frame-overlay mode. The frame comes from
        /// MainWindow._funnyPNG at _camera.SelectedIndex, and the photo is the last captured path.
        /// SelectedPreview picks single, double or quad print layout, while the mail copy is always
        /// the single layout. Returns (print path, mail path), or null after logging any exception.
        /// A SelectedPreview outside 1 to 3 writes no print file but still returns its path.
        /// </summary>
        public Tuple<string, string> FunnyPrePrintedImage()
        {
            try
            {
                // The name is the current time formatted "dd-MM-yyyy-HH-mm-ss" plus ".jpg";
                // Path.GetFileName leaves such a plain name unchanged.
                string path = Path.Combine(MainWindow._fileControl.PrintedFolder,
                    Path.GetFileName(DateTime.Now.ToString("dd-MM-yyyy-HH-mm-ss") + ".jpg"));
                // On a clash, StaticHelper.GetUniqueFilename is given the directory and name plus
                // "_" as a prefix, 0 and the extension to produce another name.
                if (File.Exists(path))
                    path = StaticHelper.GetUniqueFilename(Path.GetDirectoryName(path) + "\\" +
                                                          Path.GetFileNameWithoutExtension(path) + "_", 0,
                        Path.GetExtension(path));
                if (!Directory.Exists(Path.GetDirectoryName(path))) Directory.CreateDirectory(Path.GetDirectoryName(path));


                // The mail name is taken from a separate DateTime.Now call, so it can carry a
                // different second than the print name.
                string mailPath = Path.Combine(MainWindow._fileControl.PrintedFolder,
                    Path.GetFileName(DateTime.Now.ToString("dd-MM-yyyy-HH-mm-ss") + "_Mail.jpg"));
                if (File.Exists(mailPath))
                    mailPath = StaticHelper.GetUniqueFilename(Path.GetDirectoryName(mailPath) + "\\" +
                                                              Path.GetFileNameWithoutExtension(mailPath) + "_", 0,
                        Path.GetExtension(mailPath));
                if (!Directory.Exists(Path.GetDirectoryName(mailPath)))
                    Directory.CreateDirectory(Path.GetDirectoryName(mailPath));
                // An index outside _funnyPNG throws here, and the catch turns that into a null
                // return.
                BitmapImage captured_PNG = MainWindow._funnyPNG[MainWindow._camera.SelectedIndex].ImageData;
                
                // The WPF BitmapImage is encoded as PNG into memory so GDI+ can open it as a
                // Bitmap. originalMap is declared inside this using because a GDI+ bitmap needs
                // its stream to stay open for as long as it is used.
                using (MemoryStream stream = new())
                {
                    BitmapEncoder encoder = new PngBitmapEncoder();
                    encoder.Frames.Add(BitmapFrame.Create(captured_PNG));
                    encoder.Save(stream);
                    encoder = null;
                    using Bitmap originalMap = new(stream);

                    #region NORMAL ÖN BASKI
                    // Single layout: the photo is cropped to _width by _height and the frame is
                    // laid over it from the top-left corner.
                    if (MainWindow._helper.SelectedPreview == 1)
                    {
                        int _height = MainWindow._fileControl.Paper_height;
                        int _width = MainWindow._fileControl.Paper_width;

                        using Bitmap preMap = (Bitmap) originalMap.ScaleAndCrop(_height, _width, TargetSpot.Center).Clone();
                        using Bitmap capMap = new Bitmap(MainWindow._camera.CapturedPhotoPathList.Last());
                        using Bitmap defMap = (Bitmap) capMap.ScaleAndCrop(_width, _height, TargetSpot.Center).Clone();
                        using Graphics graph = Graphics.FromImage(defMap);
                        // The frame is drawn at its own scaled size, so its transparent areas let
                        // the photo show through.
                        graph.DrawImage(preMap, 0, 0, preMap.Width, preMap.Height);
                        using Bitmap rePhoto = ConvertTo24bpp(defMap);

                        // The two printer checks are independent: DNP saves the page as built,
                        // Kodak saves it turned 90 degrees clockwise, and a name matching neither
                        // saves nothing.
                        if (MainWindow._fileControl.Printer.ToLower().Contains("dnp"))
                            rePhoto.Save(path);
                        if (MainWindow._fileControl.Printer.ToLower().Contains("kodak"))
                            using (Bitmap rotated = RotateImage(rePhoto, RotateFlipType.Rotate90FlipNone)) rotated.Save(path);
                    }
                    #endregion

                    #region DOUBLE PRE-PRINT
                    // Double layout. One framed half-page tile is drawn twice, side by side, on a
                    // _width by _height canvas.
                    if (MainWindow._helper.SelectedPreview == 2)
                    {
                        int _height = MainWindow._fileControl.Paper_height;
                        int _width = MainWindow._fileControl.Paper_width;

                        using (Bitmap capMap = new Bitmap(MainWindow._camera.CapturedPhotoPathList.Last()))
                        {
                            using Bitmap capMapRotated = RotateImage(capMap, RotateFlipType.Rotate90FlipNone);

                            // The photo is turned 90 degrees, then cropped to a half-width,
                            // full-height tile.
                            using (Bitmap lastMap = (Bitmap) capMapRotated.ScaleAndCrop(_width / 2, _height, TargetSpot.Center).Clone())
                            using (Bitmap preMap = RotateImage(originalMap, RotateFlipType.Rotate90FlipNone))
                            {
                                using (Graphics graph = Graphics.FromImage(lastMap))
                                {
                                    // Unlike the single layout, the frame is stretched to exactly
                                    // fill the tile.
                                    graph.DrawImage(preMap, 0, 0, lastMap.Width, lastMap.Height);
                                }

                                using (Bitmap flaskMap = new(_width, _height))
                                {
                                    using (Graphics graph = Graphics.FromImage(flaskMap))
                                    {
                                        graph.DrawImage(lastMap, 0, 0, lastMap.Width, lastMap.Height);
                                        // The second copy starts at the first tile's width. With
                                        // _width 1800 both tiles are 900 wide, at x 0 and x 900;
                                        // an odd _width leaves the last column blank.
                                        graph.DrawImage(lastMap, lastMap.Width, 0, lastMap.Width, lastMap.Height);
                                    }

                                    using (Bitmap rePhoto = ConvertTo24bpp(flaskMap))
                                    {
                                        if (MainWindow._fileControl.Printer.ToLower().Contains("dnp"))
                                            rePhoto.Save(path);
                                        if (MainWindow._fileControl.Printer.ToLower().Contains("kodak"))
                                            using (Bitmap rotated = RotateImage(rePhoto, RotateFlipType.Rotate90FlipNone)) rotated.Save(path);
                                    }
                                }
                            }
                        }
                    }
                    #endregion

                    #region DUBLE 4LÜ ÖN BASKI
                    // Quad layout: the frame and the photo are each cropped to a quarter page, the
                    // frame is laid over the photo, and that tile is drawn four times.
                    if (MainWindow._helper.SelectedPreview == 3)
                    {
                        int _height = MainWindow._fileControl.Paper_height;
                        int _width = MainWindow._fileControl.Paper_width;

                        using Bitmap preMap =
                            (Bitmap) originalMap.ScaleAndCrop(_height / 2, _width / 2, TargetSpot.Center).Clone();

                        using Bitmap bitMap = new Bitmap(MainWindow._camera.CapturedPhotoPathList.Last());

                        using Bitmap capMap = (Bitmap) bitMap.ScaleAndCrop(_width / 2, _height / 2, TargetSpot.Center).Clone();

                        using Graphics graph = Graphics.FromImage(capMap);

                        graph.DrawImage(preMap, 0, 0, preMap.Width, preMap.Height);

                        using Bitmap flaskMap = new(_width, _height);
                        using Graphics graphics = Graphics.FromImage(flaskMap);
                        // The four copies sit at (0,0), (0,h), (w,0) and (w,h) for a tile of w by
                        // h. With an 1800 by 1200 canvas the tile is 900 by 600, so copies start
                        // at x 0 or 900 and y 0 or 600.
                        graphics.DrawImage(capMap, 0, 0, capMap.Width, capMap.Height);
                        graphics.DrawImage(capMap, 0, capMap.Height, capMap.Width, capMap.Height);
                        graphics.DrawImage(capMap, capMap.Width, 0, capMap.Width, capMap.Height);
                        graphics.DrawImage(capMap, capMap.Width, capMap.Height, capMap.Width, capMap.Height);

                        using Bitmap rePhoto = ConvertTo24bpp(flaskMap);
                        if (MainWindow._fileControl.Printer.ToLower().Contains("dnp"))
                            rePhoto.Save(path);
                        if (MainWindow._fileControl.Printer.ToLower().Contains("kodak"))
                            using (Bitmap rotated = RotateImage(rePhoto, RotateFlipType.Rotate90FlipNone)) rotated.Save(path);
                    }
                    #endregion
                }

                // The mail image is always the single framed layout, whatever SelectedPreview was,
                // and it is built from a fresh decode of the frame.
                using (MemoryStream stream = new())
                {
                    BitmapEncoder encoder = new PngBitmapEncoder();
                    encoder.Frames.Add(BitmapFrame.Create(captured_PNG));
                    encoder.Save(stream);
                    encoder = null;
                    using (Bitmap mailBitmap = new(stream))
                    {
                        //Mail halindeki fotoğraf RGB ye çevirilip JPEG halinde kaydediliyor 
                        int _height = MainWindow._fileControl.Paper_height;
                        int _width = MainWindow._fileControl.Paper_width;

                        using Bitmap preMap = (Bitmap) mailBitmap.ScaleAndCrop(_height, _width, TargetSpot.Center).Clone();
                        using Bitmap bitmap = new Bitmap(MainWindow._camera.CapturedPhotoPathList.Last());
                        using Bitmap capMap = (Bitmap) bitmap.ScaleAndCrop(_width, _height, TargetSpot.Center).Clone();
                        using Graphics graph = Graphics.FromImage(capMap);
                        graph.DrawImage(preMap, 0, 0, preMap.Width, preMap.Height);
                        //Pre-Print hazır
                        using Bitmap rePhoto = ConvertTo24bpp(capMap);
                        //JPEG encoding
                        var jpegEncoder = GetEncoder(ImageFormat.Jpeg);
                        // JPEG quality 60 is passed as a long through one EncoderParameter.
                        // GetEncoder returns null when no JPEG codec is installed, and that case
                        // ends in the catch below.
                        var enc = Encoder.Quality;
                        EncoderParameters encParams = new(1);
                        var encParam = new EncoderParameter(enc, 60L);
                        encParams.Param[0] = encParam;
                        rePhoto.Save(mailPath, jpegEncoder, encParams);
                    }
                }

                // Clears only this local reference; the source entry in MainWindow._funnyPNG is
                // not touched.
                captured_PNG = null;

                return new Tuple<string, string>(path, mailPath);
            }
            catch (Exception ex)
            {
                // Files already saved before the exception stay on disk; callers must treat null
                // as failure.
                Log.Write(LOG_TYPE.SYSTEM_ERROR, "Fonksiyon: " + "PrinterHelper:FunnyPrePrintedImage, Hata: " + ex.Message);
                return null;
            }
        }

        /// <summary>
        /// Builds a biometric print from the last capture by sending it to an external service. The
        /// reply text is split on '&amp;': part 0 is the processed photo path, part 1 is a photo
        /// for the caller, and parts 2 and 3 are further files copied to backup drives when
        /// SaveFlash is set. The processed photo is centred on a white page and saved over the
        /// first file. On any failure CapturedPhotoPathList is cleared and null is returned; on
        /// success (print path, part 1) is returned.
        /// </summary>
        public Tuple<string, string> BiometricPrePrintedImage(bool xml)
        {
            try
            {
                string path = Path.Combine(MainWindow._fileControl.PrintedFolder,
                    Path.GetFileName(DateTime.Now.ToString("dd-MM-yyyy-HH-mm-ss") + ".jpg"));
                if (File.Exists(path))
                    path = StaticHelper.GetUniqueFilename(
                        Path.GetDirectoryName(path) + "\\" + Path.GetFileNameWithoutExtension(path) + "_", 0,
                        Path.GetExtension(path));
                if (!Directory.Exists(Path.GetDirectoryName(path))) Directory.CreateDirectory(Path.GetDirectoryName(path));
                using Bitmap capMap = new Bitmap(MainWindow._camera.CapturedPhotoPathList.Last());
                using Bitmap rotMap = RotateImage(capMap, RotateFlipType.Rotate90FlipNone);
                // The raw capture, turned 90 degrees, is written first because the service is
                // handed this file's path; the same path later receives the finished print page.
                rotMap.Save(path);
                string printPath = path;
                string photoForTask = "";
                string document = "";
                string country = "";

                document = MainWindow._helper.SelectedDocument;
                // Both country and name are the file name of SelectedCountry without its
                // extension; name may get more text appended below, country does not.
                country = Path.GetFileNameWithoutExtension(MainWindow._helper.SelectedCountry);
                var name = Path.GetFileNameWithoutExtension(MainWindow._helper.SelectedCountry);

                // The code comes from the ini file; on any lookup failure it is an empty string,
                // and the request is still sent.
                var code = GetBiometricCode(country, document);

                //If BioKeyboard is activated, the biometric info text is sent with the name.
                if (MainWindow._fileControl.BioKeyboardActive)
                {
                    // With BioKeyboardActive the name becomes "<country>|<BioInfoText>", and the
                    // flash flag is appended after a colon at the call.
                    name += "|";
                    name += MainWindow._helper.BioInfoText;
                }

                //If SaveFlash is activated, isFlash is sent to Socket.
                int isFlash = 0;
                if (MainWindow._fileControl.SaveFlash) isFlash = 1;
                int decupe = 0;
                if (MainWindow._fileControl.Decupe) decupe = 1;
                // Remove(0, 2) drops the first two characters, the drive letter and colon. With
                // the slash swap below, "D:\out\a.jpg" is sent as "/out/a.jpg".
                string bioPath = path.Remove(0, 2);

                // Holds the first path value, because path is reassigned to the service's reply
                // below.
                var del = path;

                AsynchronousClient client = new();
                client.GetBiometricPhoto(
                    bioPath.Replace("\\", "/"), code, MainWindow._fileControl.DeviceName + "_" + DateTimeOffset.Now.ToUnixTimeSeconds(),
                    decupe.ToString(), name + ":" + isFlash);
                var newmainpath = client.GetResult();

                // A reply with no '&' splits into a single part and counts as a service failure.
                if (newmainpath.Split('&').Length <= 1)
                {
                    MainWindow._camera.CapturedPhotoPathList.Clear();
                    return null;
                }

                #region Photo Operation

                path = newmainpath.Split('&')[0];

                using (Bitmap flaskMap = new Bitmap(path))
                {
                    int _height = MainWindow._fileControl.Paper_height;
                    int _width = MainWindow._fileControl.Paper_width;
                    using Bitmap preMap = new(_height, _width);
                    //Boş page Oluşturuluyor
                    using (Graphics graph = Graphics.FromImage(preMap))
                    {
                        using SolidBrush solidBrush = new(Color.FromArgb(255, 255, 255));
                        graph.FillRectangle(solidBrush, 0, 0, _height, _width);
                    }
                    //Boş page ortasına flaskMap bastırıyoruz  
                    using (Graphics graph = Graphics.FromImage(preMap))
                    {
                        // The processed photo is centred: with _height 1800, _width 1200 and a 600
                        // by 800 photo it lands at (600, 200). A photo larger than the page gets
                        // negative offsets and is clipped at the edges.
                        graph.DrawImage(flaskMap, ((_height - flaskMap.Width) / 2), ((_width - flaskMap.Height) / 2), flaskMap.Width,
                             flaskMap.Height);
                    }
                    //Fotoğrafı Yazıcı modeline göre decode ediyoruz 
                    if (MainWindow._fileControl.Printer.ToLower().Contains("dnp")) using (Bitmap converted = ConvertTo24bpp(preMap)) converted.Save(printPath);
                    if (MainWindow._fileControl.Printer.ToLower().Contains("kodak"))
                    {
                        // Kodak output is turned 90 degrees before the 24bpp conversion; both
                        // branches save to printPath, replacing the raw capture written earlier.
                        using (Bitmap rotated = RotateImage(preMap, RotateFlipType.Rotate90FlipNone)) using (Bitmap converted = ConvertTo24bpp(rotated)) converted.Save(printPath);
                    }

                    // This check runs only after the print file was saved, so a null return here
                    // leaves that file on disk.
                    photoForTask = newmainpath.Split('&')[1];
                    if (string.IsNullOrEmpty(path) || string.IsNullOrEmpty(photoForTask))
                    {
                        MainWindow._camera.CapturedPhotoPathList.Clear();
                        return null;
                    }

                    // A ".error" substring in either returned path marks a failed result from the
                    // service.
                    if (path != null && photoForTask != null && ((path.Contains(".error")) || (photoForTask.Contains(".error"))))
                    {
                        MainWindow._camera.CapturedPhotoPathList.Clear();
                        return null;
                    }

                    //Eğer bozuk fotoğraf çekime xml atılmıyor
                    if (xml)
                    {
                        string fotoPath = Path.Combine(MainWindow._fileControl.XML,
                            Path.GetFileName(DateTime.Now.ToString("dd-MM-yyyy-HH-mm-ss") + ".xml"));
                        if (File.Exists(fotoPath))
                            fotoPath = StaticHelper.GetUniqueFilename(Path.GetDirectoryName(fotoPath) + "\\" +
                                                                      Path.GetFileNameWithoutExtension(fotoPath) + "_", 0,
                                Path.GetExtension(fotoPath));

                        // LastXML is set before the file is written, so it already names the file
                        // if the save then throws.
                        MainWindow._helper.LastXML = fotoPath;
                        using (Bitmap address = new(photoForTask))
                        {
                            var converter =
                                TypeDescriptor.GetConverter(typeof(Bitmap));
                            var bitmap = new System.Xml.Linq.XElement("image",
                                Convert.ToBase64String((byte[]) converter.ConvertTo(
                                    address, typeof(byte[]))));
                            bitmap.Save(MainWindow._helper.LastXML);
                        } 
                    }

                    // Three copies run on new threads that are not waited on, so the method
                    // returns before they finish. Parts 2 and 3 of the reply are read only here,
                    // inside those threads.
                    if (MainWindow._fileControl.SaveFlash)
                    {
                        new Thread(() => CopyFileFlash(newmainpath.Split('&')[2],
                                MainWindow._helper.BioInfoText + "TR_BIO.jpg"))
                            .Start();

                        new Thread(() => CopyFileFlash(newmainpath.Split('&')[3],
                                MainWindow._helper.BioInfoText + "TR_VSK.jpg"))
                            .Start();

                        new Thread(() => CopyFileFlash(del, MainWindow._helper.BioInfoText + "TR_HAM.jpg"))
                            .Start();
                    }
                }
                #endregion
                // printPath is the page just composed, and photoForTask is the second path from
                // the service reply.
                return new Tuple<string, string>(printPath, photoForTask);
            }
            catch (Exception ex)
            {
                Log.Write(LOG_TYPE.SYSTEM_ERROR,
                    "Fonksiyon: " + "PrinterHelper:BiometricPrePrintedImage, Hata: " + ex.Message);
                // A reply whose photo cannot be opened fails here, and is a service failure too.
                MainWindow._camera.CapturedPhotoPathList.Clear();
                // Every failure path in this method clears CapturedPhotoPathList before returning
                // null, unlike the other builders.
                return null;
            }
        }

        /// <summary>
        /// Builds a print from a phone photo with no frame overlay, choosing a layout by
        /// SelectedPreview after checking the photo's orientation. Unlike the other builders, DNP
        /// output here is turned 270 degrees and Kodak output is saved unrotated in the single and
        /// double layouts. The same path is returned twice because no separate mail file is made.
        /// </summary>
        public Tuple<string, string> PhonePrePrintedImage()
        {
            try
            {
                string path = Path.Combine(MainWindow._fileControl.PrintedFolder,
                    Path.GetFileName(DateTime.Now.ToString("dd-MM-yyyy-HH-mm-ss") + ".jpg"));
                if (File.Exists(path))
                    path = StaticHelper.GetUniqueFilename(
                        Path.GetDirectoryName(path) + "\\" + Path.GetFileNameWithoutExtension(path) + "_", 0,
                        Path.GetExtension(path));

                if (!Directory.Exists(Path.GetDirectoryName(path))) Directory.CreateDirectory(Path.GetDirectoryName(path));

                if (MainWindow._helper.SelectedPreview == 1)
                {
                    int _height = MainWindow._fileControl.Paper_height;
                    int _width = MainWindow._fileControl.Paper_width;

                    using Bitmap bitmap = new Bitmap(MainWindow._camera.CapturedPhotoPathList.Last());
                    int bitmapWidth = bitmap.Width;
                    int bitmapHeight = bitmap.Height;
                    Bitmap liveMap = null;
                    // A portrait photo is turned to landscape before cropping; landscape and
                    // square photos are cropped as they are, all to _width by _height.
                    if (bitmapHeight > bitmapWidth)
                    {
                        using Bitmap flickMap = RotateImage(bitmap, RotateFlipType.Rotate90FlipNone);
                        liveMap = (Bitmap) flickMap.ScaleAndCrop(_width, _height, TargetSpot.Center).Clone();
                    }

                    if (bitmapHeight < bitmapWidth)
                        liveMap = (Bitmap) bitmap.ScaleAndCrop(_width, _height, TargetSpot.Center).Clone();
                    if (bitmapHeight == bitmapWidth)
                        liveMap = (Bitmap) bitmap.ScaleAndCrop(_width, _height, TargetSpot.Center).Clone();

                    using Bitmap rePhoto = ConvertTo24bpp(liveMap);
                    // liveMap is not in a using block, so it is disposed by hand once its 24bpp
                    // copy exists.
                    liveMap.Dispose();

                    //DNP 
                    //Rotate_270
                    if (MainWindow._fileControl.Printer.ToLower().Contains("dnp"))
                        using (Bitmap rotated = RotateImage(rePhoto, RotateFlipType.Rotate270FlipNone)) rotated.Save(path);

                    //KODAK 
                    if (MainWindow._fileControl.Printer.ToLower().Contains("kodak"))
                        rePhoto.Save(path);
                } //Single Photo 

                if (MainWindow._helper.SelectedPreview == 2)
                {
                    int _height = MainWindow._fileControl.Paper_height;
                    int _width = MainWindow._fileControl.Paper_width;
                    using Bitmap bitmap = new Bitmap(MainWindow._camera.CapturedPhotoPathList.Last());
                    Bitmap capMap = null;
                    int bitmapWidth = bitmap.Width;
                    int bitmapHeight = bitmap.Height;
                    // Double layout. Landscape photos are turned to portrait and portrait or square
                    // ones are used as they are. Each is cropped to half width and placed side by
                    // side.
                    if (bitmapWidth > bitmapHeight)
                    {
                        // RotateImage disposes bitmap here; the portrait branch below is skipped
                        // in this case because it tests the saved integer sizes, not the bitmap.
                        Bitmap liveMap = (Bitmap) RotateImage(bitmap, RotateFlipType.Rotate90FlipNone).Clone();
                        // The tile is half the canvas width and full height; with _width 1800 the
                        // two copies land at x 0 and x 900.
                        capMap = (Bitmap) liveMap.ScaleAndCrop(_width / 2, _height, TargetSpot.Center).Clone();

                        using (Bitmap flaskMap = new(_width, _height))
                        {
                            using (Graphics graph = Graphics.FromImage(flaskMap))
                            {
                                graph.DrawImage(capMap, 0, 0, capMap.Width, capMap.Height);
                                graph.DrawImage(capMap, capMap.Width, 0, capMap.Width, capMap.Height);
                            }

                            using Bitmap rePhoto = ConvertTo24bpp(flaskMap);

                            if (MainWindow._fileControl.Printer.ToLower().Contains("dnp"))
                                using (Bitmap rotated = RotateImage(rePhoto, RotateFlipType.Rotate270FlipNone)) rotated.Save(path);

                            if (MainWindow._fileControl.Printer.ToLower().Contains("kodak"))
                                rePhoto.Save(path);
                        }
                    }

                    if (bitmapWidth <= bitmapHeight)
                    {
                        capMap = (Bitmap) bitmap.ScaleAndCrop(_width / 2, _height, TargetSpot.Center).Clone();

                        using (Bitmap flaskMap = new(_width, _height))
                        {
                            using (Graphics graph = Graphics.FromImage(flaskMap))
                            {
                                graph.DrawImage(capMap, 0, 0, capMap.Width, capMap.Height);
                                graph.DrawImage(capMap, capMap.Width, 0, capMap.Width, capMap.Height);
                            }

                            using Bitmap rePhoto = ConvertTo24bpp(flaskMap);

                            if (MainWindow._fileControl.Printer.ToLower().Contains("dnp"))
                                using (Bitmap rotated = RotateImage(rePhoto, RotateFlipType.Rotate270FlipNone)) rotated.Save(path);

                            if (MainWindow._fileControl.Printer.ToLower().Contains("kodak"))
                                rePhoto.Save(path);
                        }
                    }

                    // Only drops the reference; the cropped tile is not disposed here.
                    capMap = null;
                }

                if (MainWindow._helper.SelectedPreview == 3)
                {
                    int _height = MainWindow._fileControl.Paper_height;
                    int _width = MainWindow._fileControl.Paper_width;

                    using Bitmap bitmap = new Bitmap(MainWindow._camera.CapturedPhotoPathList.Last());
                    Bitmap liveMap = null;
                    int bitmapWidth = bitmap.Width;
                    int bitmapHeight = bitmap.Height;
                    // A landscape photo is cropped to _width/2 by _height/2 and then turned 90
                    // degrees, which gives a _height/2 by _width/2 tile. A portrait photo is
                    // cropped straight to that size.
                    if (bitmapWidth > bitmapHeight)
                        liveMap = (Bitmap) RotateImage(
                            (Bitmap) bitmap.ScaleAndCrop(_width / 2, _height / 2, TargetSpot.Center).Clone(),
                            RotateFlipType.Rotate90FlipNone).Clone();
                    if (bitmapWidth < bitmapHeight)
                        liveMap = (Bitmap) bitmap.ScaleAndCrop(_height / 2, _width / 2, TargetSpot.Center).Clone();

                    //Aşağıya Quad Photo
                    using (Bitmap flaskMap = new(_height, _width))
                    {
                        using (Graphics graph = Graphics.FromImage(flaskMap))
                        {
                            graph.DrawImage(liveMap, 0, 0, liveMap.Width, liveMap.Height);
                            graph.DrawImage(liveMap, 0, liveMap.Height, liveMap.Width, liveMap.Height);
                            graph.DrawImage(liveMap, liveMap.Width, 0, liveMap.Width, liveMap.Height);
                            graph.DrawImage(liveMap, liveMap.Width, liveMap.Height, liveMap.Width, liveMap.Height);
                        }

                        using Bitmap rePhoto = ConvertTo24bpp(flaskMap);

                        // For the quad layout the rotation is reversed from the single and double
                        // layouts: DNP saves as built and Kodak is turned 90 degrees.
                        if (MainWindow._fileControl.Printer.ToLower().Contains("dnp"))
                            rePhoto.Save(path);

                        //KODAK
                        //Rotate_90 
                        if (MainWindow._fileControl.Printer.ToLower().Contains("kodak"))
                            using (Bitmap rotated = RotateImage(rePhoto, RotateFlipType.Rotate90FlipNone)) rotated.Save(path);
                    }

                    liveMap = null;
                }

                return new Tuple<string, string>(path, path);
            }
            catch (Exception ex)
            {
                Log.Write(LOG_TYPE.SYSTEM_ERROR,
                    "Fonksiyon: " + "PrinterHelper:PhonePrePrintedImage, Hata: " + ex.Message);
                return null;
            }
        }

        /// <summary>
        /// Same single framed layout as FunnyPrePrintedImage, without SelectedPreview choices. The
        /// frame is always the first entry of MainWindow._funnyLockedPNG. It writes the print file,
        /// then a quality-60 mail JPEG from a second decode of the same frame, and returns (print
        /// path, mail path), or null after logging.
        /// </summary>
        public Tuple<string, string> PopcornPrePrintedImage()
        {
            try
            {
                string path = Path.Combine(MainWindow._fileControl.PrintedFolder,
                    Path.GetFileName(DateTime.Now.ToString("dd-MM-yyyy-HH-mm-ss") + ".jpg"));
                if (File.Exists(path))
                    path = StaticHelper.GetUniqueFilename(
                        Path.GetDirectoryName(path) + "\\" + Path.GetFileNameWithoutExtension(path) + "_", 0,
                        Path.GetExtension(path));
                if (!Directory.Exists(Path.GetDirectoryName(path))) Directory.CreateDirectory(Path.GetDirectoryName(path));

                //Mail fotoğrafı düzenlemesi
                string mailPath = Path.Combine(MainWindow._fileControl.PrintedFolder,
                    Path.GetFileName(DateTime.Now.ToString("dd-MM-yyyy-HH-mm-ss") + "_Mail.jpg"));
                if (File.Exists(mailPath))
                    mailPath = StaticHelper.GetUniqueFilename(Path.GetDirectoryName(mailPath) + "\\" +
                                                              Path.GetFileNameWithoutExtension(mailPath) + "_", 0,
                        Path.GetExtension(mailPath));
                if (!Directory.Exists(Path.GetDirectoryName(mailPath)))
                    Directory.CreateDirectory(Path.GetDirectoryName(mailPath));

                // Index 0 must exist; an empty collection throws, and the catch returns null.
                BitmapImage captured_PNG = MainWindow._funnyLockedPNG[0].ImageData;

                using (MemoryStream stream = new())
                {
                    BitmapEncoder encoder = new PngBitmapEncoder();
                    encoder.Frames.Add(BitmapFrame.Create(captured_PNG));
                    encoder.Save(stream);
                    encoder = null;
                    using Bitmap originalMap = new(stream);

                    #region NORMAL ÖN BASKI

                    int _height = MainWindow._fileControl.Paper_height;
                    int _width = MainWindow._fileControl.Paper_width;

                    using Bitmap preMap = (Bitmap) originalMap.ScaleAndCrop(_height, _width, TargetSpot.Center).Clone();

                    using Bitmap bitmap = new Bitmap(MainWindow._camera.CapturedPhotoPathList.Last());

                    using Bitmap capMap = (Bitmap) bitmap.ScaleAndCrop(_width, _height, TargetSpot.Center).Clone();

                    using Graphics graph = Graphics.FromImage(capMap);
                    // The frame is drawn at its scaled size from the top-left corner over the
                    // photo cropped to _width by _height.
                    graph.DrawImage(preMap, 0, 0, preMap.Width, preMap.Height);

                    using (Bitmap rePhoto = ConvertTo24bpp(capMap))
                    {
                        if (MainWindow._fileControl.Printer.ToLower().Contains("dnp"))
                            rePhoto.Save(path);

                        //KODAK
                        //Rotate_90
                        if (MainWindow._fileControl.Printer.ToLower().Contains("kodak"))
                            using (Bitmap rotated = RotateImage(rePhoto, RotateFlipType.Rotate90FlipNone)) rotated.Save(path);
                    }

                    #endregion
                }

                using (MemoryStream stream = new())
                {
                    BitmapEncoder encoder = new PngBitmapEncoder();
                    encoder.Frames.Add(BitmapFrame.Create(captured_PNG));
                    encoder.Save(stream);
                    encoder = null;
                    using (Bitmap mailBitmap = new(stream))
                    {
                        //Yukarda single pre-printe bakabilirsin. Bu kodların hepsi orada çalışan kodlarla aynı 
                        //Mail halindeki fotoğraf RGB ye çevirilip JPEG halinde kaydediliyor 
                        int _height = MainWindow._fileControl.Paper_height;
                        int _width = MainWindow._fileControl.Paper_width;
                        using Bitmap preMap = (Bitmap) mailBitmap.ScaleAndCrop(_height, _width, TargetSpot.Center).Clone();
                        using Bitmap bitmap = new Bitmap(MainWindow._camera.CapturedPhotoPathList.Last());
                        using Bitmap capMap = (Bitmap) bitmap.ScaleAndCrop(_width, _height, TargetSpot.Center).Clone();
                        using Graphics graph = Graphics.FromImage(capMap);
                        // This recomputes the same composition for the mail copy, because the
                        // first one was disposed with its using block.
                        graph.DrawImage(preMap, 0, 0, preMap.Width, preMap.Height);
                        using Bitmap rePhoto = ConvertTo24bpp(capMap);
                        //JPEG encoding
                        var jpegEncoder = GetEncoder(ImageFormat.Jpeg);
                        var enc = Encoder.Quality;
                        EncoderParameters encParams = new(1);
                        var encParam = new EncoderParameter(enc, 60L);
                        encParams.Param[0] = encParam;
                        rePhoto.Save(mailPath, jpegEncoder, encParams);
                    }
                }

                captured_PNG = null;
                return new Tuple<string, string>(path, mailPath);
            }
            catch (Exception ex)
            {
                Log.Write(LOG_TYPE.SYSTEM_ERROR,
                    "Fonksiyon: " + "PrinterHelper:PopcornPrePrintedImage, Hata: " + ex.Message);
                return null;
            }
        }

        /// <summary>
        /// Builds a film-strip print from the first three captured photos laid out on one frame
        /// background. The strip is saved alone as a preview, and then drawn twice side by side for
        /// the print. The mail file is only the last capture, cropped to child size and saved as
        /// JPEG at quality 80. Returns (print, mail, preview) paths; fewer than three captures
        /// throw, and that becomes null.
        /// </summary>
        public Tuple<string, string, string> FotorollPrePrintedImage()
        {
            try
            {
                string path = Path.Combine(MainWindow._fileControl.PrintedFolder,
                    Path.GetFileName(DateTime.Now.ToString("dd-MM-yyyy-HH-mm-ss") + ".jpg"));
                if (File.Exists(path))
                    path = StaticHelper.GetUniqueFilename(Path.GetDirectoryName(path) + "\\" +
                                                          Path.GetFileNameWithoutExtension(path) + "_", 0,
                        Path.GetExtension(path));
                if (!Directory.Exists(Path.GetDirectoryName(path))) Directory.CreateDirectory(Path.GetDirectoryName(path));

                string previewPath = Path.Combine(MainWindow._fileControl.PrintedFolder,
                    Path.GetFileName(DateTime.Now.ToString("dd-MM-yyyy-HH-mm-ss") + "_Preview.jpg"));
                if (File.Exists(previewPath))
                    previewPath = StaticHelper.GetUniqueFilename(Path.GetDirectoryName(previewPath) + "\\" +
                                                                 Path.GetFileNameWithoutExtension(previewPath) + "_", 0,
                        Path.GetExtension(previewPath));
                if (!Directory.Exists(Path.GetDirectoryName(previewPath)))
                    Directory.CreateDirectory(Path.GetDirectoryName(previewPath));

                string mailPath = Path.Combine(MainWindow._fileControl.PrintedFolder,
                    Path.GetFileName(DateTime.Now.ToString("dd-MM-yyyy-HH-mm-ss") + "_Mail.jpg"));
                if (File.Exists(mailPath))
                    mailPath = StaticHelper.GetUniqueFilename(Path.GetDirectoryName(mailPath) + "\\" +
                                                              Path.GetFileNameWithoutExtension(mailPath) + "_", 0,
                        Path.GetExtension(mailPath));
                if (!Directory.Exists(Path.GetDirectoryName(mailPath)))
                    Directory.CreateDirectory(Path.GetDirectoryName(mailPath));

                // The background comes from _fotorollCaptured_PNGs at the camera's SelectedIndex
                // and is re-encoded as JPEG, so any transparency is lost.
                BitmapImage captured_PNG = MainWindow._fotorollCaptured_PNGs[MainWindow._camera.SelectedIndex].ImageData;
                // Each child photo is cropped to 533 by 500 pixels before it is placed on the
                // strip.
                int childWidth = 533,
                    childHeight = 500;
                using (MemoryStream stream = new())
                {
                    BitmapEncoder encoder = new JpegBitmapEncoder();
                    encoder.Frames.Add(BitmapFrame.Create(captured_PNG));
                    encoder.Save(stream);
                    encoder = null;
                    int _height = MainWindow._fileControl.Paper_height;
                    int _width = MainWindow._fileControl.Paper_width;
                    // originalMap is not in a using block; it is disposed near the end while the
                    // stream is still open, which GDI+ needs.
                    Bitmap originalMap = new(stream);
                    // The strip is half the page in one direction: _height/2 wide and _width tall.
                    Image backImg = originalMap.ScaleAndCrop(_height / 2, _width, TargetSpot.Center);
                    // Vertical positions treat each slot as 533 tall. For a strip 1800 tall,
                    // padding1 = (1800 - 1599) / 4 = 50 with integer division, padding2 = 50 + 533
                    // + 50 = 633 and padding3 = 50 + 633 + 533 = 1216. The 500-tall photos
                    // therefore start at y 50, 633 and 1216.
                    int padding1 = (backImg.Height - childWidth * 3) / 4;
                    int padding2 = padding1 + childWidth + padding1;
                    int padding3 = padding1 + padding2 + childWidth;
                    SolidBrush newSolidBrush = new(Color.FromArgb(255, 75, 75, 75));
                    Bitmap childMap = new(MainWindow._camera.CapturedPhotoPathList[0]);
                    Image lastImage = childMap.ScaleAndCrop(childWidth, childHeight, TargetSpot.Center);
                    // The source bitmap can be disposed right away because ScaleAndCrop has
                    // returned a separate image.
                    childMap.Dispose();
                    using (Graphics graph = Graphics.FromImage(lastImage))
                    {
                        // A 5 pixel dark grey border is drawn around the child photo before it is
                        // placed.
                        using (Pen pen = new Pen(newSolidBrush, 5)) graph.DrawRectangle(pen, new Rectangle(0, 0, lastImage.Width, lastImage.Height));
                    }

                    using (Graphics graph = Graphics.FromImage(backImg))
                    {
                        // Each child is centred horizontally: x is (strip width - 533) / 2.
                        graph.DrawImage(lastImage, (backImg.Width - lastImage.Width) / 2, padding1, lastImage.Width, lastImage.Height);
                    }
                    lastImage.Dispose();

                    childMap = new Bitmap(MainWindow._camera.CapturedPhotoPathList[1]);
                    lastImage = childMap.ScaleAndCrop(childWidth, childHeight, TargetSpot.Center);
                    childMap.Dispose();
                    using (Graphics graph = Graphics.FromImage(lastImage))
                    {
                        using (Pen pen = new Pen(newSolidBrush, 5)) graph.DrawRectangle(pen, new Rectangle(0, 0, lastImage.Width, lastImage.Height));
                    }

                    using (Graphics graph = Graphics.FromImage(backImg))
                    {
                        graph.DrawImage(lastImage, (backImg.Width - lastImage.Width) / 2, padding2, lastImage.Width, lastImage.Height);
                    }
                    lastImage.Dispose();

                    childMap = new Bitmap(MainWindow._camera.CapturedPhotoPathList[2]);
                    lastImage = childMap.ScaleAndCrop(childWidth, childHeight, TargetSpot.Center);
                    childMap.Dispose();
                    using (Graphics graph = Graphics.FromImage(lastImage))
                    {
                        using (Pen pen = new Pen(newSolidBrush, 5)) graph.DrawRectangle(pen, new Rectangle(0, 0, lastImage.Width, lastImage.Height));
                    }

                    using (Graphics graph = Graphics.FromImage(backImg))
                    {
                        graph.DrawImage(lastImage, (backImg.Width - lastImage.Width) / 2, padding3, lastImage.Width,
                            lastImage.Height);
                    }

                    Bitmap builtPhoto = new(_height, _width);
                    // The preview is the single strip saved before it is doubled.
                    backImg.Save(previewPath);
                    using (Graphics graph = Graphics.FromImage(builtPhoto))
                    {
                        graph.DrawImage(backImg, 0, 0, backImg.Width, backImg.Height);
                        // The second strip starts at x = backImg.Width, so the two fill a page
                        // _height wide.
                        graph.DrawImage(backImg, backImg.Width, 0, backImg.Width, backImg.Height);
                    }

                    if (MainWindow._fileControl.Printer.ToLower().Contains("dnp")) using (Bitmap converted = ConvertTo24bpp(builtPhoto)) converted.Save(path);
                    // For Kodak the 24bpp copy is rotated by RotateImage, which disposes that copy
                    // and hands back a clone to save.
                    if (MainWindow._fileControl.Printer.ToLower().Contains("kodak"))
                        using (Bitmap rotated = RotateImage(ConvertTo24bpp(builtPhoto), RotateFlipType.Rotate90FlipNone)) rotated.Save(path);

                    childMap.Dispose();
                    originalMap.Dispose();
                    lastImage.Dispose();
                    builtPhoto.Dispose();
                    newSolidBrush.Dispose();
                    backImg.Dispose();
                }

                Bitmap lastCaptureMap = new(MainWindow._camera.CapturedPhotoPathList.Last());
                var imgForMail = lastCaptureMap.ScaleAndCrop(childWidth, childHeight, TargetSpot.Center);
                var mailEncoder = GetEncoder(ImageFormat.Jpeg);
                var mailQuality = Encoder.Quality;
                EncoderParameters mailEncoderParameters = new(1);
                var mailEncoderParameter = new EncoderParameter(mailQuality, 80L);
                mailEncoderParameters.Param[0] = mailEncoderParameter;
                // The mail copy uses a separate quality of 80, higher than the 60 used by the
                // other builders.
                imgForMail.Save(mailPath, mailEncoder, mailEncoderParameters);
                lastCaptureMap.Dispose();
                imgForMail.Dispose();

                return new Tuple<string, string, string>(path, mailPath, previewPath);
            }
            catch (Exception ex)
            {
                Log.Write(LOG_TYPE.SYSTEM_ERROR,
                    "Fonksiyon: " + "PrinterHelper:FotorollPrePrintedImage, Hata: " + ex.Message);
                return null;
            }
        }

        /// <summary>
        /// Searches the installed GDI+ encoders for one whose FormatID equals the format's Guid,
        /// and returns the first match or null.
        /// </summary>
        private ImageCodecInfo GetEncoder(ImageFormat format)
        {
            ImageCodecInfo[] codecs = ImageCodecInfo.GetImageEncoders();
            foreach (var codec in codecs)
            {
                if (codec.FormatID == format.Guid)
                {
                    return codec;
                }
            }

            return null;
        }

        /// <summary>
        /// Copies src to "Backup/&lt;dest&gt;" on every drive that has a Backup folder at its root,
        /// overwriting existing files. The first failed copy ends the whole method silently, so
        /// later drives are skipped. The outer catch logs only errors from listing drives or
        /// checking folders.
        /// </summary>
        private void CopyFileFlash(string src, string dest)
        {
            try
            {
                var drives = DriveInfo.GetDrives();
                foreach (var d in drives)
                    if (Directory.Exists(Path.Combine(d.Name, "Backup")))
                        try
                        {
                            // d.Name includes the root separator, so a drive "E:\" gives
                            // "E:\Backup/<dest>".
                            string filePath = Path.Combine(d.Name, "Backup/" + dest);
                            File.Copy(src, filePath, true);
                        }
                        catch (Exception)
                        {
                            return;
                        }
            }
            catch (Exception ex)
            {
                Log.Write(LOG_TYPE.SYSTEM_ERROR,
                    "Fonksiyon: " + "PrinterHelper.cs:CopyFileFlash, Hata: " + ex.Message);
            }
        }


        /// <summary>
        /// Looks up the biometric code for a country and document type in the ini file at IniPath,
        /// reading the file again on every call. The document names ID, Visa and Passport are first
        /// renamed to the key names used in the ini. Any failure in reading or lookup is logged as
        /// PRINTER_ERROR and gives an empty string.
        /// </summary>
        private string GetBiometricCode(string country, string document)
        {
            try
            {
                if (document.Equals("ID")) document = "Kimlik";
                if (document.Equals("Visa")) document = "Vize";
                if (document.Equals("Passport")) document = "Pasaport";

                var parser = new IniParser.FileIniDataParser();
                var iniPath = MainWindow._fileControl.IniPath;
                var parsedData = parser.ReadFile(iniPath);
                // The country is the section name and the translated document is the key inside
                // it.
                return parsedData[country][document];
            }
            catch (Exception ex)
            {
                Log.Write(LOG_TYPE.PRINTER_ERROR,
                    "Fonksiyon: " + "PrinterHelper.cs:GetBiometricCode, Hata: " + ex.Message);
                return "";
            }
        }

        #endregion
    }
}
