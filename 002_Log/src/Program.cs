/*
 * Runs as a console agent that keeps a SQL Server database up to date for one device, whose id it
 * reads from settings.ini. Every ten minutes TimerLogCallback reloads semicolon-separated text
 * logs into static DataTables. It asks the database for this device's newest accounting entry of
 * each kind, sends only newer rows through stored procedures, and then sends two paper counters
 * read from remainpaper.ini. Every ten seconds TimerUpdateCallback reports a heartbeat and the
 * watched program's version, acts on restart flags stored in the database, restarts the watched
 * program when it is not running, and checks for updates. Main must build the tables before the
 * timers start, because both callbacks read that shared static state.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using IniParser;
using IniParser.Model;
using System.Diagnostics;
using AutoUpdaterDotNET;
using System.IO;
using System.Linq;
using System.Threading;
using System.Net.NetworkInformation;

namespace Log
{
    class Program
    {
        /// <summary>
        /// Static initializers run once, before Main, so both paths are fixed from the working
        /// directory at startup. The agent must be started from the folder that holds the watched
        /// program and its socketter subfolder.
        /// </summary>
        private static string _sunshinePath = Path.Combine(Directory.GetCurrentDirectory(), "Sunshine.exe");
        private static string _bioOutputPath = Path.Combine(Directory.GetCurrentDirectory(), "socketter/output");

        /// <summary>
        /// The data folders all sit under one folder in the roaming application-data directory of
        /// the user running the agent. ClearTempFiles empties the next three on a clock schedule.
        /// </summary>
        private static string _mainPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "Jalrafen");
        private static string _captured = Path.Combine(_mainPath, "Captured");
        private static string _XML = Path.Combine(_mainPath, "XML");
        private static string _printedFolder = Path.Combine(_mainPath, "Printed");

        /// <summary>
        /// Each accounting folder and each error folder holds .txt files whose lines
        /// TimerLogCallback splits on ';'. Path.Combine keeps the forward slashes as written, and
        /// Windows accepts them.
        /// </summary>
        private static string _moneyPath = Path.Combine(_mainPath, "Log/Accounting/Money");
        private static string _popcornmoneyPath = Path.Combine(_mainPath, "Log/Accounting/PopcornMoney");
        private static string _barcodePath = Path.Combine(_mainPath, "Log/Accounting/Barcode");
        private static string _gatewayPath = Path.Combine(_mainPath, "Log/Accounting/Gateway");
        private static string _creditCardPath = Path.Combine(_mainPath, "Log/Accounting/CreditCard");

        private static string _printerErrorPath = Path.Combine(_mainPath, "Log/Error/Printer");
        private static string _validatorErrorPath = Path.Combine(_mainPath, "Log/Error/Validator");
        private static string _arduinoErrorPath = Path.Combine(_mainPath, "Log/Error/Arduino");
        private static string _cameraErrorPath = Path.Combine(_mainPath, "Log/Error/Camera");
        private static string _systemErrorPath = Path.Combine(_mainPath, "Log/Error/System");

        private static string _infoPath = Path.Combine(_mainPath, "Log/Info");

        /// <summary>
        /// settings.ini is read once, in Main. remainpaper.ini is read again on every log tick, so
        /// a change to it is picked up without restarting the agent.
        /// </summary>
        private static string _iniPath = Path.Combine(_mainPath, "settings.ini");
        private static string _remainPaperPath = Path.Combine(_mainPath, "remainpaper.ini");

        /// <summary>
        /// Each tick reads the backing fields directly, so setting either property changes where
        /// the next tick reads.
        /// </summary>
        public static string RemainPaperPath { get => _remainPaperPath; set => _remainPaperPath = value; }
        public static string PopcornmoneyPath { get => _popcornmoneyPath; set => _popcornmoneyPath = value; }

        private static string _sDevicename = "";
        private static int _iDeviceId = 0;
        /// <summary>
        /// AddRemainingLog overwrites both counters from remainpaper.ini just before it sends them.
        /// </summary>
        private static int _iPaperCount = 0;
        private static int _mediaCount = 0;
        /// <summary>
        /// The methods here compare these values only to choose a branch. None of them sends the
        /// number itself to the database.
        /// </summary>
        public enum LOG_TYPE
        {
            LOG_ACCOUNTING_BARCODE = 1,
            LOG_ACCOUNTING_GATEWAY = 2,
            LOG_ACCOUNTING_MONEY = 3,
            LOG_REMAINING = 9,
            LOG_MEDIA_PAPER = 12,
            LOG_ACCOUNTING_POPCORNMONEY = 10
        }

        /// <summary>
        /// Columns are added without a type, so every value is held as a string. It is converted
        /// only when bound to a typed SQL parameter or parsed with DateTime.TryParse.
        /// </summary>
        private static DataTable dt_Accounting_Barcode;
        private static DataTable dt_Accounting_Gateway;
        private static DataTable dt_Accounting_Money;
        private static DataTable dt_Accounting_PopcornMoney;

        /// <summary>
        /// Each error table holds one message and its time for each valid line of its folder, and
        /// is refilled on every log tick.
        /// </summary>
        private static DataTable dt_Error_Arduino;
        private static DataTable dt_Error_Camera;
        private static DataTable dt_Error_Printer;
        private static DataTable dt_Error_System;
        private static DataTable dt_Error_Validator;

        /// <summary>
        /// These are System.Threading.Timer objects, so the two callbacks can run at the same time
        /// on different pool threads.
        /// </summary>
        private static Timer _logTimer;
        private static Timer _updateTimer;

        static void Main(string[] args)
        {
            
            // ReadFile throws when settings.ini is missing, which ends the program before any
            // timer starts.
            var parser = new FileIniDataParser();
            IniData data = parser.ReadFile(_iniPath);
            // sDevice must be present. A missing key reads as null, and calling ToString on it
            // throws during startup.
            _sDevicename = data["AYARLAR"]["sDevice"].ToString();
            // A missing iID becomes 0, because Convert.ToInt32 turns a null string into 0. Text
            // that is not a whole number throws FormatException and stops startup.
            _iDeviceId = Convert.ToInt32(data["AYARLAR"]["iID"]);
            // An optional sConnection key replaces the built-in connection string.
            if (data["AYARLAR"]["sConnection"] != null) Connection.sConnection = data["AYARLAR"]["sConnection"];

            #region LogDataTables
            // Each table's column order must match the field order of its file lines, because rows
            // are added by position from the split fields.
            dt_Accounting_Barcode = new DataTable();
            dt_Accounting_Barcode.Columns.Add("sCode");
            dt_Accounting_Barcode.Columns.Add("iSelectedMenu");
            dt_Accounting_Barcode.Columns.Add("dUsedDate");

            dt_Accounting_Gateway = new DataTable();
            dt_Accounting_Gateway.Columns.Add("sCode");
            dt_Accounting_Gateway.Columns.Add("iSelectedMenu");
            dt_Accounting_Gateway.Columns.Add("dUsedDate");

            dt_Accounting_Money = new DataTable();
            dt_Accounting_Money.Columns.Add("iPrice");
            dt_Accounting_Money.Columns.Add("iSelectedMenu");
            dt_Accounting_Money.Columns.Add("dUsedDate");

            dt_Accounting_PopcornMoney = new DataTable();
            dt_Accounting_PopcornMoney.Columns.Add("iPrice");
            dt_Accounting_PopcornMoney.Columns.Add("dUsedDate");

            dt_Error_Arduino = new DataTable();
            dt_Error_Arduino.Columns.Add("sError");
            dt_Error_Arduino.Columns.Add("dUsedDate");

            dt_Error_Camera = new DataTable();
            dt_Error_Camera.Columns.Add("sError");
            dt_Error_Camera.Columns.Add("dUsedDate");

            dt_Error_Printer = new DataTable();
            dt_Error_Printer.Columns.Add("sError");
            dt_Error_Printer.Columns.Add("dUsedDate");

            dt_Error_System = new DataTable();
            dt_Error_System.Columns.Add("sError");
            dt_Error_System.Columns.Add("dUsedDate");

            dt_Error_Validator = new DataTable();
            dt_Error_Validator.Columns.Add("sError");
            dt_Error_Validator.Columns.Add("dUsedDate");
            #endregion

            #region AutoUpdate
            // Synchronous makes AutoUpdater.Start run its check on the calling timer thread.
            // Because CheckForUpdateEvent has a handler, the library hands the result to
            // AutoUpdaterOnCheckForUpdateEvent instead of showing its own dialog.
            AutoUpdater.Synchronous = true;
            AutoUpdater.Mandatory = true;
            AutoUpdater.UpdateMode = AutoUpdaterDotNET.Mode.ForcedDownload;
            AutoUpdater.ReportErrors = false;
            AutoUpdater.RunUpdateAsAdmin = true;
            AutoUpdater.OpenDownloadPage = true;
            AutoUpdater.CheckForUpdateEvent += AutoUpdaterOnCheckForUpdateEvent;
            #endregion

            // The log timer first fires at once and then every 600000 ms, which is 10 minutes. The
            // update timer fires every 10000 ms, which is 10 seconds. Both callbacks run on
            // thread-pool threads. The Timer objects are kept in static fields so they stay
            // referenced while Main waits.
            // An error that ends a tick, such as a missing log folder or a process that exits while
            // the process list is read, is only logged.
            _logTimer = new Timer(o => { try { TimerLogCallback(o); } catch (Exception exp) { Console.WriteLine("TimerLogCallback Hata:" + exp.Message); } }, null, 0, 600000);
            _updateTimer = new Timer(o => { try { TimerUpdateCallback(o); } catch (Exception exp) { Console.WriteLine("TimerUpdateCallback Hata:" + exp.Message); } }, null, 0, 10000);

            // Main blocks here. Pressing Enter returns from Main and ends the process, because
            // timer callbacks run on background pool threads.
            Console.ReadLine();
        }

        /// <summary>
        /// Works in two phases. First it reloads all nine tables from their folders. Then, for each
        /// of the four accounting tables, it checks connectivity, fetches the newest cloud date and
        /// uploads newer rows. Last it sends the two paper counters. Because the reading phase
        /// comes first, an unreadable folder stops the tick before anything is uploaded.
        /// </summary>
        private static void TimerLogCallback(object o)
        {
            #region Accounting Barcode
            // Every file is read again on each tick, so the rows a tick could not upload are
            // dropped first and not added a second time.
            dt_Accounting_Barcode.Rows.Clear();
            var directory = new DirectoryInfo(_barcodePath);
            // GetFiles returns files in no guaranteed order, so rows from several files arrive in
            // file-system order. The upload phase sorts them by dUsedDate.
            FileInfo[] files = directory.GetFiles("*.txt");
            foreach (FileInfo file in files)
            {
                var lines = File.ReadAllLines(file.FullName);
                foreach (var line in lines)
                {
                    var datas = line.Split(';');
                    // Lines with fewer than three fields, blank lines included, are skipped, and
                    // fields after the third are ignored. For example, "A1;2;t;x" splits into four
                    // fields and adds the row A1, 2, t.
                    if (datas.Count() < 3) continue;
                    dt_Accounting_Barcode.Rows.Add(datas[0], datas[1], datas[2]);
                }
            }
            #endregion

            #region Accounting Gateway
            dt_Accounting_Gateway.Rows.Clear();
            directory = new DirectoryInfo(_gatewayPath);
            files = directory.GetFiles("*.txt");
            foreach (FileInfo file in files)
            {
                var lines = File.ReadAllLines(file.FullName);
                foreach (var line in lines)
                {
                    var datas = line.Split(';');
                    if (datas.Count() < 3) continue;
                    dt_Accounting_Gateway.Rows.Add(datas[0], datas[1], datas[2]);
                }
            }
            #endregion

            #region Accounting Money
            dt_Accounting_Money.Rows.Clear();
            directory = new DirectoryInfo(_moneyPath);
            files = directory.GetFiles("*.txt");
            foreach (FileInfo file in files)
            {
                var lines = File.ReadAllLines(file.FullName);
                foreach (var line in lines)
                {
                    var datas = line.Split(';');
                    if (datas.Count() < 3) continue;
                    dt_Accounting_Money.Rows.Add(datas[0], datas[1], datas[2]);
                }
            }
            #endregion

            #region Accounting PopcornMoney
            dt_Accounting_PopcornMoney.Rows.Clear();
            directory = new DirectoryInfo(_popcornmoneyPath);
            files = directory.GetFiles("*.txt");
            foreach (FileInfo file in files)
            {
                var lines = File.ReadAllLines(file.FullName);
                foreach (var line in lines)
                {
                    var datas = line.Split(';');
                    // Popcorn lines carry only a price and a time, so two fields are enough.
                    // AddAccountingLog later treats the last character of the price as its
                    // currency.
                    if (datas.Count() < 2) continue;
                    dt_Accounting_PopcornMoney.Rows.Add(datas[0], datas[1]);
                }
            }
            #endregion

            #region Error Arduino
            dt_Error_Arduino.Rows.Clear();
            directory = new DirectoryInfo(_arduinoErrorPath);
            files = directory.GetFiles("*.txt");
            foreach (FileInfo file in files)
            {
                var lines = File.ReadAllLines(file.FullName);
                foreach (var line in lines)
                {
                    var datas = line.Split(';');
                    // A message that itself contains ';' is cut at the first one, and the text
                    // after it is stored as dUsedDate.
                    if (datas.Count() < 2) continue;
                    dt_Error_Arduino.Rows.Add(datas[0], datas[1]);
                }
            }
            #endregion

            #region Error Camera
            dt_Error_Camera.Rows.Clear();
            directory = new DirectoryInfo(_cameraErrorPath);
            files = directory.GetFiles("*.txt");
            foreach (FileInfo file in files)
            {
                var lines = File.ReadAllLines(file.FullName);
                foreach (var line in lines)
                {
                    var datas = line.Split(';');
                    if (datas.Count() < 2) continue;
                    dt_Error_Camera.Rows.Add(datas[0], datas[1]);
                }
            }
            #endregion

            #region Error Printer
            dt_Error_Printer.Rows.Clear();
            directory = new DirectoryInfo(_printerErrorPath);
            files = directory.GetFiles("*.txt");
            foreach (FileInfo file in files)
            {
                var lines = File.ReadAllLines(file.FullName);
                foreach (var line in lines)
                {
                    var datas = line.Split(';');
                    if (datas.Count() < 2) continue;
                    dt_Error_Printer.Rows.Add(datas[0], datas[1]);
                }
            }
            #endregion

            #region Error System
            dt_Error_System.Rows.Clear();
            directory = new DirectoryInfo(_systemErrorPath);
            files = directory.GetFiles("*.txt");
            foreach (FileInfo file in files)
            {
                var lines = File.ReadAllLines(file.FullName);
                foreach (var line in lines)
                {
                    var datas = line.Split(';');
                    if (datas.Count() < 2) continue;
                    dt_Error_System.Rows.Add(datas[0], datas[1]);
                }
            }
            #endregion

            #region Error Validator
            dt_Error_Validator.Rows.Clear();
            directory = new DirectoryInfo(_validatorErrorPath);
            files = directory.GetFiles("*.txt");
            foreach (FileInfo file in files)
            {
                var lines = File.ReadAllLines(file.FullName);
                foreach (var line in lines)
                {
                    var datas = line.Split(';');
                    if (datas.Count() < 2) continue;
                    dt_Error_Validator.Rows.Add(datas[0], datas[1]);
                }
            }
            #endregion

            #region Update Accounting_Barcode
            // Each upload block runs its own connectivity check, so a link that drops partway
            // through the tick skips only the blocks after it.
            if (CheckInternet())
            {
                // The result is either null or a table with at least one row. Only
                // Rows[0]["dUsedDate"] is read from it.
                var items = GetAccountingLastLog(LOG_TYPE.LOG_ACCOUNTING_BARCODE);
                if (items != null)
                {
                    // The DefaultView is sorted and copied with ToTable, so rows are sent oldest
                    // first. The column holds strings, so the sort compares text. It follows time
                    // order only when the log files write dates in a fixed-width form with the
                    // year first.
                    DataView view = dt_Accounting_Barcode.DefaultView;
                    view.Sort = "dUsedDate ASC";
                    DataTable sortedDT = view.ToTable();

                    foreach (DataRow row in sortedDT.Rows)
                    {
                        // A row is sent only when both its own date and the cloud date parse; a
                        // row whose date does not parse is skipped without a message.
                        // DateTime.TryParse uses the current culture, and the cloud date is read
                        // and parsed again for every row.
                        if (DateTime.TryParse(row["dUsedDate"].ToString(), out var runtime) && DateTime.TryParse(items.Rows[0]["dUsedDate"].ToString(), out var cloudtime))
                        {
                            // Equal times count as already sent. Against a cloud time of 10:00:00,
                            // a local row at 10:00:00 is skipped and one at 10:00:01 is sent.
                            if (runtime <= cloudtime)
                                continue;
                            AddAccountingLog(LOG_TYPE.LOG_ACCOUNTING_BARCODE, row);
                        }
                    }
                }
                else
                {
                    // A null result means there is no cloud entry for this device, so every
                    // collected row is sent with no date filtering. A failed lookup throws and
                    // ends the tick.
                    foreach (DataRow row in dt_Accounting_Barcode.Rows)
                        AddAccountingLog(LOG_TYPE.LOG_ACCOUNTING_BARCODE, row);
                }
                Console.WriteLine("Update: Accounting_Barcode: " + DateTime.Now);
                // The table is cleared after an upload pass. If the connectivity check fails, the
                // rows stay in memory until the next tick reads the files again.
                dt_Accounting_Barcode.Rows.Clear();
            }
            #endregion

            #region Update Accounting_Gateway
            if (CheckInternet())
            {
                var items = GetAccountingLastLog(LOG_TYPE.LOG_ACCOUNTING_GATEWAY);
                if (items != null)
                {
                    DataView view = dt_Accounting_Gateway.DefaultView;
                    view.Sort = "dUsedDate ASC";
                    DataTable sortedDT = view.ToTable();

                    foreach (DataRow row in sortedDT.Rows)
                    {
                        if (DateTime.TryParse(row["dUsedDate"].ToString(), out var runtime) && DateTime.TryParse(items.Rows[0]["dUsedDate"].ToString(), out var cloudtime))
                        {
                            if (runtime <= cloudtime)
                                continue;
                            AddAccountingLog(LOG_TYPE.LOG_ACCOUNTING_GATEWAY, row);
                        }
                    }
                }
                else
                {
                    // Without a cloud entry, rows go out in file order, unsorted.
                    foreach (DataRow row in dt_Accounting_Gateway.Rows)
                        AddAccountingLog(LOG_TYPE.LOG_ACCOUNTING_GATEWAY, row);
                }
                Console.WriteLine("Update: Accounting_Gateway: " + DateTime.Now);
                dt_Accounting_Gateway.Rows.Clear();
            }
            #endregion

            #region Update Accounting_Money
            if (CheckInternet())
            {
                var items = GetAccountingLastLog(LOG_TYPE.LOG_ACCOUNTING_MONEY);
                if (items != null)
                {
                    DataView view = dt_Accounting_Money.DefaultView;
                    view.Sort = "dUsedDate ASC";
                    DataTable sortedDT = view.ToTable();

                    foreach (DataRow row in sortedDT.Rows)
                    {
                        if (DateTime.TryParse(row["dUsedDate"].ToString(), out var runtime) && DateTime.TryParse(items.Rows[0]["dUsedDate"].ToString(), out var cloudtime))
                        {
                            if (runtime <= cloudtime)
                                continue;
                            AddAccountingLog(LOG_TYPE.LOG_ACCOUNTING_MONEY, row);
                        }
                    }
                }
                else
                {
                    foreach (DataRow row in dt_Accounting_Money.Rows)
                        AddAccountingLog(LOG_TYPE.LOG_ACCOUNTING_MONEY, row);
                }
                Console.WriteLine("Update: Accounting_Money: " + DateTime.Now);
                dt_Accounting_Money.Rows.Clear();
            }
            #endregion

            #region Update Accounting_PopcornMoney
            if(CheckInternet())
            {
                var items = GetAccountingLastLog(LOG_TYPE.LOG_ACCOUNTING_POPCORNMONEY);
                if (items != null)
                {
                    DataView view = dt_Accounting_PopcornMoney.DefaultView;
                    view.Sort = "dUsedDate ASC";
                    DataTable sortedDT = view.ToTable();

                    foreach (DataRow row in sortedDT.Rows)
                    {
                        if (DateTime.TryParse(row["dUsedDate"].ToString(), out var runtime) && DateTime.TryParse(items.Rows[0]["dUsedDate"].ToString(), out var cloudtime))
                        {
                            if (runtime <= cloudtime)
                                continue;
                            AddAccountingLog(LOG_TYPE.LOG_ACCOUNTING_POPCORNMONEY, row);
                        }
                    }
                }
                else
                {
                    foreach (DataRow row in dt_Accounting_PopcornMoney.Rows)
                        AddAccountingLog(LOG_TYPE.LOG_ACCOUNTING_POPCORNMONEY, row);
                }
                Console.WriteLine("Update: Accounting_PopcornMoney: " + DateTime.Now);
                dt_Accounting_PopcornMoney.Rows.Clear();
            }
            #endregion

            #region Update RemainingPaper
            // Both counters are sent on every tick that has a connection, changed or not. Each
            // call reads remainpaper.ini again.
            if (CheckInternet())
            {
                AddRemainingLog(LOG_TYPE.LOG_REMAINING, null);
                Console.WriteLine("Update: RemainingPaper: " + DateTime.Now);
            }
            #endregion

            #region Update MediaPaper
            if (CheckInternet())
            {
                AddRemainingLog(LOG_TYPE.LOG_MEDIA_PAPER, null);
                Console.WriteLine("Update: MediaPaper: " + DateTime.Now);
            }
            #endregion
        }

        /// <summary>
        /// Runs every ten seconds, in a fixed order: the clock jobs, then the heartbeat and version
        /// report, then the database restart flags, then the watchdog, and last the update check,
        /// which can stop the watched programs. Starting ShutDown /r only begins the system restart
        /// and returns at once, so the later steps of the same tick still run.
        /// </summary>
        private static void TimerUpdateCallback(object o)
        {
            // The window from 02:00:00 to 02:00:20 is 21 seconds, longer than the 10-second
            // period, so a tick normally lands in it. Ticks at :00, :10 and :20 can all match, and
            // each one clears the folders and asks for a restart again.
            if (DateTime.Now.Hour == 2 && DateTime.Now.Minute == 0 && DateTime.Now.Second <= 20)
            {
                ClearTempFiles();
                Process.Start("ShutDown", "/r");
            }

            // The 11:00 window only empties the temporary folders and does not restart the
            // machine.
            if (DateTime.Now.Hour == 11 && DateTime.Now.Minute == 0 && DateTime.Now.Second <= 20)
            {
                ClearTempFiles();
            }

            // UpdateLastSeen and UpdateVersion catch their own errors, so a database outage is
            // only logged and the rest of the tick still runs.
            UpdateLastSeen();

            UpdateVersion();

            // AcceptRestart reports through ACCEPT_RESTART before the restart is started. If that
            // call fails it only logs, so CHECK_RESTART can still return 1 on a later tick.
            if (isRestartReq())
            {
                AcceptRestart();
                Process.Start("ShutDown", "/r");
            }

            // An exe restart request restarts only the watched program through RunProcess, not the
            // machine.
            if (isExeRestartReq())
            {
                AcceptExeRestart();
                RunProcess("Sunshine", "Sunshine.exe", Directory.GetCurrentDirectory(), true);
            }

            // Watchdog check. The exact, case-sensitive name "Sunshine", without ".exe", must be
            // running. Otherwise RunProcess starts it; its kill step finds nothing to stop here.
            if (GetProcess("Sunshine") == null)
                RunProcess("Sunshine", "Sunshine.exe", Directory.GetCurrentDirectory(), true);        

            // Runs on every tick. With Synchronous set, the check and any download happen on this
            // timer thread, and a slow check can overlap the next tick, which starts on another
            // thread.
            AutoUpdater.Start("https://updates.example/Jalrafen/version.xml");
        }

        #region Device Commands
        private static void AcceptExeRestart()
        {
            try
            {
                using (SqlConnection sqlcon = new SqlConnection(Connection.sConnection))
                {
                    using (SqlCommand sqlcmd = new SqlCommand("ACCEPT_EXE_RESTART", sqlcon))
                    {
                        sqlcmd.CommandType = CommandType.StoredProcedure;
                        sqlcmd.Parameters.Add("@iDeviceID", SqlDbType.Int).Value = _iDeviceId;
                        sqlcmd.Parameters.Add("@iResult", SqlDbType.TinyInt).Direction = ParameterDirection.Output;
                        sqlcon.Open();
                        sqlcmd.ExecuteNonQuery();
                    }
                }
            }
            catch (Exception exp)
            {
                Console.WriteLine(exp.Message);
            }
        }

        /// <summary>
        /// Same shape as AcceptExeRestart, but for the machine restart flag. It returns nothing and
        /// no exception leaves it.
        /// </summary>
        private static void AcceptRestart()
        {
            try
            {
                using (SqlConnection sqlcon = new SqlConnection(Connection.sConnection))
                {
                    using (SqlCommand sqlcmd = new SqlCommand("ACCEPT_RESTART", sqlcon))
                    {
                        sqlcmd.CommandType = CommandType.StoredProcedure;
                        sqlcmd.Parameters.Add("@iDeviceID", SqlDbType.Int).Value = _iDeviceId;
                        sqlcmd.Parameters.Add("@iResult", SqlDbType.TinyInt).Direction = ParameterDirection.Output;
                        sqlcon.Open();
                        sqlcmd.ExecuteNonQuery();
                    }
                }
            }
            catch (Exception exp)
            {
                Console.WriteLine(exp.Message);
            }
        }

        /// <summary>
        /// Returns true only when CHECK_RESTART returns at least one row whose first column reads
        /// as 1. No rows, any other number, or any error gives false, so a database outage never
        /// triggers a restart. For example, a DBNull value turns into "", which Convert.ToInt32
        /// rejects, and the catch returns false.
        /// </summary>
        private static bool isRestartReq()
        {
            try
            {
                using (SqlConnection sqlcon = new SqlConnection(Connection.sConnection))
                {
                    DataTable dtblLog = new DataTable();
                    using (SqlDataAdapter sqlAdapter = new SqlDataAdapter())
                    {
                        sqlcon.Open();
                        sqlAdapter.SelectCommand = new SqlCommand("CHECK_RESTART", sqlcon);
                        sqlAdapter.SelectCommand.Parameters.Add("@iDeviceID", SqlDbType.Int).Value = _iDeviceId;
                        sqlAdapter.SelectCommand.CommandType = CommandType.StoredProcedure;
                        sqlAdapter.Fill(dtblLog);
                    }
                    if (dtblLog.Rows.Count > 0)
                    {
                        if (Convert.ToInt32(dtblLog.Rows[0][0].ToString()) == 1)
                            return true;
                    }
                    return false;
                }
            }
            catch (Exception exp)
            {
                Console.WriteLine(exp.Message);
                return false;
            }
        }

        /// <summary>
        /// Same rules as isRestartReq, applied to the result of CHECK_EXE_RESTART.
        /// </summary>
        private static bool isExeRestartReq()
        {
            try
            {
                using (SqlConnection sqlcon = new SqlConnection(Connection.sConnection))
                {
                    DataTable dtblLog = new DataTable();
                    using (SqlDataAdapter sqlAdapter = new SqlDataAdapter())
                    {
                        sqlcon.Open();
                        sqlAdapter.SelectCommand = new SqlCommand("CHECK_EXE_RESTART", sqlcon);
                        sqlAdapter.SelectCommand.Parameters.Add("@iDeviceID", SqlDbType.Int).Value = _iDeviceId;
                        sqlAdapter.SelectCommand.CommandType = CommandType.StoredProcedure;
                        sqlAdapter.Fill(dtblLog);
                    }
                    if (dtblLog.Rows.Count > 0)
                    {
                        if (Convert.ToInt32(dtblLog.Rows[0][0].ToString()) == 1)
                            return true;
                    }
                    return false;
                }
            }
            catch (Exception exp)
            {
                Console.WriteLine(exp.Message);
                return false;
            }
        }

        /// <summary>
        /// Reports the file version of the program at _sunshinePath. The connection is opened
        /// before the version is read. GetVersionInfo throws when that file is missing, and the
        /// error is only logged.
        /// </summary>
        private static void UpdateVersion()
        {
            try
            {
                using (SqlConnection sqlcon = new SqlConnection(Connection.sConnection))
                {
                    sqlcon.Open();
                    using (var sqlcmd = new SqlCommand("UPDATE_VERSION", sqlcon))
                    {
                        sqlcmd.CommandType = CommandType.StoredProcedure;
                        sqlcmd.Parameters.Add("@iDeviceID", SqlDbType.Int).Value = _iDeviceId;
                        sqlcmd.Parameters.Add("@sVersion", SqlDbType.NVarChar, 50).Value = FileVersionInfo.GetVersionInfo(_sunshinePath).FileVersion;
                        sqlcmd.ExecuteNonQuery();
                    }
                    Console.WriteLine("Update: Version: " + DateTime.Now);
                }
            }
            catch (Exception exp)
            {
                Console.WriteLine(exp.Message);
            }
        }

        /// <summary>
        /// Sends UPDATE_LAST_SEEN once for each running process whose name contains "sunshine" in
        /// any letter case. Two matching processes give two calls and none gives no call, so the
        /// heartbeat is sent only while the watched program runs. Unlike GetProcess, this match is
        /// case-insensitive and partial.
        /// </summary>
        private static void UpdateLastSeen()
        {
            try
            {
                
                Process[] processes = Process.GetProcesses();
                for (int i = 0; i < processes.Length; ++i)
                {
                    if (processes[i].ProcessName.ToLower().Contains("sunshine"))
                    {
                        using (SqlConnection sqlcon = new SqlConnection(Connection.sConnection))
                        {
                            sqlcon.Open();
                            using (var sqlcmd = new SqlCommand("UPDATE_LAST_SEEN", sqlcon))
                            {
                                sqlcmd.CommandType = CommandType.StoredProcedure;
                                sqlcmd.Parameters.Add("@iDeviceID", SqlDbType.Int).Value = _iDeviceId;
                                sqlcmd.ExecuteNonQuery();
                            }
                        }
                        Console.WriteLine("Update: Last Seen: " + DateTime.Now);
                    }
                }
            }
            catch (Exception exp)
            {
                Console.WriteLine(exp.Message);
            }
        }

        /// <summary>
        /// Deletes the files, but not the subfolders, of four folders in a fixed order inside one
        /// try block. The first missing folder or locked file stops everything after it, the later
        /// folders included.
        /// </summary>
        private static void ClearTempFiles()
        {
            try
            {
                var directory = new DirectoryInfo(_captured);
                foreach (FileInfo file in directory.GetFiles()) file.Delete();

                directory = new DirectoryInfo(_XML);
                foreach (FileInfo file in directory.GetFiles()) file.Delete();

                directory = new DirectoryInfo(_printedFolder);
                foreach (FileInfo file in directory.GetFiles()) file.Delete();

                // This folder comes from the startup working directory, unlike the three under
                // application data.
                directory = new DirectoryInfo(_bioOutputPath);
                foreach (FileInfo file in directory.GetFiles()) file.Delete();
            }
            catch (Exception exp)
            {
                Console.WriteLine(exp.Message);
            }
        }
        #endregion

        #region Functions
        /// <summary>
        /// Adding Log To Server Database
        /// </summary>
        /// <param name="type">Log Type</param>
        private static void AddRemainingLog(LOG_TYPE type, DataRow row)
        {
            // LOG_REMAINING sends KALAN_KAĞIT through UPDATE_LOG_REMAINING_PAPER, and
            // LOG_MEDIA_PAPER sends BASILAN_KAĞIT through UPDATE_LOG_MEDIA_PAPER. Any other type
            // does nothing, and every error is logged without being rethrown.
            try
            {
                if (type == LOG_TYPE.LOG_REMAINING)
                {
                    var parser = new FileIniDataParser();
                    IniData data = parser.ReadFile(_remainPaperPath);

                    // A missing key reads as null and becomes 0, so 0 is sent. A missing
                    // YAZICI_AYARLARI section throws, and nothing is sent.
                    _iPaperCount = Convert.ToInt32(data["YAZICI_AYARLARI"]["KALAN_KAĞIT"]);

                    using (SqlConnection sqlcon = new SqlConnection(Connection.sConnection))
                    {
                        sqlcon.Open();
                        using (SqlCommand sqlcmd = new SqlCommand("UPDATE_LOG_REMAINING_PAPER", sqlcon))
                        {
                            sqlcmd.CommandType = CommandType.StoredProcedure;
                            sqlcmd.Parameters.Add("@iDeviceID", SqlDbType.Int).Value = _iDeviceId;
                            sqlcmd.Parameters.Add("@iPaperCount", SqlDbType.Int).Value = _iPaperCount;
                            sqlcmd.ExecuteNonQuery();
                        }
                    }
                }

                if (type == LOG_TYPE.LOG_MEDIA_PAPER)
                {
                    var parser = new FileIniDataParser();
                    IniData data = parser.ReadFile(_remainPaperPath);

                    // Same rules as the remaining-paper branch, for the other key in the same
                    // section.
                    _mediaCount = Convert.ToInt32(data["YAZICI_AYARLARI"]["BASILAN_KAĞIT"]);

                    using (SqlConnection sqlcon = new SqlConnection(Connection.sConnection))
                    {
                        sqlcon.Open();
                        using (SqlCommand sqlcmd = new SqlCommand("UPDATE_LOG_MEDIA_PAPER", sqlcon))
                        {
                            sqlcmd.CommandType = CommandType.StoredProcedure;
                            sqlcmd.Parameters.Add("@iDeviceID", SqlDbType.Int).Value = _iDeviceId;
                            sqlcmd.Parameters.Add("@iMediaPaper", SqlDbType.Int).Value = _mediaCount;
                            sqlcmd.ExecuteNonQuery();
                        }
                    }
                }
            }
            catch (Exception exp)
            {
                Console.WriteLine("AddLogError Hata:" + exp.Message);
            }
        }

        /// <summary>
        /// Adding Log To Server Database
        /// </summary>
        /// <param name="type">Log Type</param>
        private static void AddAccountingLog(LOG_TYPE type, DataRow row)
        {
            // Each row opens its own connection and runs the stored procedure for its type. Values
            // are bound as strings to typed parameters, and SqlClient converts them when the
            // command runs.
            try
            {
                if (type == LOG_TYPE.LOG_ACCOUNTING_BARCODE)
                {
                    using (SqlConnection sqlcon = new SqlConnection(Connection.sConnection))
                    {
                        sqlcon.Open();
                        using (SqlCommand sqlcmd = new SqlCommand("ADD_LOG_ACCOUNTING_BARCODE", sqlcon))
                        {
                            sqlcmd.CommandType = CommandType.StoredProcedure;
                            sqlcmd.Parameters.Add("@iDeviceID", SqlDbType.Int).Value = _iDeviceId;
                            // TinyInt holds 0 to 255, so an iSelectedMenu of "300" cannot be
                            // converted and the row is not sent.
                            sqlcmd.Parameters.Add("@iSelectedMenu", SqlDbType.TinyInt).Value = row["iSelectedMenu"].ToString();
                            sqlcmd.Parameters.Add("@sCode", SqlDbType.NVarChar, 50).Value = row["sCode"].ToString();
                            sqlcmd.Parameters.Add("@dUsedDate", SqlDbType.DateTime).Value = row["dUsedDate"].ToString();
                            sqlcmd.ExecuteNonQuery();
                        }
                    }
                }

                if (type == LOG_TYPE.LOG_ACCOUNTING_GATEWAY)
                {
                    using (SqlConnection sqlcon = new SqlConnection(Connection.sConnection))
                    {
                        sqlcon.Open();
                        using (SqlCommand sqlcmd = new SqlCommand("ADD_LOG_ACCOUNTING_GATEWAY", sqlcon))
                        {
                            sqlcmd.CommandType = CommandType.StoredProcedure;
                            sqlcmd.Parameters.Add("@iDeviceID", SqlDbType.Int).Value = _iDeviceId;
                            sqlcmd.Parameters.Add("@iSelectedMenu", SqlDbType.TinyInt).Value = row["iSelectedMenu"].ToString();
                            sqlcmd.Parameters.Add("@sCode", SqlDbType.NVarChar, 50).Value = row["sCode"].ToString();
                            sqlcmd.Parameters.Add("@dUsedDate", SqlDbType.DateTime).Value = row["dUsedDate"].ToString();
                            sqlcmd.ExecuteNonQuery();
                        }
                    }
                }

                if (type == LOG_TYPE.LOG_ACCOUNTING_MONEY)
                {
                    using (SqlConnection sqlcon = new SqlConnection(Connection.sConnection))
                    {
                        sqlcon.Open();
                        using (SqlCommand sqlcmd = new SqlCommand("ADD_LOG_ACCOUNTING_MONEY", sqlcon))
                        {
                            sqlcmd.CommandType = CommandType.StoredProcedure;
                            sqlcmd.Parameters.Add("@iDeviceID", SqlDbType.Int).Value = _iDeviceId;
                            sqlcmd.Parameters.Add("@iSelectedMenu", SqlDbType.TinyInt).Value = row["iSelectedMenu"].ToString();
                            // Four currency markers are checked in turn, and a later match
                            // overrides an earlier one, so a price holding both "$" and "DZD" is
                            // tagged DZD. The price is split on that marker and the part before it
                            // is sent: "100DZD" gives 100 and "DZD", and "25€" gives 25 and "€".
                            string price = row["iPrice"].ToString();
                            string currency = "";
                            if (price.Contains("$"))
                                currency = "$";
                            if(price.Contains("€"))
                                currency = "€";
                            if(price.Contains("₺"))
                                currency = "₺";
                            if(price.Contains("DZD"))
                                currency = "DZD";
                            var datas = price.Split(new[] { currency }, StringSplitOptions.None);
                            // An Int parameter needs a whole number, so a price such as "12.50$"
                            // cannot be converted.
                            sqlcmd.Parameters.Add("@iPrice", SqlDbType.Int).Value = datas[0];
                            sqlcmd.Parameters.Add("@sCurrency", SqlDbType.NVarChar, 5).Value = currency;
                            sqlcmd.Parameters.Add("@dUsedDate", SqlDbType.DateTime).Value = row["dUsedDate"].ToString();
                            sqlcmd.ExecuteNonQuery();
                        }
                    }
                }
                if (type == LOG_TYPE.LOG_ACCOUNTING_POPCORNMONEY)
                {
                    using (SqlConnection sqlcon = new SqlConnection(Connection.sConnection))
                    {
                        sqlcon.Open();
                        using (SqlCommand sqlcmd = new SqlCommand("ADD_LOG_ACCOUNTING_MONEY_POPCORN_TO_MONEY", sqlcon))
                        {
                            sqlcmd.CommandType = CommandType.StoredProcedure;
                            sqlcmd.Parameters.Add("@iDeviceID", SqlDbType.Int).Value = _iDeviceId;
                            string price = row["iPrice"].ToString();
                            // The last character is taken as the currency and removed from the
                            // price, so "15₺" gives 15 and "₺". An empty price makes the index -1,
                            // which throws, and the row is not sent.
                            char currency = price[price.Length - 1];
                            var removed = price.Remove(price.Length - 1, 1);
                            sqlcmd.Parameters.Add("@iPrice", SqlDbType.Int).Value = removed;
                            sqlcmd.Parameters.Add("@sCurrency", SqlDbType.NVarChar, 2).Value = currency;
                            sqlcmd.Parameters.Add("@dUsedDate", SqlDbType.DateTime).Value = row["dUsedDate"].ToString();
                            sqlcmd.ExecuteNonQuery();
                        }
                    }
                }
            }
            catch (Exception exp)
            {
                Console.WriteLine("AddAccountingLog Hata:" + exp.Message);
                // A database error ends the tick, so no later row passes the one that failed; the
                // next tick sends it again. A row that cannot be converted is skipped.
                if (exp is SqlException) throw;
            }
        }

        /// <summary>
        /// Get last added cloud log time for comparison
        /// </summary>
        private static DataTable GetAccountingLastLog(LOG_TYPE type)
        {
            // Returns the table filled by the type's GET_..._LAST procedure when it has rows,
            // otherwise null. It logs and rethrows instead of returning null on error, because
            // null tells callers to send every row unfiltered.
            try
            {
                if (type == LOG_TYPE.LOG_ACCOUNTING_BARCODE)
                {
                    using (SqlConnection sqlcon = new SqlConnection(Connection.sConnection))
                    {
                        DataTable dtblLog = new DataTable();
                        using (SqlDataAdapter sqlAdapter = new SqlDataAdapter())
                        {
                            sqlcon.Open();
                            sqlAdapter.SelectCommand = new SqlCommand("GET_LOG_ACCOUNTING_BARCODE_LAST", sqlcon);
                            sqlAdapter.SelectCommand.Parameters.Add("@iDeviceID", SqlDbType.Int).Value = _iDeviceId;
                            sqlAdapter.SelectCommand.CommandType = CommandType.StoredProcedure;
                            sqlAdapter.Fill(dtblLog);
                        }
                        if (dtblLog.Rows.Count > 0) return dtblLog;
                    }
                }

                if (type == LOG_TYPE.LOG_ACCOUNTING_GATEWAY)
                {
                    using (SqlConnection sqlcon = new SqlConnection(Connection.sConnection))
                    {
                        DataTable dtblLog = new DataTable();
                        using (SqlDataAdapter sqlAdapter = new SqlDataAdapter())
                        {
                            sqlcon.Open();
                            sqlAdapter.SelectCommand = new SqlCommand("GET_LOG_ACCOUNTING_GATEWAY_LAST", sqlcon);
                            sqlAdapter.SelectCommand.Parameters.Add("@iDeviceID", SqlDbType.Int).Value = _iDeviceId;
                            sqlAdapter.SelectCommand.CommandType = CommandType.StoredProcedure;
                            sqlAdapter.Fill(dtblLog);
                        }
                        if (dtblLog.Rows.Count > 0) return dtblLog;
                    }
                }

                if (type == LOG_TYPE.LOG_ACCOUNTING_MONEY)
                {
                    using (SqlConnection sqlcon = new SqlConnection(Connection.sConnection))
                    {
                        DataTable dtblLog = new DataTable();
                        using (SqlDataAdapter sqlAdapter = new SqlDataAdapter())
                        {
                            sqlcon.Open();
                            sqlAdapter.SelectCommand = new SqlCommand("GET_LOG_ACCOUNTING_MONEY_LAST", sqlcon);
                            sqlAdapter.SelectCommand.Parameters.Add("@iDeviceID", SqlDbType.Int).Value = _iDeviceId;
                            sqlAdapter.SelectCommand.CommandType = CommandType.StoredProcedure;
                            sqlAdapter.Fill(dtblLog);
                        }
                        if (dtblLog.Rows.Count > 0) return dtblLog;
                    }
                }
                if(type == LOG_TYPE.LOG_ACCOUNTING_POPCORNMONEY)
                {
                    using (SqlConnection sqlcon = new SqlConnection(Connection.sConnection))
                    {
                        DataTable dtblLog = new DataTable();
                        using (SqlDataAdapter sqlAdapter = new SqlDataAdapter())
                        {
                            sqlcon.Open();
                            sqlAdapter.SelectCommand = new SqlCommand("GET_LOG_ACCOUNTING_POPCORNMONEY_LAST", sqlcon);
                            sqlAdapter.SelectCommand.Parameters.Add("@iDeviceID", SqlDbType.Int).Value = _iDeviceId;
                            sqlAdapter.SelectCommand.CommandType = CommandType.StoredProcedure;
                            sqlAdapter.Fill(dtblLog);
                        }
                        if (dtblLog.Rows.Count > 0) return dtblLog;
                    }
                }
                return null;
            }
            catch (Exception exp)
            {
                Console.WriteLine("GetAccountingLastLog Hata:" + exp.Message);
                throw;
            }
        }

        /// <summary>
        /// Dış ağ bağlantısını denetler
        /// </summary>
        /// <returns>True/False</returns>
        private static bool CheckInternet()
        {
            // Sends one ICMP echo to a fixed public host with a 1000 ms timeout and a 32-byte
            // buffer. Any status other than Success, and any exception such as a failed name
            // lookup, gives false. A network that blocks ICMP therefore counts as offline even
            // when the database can be reached.
            try
            {
                using (var ping = new Ping())
                    return ping.Send("google.com", 1000, new byte[32], new PingOptions()).Status == IPStatus.Success;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// Matches ProcessName exactly and case-sensitively. ProcessName has no ".exe", so
        /// "Sunshine" matches Sunshine.exe but not sunshine.exe. Returns the first match, or null.
        /// </summary>
        public static Process GetProcess(string name)
        {
            return Process.GetProcesses().FirstOrDefault(p => p.ProcessName.Equals(name));
        }

        /// <summary>
        /// Stops only the first process found with that name; any other process with the same name
        /// keeps running.
        /// </summary>
        public static void KillProcess(string processName)
        {
            var proc = GetProcess(processName);
            if (proc != null)
            {
                // Kill does not wait for the process to exit. A process that has exited in the
                // meantime cannot be killed, and is left as it is.
                try
                {
                    proc.Kill();
                }
                catch (Exception exp)
                {
                    Console.WriteLine("KillProcess Hata:" + exp.Message);
                }
            }
        }

        /// <summary>
        /// Stops a running process of that name before starting, so calling this while the program
        /// runs restarts it. The runas verb takes effect only with shell execute, so isReqAdmin
        /// decides whether elevation is asked for. With shell execute, the file name is looked up
        /// in the working directory.
        /// </summary>
        public static void RunProcess(string processName, string fileName, string workingDir, bool isReqAdmin)
        {
            KillProcess(processName);
            var proc = new Process();
            proc.StartInfo.WorkingDirectory = workingDir;
            proc.StartInfo.FileName = fileName;
            proc.StartInfo.UseShellExecute = isReqAdmin;
            proc.StartInfo.Verb = "runas";
            // A missing program or a refused admin prompt is only logged; the next check tries
            // again.
            try
            {
                proc.Start();
            }
            catch (Exception exp)
            {
                Console.WriteLine("RunProcess Hata:" + exp.Message);
            }
        }

        /// <summary>
        /// Called by AutoUpdater after each check. An error or no available update leads to
        /// nothing. When an update is found, the three helper programs are stopped by name so they
        /// are not running while it installs. If DownloadUpdate returns true, the process named Log
        /// is stopped as well.
        /// </summary>
        private static void AutoUpdaterOnCheckForUpdateEvent(UpdateInfoEventArgs args)
        {
            if (args.Error == null)
            {
                if (args.IsUpdateAvailable)
                {
                    KillProcess("socketter");
                    KillProcess("Sunshine");
                    KillProcess("PrinterApi");
                    if (AutoUpdater.DownloadUpdate(args))
                    {
                        KillProcess("Log");
                    }
                }
            }
        }
        #endregion
    }
}
