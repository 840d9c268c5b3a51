using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Threading;
using Newtonsoft.Json.Linq;
using Xunit;

// Log.exe and the tests look at every process on the machine; one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
    /// <summary>
    /// Log.exe started as the README says: under Mono, from the output folder, with a settings.ini
    /// and the kiosk's log folders in a temporary HOME and stubs/ShutDown on the PATH.
    /// </summary>
    sealed class LogRun : IDisposable
    {
        /// <summary>
        /// Taken from an assembly-level AssemblyMetadata attribute keyed RepoRoot; First throws
        /// during type initialization if no such key exists, failing every test that uses LogRun.
        /// </summary>
        public static readonly string Root = typeof(LogRun).Assembly.GetCustomAttributes<AssemblyMetadataAttribute>().First(a => a.Key == "RepoRoot").Value;
        public static readonly string Bin = Path.Combine(Root, "bin");

        public readonly string Home;
        public string Data => Path.Combine(Home, ".config", "Jalrafen");
        public string TablesPath => Path.Combine(Home, "tables.json");
        /// <summary>Nothing listens on port 1: the database is down.</summary>
        public string Connection = "Data Source=127.0.0.1,1;Connect Timeout=1;User ID=sa;Password=x";
        readonly List<Process> _processes = new List<Process>();
        /// <summary>
        /// Filled from event-handler threads of several processes, so every read and write locks
        /// it.
        /// </summary>
        readonly List<string> _output = new List<string>();

        public LogRun(string home = null)
        {
            // Passing an existing home lets several runs share one HOME; Dispose still deletes it
            // at the end of each run.
            Home = home ?? NewHome();
            Directory.CreateDirectory(Data);
            // All folders are created up front; a test that wants one missing deletes it after
            // construction.
            foreach (var folder in new[] { "Accounting/Barcode", "Accounting/Gateway", "Accounting/Money", "Accounting/PopcornMoney", "Accounting/CreditCard",
                "Error/Printer", "Error/Validator", "Error/Arduino", "Error/Camera", "Error/System", "Info" })
                Directory.CreateDirectory(Path.Combine(Data, "Log", folder));
        }

        public static string NewHome() => Path.Combine(Path.GetTempPath(), "kiosk-" + Guid.NewGuid().ToString("N"));

        public void Write(string file, params string[] lines)
        {
            File.WriteAllLines(Path.Combine(Data, file), lines);
        }

        /// <summary>A plain program copied under the name Sunshine, as the README's run provides it.</summary>
        public Process StartSunshine()
        {
            var sunshine = Path.Combine(Home, "Sunshine");
            // Overwrites any earlier copy; the copy sleeps 600 seconds, so a process named
            // Sunshine stays alive until Dispose kills it.
            File.Copy("/bin/sleep", sunshine, true);
            return Start(new ProcessStartInfo(sunshine, "600") { UseShellExecute = false });
        }

        /// <summary>The SQL Server stand-in on a free port, as the README starts it, with its tables in HOME.</summary>
        public void StartSqlServer()
        {
            var free = new TcpListener(IPAddress.Loopback, 0);
            free.Start();
            var port = ((IPEndPoint)free.LocalEndpoint).Port;
            free.Stop();
            StartStandIn(Path.Combine(Root, "stubs", "SqlServer", "bin", "SqlServer.exe") + " " + port + " " + TablesPath, "SQL Server stand-in on");
            // Only the string changes here; Log.exe sees it when StartLog next writes
            // settings.ini.
            Connection = "Data Source=127.0.0.1," + port + ";Connect Timeout=5;User ID=sa;Password=x";
        }

        /// <summary>The biometric service's stand-in, as Helper starts it from bin/socketter.</summary>
        public void StartSocketter() => StartStandIn(Path.Combine(Bin, "socketter", "socketter.exe"), "socketter stand-in on port 12345");

        void StartStandIn(string arguments, string ready)
        {
            Capture(Start(new ProcessStartInfo("mono", arguments)
            {
                UseShellExecute = false,
                RedirectStandardOutput = true,
                RedirectStandardError = true,
            }));
            // Fails the test, with everything captured so far as the message, if the ready text
            // does not appear within 20 seconds.
            Assert.True(WaitForOutput(ready, 20), Output);
        }

        public JObject Tables
        {
            get { return File.Exists(TablesPath) ? JObject.Parse(File.ReadAllText(TablesPath)) : new JObject(); }
            set { File.WriteAllText(TablesPath, value.ToString()); }
        }

        public Process StartLog(string workingDirectory = null)
        {
            // Rewritten on every start with iID 7, the device ID the tests expect in rows, and the
            // current Connection.
            File.WriteAllText(Path.Combine(Data, "settings.ini"), "[AYARLAR]\nsDevice=TEST\niID=7\nsConnection=" + Connection + "\n");
            var info = new ProcessStartInfo("mono", Path.Combine(Bin, "Log.exe"))
            {
                WorkingDirectory = workingDirectory ?? Bin,
                UseShellExecute = false,
                RedirectStandardInput = true,
                RedirectStandardOutput = true,
                RedirectStandardError = true,
            };
            info.EnvironmentVariables["HOME"] = Home;
            // Removed so that Mono derives its config folder from HOME rather than from an
            // XDG_CONFIG_HOME inherited from the test process.
            info.EnvironmentVariables.Remove("XDG_CONFIG_HOME");
            // Prepended so that a ShutDown command resolves to the stub before anything else on
            // the PATH.
            info.EnvironmentVariables["PATH"] = Path.Combine(Root, "stubs", "ShutDown") + ":" + Environment.GetEnvironmentVariable("PATH");
            var log = Start(info);
            Capture(log);
            return log;
        }

        void Capture(Process process)
        {
            // A null Data marks the end of the stream and is skipped; lines from stdout and stderr
            // interleave in one list.
            process.OutputDataReceived += (s, e) => { if (e.Data != null) lock (_output) _output.Add(e.Data); };
            process.ErrorDataReceived += (s, e) => { if (e.Data != null) lock (_output) _output.Add(e.Data); };
            process.BeginOutputReadLine();
            process.BeginErrorReadLine();
        }

        public Process Start(ProcessStartInfo info)
        {
            var process = Process.Start(info);
            _processes.Add(process);
            return process;
        }

        public string Output { get { lock (_output) return string.Join("\n", _output); } }

        /// <summary>Waits, at most the given seconds, until the condition holds.</summary>
        public static bool WaitFor(Func<bool> condition, int seconds)
        {
            // The condition is tested before the deadline check, so a condition that is already
            // true returns at once; it is polled every 200 ms, so 20 seconds gives about 100
            // checks.
            var end = DateTime.Now.AddSeconds(seconds);
            while (!condition())
            {
                if (DateTime.Now > end) return false;
                Thread.Sleep(200);
            }
            return true;
        }

        public bool WaitForOutput(string text, int seconds) => WaitFor(() => Output.Contains(text), seconds);

        public void Dispose()
        {
            // Waits up to 5 s for each process; an InvalidOperationException is swallowed so that
            // the loop continues to the next process.
            foreach (var process in _processes)
                try { if (!process.HasExited) process.Kill(); process.WaitForExit(5000); } catch (InvalidOperationException) { }
            // An IOException leaves the folder behind without failing the test.
            try { Directory.Delete(Home, true); } catch (IOException) { }
        }
    }
}
