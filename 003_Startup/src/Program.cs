using System;
using System.Diagnostics;
using System.IO;

namespace Startup
{
    /// <summary>
    /// Run after a reboot from the shortcut that the kiosk app leaves in the user's Startup folder.
    /// It starts each program listed in startup.txt, which the kiosk app writes at every start.
    /// </summary>
    class Program
    {
        private static string _startupPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "Jalrafen", "startup.txt");

        static void Main(string[] args)
        {
            foreach (string fileName in File.ReadAllLines(_startupPath))
            {
                var proc = new Process();
                // The kiosk app reads its images, and Log.exe its Sunshine.exe, from the working
                // folder, so each program starts in its own folder.
                proc.StartInfo.WorkingDirectory = Path.GetDirectoryName(fileName);
                proc.StartInfo.FileName = fileName;
                proc.Start();
            }
        }
    }
}
