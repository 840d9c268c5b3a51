using Microsoft.Win32;

namespace Sunshine.Classes
{
    /// <summary>
    /// Prepares the registry keys that the startup writes later.
    /// </summary>
    public class RegeditHelper
    {
        private static RegeditHelper _instance;

        public static RegeditHelper Instance()
        {
            if (_instance == null)
                _instance = new RegeditHelper();
            return _instance;
        }

        /// <summary>
        /// Creates the current user's Explorer policies key when it is missing, so that
        /// MainWindow.SetRegedit finds it.
        /// </summary>
        public void LoadKeys()
        {
            Registry.CurrentUser.CreateSubKey(@"Software\Microsoft\Windows\CurrentVersion\Policies\Explorer")?.Close();
        }
    }
}
