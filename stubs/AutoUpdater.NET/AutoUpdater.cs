// Stand-in for the AutoUpdater.NET library, which NuGet does not serve here. It holds only the
// members that 002_Log/src/Program.cs calls: Start fetches the update XML (an item with version
// and url elements) and raises CheckForUpdateEvent; DownloadUpdate fetches the named file into a
// temporary folder and starts it.
using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Reflection;
using System.Xml;

namespace AutoUpdaterDotNET
{
    public enum Mode
    {
        ForcedDownload
    }

    public class UpdateInfoEventArgs : EventArgs
    {
        public Exception Error { get; set; }
        public bool IsUpdateAvailable { get; set; }
        public string DownloadURL { get; set; }
    }

    public delegate void CheckForUpdateEventHandler(UpdateInfoEventArgs args);

    public static class AutoUpdater
    {
        // Kept as the caller sets them; Start always checks synchronously, and the caller's event
        // handler decides what happens with an update.
        public static bool Synchronous;
        public static bool Mandatory;
        public static Mode UpdateMode;
        public static bool ReportErrors;
        public static bool RunUpdateAsAdmin;
        public static bool OpenDownloadPage;

        public static event CheckForUpdateEventHandler CheckForUpdateEvent;

        public static void Start(string url)
        {
            var args = new UpdateInfoEventArgs();
            try
            {
                var xml = new XmlDocument();
                using (var client = new WebClient())
                    xml.LoadXml(client.DownloadString(url));
                var version = new Version(xml.SelectSingleNode("item/version").InnerText.Trim());
                args.DownloadURL = xml.SelectSingleNode("item/url").InnerText.Trim();
                args.IsUpdateAvailable = version > Assembly.GetEntryAssembly().GetName().Version;
            }
            catch (Exception exp)
            {
                args.Error = exp;
            }
            CheckForUpdateEvent?.Invoke(args);
        }

        public static bool DownloadUpdate(UpdateInfoEventArgs args)
        {
            try
            {
                var folder = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
                Directory.CreateDirectory(folder);
                var file = Path.Combine(folder, Path.GetFileName(new Uri(args.DownloadURL).LocalPath));
                using (var client = new WebClient())
                    client.DownloadFile(args.DownloadURL, file);
                var info = new ProcessStartInfo(file) { UseShellExecute = true };
                if (RunUpdateAsAdmin) info.Verb = "runas";
                Process.Start(info);
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }
    }
}
