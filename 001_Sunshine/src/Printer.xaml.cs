/*
 * Runs the print page: CheckPrinter tests that the printer exists, reports OK status and has
 * paper, and on failure colours the shared printer icon red and can start a background poller.
 * Print picks the image for the selected menu on a new thread. It then sends the image either
 * through PrintKodak's socket request or through a PrintDocument built by LoadSettings, whose
 * PrintPage draws the image and whose EndPage sets the countdown. State is shared through static
 * members of MainWindow, chiefly _helper.LastPrinted, SelectedMenu and SelectedPaper, and the
 * counter fields of _fileControl. UI updates that can run off the UI thread check CheckAccess
 * first and go through the Dispatcher when needed.
 */
using PrinterInfo;
using Sunshine.Classes;
using System;
using System.Drawing;
using System.Drawing.Printing;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Point = System.Drawing.Point;

namespace Sunshine
{
    /// <summary>
    /// Printer.xaml etkileşim mantığı
    /// </summary>
    public partial class Printer : Page
    {
        /// <summary>
        /// Rebuilt by every LoadSettings call. Its PrintPage and EndPage handlers read the image
        /// path and menu from MainWindow at print time, so LastPrinted must be set before
        /// doc.Print() is called.
        /// </summary>
        private PrintDocument doc;

        public Printer()
        {
            try
            {
                InitializeComponent();
                // The mail option stays hidden until a finished print and a passed internet check
                // reveal it.
                MailGrid.Visibility = Visibility.Hidden;
            }
            catch (Exception e)
            {
                Log.Write(LOG_TYPE.PRINTER_ERROR, "Fonksiyon: Printer.cs:Printer, Hata: " + e.Message);
            }
        }

        /// <summary>
        /// Runs three checks in order and stops at the first failure: presence, then status, then
        /// paper count. The first two open the error menu, start PrinterErrorHandler, log and send
        /// a message. A paper failure only turns the icon red and shows the remaining count.
        /// Returns true only when all three pass, and false if anything throws.
        /// </summary>
        public bool CheckPrinter()
        {
            try
            {
                PrinterHelper _printerHelper = new PrinterHelper();

                if (_printerHelper.isPrinterExists() == false)
                {
                    // CheckPrinter can be called from a worker thread, so UI changes go through
                    // Dispatcher.Invoke when this thread does not own the page.
                    if (!CheckAccess())
                    {
                        Dispatcher.Invoke(() => { MainWindow._printerIcon.Source = MainWindow._fileControl.RedPrinter; });
                        Dispatcher.Invoke(() => MainWindow._helper.Open(MENU.ERROR, true, false, "Printer not found"));
                    }
                    else
                    {
                        MainWindow._printerIcon.Source = MainWindow._fileControl.RedPrinter;
                        MainWindow._helper.Open(MENU.ERROR, true, false, "Printer not found");
                    }

                    PrinterErrorHandler();

                    Log.Write(LOG_TYPE.PRINTER_ERROR, "Printer Error: Printer not found");

                    Log.SendTelegram(MainWindow._fileControl.DeviceName, "Printer Error: Printer not found");

                    return false;
                }

                if (_printerHelper.isPrinterOK() == false)
                {
                    // Item1 is shown as the error code and Item2 as its description.
                    Tuple<string, string> err = _printerHelper.GetPrinterErrorCode();

                    if (!CheckAccess())
                    {
                        Dispatcher.Invoke(() => { MainWindow._printerIcon.Source = MainWindow._fileControl.RedPrinter; });
                        Dispatcher.Invoke(() => MainWindow._helper.Open(MENU.ERROR, true, false, "Hata Kodu:" + err.Item1 + "\nAçıklama: " + err.Item2));
                    }
                    else
                    {
                        MainWindow._printerIcon.Source = MainWindow._fileControl.RedPrinter;
                        MainWindow._helper.Open(MENU.ERROR, true, false, "Hata Kodu:" + err.Item1 + "\nAçıklama: " + err.Item2);
                    }

                    PrinterErrorHandler();

                    Log.Write(LOG_TYPE.PRINTER_ERROR, "Printer Error: " + err?.ToString());

                    Log.SendTelegram(MainWindow._fileControl.DeviceName, "Hata Kodu: " + err.Item1 + "\nAçıklama: " + err.Item2);

                    return false;
                }

                // UpdatePaper is called only after both fresh counts are stored, and its result
                // decides whether the icon turns red or green.
                MainWindow._fileControl.PrinterPaper = _printerHelper.GetPrinterPaperCount();
                MainWindow._fileControl.MediaPaper = _printerHelper.GetPrinterTotalMediaCount();

                bool isPaperOk = MainWindow._fileControl.UpdatePaper();
                if (!isPaperOk)
                {
                    if (!CheckAccess())
                    {
                        Dispatcher.Invoke(() => { MainWindow._printerIcon.Source = MainWindow._fileControl.RedPrinter; });
                        Dispatcher.Invoke(() => MainWindow._deviceRemainLabel.Content = MainWindow._fileControl.PrinterPaper.ToString());
                    }
                    else
                    {
                        MainWindow._printerIcon.Source = MainWindow._fileControl.RedPrinter;
                        MainWindow._deviceRemainLabel.Content = MainWindow._fileControl.PrinterPaper.ToString();
                    }

                    return false;
                }

                // All checks passed, so the icon turns green and the label shows the current paper
                // count.
                if (!CheckAccess())
                {
                    Dispatcher.Invoke(() => { MainWindow._printerIcon.Source = MainWindow._fileControl.GreenPrinter; });
                    Dispatcher.Invoke(() => MainWindow._deviceRemainLabel.Content = MainWindow._fileControl.PrinterPaper.ToString());
                }
                else
                {
                    MainWindow._printerIcon.Source = MainWindow._fileControl.GreenPrinter;
                    MainWindow._deviceRemainLabel.Content = MainWindow._fileControl.PrinterPaper.ToString();
                }

                return true;
            }
            catch (Exception e)
            {
                Log.Write(LOG_TYPE.PRINTER_ERROR, "Fonksiyon: Printer.cs:CheckPrinter, Hata: " + e.Message);
            }

            return false;
        }

        /// <summary>
        /// Acts only when the printer name passes the same check that LoadSettings uses for the
        /// landscape, PrintDocument path. For each printer in CspStat.Instance whose status is
        /// STATUS_OK, it reads SetCutter2INCH when isOn is true and SetCutterStandard otherwise.
        /// Printers in any other status are skipped.
        /// </summary>
        private void SetCutterMode(bool isOn)
        {
            if (MainWindow._fileControl.Printer.ToLower().Contains("dnp"))
            {
                foreach (IPrintable p in CspStat.Instance)
                {
                    if (p.Status == Cx_Native.PrinterStatus.STATUS_OK)
                    {
                        int res = 0;
                        if (isOn)
                        {
                            res = p.SetCutter2INCH;
                        }
                        else
                        {
                            res = p.SetCutterStandard;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Builds a fresh PrintDocument and hooks PrintPage and EndPage onto it, so handlers are
        /// never attached twice to the same document. Orientation is set per printer name: portrait
        /// for the name Print routes to PrintKodak, and landscape plus cutter mode for the name
        /// printed through doc. Print passes true for isCutterModOn only in the Fotoroll menu.
        /// </summary>
        private void LoadSettings(bool isCutterModOn)
        {
            try
            {
                doc = new PrintDocument();

                if (MainWindow._fileControl.Printer.ToLower().Contains("kodak"))
                {
                    doc.PrinterSettings.DefaultPageSettings.Landscape = false;
                    doc.DefaultPageSettings.Landscape = false;
                }

                if (MainWindow._fileControl.Printer.ToLower().Contains("dnp"))
                {
                    //false ise standart true iste 2 inçduk
                    SetCutterMode(isCutterModOn);

                    doc.PrinterSettings.DefaultPageSettings.Landscape = true;
                    doc.DefaultPageSettings.Landscape = true;
                }

                doc.PrintPage += new PrintPageEventHandler(PrintPage);
                doc.EndPrint += new PrintEventHandler(EndPage);
            }
            catch (Exception e)
            {
                Log.Write(LOG_TYPE.PRINTER_ERROR, "Fonksiyon: Printer.cs:LoadSettings, Hata: " + e.Message);
            }
        }

        /// <summary>
        /// The labels are filled on the calling thread. The job itself runs on a new background
        /// thread, which catches and logs its own exceptions.
        /// </summary>
        public void Print()
        {
            try
            {
                PrinterInfo.Text = MainWindow._language.PrinterInfo;
                PrinterSendMail.Content = MainWindow._language.PrinterSendMail;

                PrinterHelper pHelper = new PrinterHelper();
                // Hides any mail option left over from a previous job before the new one begins.
                MailGrid.Visibility = Visibility.Hidden;

                // SelectedMenu chooses the branch below. Each branch that gets an image stores its
                // path and mail value in LastPrinted and LastMail, and PrintPage later reads
                // LastPrinted.
                new Thread(() =>
                {
                    try
                    {
                        if (MainWindow._helper.SelectedMenu == (int)SELECTED.Funny)
                        {
                            // LoadSettings runs on this worker thread, so doc is created here, and
                            // the blocking doc.Print call also ties up this thread rather than the
                            // caller.
                            LoadSettings(false);

                            Tuple<string, string> pathMail = pHelper.FunnyPrePrintedImage();
                            // A null result means no image was prepared, and nothing is printed.
                            if (pathMail != null)
                            {
                                MainWindow._helper.LastPrinted = pathMail.Item1;
                                MainWindow._helper.LastMail = pathMail.Item2;

                                string p = MainWindow._fileControl.Printer;
                                if (p.ToLower().Contains("kodak"))
                                {
                                    PrintKodak(MainWindow._helper.LastPrinted, MainWindow._fileControl.PrinterX, MainWindow._fileControl.PrinterY, MainWindow._helper.SelectedPaper);
                                }
                                if (p.ToLower().Contains("dnp"))
                                {
                                    // SelectedPaper is the copy count. Convert.ToInt16 throws for
                                    // values outside the short range, and the catch below logs
                                    // that.
                                    doc.PrinterSettings.Copies = Convert.ToInt16(MainWindow._helper.SelectedPaper);
                                    doc.Print();
                                }
                            }
                        }

                        if (MainWindow._helper.SelectedMenu == (int)SELECTED.Popcorn)
                        {
                            LoadSettings(false);

                            Tuple<string, string> pathMail = pHelper.PopcornPrePrintedImage();
                            if (pathMail != null)
                            {
                                MainWindow._helper.LastPrinted = pathMail.Item1;
                                MainWindow._helper.LastMail = pathMail.Item2;

                                string p = MainWindow._fileControl.Printer;
                                if (p.ToLower().Contains("kodak"))
                                {
                                    // Popcorn always prints one copy, whatever SelectedPaper
                                    // holds.
                                    PrintKodak(MainWindow._helper.LastPrinted, MainWindow._fileControl.PrinterX, MainWindow._fileControl.PrinterY, 1);
                                }
                                if (p.ToLower().Contains("dnp"))
                                {
                                    doc.PrinterSettings.Copies = 1;
                                    doc.Print();
                                }
                            }
                        }

                        if (MainWindow._helper.SelectedMenu == (int)SELECTED.Phone)
                        {
                            LoadSettings(false);
                            Tuple<string, string> pathMail = pHelper.PhonePrePrintedImage();
                            if (pathMail != null)
                            {
                                MainWindow._helper.LastPrinted = pathMail.Item1;
                                MainWindow._helper.LastMail = pathMail.Item2;

                                string p = MainWindow._fileControl.Printer;
                                if (p.ToLower().Contains("kodak"))
                                {
                                    PrintKodak(MainWindow._helper.LastPrinted, MainWindow._fileControl.PrinterX, MainWindow._fileControl.PrinterY, MainWindow._helper.SelectedPaper);
                                }
                                if (p.ToLower().Contains("dnp"))
                                {
                                    doc.PrinterSettings.Copies = Convert.ToInt16(MainWindow._helper.SelectedPaper);
                                    doc.Print();
                                }
                            }
                        }

                        if (MainWindow._helper.SelectedMenu == (int)SELECTED.Biometric)
                        {
                            LoadSettings(false);

                            Tuple<string, string> pathMail = pHelper.BiometricPrePrintedImage(MainWindow._fileControl.IsXMLActive);
                            if (pathMail != null)
                            {
                                MainWindow._helper.LastPrinted = pathMail.Item1;
                                MainWindow._helper.LastMail = pathMail.Item2;

                                // Zero copies becomes one, so SelectedPaper 0 prints 1 copy. The
                                // group-name match together with IsSinglePrint then forces 2,
                                // overriding any earlier value because it runs second.
                                if (MainWindow._helper.SelectedPaper == 0)
                                    MainWindow._helper.SelectedPaper = 1;

                                if (MainWindow._fileControl.Group.ToLower().Contains("kuveyt") && MainWindow._fileControl.IsSinglePrint)
                                    MainWindow._helper.SelectedPaper = 2;

                                string p = MainWindow._fileControl.Printer;
                                if (p.ToLower().Contains("kodak"))
                                {
                                    PrintKodak(MainWindow._helper.LastPrinted, MainWindow._fileControl.PrinterX, MainWindow._fileControl.PrinterY, MainWindow._helper.SelectedPaper);
                                }
                                if (p.ToLower().Contains("dnp"))
                                {
                                    doc.PrinterSettings.Copies = Convert.ToInt16(MainWindow._helper.SelectedPaper);
                                    doc.Print();
                                }
                            }
                            else
                            {
                                // Only Biometric reacts to a null image, by opening the INVALID
                                // menu; the other menus simply print nothing.
                                if (!CheckAccess())
                                {
                                    Dispatcher.Invoke(() => MainWindow._helper.Open(MENU.INVALID, true, true));
                                }
                                else
                                {
                                    MainWindow._helper.Open(MENU.INVALID, true, true);
                                }
                            }
                        }

                        if (MainWindow._helper.SelectedMenu == (int)SELECTED.Fotoroll)
                        {
                            // Fotoroll prepares no new image. It reprints LastPrinted from an
                            // earlier job with cutter mode on, and passes multicut to PrintKodak.
                            // An empty path skips the job.
                            LoadSettings(true);

                            if (!string.IsNullOrEmpty(MainWindow._helper.LastPrinted))
                            {
                                string p = MainWindow._fileControl.Printer;
                                if (p.ToLower().Contains("kodak"))
                                {
                                    PrintKodak(MainWindow._helper.LastPrinted, MainWindow._fileControl.PrinterX, MainWindow._fileControl.PrinterY, MainWindow._helper.SelectedPaper, true);
                                }
                                if (p.ToLower().Contains("dnp"))
                                {
                                    doc.PrinterSettings.Copies = Convert.ToInt16(MainWindow._helper.SelectedPaper);
                                    doc.Print();
                                }
                            }
                        }
                    }
                    catch (Exception e)
                    {
                        // An offline or invalid printer, or a failed image step, ends only this
                        // job, not the application.
                        Log.Write(LOG_TYPE.PRINTER_ERROR, "Fonksiyon: Printer.cs:Print, Hata: " + e.Message);
                    }
                }).Start();
            }
            catch (Exception e)
            {
                Log.Write(LOG_TYPE.PRINTER_ERROR, "Fonksiyon: Printer.cs:Print, Hata: " + e.Message);
            }
        }

        /// <summary>
        /// Kodak jobs go through a socket request that blocks until the reply. The counter is paused
        /// during the call and re-enabled afterwards, and also on failure.
        /// </summary>
        private void PrintKodak(string path, int x, int y, int copy, bool multicut = false)
        {
            try
            {
                MainWindow._fileControl.CounterActive = false;
                AsynchronousClient ac = new AsynchronousClient();
                // For the Biometric menu with Theme "Vize", the sixth KodakSocket argument is
                // false and the countdown is set to 1. Every other case passes true and sets 15.
                // RemainingPage becomes -1 in both cases.
                if (MainWindow._helper.SelectedMenu == (int)SELECTED.Biometric && MainWindow._fileControl.Theme == "Vize")
                {
                    ac.KodakSocket(KODAK_REQUEST.PRINT, path, x, y, copy, false, multicut);

                    MainWindow._fileControl.RemainingTime = 1;
                    MainWindow._fileControl.RemainingPage = -1;
                    MainWindow._fileControl.CounterActive = true;
                }
                else
                {
                    ac.KodakSocket(KODAK_REQUEST.PRINT, path, x, y, copy, true, multicut);

                    MainWindow._fileControl.RemainingTime = 15;
                    MainWindow._fileControl.RemainingPage = -1;
                    MainWindow._fileControl.CounterActive = true;
                }

                #region open mail grid
                // Shows the mail option only when the current menu's mail flag is on and
                // CheckInternet succeeds. EndPage does the same for PrintDocument jobs.
                if (MainWindow._helper.SelectedMenu == (int)SELECTED.Funny)
                {
                    if (MainWindow._fileControl.IsFunnyMail)
                    {
                        if (MainWindow._helper.CheckInternet())
                        {
                            if (!CheckAccess())
                            {
                                Dispatcher.Invoke(() => MailGrid.Visibility = Visibility.Visible);
                            }
                            else
                            {
                                MailGrid.Visibility = Visibility.Visible;
                            }
                        }
                    }
                }

                if (MainWindow._helper.SelectedMenu == (int)SELECTED.Biometric)
                {
                    if (MainWindow._fileControl.IsBiometricMail)
                    {
                        if (MainWindow._helper.CheckInternet())
                        {
                            if (!CheckAccess())
                            {
                                Dispatcher.Invoke(() => MailGrid.Visibility = Visibility.Visible);
                            }
                            else
                            {
                                MailGrid.Visibility = Visibility.Visible;
                            }
                        }
                    }
                }

                if (MainWindow._helper.SelectedMenu == (int)SELECTED.Phone)
                {
                    if (MainWindow._fileControl.IsPhoneMail)
                    {
                        if (MainWindow._helper.CheckInternet())
                        {
                            if (!CheckAccess())
                            {
                                Dispatcher.Invoke(() => MailGrid.Visibility = Visibility.Visible);
                            }
                            else
                            {
                                MailGrid.Visibility = Visibility.Visible;
                            }
                        }
                    }
                }

                if (MainWindow._helper.SelectedMenu == (int)SELECTED.Popcorn)
                {
                    if (MainWindow._fileControl.IsPopcornMail)
                    {
                        if (MainWindow._helper.CheckInternet())
                        {
                            if (!CheckAccess())
                            {
                                Dispatcher.Invoke(() => MailGrid.Visibility = Visibility.Visible);
                            }
                            else
                            {
                                MailGrid.Visibility = Visibility.Visible;
                            }
                        }
                    }
                }

                if (MainWindow._helper.SelectedMenu == (int)SELECTED.Fotoroll)
                {
                    if (MainWindow._fileControl.IsFotorollMail)
                    {
                        if (MainWindow._helper.CheckInternet())
                        {
                            if (!CheckAccess())
                            {
                                Dispatcher.Invoke(() => MailGrid.Visibility = Visibility.Visible);
                            }
                            else
                            {
                                MailGrid.Visibility = Visibility.Visible;
                            }
                        }
                    }
                }
                #endregion
            }
            catch (Exception e)
            {
                // RemainingTime keeps whatever value it had, but the counter is restarted so that
                // a failed request cannot leave it paused.
                Log.Write(LOG_TYPE.PRINTER_ERROR, "Fonksiyon: Printer.cs:PrintKodak, Hata: " + e.Message);
                MainWindow._fileControl.RemainingPage = -1;
                MainWindow._fileControl.CounterActive = true;
            }
        }

        /// <summary>
        /// Draws one page: the image at LastPrinted, placed at offset PrinterX, PrinterY.
        /// HasMorePages is never set, so the document ends after this page.
        /// </summary>
        private void PrintPage(object o, PrintPageEventArgs e)
        {
            try
            {
                // LastPrinted must already name an existing image file. A missing or unreadable
                // file throws and is logged, and the page stays blank.
                using (Bitmap original = new Bitmap(MainWindow._helper.LastPrinted))
                {
                    using (Bitmap copy = new Bitmap(original))
                    {
                        // Setting 300 dpi fixes the printed size, because DrawImage with a Point
                        // draws at the image's physical size. For example, 1800 × 1200 pixels
                        // prints as 6 × 4 inches.
                        copy.SetResolution(300, 300);

                        Point loc = new Point(MainWindow._fileControl.PrinterX, MainWindow._fileControl.PrinterY);
                        e.Graphics.DrawImage(copy, loc);
                    }
                }
            }
            catch (Exception x)
            {
                Log.Write(LOG_TYPE.PRINTER_ERROR, "Fonksiyon: Printer.cs:PrintPage, Hata: " + x.Message);
            }
        }

        /// <summary>
        /// Raised after the document finishes printing, on the thread that called doc.Print. When
        /// the current menu's mail flag is on, it shows the mail option if the internet check
        /// passes and sets the countdown to 15; otherwise the countdown is 3. RemainingPage is -1
        /// in every case. Unlike PrintKodak, it leaves CounterActive unchanged.
        /// </summary>
        private void EndPage(object o, PrintEventArgs e)
        {
            if (MainWindow._fileControl.IsBiometricMail && MainWindow._helper.SelectedMenu == (int)SELECTED.Biometric)
            {
                if (MainWindow._helper.CheckInternet())
                {
                    if (!CheckAccess())
                    {
                        Dispatcher.Invoke(() => MailGrid.Visibility = Visibility.Visible);
                    }
                    else
                    {
                        MailGrid.Visibility = Visibility.Visible;
                    }
                }

                MainWindow._fileControl.RemainingTime = 15;
                MainWindow._fileControl.RemainingPage = -1;
            }
            else if (MainWindow._fileControl.IsFunnyMail && MainWindow._helper.SelectedMenu == (int)SELECTED.Funny)
            {
                if (MainWindow._helper.CheckInternet())
                {
                    if (!CheckAccess())
                    {
                        Dispatcher.Invoke(() => MailGrid.Visibility = Visibility.Visible);
                    }
                    else
                    {
                        MailGrid.Visibility = Visibility.Visible;
                    }
                }

                MainWindow._fileControl.RemainingTime = 15;
                MainWindow._fileControl.RemainingPage = -1;
            }
            else if (MainWindow._fileControl.IsPopcornMail && MainWindow._helper.SelectedMenu == (int)SELECTED.Popcorn)
            {
                if (MainWindow._helper.CheckInternet())
                {
                    if (!CheckAccess())
                    {
                        Dispatcher.Invoke(() => MailGrid.Visibility = Visibility.Visible);
                    }
                    else
                    {
                        MailGrid.Visibility = Visibility.Visible;
                    }
                }

                MainWindow._fileControl.RemainingTime = 15;
                MainWindow._fileControl.RemainingPage = -1;
            }
            else if (MainWindow._fileControl.IsPhoneMail && MainWindow._helper.SelectedMenu == (int)SELECTED.Phone)
            {
                if (MainWindow._helper.CheckInternet())
                {
                    if (!CheckAccess())
                    {
                        Dispatcher.Invoke(() => MailGrid.Visibility = Visibility.Visible);
                    }
                    else
                    {
                        MailGrid.Visibility = Visibility.Visible;
                    }
                }

                MainWindow._fileControl.RemainingTime = 15;
                MainWindow._fileControl.RemainingPage = -1;
            }
            else if (MainWindow._fileControl.IsFotorollMail && MainWindow._helper.SelectedMenu == (int)SELECTED.Fotoroll)
            {
                if (MainWindow._helper.CheckInternet())
                {
                    if (!CheckAccess())
                    {
                        Dispatcher.Invoke(() => MailGrid.Visibility = Visibility.Visible);
                    }
                    else
                    {
                        MailGrid.Visibility = Visibility.Visible;
                    }
                }

                MainWindow._fileControl.RemainingTime = 15;
                MainWindow._fileControl.RemainingPage = -1;
            }
            else
            {
                MainWindow._fileControl.RemainingTime = 3;
                MainWindow._fileControl.RemainingPage = -1;
            }
        }

        private void OpenMailPage(object sender, MouseEventArgs e)
        {
            MainWindow._helper.Open(MENU.MAIL, true, true);
        }

        public void OpenAlpha(object sender, MouseEventArgs e)
        {
            MainWindow._helper.Open(MENU.ALPHA, true, true);
        }

        /// <summary>
        /// Each call starts its own background thread that polls the printer, first at once and
        /// then every 5 seconds. While the printer is missing or not OK, r counts failing polls. At
        /// 120 polls (120 × 5 s = 10 minutes) it sends a message and restarts the count, and both
        /// failure kinds share r. The loop ends on the first poll that finds the printer present
        /// and OK, calling Back.
        /// </summary>
        public void PrinterErrorHandler()
        {
            PrinterHelper _helper = new PrinterHelper();
            new Thread(() =>
            {
                bool isOkDevice = false;
                bool isOnline = false;
                int r = 0;
                while (true)
                {
                    if (!_helper.isPrinterExists())
                    {
                        r++;
                        if (r >= 120)
                        {
                            Log.SendTelegram(MainWindow._fileControl.DeviceName, "Printer not found");
                            r = 0;
                        }
                    }
                    else
                    {
                        isOkDevice = true;

                        if (!_helper.isPrinterOK())
                        {
                            r++;
                            if (r >= 120)
                            {
                                Tuple<string, string> err = _helper.GetPrinterErrorCode();
                                Log.SendTelegram(MainWindow._fileControl.DeviceName, "Hata Kodu: " + err.Item1 + "\nAçıklama: " + err.Item2);
                                r = 0;
                            }
                        }
                        else
                        {
                            isOnline = true;
                        }
                    }

                    // isOnline is only set in the same branch that sets isOkDevice, so this holds
                    // exactly on a poll where the printer exists and reports OK.
                    if (isOkDevice && isOnline)
                    {
                        if (!CheckAccess())
                        {
                            Dispatcher.Invoke(() => MainWindow._helper.Back());
                        }
                        else
                        {
                            MainWindow._helper.Back();
                        }
                        return;
                    }

                    Thread.Sleep(5000);
                }
            }).Start();
        }
    }
}
