using System;
using System.Diagnostics;
using System.IO;
using Xunit;

namespace Tests
{
    /// <summary>Startup.exe run as the README says, with a startup.txt in a temporary HOME.</summary>
    public class StartupTests
    {
        [Fact]
        public void StartsEachListedProgramInItsOwnFolder()
        {
            using (var run = new LogRun())
            {
                // A program that writes its working folder, listed as the kiosk app lists itself.
                var folder = Directory.CreateDirectory(Path.Combine(run.Home, "kiosk")).FullName;
                var program = Path.Combine(folder, "Sunshine");
                File.WriteAllText(program, "#!/bin/sh\npwd > started.txt\n");
                Process.Start("chmod", "+x " + program).WaitForExit();
                File.WriteAllText(Path.Combine(run.Data, "startup.txt"), program + Environment.NewLine);

                var info = new ProcessStartInfo("mono", Path.Combine(LogRun.Bin, "Startup.exe")) { UseShellExecute = false };
                info.EnvironmentVariables["HOME"] = run.Home;
                info.EnvironmentVariables.Remove("XDG_CONFIG_HOME");
                run.Start(info);

                var started = Path.Combine(folder, "started.txt");
                Assert.True(LogRun.WaitFor(() => File.Exists(started) && File.ReadAllText(started).Trim() == folder, 20));
            }
        }
    }
}
