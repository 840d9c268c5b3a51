using System.Text.RegularExpressions;
using Xunit;

namespace Tests
{
    public class LogTests
    {
        const string Down = "Data Source=127.0.0.1,1;Connect Timeout=1;User ID=sa;Password=x";

        [Fact]
        public void FirstTickReadsTheAccountingFilesAndGoesOnWhenTheDatabaseIsDown()
        {
            using (var run = new LogRun(Down))
            {
                run.Write("Log/Accounting/Barcode/1.txt", "ABC;2;2023-01-01 10:00", "too;short");
                run.StartSunshine();
                run.StartLog();
                Assert.True(run.WaitForOutput("Update: MediaPaper", 60), run.Output);
                // One row was read (the short line is skipped); its upload failed and was only logged.
                Assert.Single(Regex.Matches(run.Output, "AddAccountingLog Hata:"));
                Assert.Contains("Update: Accounting_Barcode", run.Output);
            }
        }
    }
}
