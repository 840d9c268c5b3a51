using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Resources;
using System.Text;
using System.Threading.Tasks;
using System.Xml.Linq;
using Newtonsoft.Json.Linq;
using Sunshine.Classes;
using Xunit;

namespace Tests
{
    /// <summary>The kiosk app's classes that load without WPF, run in this process under Mono.</summary>
    public class SunshineTests
    {
        // Log's folders are fixed when the class is first used, under Mono's ApplicationData
        // ($XDG_CONFIG_HOME), so every test here shares one HOME.
        static readonly string Home = LogRun.NewHome();

        /// <summary>
        /// Runs before the first test of this class, so before any of these tests uses Log.
        /// </summary>
        static SunshineTests()
        {
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", Path.Combine(Home, ".config"));
        }

        [Fact]
        public void StartupPageIsAtTheRootOfTheAppsResources()
        {
            // WPF looks for App's StartupUri at the root of Sunshine.g.resources.
            var startup = (string)XDocument.Load(Path.Combine(LogRun.Root, "001_Sunshine", "src", "App.xaml")).Root.Attribute("StartupUri");
            // StartupUri names a .xaml page; the resource key expected in Sunshine.g.resources is
            // the same path with .baml, compared in lower case.
            using (var reader = new ResourceReader(typeof(Log).Assembly.GetManifestResourceStream("Sunshine.g.resources")))
                Assert.Contains(Path.ChangeExtension(startup, ".baml").ToLowerInvariant(), reader.Cast<DictionaryEntry>().Select(e => (string)e.Key));
        }

        [Fact]
        public void KioskAccountingLinesReachTheCloudThroughLogExe()
        {
            using (var run = new LogRun(Home))
            {
                // Init comes before Write; with the shared HOME, the lines land under run.Data,
                // where Log.exe reads them.
                Log.Init();
                // As cash.xaml.cs writes a note, and as Helper writes a used barcode.
                Log.Write(LOG_TYPE.MONEY, 50.ToString() + "₺" + ";" + 2.ToString());
                Log.Write(LOG_TYPE.BARCODE, "ABC123" + ";" + 1.ToString());
                run.StartSunshine();
                run.StartSqlServer();
                run.StartLog();
                Assert.True(run.WaitForOutput("Update: MediaPaper", 60), run.Output);

                var money = ((JArray)run.Tables["ACCOUNTING_MONEY"]).Single();
                var barcode = ((JArray)run.Tables["ACCOUNTING_BARCODE"]).Single();
                // Expected values from the note line: device 7, menu 2, price 50 and currency ₺;
                // the barcode row has menu 1.
                Assert.Equal("7 2 50 ₺", string.Join(" ", money["iDeviceID"], money["iSelectedMenu"], money["iPrice"], money["sCurrency"]));
                Assert.Equal("7 1 ABC123", string.Join(" ", barcode["iDeviceID"], barcode["iSelectedMenu"], barcode["sCode"]));
            }
        }

        [Fact]
        public void WritePutsEachTypeInItsFolderAndPaperChangesInOneFile()
        {
            var files = new Dictionary<LOG_TYPE, string>
            {
                [LOG_TYPE.MONEY] = "Accounting/Money",
                [LOG_TYPE.POPCORNMONEY] = "Accounting/PopcornMoney",
                [LOG_TYPE.BARCODE] = "Accounting/Barcode",
                [LOG_TYPE.CREDIT_CARD] = "Accounting/CreditCard",
                [LOG_TYPE.GATEWAY] = "Accounting/Gateway",
                [LOG_TYPE.PRINTER_ERROR] = "Error/Printer",
                [LOG_TYPE.VALIDATOR_ERROR] = "Error/Validator",
                [LOG_TYPE.ARDUINO_ERROR] = "Error/Arduino",
                [LOG_TYPE.CAMERA_ERROR] = "Error/Camera",
                [LOG_TYPE.SYSTEM_ERROR] = "Error/System",
                [LOG_TYPE.INFO] = "Info",
                [LOG_TYPE.PAPER_INFO] = "Paper",
            };
            using (var run = new LogRun(Home))
            {
                Log.Init();
                // Writes one line per enum value, with its own name as the text; for example,
                // MONEY must land in Accounting/Money/<today>.txt beginning "MONEY;".
                foreach (LOG_TYPE type in Enum.GetValues(typeof(LOG_TYPE)))
                    Log.Write(type, type.ToString());
                // Day file name in day-month-year form, for example 13-12-2026.txt.
                var day = DateTime.Now.ToString("dd-MM-yyyy") + ".txt";

                foreach (var file in files)
                    Assert.StartsWith(file.Key + ";", File.ReadAllText(Path.Combine(run.Data, "Log", file.Value, day)));
                // PAPER_INFO is checked only for its Paper folder; this file has a fixed name and
                // is expected to begin with CHANGE_PAPER.
                Assert.StartsWith("CHANGE_PAPER;", File.ReadAllText(Path.Combine(run.Data, "Log", "Change", "change.txt")));
            }
        }

        [Fact]
        public void BiometricPhotoComesBackWholeFromTheServiceCutAtItsCentre()
        {
            using (var run = new LogRun(Home))
            {
                run.StartSocketter();
                // A red centre between blue edges, saved where PrinterHelper saves the raw capture.
                var photo = Path.Combine(Directory.CreateDirectory(Path.Combine(run.Home, new string('p', 120), "Printed")).FullName, "13-12-2026-10-00-00.jpg");
                using (var bitmap = new Bitmap(1800, 1200))
                {
                    using (var graphics = Graphics.FromImage(bitmap))
                    {
                        graphics.Clear(Color.Blue);
                        // Red spans x 400 to 1400 of 1800, so a crop centred at x 900 and at most
                        // 1000 wide stays red, while a crop reaching an edge would show blue at
                        // pixel (5,5).
                        graphics.FillRectangle(Brushes.Red, 400, 0, 1000, 1200);
                    }
                    bitmap.Save(photo, ImageFormat.Jpeg);
                }
                var client = new AsynchronousClient();
                // As PrinterHelper calls it, with a device name, the info text and the flash flag.
                client.GetBiometricPhoto(photo.Replace("\\", "/"), "BIO", "Kiosk-" + new string('k', 60) + "_" + DateTimeOffset.Now.ToUnixTimeSeconds(), "0", "TR|12345678901" + ":" + 1);

                // The reply is four output paths separated by &; a red pixel at (5,5) (R over 200,
                // B under 60) in each one shows that the file decodes and was cut from the centre.
                var paths = client.GetResult().Split('&');
                Assert.Equal(4, paths.Length);
                foreach (var path in paths)
                    using (var made = new Bitmap(path))
                        Assert.True(made.GetPixel(5, 5).R > 200 && made.GetPixel(5, 5).B < 60, path);
            }
        }

        [Fact]
        public void BiometricServiceAnswersErrorPathsForAPhotoItCannotRead()
        {
            using (var run = new LogRun(Home))
            {
                run.StartSocketter();
                var client = new AsynchronousClient();
                client.GetBiometricPhoto(Path.Combine(run.Home, "missing.jpg"), "BIO", "TEST_1", "0", "TR" + ":" + 0);

                // For a photo the service cannot read, every returned path ends in .error.
                Assert.All(client.GetResult().Split('&'), path => Assert.EndsWith(".error", path));
            }
        }

        [Fact]
        public async Task KodakPrintJobIsSentToThePrinterServiceAndItsReplyKept()
        {
            // The printer service is served on 11111; listening starts before the call so that the
            // connect succeeds.
            var listener = new TcpListener(IPAddress.Loopback, 11111);
            listener.Start();
            try
            {
                // Takes a single Read of at most 1024 bytes as the request, replies OK, and hands
                // the request text back for the assertion.
                var service = Task.Run(() =>
                {
                    using (var client = listener.AcceptTcpClient())
                    using (var stream = client.GetStream())
                    {
                        var buffer = new byte[1024];
                        var request = Encoding.UTF8.GetString(buffer, 0, stream.Read(buffer, 0, buffer.Length));
                        stream.Write(Encoding.ASCII.GetBytes("OK"), 0, 2);
                        return request;
                    }
                });
                var printer = new AsynchronousClient();
                // Run on its own task; once the await completes, the call has finished and its
                // reply is stored.
                await Task.Run(() => printer.KodakSocket(KODAK_REQUEST.PRINT, "a.jpg", 10, 20, 2));

                // The expected query string has the job, path, position 10,20, copies 2, then the
                // wait and multicut flags written as True/False.
                Assert.Equal("job=print&filePath=a.jpg&locx=10&locy=20&copies=2&wait=True&multicut=False", await service);
                Assert.Equal("OK", printer.GetResult());
            }
            finally
            {
                listener.Stop();
            }
        }

        [Fact]
        public void DnpStandstillIsANormalStateNotASystemError()
        {
            // The method is non-public and static, so it is found by reflection and invoked with
            // no target; the result is compared by its ToString name.
            var convert = typeof(Log).Assembly.GetType("PrinterInfo.Cx_Native").GetMethod("ConvertToLocalStatus", BindingFlags.NonPublic | BindingFlags.Static);
            Assert.Equal("STATUS_OK", convert.Invoke(null, new object[] { 0x10004u }).ToString());
        }

        [Fact]
        public async Task OneClientGetsEachWholeReplyInTurnAndReturnsWhenThePrinterServiceIsDown()
        {
            var listener = new TcpListener(IPAddress.Loopback, 11111);
            listener.Start();
            // Serves two connections in turn, one reply each, then stops accepting.
            var service = Task.Run(() =>
            {
                // Each reply comes in two parts, the second a moment after the first.
                foreach (var reply in new[] { "{\"ErrorCode\":\"0\"}", "{\"restNum\":\"120\"}" })
                    using (var client = listener.AcceptTcpClient())
                    using (var stream = client.GetStream())
                    {
                        stream.Read(new byte[1024], 0, 1024);
                        // Sends five bytes, waits 300 ms, then sends the rest; each exact-match
                        // assertion below passes only if the client reads until the reply is
                        // complete.
                        stream.Write(Encoding.ASCII.GetBytes(reply), 0, 5);
                        System.Threading.Thread.Sleep(300);
                        stream.Write(Encoding.ASCII.GetBytes(reply), 5, reply.Length - 5);
                    }
            });
            var printer = new AsynchronousClient();
            // The same client makes both calls, and each GetResult must hold only that call's
            // reply.
            await Task.Run(() => printer.KodakSocket(KODAK_REQUEST.CHECK));
            Assert.Equal("{\"ErrorCode\":\"0\"}", printer.GetResult());
            await Task.Run(() => printer.KodakSocket(KODAK_REQUEST.PAPER));
            Assert.Equal("{\"restNum\":\"120\"}", printer.GetResult());
            await service;
            listener.Stop();

            // Nothing listens now: the refused connect ends the call, with no reply.
            var down = Task.Run(() => printer.KodakSocket(KODAK_REQUEST.CHECK));
            // WhenAny returns down only if the call ends within 10 seconds; otherwise the delay
            // wins and Same fails.
            Assert.Same(down, await Task.WhenAny(down, Task.Delay(10000)));
            // The refused call must leave an empty result, not the earlier reply.
            Assert.Equal("", printer.GetResult());
        }
    }
}
