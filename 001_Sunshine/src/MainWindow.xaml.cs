/*
 * Main kiosk window. When built, it copies its XAML elements into static fields so other classes
 * can reach them, loads settings through FileControl, sets the volume and language, opens the menu
 * page and checks the printer and camera. Only when a main camera is found does it go on to
 * prepare the light hardware, the cash validator and a one-second countdown. Each countdown tick
 * reads and decrements FileControl.RemainingTime; when the time runs out, it sends the user to the
 * wait page or back to the menu, depending on the current page. SetLanguage is static and runs
 * both at start and on timeout, while Quit releases the hardware, kills helper processes and
 * exits.
 */
using Newtonsoft.Json;
using Sunshine.Classes;
using Sunshine.Classes.Language;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Windows.Markup;
using System.Windows.Threading;
using WindowsShortcutFactory;

namespace Sunshine
{
    /// <summary>
    /// Interaction logic for MainWindow.xaml
    /// </summary>
    public partial class MainWindow : Window
    {

        public static string _selectedLanguageCode;
        public static int _selectedLanguageFlagIndex;

        public static Helper _helper;
        public static FileControl _fileControl;
        public static List<Countries> _countries;
        public static List<Funny> _funnyPNG, _funnyJPG, _funnyLockedPNG, _funnyLockedJPG, _fotorollPNGs, _fotorollCaptured_PNGs, _fotorollLive_PNGs;
        public static List<Documents> _documents;
        public static List<Languages> _languages;


        /// <summary>
        /// Static references to XAML elements, assigned in the constructor, so other classes can
        /// change icons and labels without a window instance.
        /// </summary>
        public static FrameworkElement _hello;
        public static Camera _camera;
        public static Cash _cash;
        public static Printer _printer;
        public static Image _logo, _validatorIcon, _cameraIcon, _printerIcon, _lightIcon, _internetIcon;
        public static Label _deviceNameLabel, _deviceRemainLabel, _deviceVersionLabel, _helloLabel;

        public static Image _languageFlag;

        private DispatcherTimer _counter;

        /// <summary>
        /// Counts taps on the quit trigger; QuitTry opens the quit page on every third counted tap
        /// and then resets this to zero.
        /// </summary>
        static int TryCount = 0;

        /// <summary>
        /// Created in LoadHex only when the light and Arduino options are on, so it stays null
        /// otherwise.
        /// </summary>
        public static System.IO.Ports.SerialPort ArduinoSerialPort;

        /// <summary>
        /// Current set of UI strings, replaced by SetLanguage; pages such as NumericKeyboard read
        /// their texts from it.
        /// </summary>
        public static Language _language;
        public MainWindow()
        {
            try
            {
                // Runs before the UI is built: if more than one running process has a name
                // containing Sunshine, the oldest of them is killed.
                CheckExe();
                InitializeComponent();

                RegeditHelper.Instance().LoadKeys();

                // Log is set up before the first Log.Write further down.
                Log.Init();

                _hello = Hello;
                _helloLabel = helloLabel;
                _logo = Logo;
                _languageFlag = Language;
                _validatorIcon = Money;
                _cameraIcon = Camera;
                _printerIcon = Printer;
                _lightIcon = Light;
                _internetIcon = Wifi;
                _deviceRemainLabel = DeviceReminPaper;
                _deviceNameLabel = DeviceNameLabel;
                _deviceVersionLabel = DeviceVersion;
                // These lists must exist before SetLanguage runs below, since it iterates
                // _documents and _languages and would throw on a null list.
                _countries = new List<Countries>();
                _documents = new List<Documents>();
                _languages = new List<Languages>();
                _funnyPNG = new List<Funny>();
                _funnyJPG = new List<Funny>();
                _funnyLockedPNG = new List<Funny>();
                _funnyLockedJPG = new List<Funny>();
                _fotorollPNGs = new List<Funny>();
                _fotorollCaptured_PNGs = new List<Funny>();
                _fotorollLive_PNGs = new List<Funny>();
                _fileControl = new FileControl();
                // The printer name from the settings is lowercased and searched for dnp; only on a
                // match are printer entries loaded through CspStat.
                if (_fileControl.Printer.ToLower().Contains("dnp")) PrinterInfo.CspStat.Instance.LoadCitizenPrinters();
                SetVolume(_fileControl.Sound);
                // Helper is given the Panel element and must be created before Open is called on
                // it two lines down.
                _helper = new Helper(Panel);
                SetLanguage(_fileControl.DefaultLanguage);
                _printer = new Printer();
                _helper.Open(MENU.MENU, true, false);
                _printer.CheckPrinter();
                _camera = new Camera();
                
                // Without a main camera the constructor stops here, so no light setup, validator,
                // countdown timer, taskbar hiding or startup entry happens.
                if (_camera.MainCamera == null) return;
                if (_fileControl.LightActive)
                {
                    if (_fileControl.ArduinoActive)
                        LoadHex();
                    if (_fileControl.RaspiActive)
                        CheckRaspi();
                }
                // The light is switched on and off once, whichever of the light options are set.
                _camera.LightOn();
                _camera.LightOff();

                // With the validator off, its icon turns red and _cash stays null; the tick
                // handler and Quit check _cash for null before using it.
                if (_fileControl.ValidatorActive)
                {
                    _cash = new Cash();
                    _cash.Run();
                }
                else _validatorIcon.Source = _fileControl.RedValidator;

                // DispatcherTimer raises Tick on the window's dispatcher thread once per second.
                _counter = new DispatcherTimer();
                _counter.Interval = TimeSpan.FromSeconds(1);
                _counter.Tick += _counter_Tick;
                _counter.Start();

                Taskbar.Hide();

                Log.Write(LOG_TYPE.INFO, "Uygulama başlatıldı");
                CreateStartup();
                SetRegedit();
            }
            catch (Exception ex)
            {
                // Any startup failure is only logged, and the window keeps whatever was set up
                // before the exception.
                Log.Write(LOG_TYPE.SYSTEM_ERROR, "Fonksiyon: MainWindow.cs:InitializeComponent, Hata: " + ex.Message);
            }
        }


        /// <summary>
        /// Writes the Explorer policy value for the current user; if the key cannot be opened,
        /// nothing is written.
        /// </summary>
        void SetRegedit()
        {
            var key = Microsoft.Win32.Registry.CurrentUser.OpenSubKey(@"Software\Microsoft\Windows\CurrentVersion\Policies\Explorer", true);
            if (key != null)
            {
                key.SetValue("NoStartMenuMorePrograms", "1", Microsoft.Win32.RegistryValueKind.DWord);
                key.Close();
            }
        }
        void CreateStartup()
        {
            // The startup file is emptied and then given a single line: the full path of
            // Sunshine.exe in the current directory.
            File.WriteAllText(_fileControl.StartupPath, string.Empty);
            File.AppendAllText(_fileControl.StartupPath, Path.Combine(Directory.GetCurrentDirectory(), "Sunshine.exe") + Environment.NewLine);

            using (var shortcut = new WindowsShortcut())
            {
                shortcut.Path = Path.Combine(Directory.GetCurrentDirectory(), "Startup.exe");
                shortcut.Description = "Startup - shortcut";
                shortcut.WorkingDirectory = Directory.GetCurrentDirectory();

                var startupFolderPath = System.Environment.GetFolderPath(System.Environment.SpecialFolder.Startup);

                DirectoryInfo di = new DirectoryInfo(startupFolderPath);

                // Every file in the current user's Startup folder is deleted before the shortcut
                // to Startup.exe is saved, leaving that shortcut as the only file written there.
                foreach (FileInfo file in di.GetFiles())
                    file.Delete();

                shortcut.Save(Path.Combine(startupFolderPath, "Startup-shortcut.lnk"));
            }
        }


        /// <summary>
        /// Pulses the light for 100 ms; Thread.Sleep blocks the calling thread for that time.
        /// </summary>
        void CheckRaspi()
        {
            _camera.LightOn();
            Thread.Sleep(100);
            _camera.LightOff();
        }
        void SetVolume(int vol)
        {
            VolumeController volumeController = new VolumeController();

            // Volume is first forced down with 100 Down steps to reach a known floor, then raised
            // from there; each step waits 10 ms, so the constructor is held for at least one
            // second.
            for (int i = 0; i < 100; i++)
            {
                volumeController.Down();
                Thread.Sleep(10);
            }

            // Integer arithmetic: vol 8 gives 40 Up steps, vol 3 gives 15.
            for (int i = 0; i < vol * 10 / 2; i++)
            {
                volumeController.Up();
                Thread.Sleep(10);
            }
        }
        void CheckExe()
        {
            Process[] processList = Process.GetProcesses();

            List<Process> sunshineProcesses = new List<Process>();

            foreach (var process in processList)
            {
                // Matching is by substring, so any process whose name contains Sunshine, this one
                // included, is counted.
                if (process.ProcessName.Contains("Sunshine"))
                    sunshineProcesses.Add(process);
            }
            if (sunshineProcesses.Count > 1)
            {
                // With two or more matches, only the one with the earliest StartTime is killed;
                // with three instances, one of the older two keeps running.
                Process oldest = sunshineProcesses.OrderBy(p => p.StartTime).FirstOrDefault();
                oldest.Kill();
            }
        }
        void LoadHex()
        {
            try
            {
                // The port object is created before the upload, but the uploader uses the port
                // name itself; the port is only opened afterwards.
                ArduinoSerialPort = new System.IO.Ports.SerialPort(_fileControl.ArduinoCom, 9600);
                ArduinoUploader.ArduinoSketchUploader uploader = new ArduinoUploader.ArduinoSketchUploader(new ArduinoUploader.ArduinoSketchUploaderOptions()
                {
                    FileName = _fileControl.ArduinoHexPath,
                    PortName = _fileControl.ArduinoCom,
                    ArduinoModel = ArduinoUploader.Hardware.ArduinoModel.UnoR3
                });
                uploader.UploadSketch();
                // The port is opened and closed once as a check; reaching the green icon means
                // both the upload and Open succeeded, while any exception turns the icon red.
                if (ArduinoSerialPort.IsOpen)
                    ArduinoSerialPort.Close();
                ArduinoSerialPort.Open();
                _lightIcon.Source = _fileControl.GreenLight;
                ArduinoSerialPort.Close();
            }
            catch (Exception ex)
            {
                _lightIcon.Source = _fileControl.RedLight;
                Log.Write(LOG_TYPE.SYSTEM_ERROR, "Fonksiyon: MainWindow.cs:LoadHex, Hata: " + ex.Message);
            }
        }

        private void _counter_Tick(object sender, EventArgs e)
        {
            if (_fileControl.CounterActive)
            {
                Counter.Visibility = Visibility.Visible;
                // Percentage of waiting time left, in integer math: RemainingTime 15 of
                // WaitingTime 60 gives 25, which is shown yellow.
                int value = _fileControl.RemainingTime * 100 / _fileControl.WaitingTime;
                Counter.Value = value;
                // Below 10 no branch matches, so the bar keeps the red set while the value was
                // between 10 and 24.
                if (value >= 50)
                {
                    Counter.Foreground = new SolidColorBrush(Color.FromRgb(54, 242, 54));
                }
                else if (value >= 25)
                {
                    Counter.Foreground = new SolidColorBrush(Color.FromRgb(254, 254, 0));
                }
                else if (value >= 10)
                {
                    Counter.Foreground = new SolidColorBrush(Color.FromRgb(232, 8, 0));
                }
                // On timeout, the printer and wait pages both return to the menu with the default
                // language and stop cash acceptance.
                if (_fileControl.RemainingTime <= 0)
                {
                    if (_helper.Current() == MENU.PRINTER)
                    {
                        if (_cash != null) _cash.IsCashAccepted = false;
                        SetLanguage(_fileControl.DefaultLanguage);
                        // CheckAccess tells whether this runs on the window's thread; if not, the
                        // page change is marshalled through Dispatcher.Invoke.
                        if (!CheckAccess()) Dispatcher.Invoke(new System.Action(() => _helper.Open(MENU.MENU, true, false))); else _helper.Open(MENU.MENU, true, false);
                    }
                    else if (_helper.Current() == MENU.WAIT)
                    {
                        if (_cash != null)
                        {
                            _cash.IsCashAccepted = false;
                        }

                        SetLanguage(_fileControl.DefaultLanguage);
                        if (!CheckAccess()) Dispatcher.Invoke(new System.Action(() => _helper.Open(MENU.MENU, true, false))); else _helper.Open(MENU.MENU, true, false);
                    }
                    else if (_fileControl.RemainingPage >= 0)
                        if (!CheckAccess()) Dispatcher.Invoke(new System.Action(() => _helper.Open(MENU.WAIT, true, true))); else  _helper.Open(MENU.WAIT, true, true);
                    else
                    {
                        // Reached on other pages only when RemainingPage is negative; with
                        // RemainingPage zero or more, the user goes to the wait page instead, and
                        // language and cash state are left as they are.
                        SetLanguage(_fileControl.DefaultLanguage);
                        if (_cash != null) _cash.IsCashAccepted = false;
                        if (!CheckAccess()) Dispatcher.Invoke(new System.Action(() => _helper.Open(MENU.MENU, true, false))); else _helper.Open(MENU.MENU, true, false);
                    }
                }
                // Decremented on every active tick, including the tick that handled the timeout,
                // so the value keeps falling below zero unless something sets it again.
                _fileControl.RemainingTime--;
            }
            else
            {
                Counter.Visibility = Visibility.Hidden;
                Counter.Value = _fileControl.WaitingTime;
            }
        }


        private void LogoClick(object sender, MouseEventArgs e)
        {
            // Back is only done while the logo is enabled, so pages can block navigation by
            // disabling it.
            if (Logo.IsEnabled)
                _helper.Back();
        }
        private void DataWindow_Closing(object sender, CancelEventArgs e)
        {
            Quit();
        }
        /// <summary>
        /// Static, so it can be called without the window; it is also run when the window closes.
        /// </summary>
        public static void Quit()
        {
            try
            {
                if (_camera != null)
                {
                    // Live view is stopped before the session is closed, and both happen only
                    // while a session is open.
                    if (_camera.MainCamera?.SessionOpen == true)
                    {
                        if (_camera.MainCamera.IsLiveViewOn)
                            _camera.Stop();
                        _camera.MainCamera.CloseSession();
                    }
                    _camera.LightOff();
                }
                if (_cash != null) _cash.Stop();

                // Helper processes are killed by exact process name before exit.
                foreach (Process proc in Process.GetProcessesByName("printerApi")) proc.Kill();
                foreach (Process proc in Process.GetProcessesByName("socketter")) proc.Kill();
                foreach (Process proc in Process.GetProcessesByName("Log")) proc.Kill();
                foreach (Process proc in Process.GetProcessesByName("Admin")) proc.Kill();
                // The taskbar hidden in the constructor is shown again on both the normal and the
                // failure path, so an error during cleanup still restores it.
                Taskbar.Show();
                Environment.Exit(0);
            }
            catch (Exception ex)
            {
                Log.Write(LOG_TYPE.SYSTEM_ERROR, "Fonksiyon: MainWindow.cs:Quit, Hata: " + ex.Message);
                Taskbar.Show();
                Environment.Exit(0);
            }
        }

        private void QuitTry(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            // Taps are ignored on the printer, mail and quit pages and while the camera status is
            // false, and these taps are not counted.
            if (_helper.Current() == MENU.PRINTER) return;
            if (_helper.Current() == MENU.MAIL) return;
            if (_helper.Current() == MENU.QUIT) return;
            if (!_camera.GetStatus()) return;
            TryCount++;
            // Every third counted tap gives the quit page 10 seconds on the countdown before it
            // opens.
            if (TryCount % 3 == 0)
            {
                _fileControl.RemainingTime = 10;
                _helper.Open(MENU.QUIT, false, true);
                TryCount = 0;
            }

        }
        private void SelectLanguage(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            // The language picker opens only from the menu page.
            if (_helper.Current() == MENU.MENU) _helper.OpenLanguageSelection();
        }

        public static void SetLanguage(string code)
        {
            // SA and SU both select Arabic; a code that matches none of these leaves the previous
            // _language in place.
            if (code.Equals("SA") || code.Equals("SU")) _language = new Classes.Language.Arabic();
            if (code.Equals("BD")) _language = new Classes.Language.Bengali();
            if (code.Equals("CN")) _language = new Classes.Language.Chinese();
            if (code.Equals("GB")) _language = new Classes.Language.English();
            if (code.Equals("FR")) _language = new Classes.Language.Francais();
            if (code.Equals("DE")) _language = new Classes.Language.German();
            if (code.Equals("HU")) _language = new Classes.Language.Hungarian();
            if (code.Equals("ID")) _language = new Classes.Language.Indonesian();
            if (code.Equals("IT")) _language = new Classes.Language.Italian();
            if (code.Equals("JP")) _language = new Classes.Language.Japanese();
            if (code.Equals("KR")) _language = new Classes.Language.Korean();
            if (code.Equals("PT")) _language = new Classes.Language.Portugues();
            if (code.Equals("RU")) _language = new Classes.Language.Russian();
            if (code.Equals("ES")) _language = new Classes.Language.Spanish();
            if (code.Equals("NL")) _language = new Classes.Language.Dutch();
            if (code.Equals("TR")) _language = new Classes.Language.Turkish();

            // Document names are switched between their Turkish and English forms, so names
            // already in the target form stay unchanged.
            if (!code.Equals("TR"))
            {
                foreach (Documents document in _documents)
                {
                    if (document.Name.Equals("Kimlik")) document.Name = "ID";
                    if (document.Name.Equals("Pasaport")) document.Name = "Passport";
                    if (document.Name.Equals("Vize")) document.Name = "Visa";
                }
            }
            else
            {
                foreach (Documents document in _documents)
                {
                    if (document.Name.Equals("ID")) document.Name = "Kimlik";
                    if (document.Name.Equals("Passport")) document.Name = "Pasaport";
                    if (document.Name.Equals("Visa")) document.Name = "Vize";
                }
            }

            // The flag comes from the first Languages entry whose Name equals the code; if no
            // entry matches, the flag image stays as it was.
            int i = 0;
            foreach (Languages item in _languages)
            {
                if (item.Name == code)
                {
                    _languageFlag.Source = _languages[i].ImageData;
                    break;
                }
                i++;
            }

            // The code is stored even when it matched no language.
            _selectedLanguageCode = code;



        }
    }
}
