/*
 * Finds, stops and starts local processes by their process name. RunProcess first stops the first
 * running process found with that name and waits for it to exit, then starts the given file from
 * the given working directory. Finding a process matches ProcessName exactly and case-sensitively,
 * so the name must be given without the file extension.
 */
using System;
using System.Diagnostics;
using System.Linq;
using System.Windows;

namespace Sunshine.Classes
{
    public static class ExeHelper
    {
        /// <summary>
        /// Returns null when no process has this name, and only the first match when several do.
        /// </summary>
        public static Process GetProcess(string name)
        {
            return Process.GetProcesses().FirstOrDefault(p => p.ProcessName.Equals(name));
        }

        public static void KillProcess(string processName)
        {
            Process proc = ExeHelper.GetProcess(processName);

            if (proc != null)
            {
                proc.Kill();
                // Kill does not wait, so the old instance is waited for before a new one starts.
                proc.WaitForExit();
            }
        }

        /// <summary>
        /// Only one process with processName is stopped before the start; the Process object is
        /// disposed when the method returns, which does not stop the program it started.
        /// </summary>
        public static void RunProcess(string processName, string fileName, string workingDir, bool isReqAdmin)
        {
            KillProcess(processName);

            using Process proc = new Process();

            proc.StartInfo.WorkingDirectory = workingDir;
            proc.StartInfo.FileName = fileName;
            // The runas verb only takes effect through the shell, so elevation is requested only
            // when isReqAdmin is true.
            proc.StartInfo.UseShellExecute = isReqAdmin;
            proc.StartInfo.Verb = "runas";

            proc.Start();
        }

        public static bool IsProcessRunning(string name)
        {
            if (GetProcess(name)!=null)
                return true;
            else
                return false;
        }

    }
}
