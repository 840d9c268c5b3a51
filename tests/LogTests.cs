using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text;
using Newtonsoft.Json.Linq;
using Xunit;

namespace Tests
{
    /// <summary>The jobs of Log.exe, each through Log.exe started as the README says.</summary>
    public class LogTests
    {
        /// <summary>
        /// Flattens a table to one string: rows are joined by spaces, a row's chosen fields by
        /// slashes, and dates are shown in sortable form. For example, {iDeviceID:7,
        /// iSelectedMenu:5, sCode:GW, dUsedDate:2023-01-02 10:00} gives 7/5/GW/2023-01-02T10:00:00.
        /// A missing table gives an empty string.
        /// </summary>
        static string Rows(JObject tables, string table, params string[] fields) =>
            string.Join(" ", ((JArray)tables[table] ?? new JArray()).Select(row => string.Join("/", fields.Select(f => row[f].Type == JTokenType.Date ? ((System.DateTime)row[f]).ToString("s") : (string)row[f]))));

        [Fact]
        public void FirstTickSendsNothingAndGoesOnWhenTheDatabaseIsDown()
        {
            using (var run = new LogRun())
            {
                // One well-formed line and one with too few fields; with the database down,
                // neither may be sent.
                run.Write("Log/Accounting/Barcode/1.txt", "ABC;2;2023-01-01 10:00", "too;short");
                run.StartSunshine();
                var log = run.StartLog();
                // The failed lookup of the cloud's last date ends the tick: no row is sent unfiltered.
                Assert.True(run.WaitForOutput("TimerLogCallback Hata:", 60), run.Output);
                Assert.Contains("GetAccountingLastLog Hata:", run.Output);
                Assert.DoesNotContain("AddAccountingLog Hata:", run.Output);
                // WaitForExit returning false after three seconds shows that the failed tick did
                // not end Log.exe.
                Assert.False(log.WaitForExit(3000), run.Output);
            }
        }

        [Fact]
        public void LogExeGoesOnWithoutALogFolderOrSunshineExe()
        {
            using (var run = new LogRun())
            {
                // Removes one folder Log.exe reads, to show that a missing folder is not fatal.
                Directory.Delete(Path.Combine(run.Data, "Log", "Accounting", "Barcode"));
                // Started in HOME, where no Sunshine.exe is found.
                var log = run.StartLog(run.Home);
                Assert.True(run.WaitForOutput("TimerLogCallback Hata:", 60), run.Output);
                // The failed start must be reported, and the process must still survive
                // afterwards.
                Assert.True(run.WaitForOutput("RunProcess Hata:", 30), run.Output);
                Assert.False(log.WaitForExit(3000), run.Output);
            }
        }

        [Fact]
        public void AccountingLinesReachTheFourProceduresSplitAndOnlyWhenLaterThanTheCloud()
        {
            using (var run = new LogRun())
            {
                // The cloud's latest barcode for device 7 is at 12:00. EARLY (11:00) and SAME
                // (12:00, equal) must be dropped and only LATE (13:00) added, while the short line
                // is ignored.
                run.Tables = JObject.Parse("{ 'ACCOUNTING_BARCODE': [ { 'iDeviceID': 7, 'iSelectedMenu': 1, 'sCode': 'OLD', 'dUsedDate': '2023-01-01T12:00:00' } ] }");
                run.Write("Log/Accounting/Barcode/1.txt", "EARLY;2;2023-01-01 11:00:00", "SAME;2;2023-01-01 12:00:00", "LATE;3;2023-01-01 13:00:00", "too;short");
                run.Write("Log/Accounting/Gateway/1.txt", "GW;5;2023-01-02 10:00:00");
                // Each line holds an amount with a currency suffix, then a menu, then a date. The
                // expected split is 50₺ into price 50 and currency ₺, for symbols and letter codes
                // alike.
                run.Write("Log/Accounting/Money/1.txt", "50₺;2;2023-01-03 10:00:00", "100DZD;4;2023-01-03 11:00:00", "20$;1;2023-01-03 12:00:00", "5€;5;2023-01-03 13:00:00");
                // Popcorn lines carry no menu field; the lone "30" has no date and must not become
                // a row.
                run.Write("Log/Accounting/PopcornMoney/1.txt", "25$;2023-01-04 10:00:00", "30");
                run.StartSunshine();
                run.StartSqlServer();
                run.StartLog();
                Assert.True(run.WaitForOutput("Update: MediaPaper", 60), run.Output);

                var tables = run.Tables;
                // OLD stays as seeded and LATE follows it with menu 3, in insertion order.
                Assert.Equal("7/1/OLD 7/3/LATE", Rows(tables, "ACCOUNTING_BARCODE", "iDeviceID", "iSelectedMenu", "sCode"));
                Assert.Equal("7/5/GW/2023-01-02T10:00:00", Rows(tables, "ACCOUNTING_GATEWAY", "iDeviceID", "iSelectedMenu", "sCode", "dUsedDate"));
                Assert.Equal("2/50/₺ 4/100/DZD 1/20/$ 5/5/€", Rows(tables, "ACCOUNTING_MONEY", "iSelectedMenu", "iPrice", "sCurrency"));
                Assert.Equal("7/25/$", Rows(tables, "ACCOUNTING_POPCORNMONEY", "iDeviceID", "iPrice", "sCurrency"));
            }
        }

        [Fact]
        public void PaperCountsFromRemainPaperReachTheDevice()
        {
            using (var run = new LogRun())
            {
                // Written as the kiosk app's ini writer writes it: UTF-8 with a byte order mark.
                File.WriteAllText(Path.Combine(run.Data, "remainpaper.ini"), "[YAZICI_AYARLARI]\nKALAN_KAĞIT = 120\nBASILAN_KAĞIT = 30\n", new UTF8Encoding(true));
                run.StartSunshine();
                run.StartSqlServer();
                run.StartLog();
                Assert.True(run.WaitForOutput("Update: MediaPaper", 60), run.Output);

                // Devices is keyed by the iID 7 from settings.ini; KALAN_KAĞIT is expected in
                // iPaperCount and BASILAN_KAĞIT in iMediaPaper.
                var device = run.Tables["Devices"]["7"];
                Assert.Equal(120, (int)device["iPaperCount"]);
                Assert.Equal(30, (int)device["iMediaPaper"]);
            }
        }

        [Fact]
        public void RequestedMachineRestartIsAcceptedAndShutDownRuns()
        {
            using (var run = new LogRun())
            {
                // A seeded flag that Log.exe must act on and then reset to 0.
                run.Tables = JObject.Parse("{ 'Devices': { '7': { 'isRestart': 1 } } }");
                run.StartSunshine();
                run.StartSqlServer();
                run.StartLog();
                var log = Path.Combine(run.Home, "shutdown.log");
                // The ShutDown stub on the PATH is expected to leave shutdown.log in HOME within
                // 30 seconds.
                Assert.True(LogRun.WaitFor(() => File.Exists(log), 30), run.Output);

                Assert.Contains("ShutDown /r", File.ReadAllText(log));
                Assert.Equal(0, (int)run.Tables["Devices"]["7"]["isRestart"]);
            }
        }

        [Fact]
        public void HeartbeatWhileSunshineRunsAndVersionOfSunshineExe()
        {
            using (var run = new LogRun())
            {
                run.StartSunshine();
                run.StartSqlServer();
                run.StartLog();
                // The null-conditional steps keep the poll from throwing while Devices or device 7
                // does not exist yet; both fields must be present.
                Assert.True(LogRun.WaitFor(() => run.Tables["Devices"]?["7"]?["sVersion"] != null && run.Tables["Devices"]["7"]["dLastSeen"] != null, 30), run.Output);

                // The expected version comes from the real Sunshine.exe in bin, not from the
                // running copy of sleep.
                var version = FileVersionInfo.GetVersionInfo(Path.Combine(LogRun.Bin, "Sunshine.exe")).FileVersion;
                Assert.Equal(version, (string)run.Tables["Devices"]["7"]["sVersion"]);
            }
        }

        // Under Mono, Sunshine.exe (WPF) stops at once, unable to load PresentationFramework: that
        // message in Log.exe's output shows that Log.exe started it.
        const string SunshineStarted = "PresentationFramework";

        [Fact]
        public void RequestedKioskRestartIsAcceptedAndSunshineIsStartedAgain()
        {
            using (var run = new LogRun())
            {
                run.Tables = JObject.Parse("{ 'Devices': { '7': { 'isExeRestart': 1 } } }");
                var sunshine = run.StartSunshine();
                run.StartSqlServer();
                run.StartLog();
                Assert.True(run.WaitForOutput(SunshineStarted, 30), run.Output);

                // The copy of sleep would otherwise run for 600 seconds, so its exit shows that
                // Log.exe ended it.
                Assert.True(sunshine.HasExited);
                Assert.Equal(0, (int)run.Tables["Devices"]["7"]["isExeRestart"]);
            }
        }

        [Fact]
        public void SunshineIsStartedWhenNoSunshineProcessRuns()
        {
            using (var run = new LogRun())
            {
                // No Sunshine process and no database: Sunshine.exe from bin must still be
                // launched.
                run.StartLog();
                Assert.True(run.WaitForOutput(SunshineStarted, 30), run.Output);
            }
        }
    }
}
