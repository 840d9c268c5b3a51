/*
 * Holds the application's runtime configuration as one object: file and asset paths, status
 * images, prices, camera, payment and hardware settings. The constructor builds paths under the
 * roaming application-data folder and the working directory, loads the status and paper images,
 * creates the working folders and seeds remainpaper.ini, then calls LoadFromDatabase. That method
 * makes sure settings.ini exists. When a ping succeeds, it overwrites parts of the file with rows
 * from SQL stored procedures and saves it, then parses the settings into properties and fills
 * static image collections on MainWindow. UpdatePaper writes the paper counters back, and
 * CheckInternet decides whether the database step runs. The constructor and LoadFromDatabase write
 * to static MainWindow labels, so those must exist before this class is constructed.
 */
using IniParser;
using IniParser.Model;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using Timer = System.Timers.Timer;

namespace Sunshine.Classes
{
    public class FileControl
    {
        /// <summary>
        /// Root folder for writable per-machine data, under the roaming application-data folder.
        /// IniPath, RemainPaperPath, StartupPath, Captured, XML, PrintedFolder and QrPath are all
        /// derived from it once, in the constructor.
        /// </summary>
        private string _mainPath;
        private string _iniPath;
        private string _remainPaperPath;
        private string _startupPath;

        private string _images;
        private string _flags;
        private string _languageFlags;
        private string _documents;
        private string _captured;
        private string _XML;
        private string _fotorollCaptured_PNGs;
        private string _fotorollLive_PNGs;
        private string _fotorollPNGs;
        private string _fotorollBorderPngPath;
        private string _funnyPNG;
        private string _funnyJPG;
        private string _funnyLockedPNG;
        private string _funnyLockedJPG;
        private string _popcornPNG;
        private string _popcornJPG;
        private string _paymentPNG;
        private string _deviceName;
        private string _deviceVersion;
        /// <summary>
        /// Parsed from the iID key of settings.ini. The same key is the value LoadFromDatabase
        /// passes to the per-device stored procedures.
        /// </summary>
        private int _deviceId;
        private string _printer;
        private string _clickSound;
        private string _barcodeSound_TR;
        private string _cashSound_TR;
        private string _cameraSound_TR;
        private string _barcodeSound_EN;
        private string _cashSound_EN;
        private string _cameraSound_EN;
        private string _qrPath;
        private string _qrLogoPath;
        private string _theme;
        private string _group;

        private string _gatewayURL_1;
        private string _gatewayURL_2;

        private string _defaultLanguage;
        private int _sound;
        /// <summary>
        /// Written to KALAN_KAĞIT in remainpaper.ini by UpdatePaper. This class reads it there but
        /// never assigns it.
        /// </summary>
        private int _printerPaper;
        /// <summary>
        /// Written next to _printerPaper under the BASILAN_KAĞIT key by UpdatePaper.
        /// </summary>
        private int _mediaPaper;
        /// <summary>
        /// Printer offsets parsed from the PrintX and PrintY keys. The generated settings.ini sets
        /// both to 0.
        /// </summary>
        private int _printerX;
        private int _printerY;
        private int _funny_1_Paper_Price;
        private int _funny_2_Paper_Price;
        private int _funny_3_Paper_Price;
        private int _funny_Additional_Price;
        private int _biometric_1_Paper_Price;
        private int _biometric_2_Paper_Price;
        private int _biometric_3_Paper_Price;
        private int _biometric_Additional_Price;
        private int _biometric_1_Paper_Price_Real;
        private int _biometric_2_Paper_Price_Real;
        private int _biometric_3_Paper_Price_Real;
        private int _biometric_Additional_Price_Real;
        private int _phone_1_Paper_Price;
        private int _phone_2_Paper_Price;
        private int _phone_3_Paper_Price;
        private int _phone_Additional_Paper_Price;
        private int _fotoroll_1_Paper_Price;
        private int _fotoroll_2_Paper_Price;
        private int _fotoroll_3_Paper_Price;
        private int _fotoroll_Additional_Paper_Price;

        /// <summary>
        /// Capture times parsed from the &lt;mode&gt;_CaptureTime keys. The generated settings.ini
        /// uses 3 for each mode.
        /// </summary>
        private int _biometricCaptureTime;
        private int _funnyCaptureTime;
        private int _popcornCaptureTime;
        private int _fotorollCaptureTime;

        /// <summary>
        /// Accepted payment methods per mode, rebuilt from the
        /// &lt;mode&gt;_Cash/Barcode/CreditCard/Gateway/Freepass flags near the end of
        /// LoadFromDatabase. They stay null if loading stops before that point.
        /// </summary>
        private List<PAYMENT> _payment_funny;
        private List<PAYMENT> _payment_bio;
        private List<PAYMENT> _payment_phone;
        private List<PAYMENT> _payment_fotoroll;

        private string _currency;
        /// <summary>
        /// Parsed from the MaximumPrint key, which defaults to 50 in a freshly generated
        /// settings.ini.
        /// </summary>
        private int _maximumPaper;

        private bool _funnyActive;
        private bool _bioActive;
        private bool _phoneActive;
        private bool _popcornActive;
        private bool _fotorollActive;
        private bool _bioKeyboardActive;
        private bool _saveFlash;
        private bool _decupe;
        private bool _isFunnyMail;
        private bool _isBiometricMail;
        private bool _isPopcornMail;
        private bool _isPhoneMail;
        private bool _isFotorollMail;
        private bool _isXMLActive;
        private bool _isFunnyPrint;
        private bool _isBiometricPrint;
        private bool _isPopcornPrint;
        private bool _isPhonePrint;
        private bool _isFotorollPrint;
        private bool _isSinglePrint;
        private bool _isFuar;

        /// <summary>
        /// Stays null unless the Theme value matches one of the three theme strings handled in
        /// LoadFromDatabase.
        /// </summary>
        private BitmapImage _logo;
        private BitmapImage _back;
        private BitmapImage _redValidator;
        private BitmapImage _greenValidator;
        private BitmapImage _redCamera;
        private BitmapImage _greenCamera;
        private BitmapImage _redPrinter;
        private BitmapImage _greenPrinter;
        private BitmapImage _redLight;
        private BitmapImage _greenLight;
        private BitmapImage _greenWifi;
        private BitmapImage _redWifi;
        private BitmapImage _paper1Funny;
        private BitmapImage _paper2Funny;
        private BitmapImage _paper3Funny;
        private BitmapImage _paperMailFunny;
        private BitmapImage _paper1Bio;
        private BitmapImage _paper2Bio;
        private BitmapImage _paper3Bio;
        private BitmapImage _paper1Phone;
        private BitmapImage _paper2Phone;
        private BitmapImage _paper3Phone;
        private BitmapImage _paper1Fotoroll;
        private BitmapImage _paper2Fotoroll;
        private BitmapImage _paper3Fotoroll;
        private BitmapImage _fotorollBorderPng;

        /// <summary>
        /// Absolute image paths chosen by the theme branch in LoadFromDatabase. They stay null for
        /// any other theme value.
        /// </summary>
        private string _mainPanel1;
        private string _mainPanel2;
        private string _mainPanel3;
        private string _mainPanel4;
        private string _mainPanel5;

        /// <summary>
        /// _waitingTime is parsed from WaitingTime, and _remainingTime starts as a copy of it. Only
        /// the remaining value is meant to change while counting.
        /// </summary>
        private int _waitingTime;
        private int _remainingTime;
        private bool _counterActive;

        /// <summary>
        /// Both start from AcceptRemain, so with the default "3" each becomes 3 after loading.
        /// </summary>
        private int _remaining;
        private int _remainingPage;
        private int _additionalWaitingTime;
        private int _additionalRemainingTime;

        /// <summary>
        /// Camera settings are kept as the raw strings from settings.ini (Mode, ISO, ShutterSpeed
        /// and so on). Nothing in this class validates them.
        /// </summary>
        private string _mod;
        private string _iso;
        private string _shutterspeed;
        private string _fnumber;
        private string _whitebalance;
        private string _meteringmode;
        private string _imageformat;
        private string _pictureStyle;
        private string _expMode;
        private int _sharpness;
        private int _contrast;
        private int _saturation;
        private int _colortone;

        private string _funnyAF;
        private string _funnyEvfAF;
        private string _bioAF;
        private string _bioEvfAF;
        private string _popcornAF;
        private string _popcornEvfAF;
        private string _fotorollAF;
        private string _fotorollEvfAF;

        private bool _validatorActive;
        private string _validatorCom;
        /// <summary>
        /// LoadFromDatabase sets this to 0 unconditionally; no ini key feeds it.
        /// </summary>
        private byte _validatorssp;

        /// <summary>
        /// Derived, not read directly. It is true when ArduinoActive or RaspiActive is 1, and
        /// NoneActive = 1 forces it back to false.
        /// </summary>
        private bool _lightActive;
        private string _arduinoCom;
        private string _arduinoHexPath;
        private string _bioOutputPath;
        private bool _arduinoActive;
        private bool _raspiActive;

        private int _frontpin;
        private int _frontopen;
        private int _frontclose;
        private int _toppin;
        private int _topopen;
        private int _topclose;
        private int _backpin;
        private int _backopen;
        private int _backclose;
        private int _initpin;
        private int _initopen;
        private int _initclose;
        /// <summary>
        /// Assigned a fixed value in LoadFromDatabase, not read from settings.ini.
        /// </summary>
        private string _raspiurl;

        private string _printedFolder;

        private int _Bio_AddIdentiyPrice;
        private int _Bio_AddVisaPrice;
        private int _Bio_AddPasaportPrice;

        /// <summary>
        /// Fixed pixel size for the second printer name that LoadFromDatabase recognises. It is
        /// copied into Paper_width and Paper_height when that printer is selected.
        /// </summary>
        private int _kodak_width = 1864;
        private int _kodak_height = 1218;

        /// <summary>
        /// Fixed pixel size for the first recognised printer name, which is also the sPrinter
        /// default in a generated settings.ini.
        /// </summary>
        private int _dnp_width = 1844;
        private int _dnp_height = 1240;

        /// <summary>
        /// Stays 0 by 0 unless sPrinter matches one of the two recognised printer names.
        /// </summary>
        private int _paper_width = 0;
        private int _paper_height = 0;

        public FileControl()
        {

            // Both gateway addresses are fixed here, and neither is read from settings.ini.
            GatewayURL_1 = "10.31.61.249";
            GatewayURL_2 = "203.0.113.10";

            // The MainPath setter stores into _mainPath, which the next lines read directly. This
            // assignment must therefore stay first.
            MainPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "Jalrafen");
            // Only the path is set here. The file itself is created by CheckIniExists when
            // LoadFromDatabase runs at the end of the constructor.
            IniPath = Path.Combine(_mainPath, "settings.ini");
            // Paper counters live in their own ini file, separate from settings.ini. UpdatePaper
            // rewrites it.
            RemainPaperPath = Path.Combine(_mainPath, "remainpaper.ini");

            // Only the path is stored; this class neither creates nor reads startup.txt.
            StartupPath = Path.Combine(MainPath, "startup.txt");

            // Captured and XML sit under MainPath. They are created further down if missing.
            Captured = Path.Combine(_mainPath, "Captured");
            XML = Path.Combine(_mainPath, "XML");

            // Asset paths are rooted at the current working directory, not at the executable's
            // folder. If the process starts with another working directory, these paths and the
            // image loads below point elsewhere.
            Images = Path.Combine(Directory.GetCurrentDirectory(), "Images");
            // Flag files here are expected to be named "<number>-<code>.png". LoadFromDatabase
            // sorts them by the number and looks up the code as an ini section.
            Flags = Path.Combine(Images, "Flags");
            // Language flag files follow the same "<number>-<code>.png" pattern. Their codes are
            // looked up in the Dil section.
            LanguageFlags = Path.Combine(Images, "Languages");

            // Forward slashes in the combined subpath are accepted by Windows file APIs alongside
            // backslashes.
            FunnyPNG = Path.Combine(Images, "Funny/PNGs");
            FunnyJPG = Path.Combine(Images, "Funny/JPGs");
            FunnyLockedPNG = Path.Combine(Images, "Funny/Locked_PNGs");
            FunnyLockedJPG = Path.Combine(Images, "Funny/Locked_JPGs");

            // Popcorn frames live inside the Funny tree. LoadFromDatabase inserts them ahead of
            // the locked Funny frames.
            PopcornPNG = Path.Combine(Images, "Funny/Free/PNG");
            PopcornJPG = Path.Combine(Images, "Funny/Free/JPG");

            // LoadFromDatabase scans this folder for *.jpg, not *.png.
            FotorollCaptured_PNGs = Path.Combine(Images, "Fotoroll/Captured_PNGs");
            FotorollLive_PNGs = Path.Combine(Images, "Fotoroll/Live_PNGs");
            FotorollPNGs = Path.Combine(Images, "Fotoroll/PNGs");
            // Must be set before the FotorollBorderPng line below, which builds its Uri from this
            // path.
            FotorollBorderPngPath = Path.Combine(Images, "fotoroll_border.png");

            // Document icon files follow the "<number>-<name>.png" pattern. Their names must match
            // keys in the Document section.
            Documents = Path.Combine(Images, "Documents");
            PaymentPNG = Path.Combine(Images, "Payment");

            // Path to the firmware hex file inside the working directory's HEX_LED folder. The
            // path is only stored here.
            ArduinoHexPath = Path.Combine(Path.Combine(Directory.GetCurrentDirectory(), "HEX_LED"), "StandardFirmata.ino.hex");

            // Created below, after MainPath.
            PrintedFolder = Path.Combine(MainPath, "Printed");


            //qr kod
            QrPath = Path.Combine(MainPath, "qr.png");
            // Under the working directory, unlike the per-machine data under MainPath.
            BioOutputPath = Path.Combine(Directory.GetCurrentDirectory(), "socketter/output");
            // This logo path is separate from the theme logo chosen in LoadFromDatabase.
            QrLogoPath = Path.Combine(Directory.GetCurrentDirectory(), "Images/logo.png");

            //process
            Back = new BitmapImage(new Uri(Path.Combine(Directory.GetCurrentDirectory(), "Images/back.png")));
            // These BitmapImage loads run outside any try block. An exception from a missing or
            // unreadable image escapes the constructor.
            RedValidator = new BitmapImage(new Uri(Path.Combine(Directory.GetCurrentDirectory(), "Images/redMoney.png")));
            GreenValidator = new BitmapImage(new Uri(Path.Combine(Directory.GetCurrentDirectory(), "Images/greenMoney.png")));
            RedCamera = new BitmapImage(new Uri(Path.Combine(Directory.GetCurrentDirectory(), "Images/redCamera.png")));
            GreenCamera = new BitmapImage(new Uri(Path.Combine(Directory.GetCurrentDirectory(), "Images/greenCamera.png")));
            RedPrinter = new BitmapImage(new Uri(Path.Combine(Directory.GetCurrentDirectory(), "Images/redPrinter.png")));
            GreenPrinter = new BitmapImage(new Uri(Path.Combine(Directory.GetCurrentDirectory(), "Images/greenPrinter.png")));
            RedLight = new BitmapImage(new Uri(Path.Combine(Directory.GetCurrentDirectory(), "Images/redLight.png")));
            GreenLight = new BitmapImage(new Uri(Path.Combine(Directory.GetCurrentDirectory(), "Images/greenLight.png")));
            RedWifi = new BitmapImage(new Uri(Path.Combine(Directory.GetCurrentDirectory(), "Images/redWifi.png")));
            GreenWifi = new BitmapImage(new Uri(Path.Combine(Directory.GetCurrentDirectory(), "Images/greenWifi.png")));

            //papers
            Paper1Bio = new BitmapImage(new Uri(Path.Combine(Directory.GetCurrentDirectory(), "Images/bio_rotate1.png")));
            // Three numbered images per mode (Bio, Phone, Funny, Fotoroll) are loaded from fixed
            // file names under Images.
            Paper2Bio = new BitmapImage(new Uri(Path.Combine(Directory.GetCurrentDirectory(), "Images/bio_rotate2.png")));
            Paper3Bio = new BitmapImage(new Uri(Path.Combine(Directory.GetCurrentDirectory(), "Images/bio_rotate3.png")));

            Paper1Phone = new BitmapImage(new Uri(Path.Combine(Directory.GetCurrentDirectory(), "Images/phone_rotate1.png")));
            Paper2Phone = new BitmapImage(new Uri(Path.Combine(Directory.GetCurrentDirectory(), "Images/phone_rotate2.png")));
            Paper3Phone = new BitmapImage(new Uri(Path.Combine(Directory.GetCurrentDirectory(), "Images/phone_rotate3.png")));

            Paper1Funny = new BitmapImage(new Uri(Path.Combine(Directory.GetCurrentDirectory(), "Images/funny_rotate1.png")));
            Paper2Funny = new BitmapImage(new Uri(Path.Combine(Directory.GetCurrentDirectory(), "Images/funny_rotate2.png")));
            Paper3Funny = new BitmapImage(new Uri(Path.Combine(Directory.GetCurrentDirectory(), "Images/funny_rotate3.png")));
            // Funny has a fourth image, funny_mail.png, besides its three numbered ones.
            PaperMailFunny = new BitmapImage(new Uri(Path.Combine(Directory.GetCurrentDirectory(), "Images/funny_mail.png")));

            Paper1Fotoroll = new BitmapImage(new Uri(Path.Combine(Directory.GetCurrentDirectory(), "Images/fotoroll_rotate1.png")));
            Paper2Fotoroll = new BitmapImage(new Uri(Path.Combine(Directory.GetCurrentDirectory(), "Images/fotoroll_rotate2.png")));
            Paper3Fotoroll = new BitmapImage(new Uri(Path.Combine(Directory.GetCurrentDirectory(), "Images/fotoroll_rotate3.png")));
            // Reuses FotorollBorderPngPath, so the image and the stored path always match at
            // construction.
            FotorollBorderPng = new BitmapImage(new Uri(FotorollBorderPngPath));

            //sound
            ClickSound = Path.Combine(Directory.GetCurrentDirectory(), "Sound/click.wav");
            // Sound entries are only path strings. Their existence is not checked here.
            CashSound_TR = Path.Combine(Directory.GetCurrentDirectory(), "Sound/odeme_TR.wav");
            BarcodeSound_TR = Path.Combine(Directory.GetCurrentDirectory(), "Sound/barkod_TR.wav");
            CameraSound_TR = Path.Combine(Directory.GetCurrentDirectory(), "Sound/kamera_TR.wav");
            CashSound_EN = Path.Combine(Directory.GetCurrentDirectory(), "Sound/odeme_EN.wav");
            BarcodeSound_EN = Path.Combine(Directory.GetCurrentDirectory(), "Sound/barkod_EN.wav");
            CameraSound_EN = Path.Combine(Directory.GetCurrentDirectory(), "Sound/kamera_EN.wav");

            // Reads the file version resource of the running assembly's own file.
            DeviceVersion = FileVersionInfo.GetVersionInfo(System.Reflection.Assembly.GetExecutingAssembly().Location).FileVersion;
            // Writes a static MainWindow label. The label must already exist, and like any WPF
            // control it must be touched on its UI thread.
            MainWindow._deviceVersionLabel.Content = DeviceVersion;

            // The checks and creations below run after every path is assigned.
            // Directory.CreateDirectory also creates missing parent folders.
            if (!Directory.Exists(MainPath))
                Directory.CreateDirectory(MainPath);

            if (!Directory.Exists(PrintedFolder))
                Directory.CreateDirectory(PrintedFolder);

            if (!Directory.Exists(Captured))
                Directory.CreateDirectory(Captured);

            if (!Directory.Exists(XML))
                Directory.CreateDirectory(XML);

            // remainpaper.ini is seeded only when absent, with KALAN_KAĞIT set to "0". An existing
            // file is left untouched.
            if (!File.Exists(RemainPaperPath))
            {
                // File.Create returns an open stream. Closing it at once releases the handle so
                // the parser can read and then write the same file.
                File.Create(RemainPaperPath).Close();
                FileIniDataParser parser = new FileIniDataParser();
                IniData data = parser.ReadFile(RemainPaperPath);
                data["YAZICI_AYARLARI"]["KALAN_KAĞIT"] = "0";
                parser.WriteFile(RemainPaperPath, data);
            }

            // Runs last, because it reads the folders and paths set above and writes MainWindow
            // labels. Its own catch keeps any failure inside from reaching this constructor.
            LoadFromDatabase();            
        }

        /// <summary>
        /// Setting MainPath later does not recompute IniPath, RemainPaperPath or the other paths
        /// derived from it in the constructor.
        /// </summary>
        public string MainPath
        {
            get { return _mainPath; }
            set { _mainPath = value; }
        }

        /// <summary>
        /// CheckIniExists and LoadFromDatabase read this path each time they run, so changing it
        /// redirects both.
        /// </summary>
        public string IniPath
        {
            get { return _iniPath; }
            set { _iniPath = value; }
        }

        public int Funny_1_Paper_Price
        {
            get { return _funny_1_Paper_Price; }
            set { _funny_1_Paper_Price = value; }
        }

        public int Funny_2_Paper_Price
        {
            get { return _funny_2_Paper_Price; }
            set { _funny_2_Paper_Price = value; }
        }

        public int Funny_3_Paper_Price
        {
            get { return _funny_3_Paper_Price; }
            set { _funny_3_Paper_Price = value; }
        }

        public int Funny_Additional_Price
        {
            get { return _funny_Additional_Price; }
            set { _funny_Additional_Price = value; }
        }

        public string Currency
        {
            get { return _currency; }
            set { _currency = value; }
        }

        /// <summary>
        /// Parsed from MaximumPrint. This class only stores it and does not enforce it.
        /// </summary>
        public int MaximumPaper
        {
            get { return _maximumPaper; }
            set { _maximumPaper = value; }
        }

        /// <summary>
        /// Set from the Funny key. LoadFromDatabase also uses it to decide whether the four Funny
        /// image folders are scanned.
        /// </summary>
        public bool FunnyActive
        {
            get { return _funnyActive; }
            set { _funnyActive = value; }
        }

        /// <summary>
        /// Set from the Biometric key after the Funny, Popcorn and Fotoroll images load. If one of
        /// those loads throws, BioActive stays false.
        /// </summary>
        public bool BioActive
        {
            get { return _bioActive; }
            set { _bioActive = value; }
        }

        public bool PhoneActive
        {
            get { return _phoneActive; }
            set { _phoneActive = value; }
        }

        public bool PopcornActive
        {
            get { return _popcornActive; }
            set { _popcornActive = value; }
        }

        public bool FotorollActive
        {
            get { return _fotorollActive; }
            set { _fotorollActive = value; }
        }

        public string Images
        {
            get { return _images; }
            set { _images = value; }
        }

        /// <summary>
        /// Root folder of the country flag images that LoadFromDatabase turns into
        /// MainWindow._countries entries.
        /// </summary>
        public string Flags
        {
            get { return _flags; }
            set { _flags = value; }
        }

        /// <summary>
        /// Root folder of the document icons listed into MainWindow._documents when Biometric is
        /// active.
        /// </summary>
        public string Documents
        {
            get { return _documents; }
            set { _documents = value; }
        }

        /// <summary>
        /// Null unless Theme matches one of the handled theme strings.
        /// </summary>
        public BitmapImage Logo
        {
            get { return _logo; }
            set { _logo = value; }
        }

        public BitmapImage Back
        {
            get { return _back; }
            set { _back = value; }
        }

        public int Biometric_1_Paper_Price
        {
            get { return _biometric_1_Paper_Price; }
            set { _biometric_1_Paper_Price = value; }
        }

        public int Biometric_2_Paper_Price
        {
            get { return _biometric_2_Paper_Price; }
            set { _biometric_2_Paper_Price = value; }
        }

        public int Biometric_3_Paper_Price
        {
            get { return _biometric_3_Paper_Price; }
            set { _biometric_3_Paper_Price = value; }
        }

        public int Biometric_Additional_Price
        {
            get { return _biometric_Additional_Price; }
            set { _biometric_Additional_Price = value; }
        }

        public int Biometric_1_Paper_Price_Real
        {
            get { return _biometric_1_Paper_Price_Real; }
            set { _biometric_1_Paper_Price_Real = value; }
        }

        public int Biometric_2_Paper_Price_Real
        {
            get { return _biometric_2_Paper_Price_Real; }
            set { _biometric_2_Paper_Price_Real = value; }
        }

        public int Biometric_3_Paper_Price_Real
        {
            get { return _biometric_3_Paper_Price_Real; }
            set { _biometric_3_Paper_Price_Real = value; }
        }

        public int Biometric_Additional_Price_Real
        {
            get { return _biometric_Additional_Price_Real; }
            set { _biometric_Additional_Price_Real = value; }
        }

        /// <summary>
        /// Parsed from WaitingTime, which is 120 in a newly generated settings.ini.
        /// </summary>
        public int WaitingTime
        {
            get { return _waitingTime; }
            set { _waitingTime = value; }
        }

        /// <summary>
        /// Starts equal to WaitingTime after loading: a WaitingTime of "120" gives 120 here too.
        /// </summary>
        public int RemainingTime
        {
            get { return _remainingTime; }
            set { _remainingTime = value; }
        }

        public bool CounterActive
        {
            get { return _counterActive; }
            set { _counterActive = value; }
        }

        /// <summary>
        /// Starts from AcceptRemain; RemainingPage receives the same value.
        /// </summary>
        public int Remaining
        {
            get { return _remaining; }
            set { _remaining = value; }
        }

        public int RemainingPage
        {
            get { return _remainingPage; }
            set { _remainingPage = value; }
        }

        public int AdditionalWaitingTime
        {
            get { return _additionalWaitingTime; }
            set { _additionalWaitingTime = value; }
        }

        public int AdditionalRemainingTime
        {
            get { return _additionalRemainingTime; }
            set { _additionalRemainingTime = value; }
        }

        public string Iso
        {
            get { return _iso; }
            set { _iso = value; }
        }

        public string Shutterspeed
        {
            get { return _shutterspeed; }
            set { _shutterspeed = value; }
        }

        public string Fnumber
        {
            get { return _fnumber; }
            set { _fnumber = value; }
        }

        public string Whitebalance
        {
            get { return _whitebalance; }
            set { _whitebalance = value; }
        }

        public string Meteringmode
        {
            get { return _meteringmode; }
            set { _meteringmode = value; }
        }

        public string Imageformat
        {
            get { return _imageformat; }
            set { _imageformat = value; }
        }

        public string Captured
        {
            get { return _captured; }
            set { _captured = value; }
        }

        public string FunnyPNG
        {
            get { return _funnyPNG; }
            set { _funnyPNG = value; }
        }

        public string FunnyJPG
        {
            get { return _funnyJPG; }
            set { _funnyJPG = value; }
        }

        public string FunnyLockedPNG
        {
            get { return _funnyLockedPNG; }
            set { _funnyLockedPNG = value; }
        }

        public string FunnyLockedJPG
        {
            get { return _funnyLockedJPG; }
            set { _funnyLockedJPG = value; }
        }

        /// <summary>
        /// Root of the Popcorn PNG frames. Loading them requires PopcornActive, and they are
        /// inserted at the front of MainWindow._funnyLockedPNG.
        /// </summary>
        public string PopcornPNG
        {
            get { return _popcornPNG; }
            set { _popcornPNG = value; }
        }

        public string PopcornJPG
        {
            get { return _popcornJPG; }
            set { _popcornJPG = value; }
        }

        public string PaymentPNG
        {
            get { return _paymentPNG; }
            set { _paymentPNG = value; }
        }

        /// <summary>
        /// Order inside each payment list is fixed by LoadFromDatabase: CASH, BARCODE, CREDIT_CARD,
        /// GATEWAY, FREEPASS, each included only when its flag is exactly "1".
        /// </summary>
        public List<PAYMENT> Payment_funny
        {
            get { return _payment_funny; }
            set { _payment_funny = value; }
        }

        public List<PAYMENT> Payment_bio
        {
            get { return _payment_bio; }
            set { _payment_bio = value; }
        }

        /// <summary>
        /// Parsed from sDevice. The same value is the lookup key for GET_DEVICE_INFO and is shown
        /// on MainWindow._deviceNameLabel.
        /// </summary>
        public string DeviceName
        {
            get { return _deviceName; }
            set { _deviceName = value; }
        }

        public string Printer
        {
            get { return _printer; }
            set { _printer = value; }
        }

        public int PrinterX
        {
            get { return _printerX; }
            set { _printerX = value; }
        }

        public int PrinterY
        {
            get { return _printerY; }
            set { _printerY = value; }
        }

        public string ValidatorCom
        {
            get { return _validatorCom; }
            set { _validatorCom = value; }
        }

        /// <summary>
        /// Always 0 after LoadFromDatabase reaches the validator settings.
        /// </summary>
        public byte Validatorssp
        {
            get { return _validatorssp; }
            set { _validatorssp = value; }
        }

        public BitmapImage RedValidator
        {
            get { return _redValidator; }
            set { _redValidator = value; }
        }

        public BitmapImage GreenValidator
        {
            get { return _greenValidator; }
            set { _greenValidator = value; }
        }

        public BitmapImage RedCamera
        {
            get { return _redCamera; }
            set { _redCamera = value; }
        }

        public BitmapImage GreenCamera
        {
            get { return _greenCamera; }
            set { _greenCamera = value; }
        }

        public BitmapImage RedPrinter
        {
            get { return _redPrinter; }
            set { _redPrinter = value; }
        }

        public BitmapImage GreenPrinter
        {
            get { return _greenPrinter; }
            set { _greenPrinter = value; }
        }

        public bool RaspiActive
        {
            get { return _raspiActive; }
            set { _raspiActive = value; }
        }

        public string ArduinoCom
        {
            get { return _arduinoCom; }
            set { _arduinoCom = value; }
        }

        public string ArduinoHexPath
        {
            get { return _arduinoHexPath; }
            set { _arduinoHexPath = value; }
        }

        public BitmapImage RedLight
        {
            get { return _redLight; }
            set { _redLight = value; }
        }

        public BitmapImage GreenLight
        {
            get { return _greenLight; }
            set { _greenLight = value; }
        }

        public bool ValidatorActive
        {
            get { return _validatorActive; }
            set { _validatorActive = value; }
        }

        public string PrintedFolder
        {
            get { return _printedFolder; }
            set { _printedFolder = value; }
        }

        public BitmapImage GreenWifi
        {
            get { return _greenWifi; }
            set { _greenWifi = value; }
        }

        public BitmapImage RedWifi
        {
            get { return _redWifi; }
            set { _redWifi = value; }
        }

        public bool BioKeyboardActive
        {
            get { return _bioKeyboardActive; }
            set { _bioKeyboardActive = value; }
        }

        public bool SaveFlash
        {
            get { return _saveFlash; }
            set { _saveFlash = value; }
        }

        public bool Decupe
        {
            get { return _decupe; }
            set { _decupe = value; }
        }

        public int Frontpin
        {
            get { return _frontpin; }
            set { _frontpin = value; }
        }

        public int Frontopen
        {
            get { return _frontopen; }
            set { _frontopen = value; }
        }

        public int Frontclose
        {
            get { return _frontclose; }
            set { _frontclose = value; }
        }

        public int Toppin
        {
            get { return _toppin; }
            set { _toppin = value; }
        }

        public int Topopen
        {
            get { return _topopen; }
            set { _topopen = value; }
        }

        public int Topclose
        {
            get { return _topclose; }
            set { _topclose = value; }
        }

        public int Backpin
        {
            get { return _backpin; }
            set { _backpin = value; }
        }

        public int Backopen
        {
            get { return _backopen; }
            set { _backopen = value; }
        }

        public int Backclose
        {
            get { return _backclose; }
            set { _backclose = value; }
        }

        public int Initpin
        {
            get { return _initpin; }
            set { _initpin = value; }
        }

        public int Initopen
        {
            get { return _initopen; }
            set { _initopen = value; }
        }

        public int Initclose
        {
            get { return _initclose; }
            set { _initclose = value; }
        }

        public string Raspiurl
        {
            get { return _raspiurl; }
            set { _raspiurl = value; }
        }

        public int BiometricCaptureTime
        {
            get { return _biometricCaptureTime; }
            set { _biometricCaptureTime = value; }
        }

        public int FunnyCaptureTime
        {
            get { return _funnyCaptureTime; }
            set { _funnyCaptureTime = value; }
        }

        public int PopcornCaptureTime
        {
            get { return _popcornCaptureTime; }
            set { _popcornCaptureTime = value; }
        }

        public string PictureStyle
        {
            get { return _pictureStyle; }
            set { _pictureStyle = value; }
        }

        public int Sharpness
        {
            get { return _sharpness; }
            set { _sharpness = value; }
        }

        public int Contrast
        {
            get { return _contrast; }
            set { _contrast = value; }
        }

        public int Saturation
        {
            get { return _saturation; }
            set { _saturation = value; }
        }

        public int Colortone
        {
            get { return _colortone; }
            set { _colortone = value; }
        }

        public string FunnyAF
        {
            get { return _funnyAF; }
            set { _funnyAF = value; }
        }

        public string FunnyEvfAF
        {
            get { return _funnyEvfAF; }
            set { _funnyEvfAF = value; }
        }

        public string BioAF
        {
            get { return _bioAF; }
            set { _bioAF = value; }
        }

        public string BioEvfAF
        {
            get { return _bioEvfAF; }
            set { _bioEvfAF = value; }
        }

        public string PopcornAF
        {
            get { return _popcornAF; }
            set { _popcornAF = value; }
        }

        public string PopcornEvfAF
        {
            get { return _popcornEvfAF; }
            set { _popcornEvfAF = value; }
        }

        public bool IsFunnyMail
        {
            get { return _isFunnyMail; }
            set { _isFunnyMail = value; }
        }

        public bool IsBiometricMail
        {
            get { return _isBiometricMail; }
            set { _isBiometricMail = value; }
        }

        public bool IsPopcornMail
        {
            get { return _isPopcornMail; }
            set { _isPopcornMail = value; }
        }

        public bool IsFunnyPrint
        {
            get { return _isFunnyPrint; }
            set { _isFunnyPrint = value; }
        }

        public bool IsBiometricPrint
        {
            get { return _isBiometricPrint; }
            set { _isBiometricPrint = value; }
        }

        public bool IsPopcornPrint
        {
            get { return _isPopcornPrint; }
            set { _isPopcornPrint = value; }
        }

        public string XML
        {
            get { return _XML; }
            set { _XML = value; }
        }

        public bool IsXMLActive
        {
            get { return _isXMLActive; }
            set { _isXMLActive = value; }
        }

        public List<PAYMENT> Payment_phone
        {
            get { return _payment_phone; }
            set { _payment_phone = value; }
        }

        public int Phone_1_Paper_Price
        {
            get { return _phone_1_Paper_Price; }
            set { _phone_1_Paper_Price = value; }
        }

        public int Phone_2_Paper_Price
        {
            get { return _phone_2_Paper_Price; }
            set { _phone_2_Paper_Price = value; }
        }

        public int Phone_3_Paper_Price
        {
            get { return _phone_3_Paper_Price; }
            set { _phone_3_Paper_Price = value; }
        }

        public int Phone_Additional_Paper_Price
        {
            get { return _phone_Additional_Paper_Price; }
            set { _phone_Additional_Paper_Price = value; }
        }

        public bool IsPhoneMail
        {
            get { return _isPhoneMail; }
            set { _isPhoneMail = value; }
        }

        public bool IsPhonePrint
        {
            get { return _isPhonePrint; }
            set { _isPhonePrint = value; }
        }

        public string QrPath
        {
            get { return _qrPath; }
            set { _qrPath = value; }
        }

        public string QrLogoPath
        {
            get { return _qrLogoPath; }
            set { _qrLogoPath = value; }
        }

        public string BioOutputPath
        {
            get { return _bioOutputPath; }
            set { _bioOutputPath = value; }
        }

        /// <summary>
        /// Inverted mapping: true only when Bio_PrintType is 0. The generated default of "1" makes
        /// it false.
        /// </summary>
        public bool IsSinglePrint
        {
            get { return _isSinglePrint; }
            set { _isSinglePrint = value; }
        }

        /// <summary>
        /// Can be false while ArduinoActive or RaspiActive is true, because NoneActive = 1
        /// overrides the two.
        /// </summary>
        public bool LightActive
        {
            get { return _lightActive; }
            set { _lightActive = value; }
        }

        public string Theme
        {
            get { return _theme; }
            set { _theme = value; }
        }

        /// <summary>
        /// Absolute file paths, not loaded images. The caller decides how to open them.
        /// </summary>
        public string MainPanel1
        {
            get { return _mainPanel1; }
            set { _mainPanel1 = value; }
        }

        public string MainPanel2
        {
            get { return _mainPanel2; }
            set { _mainPanel2 = value; }
        }

        public string MainPanel3
        {
            get { return _mainPanel3; }
            set { _mainPanel3 = value; }
        }

        public string MainPanel4
        {
            get { return _mainPanel4; }
            set { _mainPanel4 = value; }
        }

        public string MainPanel5
        {
            get { return _mainPanel5; }
            set { _mainPanel5 = value; }
        }

        public int Sound
        {
            get { return _sound; }
            set { _sound = value; }
        }

        /// <summary>
        /// Parsed with Convert.ToInt32 from iID. A missing key yields 0, and non-numeric text makes
        /// the load stop.
        /// </summary>
        public int DeviceId
        {
            get { return _deviceId; }
            set { _deviceId = value; }
        }

        /// <summary>
        /// Taken from the executing assembly's file version in the constructor, not from the
        /// sVersion key in settings.ini.
        /// </summary>
        public string DeviceVersion
        {
            get { return _deviceVersion; }
            set { _deviceVersion = value; }
        }

        public BitmapImage Paper1Funny
        {
            get { return _paper1Funny; }
            set { _paper1Funny = value; }
        }

        public BitmapImage Paper2Funny
        {
            get { return _paper2Funny; }
            set { _paper2Funny = value; }
        }

        public BitmapImage Paper3Funny
        {
            get { return _paper3Funny; }
            set { _paper3Funny = value; }
        }

        public BitmapImage Paper1Bio
        {
            get { return _paper1Bio; }
            set { _paper1Bio = value; }
        }

        public BitmapImage Paper2Bio
        {
            get { return _paper2Bio; }
            set { _paper2Bio = value; }
        }

        public BitmapImage Paper3Bio
        {
            get { return _paper3Bio; }
            set { _paper3Bio = value; }
        }

        /// <summary>
        /// UpdatePaper replaces this file's whole content each time it is called.
        /// </summary>
        public string RemainPaperPath
        {
            get { return _remainPaperPath; }
            set { _remainPaperPath = value; }
        }

        public BitmapImage Paper1Phone
        {
            get { return _paper1Phone; }
            set { _paper1Phone = value; }
        }

        public BitmapImage Paper2Phone
        {
            get { return _paper2Phone; }
            set { _paper2Phone = value; }
        }

        public BitmapImage Paper3Phone
        {
            get { return _paper3Phone; }
            set { _paper3Phone = value; }
        }

        public string ExpMode
        {
            get { return _expMode; }
            set { _expMode = value; }
        }

        /// <summary>
        /// UpdatePaper saves it as KALAN_KAĞIT and treats a value of exactly 1 as out of paper.
        /// </summary>
        public int PrinterPaper
        {
            get { return _printerPaper; }
            set { _printerPaper = value; }
        }

        /// <summary>
        /// Reflects ArduinoActive alone and ignores NoneActive, unlike LightActive.
        /// </summary>
        public bool ArduinoActive
        {
            get { return _arduinoActive; }
            set { _arduinoActive = value; }
        }

        public int Bio_AddIdentiyPrice
        {
            get { return _Bio_AddIdentiyPrice; }
            set { _Bio_AddIdentiyPrice = value; }
        }

        public int Bio_AddVisaPrice
        {
            get { return _Bio_AddVisaPrice; }
            set { _Bio_AddVisaPrice = value; }
        }

        public int Bio_AddPasaportPrice
        {
            get { return _Bio_AddPasaportPrice; }
            set { _Bio_AddPasaportPrice = value; }
        }


        public string StartupPath
        {
            get { return _startupPath; }
            set { _startupPath = value; }
        }

        public string Mod
        {
            get { return _mod; }
            set { _mod = value; }
        }

        public string GatewayURL_2
        {
            get { return _gatewayURL_2; }
            set { _gatewayURL_2 = value; }
        }

        public string GatewayURL_1
        {
            get { return _gatewayURL_1; }
            set { _gatewayURL_1 = value; }
        }

        public BitmapImage Paper1Fotoroll
        {
            get { return _paper1Fotoroll; }
            set { _paper1Fotoroll = value; }
        }

        public BitmapImage Paper2Fotoroll
        {
            get { return _paper2Fotoroll; }
            set { _paper2Fotoroll = value; }
        }

        public BitmapImage Paper3Fotoroll
        {
            get { return _paper3Fotoroll; }
            set { _paper3Fotoroll = value; }
        }

        public int Fotoroll_1_Paper_Price
        {
            get { return _fotoroll_1_Paper_Price; }
            set { _fotoroll_1_Paper_Price = value; }
        }

        public int Fotoroll_2_Paper_Price
        {
            get { return _fotoroll_2_Paper_Price; }
            set { _fotoroll_2_Paper_Price = value; }
        }

        public int Fotoroll_3_Paper_Price
        {
            get { return _fotoroll_3_Paper_Price; }
            set { _fotoroll_3_Paper_Price = value; }
        }

        public int Fotoroll_Additional_Paper_Price
        {
            get { return _fotoroll_Additional_Paper_Price; }
            set { _fotoroll_Additional_Paper_Price = value; }
        }

        public string FotorollAF
        {
            get { return _fotorollAF; }
            set { _fotorollAF = value; }
        }

        public string FotorollEvfAF
        {
            get { return _fotorollEvfAF; }
            set { _fotorollEvfAF = value; }
        }

        public List<PAYMENT> Payment_fotoroll
        {
            get { return _payment_fotoroll; }
            set { _payment_fotoroll = value; }
        }

        public int FotorollCaptureTime
        {
            get { return _fotorollCaptureTime; }
            set { _fotorollCaptureTime = value; }
        }

        public bool IsFotorollMail
        {
            get { return _isFotorollMail; }
            set { _isFotorollMail = value; }
        }

        public bool IsFotorollPrint
        {
            get { return _isFotorollPrint; }
            set { _isFotorollPrint = value; }
        }

        public BitmapImage PaperMailFunny
        {
            get { return _paperMailFunny; }
            set { _paperMailFunny = value; }
        }

        public string Group
        {
            get { return _group; }
            set { _group = value; }
        }

        /// <summary>
        /// Despite the property name, LoadFromDatabase reads *.jpg files from this folder.
        /// </summary>
        public string FotorollCaptured_PNGs
        {
            get { return _fotorollCaptured_PNGs; }
            set { _fotorollCaptured_PNGs = value; }
        }

        public string FotorollLive_PNGs
        {
            get { return _fotorollLive_PNGs; }
            set { _fotorollLive_PNGs = value; }
        }

        /// <summary>
        /// Frames from this folder are inserted at the front of MainWindow._fotorollPNGs one by
        /// one, so they end up in reverse of the directory listing order.
        /// </summary>
        public string FotorollPNGs
        {
            get { return _fotorollPNGs; }
            set { _fotorollPNGs = value; }
        }

        public string FotorollBorderPngPath
        {
            get { return _fotorollBorderPngPath; }
            set { _fotorollBorderPngPath = value; }
        }

        /// <summary>
        /// Loaded once in the constructor from FotorollBorderPngPath. Changing the path later does
        /// not reload it.
        /// </summary>
        public BitmapImage FotorollBorderPng
        {
            get { return _fotorollBorderPng; }
            set { _fotorollBorderPng = value; }
        }

        /// <summary>
        /// Pixel size chosen from the printer name. It stays 0 when the name matches neither
        /// recognised value.
        /// </summary>
        public int Paper_width
        {
            get { return _paper_width; }
            set { _paper_width = value; }
        }

        public int Paper_height
        {
            get { return _paper_height; }
            set { _paper_height = value; }
        }

        /// <summary>
        /// Saved by UpdatePaper under BASILAN_KAĞIT next to the remaining paper count.
        /// </summary>
        public int MediaPaper
        {
            get { return _mediaPaper; }
            set { _mediaPaper = value; }
        }

        /// <summary>
        /// Flags found here are listed in MainWindow._languages only when their code has value 1 in
        /// the Dil section.
        /// </summary>
        public string LanguageFlags
        {
            get { return _languageFlags; }
            set { _languageFlags = value; }
        }

        /// <summary>
        /// Falls back to "TR" when the Dil section has no Default key.
        /// </summary>
        public string DefaultLanguage
        {
            get { return _defaultLanguage; }
            set { _defaultLanguage = value; }
        }

        public bool IsFuar
        {
            get { return _isFuar; }
            set { _isFuar = value; }
        }

        public string ClickSound
        {
            get { return _clickSound; }
            set { _clickSound = value; }
        }

        public string BarcodeSound_TR
        {
            get { return _barcodeSound_TR; }
            set { _barcodeSound_TR = value; }
        }

        public string CashSound_TR
        {
            get { return _cashSound_TR; }
            set { _cashSound_TR = value; }
        }

        public string CameraSound_TR
        {
            get { return _cameraSound_TR; }
            set { _cameraSound_TR = value; }
        }

        public string BarcodeSound_EN
        {
            get { return _barcodeSound_EN; }
            set { _barcodeSound_EN = value; }
        }

        public string CashSound_EN
        {
            get { return _cashSound_EN; }
            set { _cashSound_EN = value; }
        }

        public string CameraSound_EN
        {
            get { return _cameraSound_EN; }
            set { _cameraSound_EN = value; }
        }

        public bool UpdatePaper()
        {
            // Starts true and turns false only in the out-of-paper branch below.
            bool _status = true;

            FileIniDataParser parser = new FileIniDataParser();
            // A new empty IniData is written instead of the file's existing content. After this
            // call remainpaper.ini holds only these two keys.
            IniData data = new IniData();
            // Both counters are stored as decimal strings: PrinterPaper 37 is written as "37".
            data["YAZICI_AYARLARI"]["KALAN_KAĞIT"] = PrinterPaper.ToString();
            data["YAZICI_AYARLARI"]["BASILAN_KAĞIT"] = MediaPaper.ToString();
            parser.WriteFile(RemainPaperPath, data);
            // The log records only the remaining count, not the printed count.
            Log.Write(LOG_TYPE.PAPER_INFO, "Paper: " + PrinterPaper.ToString());
            // Only exactly 1 counts as out of paper. For example, 2 returns true, 1 opens the
            // error screen and returns false, and 0 or a negative value returns true.
            if (PrinterPaper == 1)
            {
                // Shows the error menu through the shared MainWindow helper with a fixed Turkish
                // message.
                MainWindow._helper.Open(MENU.ERROR, true, false, "Kağıt bitti", false);
                // The device name comes from the static MainWindow._fileControl instance, not from
                // this object, so that instance must be set before UpdatePaper runs.
                Log.SendTelegram(MainWindow._fileControl.DeviceName, "Kağıt bitti, teknik destek gerekli");
                
                _status = false;
            }

            return _status;
        }

        /// <summary>
        /// Sends a single synchronous ICMP echo and blocks the caller for up to the 1000 ms
        /// timeout. LoadFromDatabase uses the result to decide whether to contact the database.
        /// </summary>
        public bool CheckInternet()
        {
            try
            {
                var myPing = new System.Net.NetworkInformation.Ping();
                // The host name is resolved by Ping.Send. A name that cannot be resolved raises an
                // exception, which the catch turns into false.
                var host = "google.com";
                // The payload is 32 zero bytes, sent with default PingOptions.
                var buffer = new byte[32];
                var timeout = 1000;
                var pingOptions = new System.Net.NetworkInformation.PingOptions();
                var reply = myPing.Send(host, timeout, buffer, pingOptions);
                // Only IPStatus.Success counts as online. A timeout or an unreachable status
                // returns false without an exception.
                return (reply.Status == System.Net.NetworkInformation.IPStatus.Success);
            }
            catch (Exception)
            {
                // Any exception from the ping setup or send is reported as offline.
                return false;
            }
        }
        /// <summary>
        /// Writes a complete default settings.ini only when the file does not exist. An existing
        /// file is never amended here; LoadFromDatabase backfills a few keys itself.
        /// </summary>
        private void CheckIniExists()
        {
            if (!File.Exists(IniPath))
            {
                // Creating and closing an empty file first lets parser.ReadFile return an IniData
                // that the following lines fill in.
                File.Create(IniPath).Close();

                FileIniDataParser parser = new FileIniDataParser();
                IniData data = parser.ReadFile(IniPath);

                // iID and sDevice are the identity values that LoadFromDatabase sends to the
                // stored procedures. A fresh file therefore looks up device "TEST" with id 1.
                data["AYARLAR"]["iID"] = "1";
                data["AYARLAR"]["sDevice"] = "TEST";
                data["AYARLAR"]["dLastUpdate"] = "2023-01-01";
                data["AYARLAR"]["isPanelView"] = "0";
                data["AYARLAR"]["sVersion"] = "1.0.0.0";
                data["AYARLAR"]["sAnydesk"] = "0";
                // Default printer name, which selects the first width and height pair in
                // LoadFromDatabase.
                data["AYARLAR"]["sPrinter"] = "Dnp";
                // Mode switches are "1" to enable. LoadFromDatabase compares them with
                // Convert.ToInt32(...) == 1, so only 1 enables a mode.
                data["AYARLAR"]["Funny"] = "1";
                data["AYARLAR"]["Biometric"] = "1";
                data["AYARLAR"]["Phone"] = "1";
                data["AYARLAR"]["Popcorn"] = "1";
                data["AYARLAR"]["Fotoroll"] = "1";
                // AcceptRemain seeds both Remaining and RemainingPage.
                data["AYARLAR"]["AcceptRemain"] = "3";
                // The default theme string matches the first theme branch in LoadFromDatabase.
                data["AYARLAR"]["Theme"] = "Velvalin";
                data["AYARLAR"]["sGroup"] = "Velvalin";
                data["AYARLAR"]["Volume"] = "8";
                data["AYARLAR"]["WaitingTime"] = "120";
                data["AYARLAR"]["AdditionalWaitingTime"] = "10";
                // Camera defaults are plain strings that LoadFromDatabase copies into properties
                // unchanged.
                data["AYARLAR"]["Mode"] = "Av";
                data["AYARLAR"]["ISO"] = "Auto";
                data["AYARLAR"]["ShutterSpeed"] = "1/50";
                data["AYARLAR"]["FNumber"] = "5.6";
                data["AYARLAR"]["WhiteBalance"] = "Auto";
                data["AYARLAR"]["MeteringModes"] = "Evaluative";
                data["AYARLAR"]["ImageFormat"] = "Small2Jpeg";
                data["AYARLAR"]["PictureStyle"] = "Standard";
                data["AYARLAR"]["ExpMode"] = "0";
                data["AYARLAR"]["Sharpness"] = "5";
                data["AYARLAR"]["Contrast"] = "1";
                data["AYARLAR"]["Saturation"] = "1";
                data["AYARLAR"]["Colortone"] = "0";
                // Hardware is off by default. NoneActive "1" keeps LightActive false even if
                // ArduinoActive or RaspiActive is later set to "1".
                data["AYARLAR"]["ValidatorActive"] = "0";
                // The currency symbol is stored as text. IniParser writes it as-is, so the file
                // encoding must preserve it.
                data["AYARLAR"]["Currency"] = "₺";
                data["AYARLAR"]["ValidatorCom"] = "COM0";
                data["AYARLAR"]["ArduinoCom"] = "COM0";
                data["AYARLAR"]["ArduinoActive"] = "0";
                data["AYARLAR"]["RaspiActive"] = "0";
                data["AYARLAR"]["NoneActive"] = "1";
                data["AYARLAR"]["FrontPin"] = "0";
                data["AYARLAR"]["FrontOpen"] = "0";
                data["AYARLAR"]["FrontClose"] = "0";
                data["AYARLAR"]["BackPin"] = "0";
                data["AYARLAR"]["BackOpen"] = "0";
                data["AYARLAR"]["BackClose"] = "0";
                data["AYARLAR"]["TopPin"] = "0";
                data["AYARLAR"]["TopOpen"] = "0";
                data["AYARLAR"]["TopClose"] = "0";
                data["AYARLAR"]["InitPin"] = "0";
                data["AYARLAR"]["InitOpen"] = "0";
                data["AYARLAR"]["InitClose"] = "0";
                data["AYARLAR"]["MaximumPrint"] = "50";
                data["AYARLAR"]["PrintX"] = "0";
                data["AYARLAR"]["PrintY"] = "0";
                // Per-mode pricing for 1, 2 and 3 papers plus an additional price, parsed as
                // integers in LoadFromDatabase. A value such as "12.5" would fail that parse.
                data["AYARLAR"]["Funny_1PaperPrice"] = "50";
                data["AYARLAR"]["Funny_2PaperPrice"] = "80";
                data["AYARLAR"]["Funny_3PaperPrice"] = "100";
                data["AYARLAR"]["Funny_AdditionalPrice"] = "30";
                // Of the default payment flags only Barcode is "1", so each payment list starts as
                // just BARCODE.
                data["AYARLAR"]["Funny_Cash"] = "0";
                data["AYARLAR"]["Funny_Barcode"] = "1";
                data["AYARLAR"]["Funny_CreditCard"] = "0";
                data["AYARLAR"]["Funny_Gateway"] = "0";
                data["AYARLAR"]["Funny_Freepass"] = "0";
                data["AYARLAR"]["Funny_AFMode"] = "AIFocus";
                data["AYARLAR"]["Funny_EvAFMode"] = "Quick";
                data["AYARLAR"]["Funny_CaptureTime"] = "3";
                data["AYARLAR"]["Funny_Mail"] = "1";
                data["AYARLAR"]["Funny_Print"] = "1";
                data["AYARLAR"]["Bio_1PaperPrice"] = "100";
                data["AYARLAR"]["Bio_2PaperPrice"] = "150";
                data["AYARLAR"]["Bio_3PaperPrice"] = "200";
                data["AYARLAR"]["Bio_AdditionalPrice"] = "50";
                data["AYARLAR"]["Bio_Cash"] = "0";
                data["AYARLAR"]["Bio_Barcode"] = "1";
                data["AYARLAR"]["Bio_CreditCard"] = "0";
                data["AYARLAR"]["Bio_Gateway"] = "0";
                data["AYARLAR"]["Bio_Freepass"] = "0";
                data["AYARLAR"]["Bio_AFMode"] = "AIFocus";
                data["AYARLAR"]["Bio_EvAFMode"] = "Quick";
                data["AYARLAR"]["Bio_CaptureTime"] = "3";
                data["AYARLAR"]["Bio_Mail"] = "1";
                data["AYARLAR"]["Bio_Print"] = "1";
                data["AYARLAR"]["Bio_Decupe"] = "1";
                data["AYARLAR"]["Bio_Keyboard"] = "0";
                data["AYARLAR"]["Bio_SaveFlash"] = "0";
                data["AYARLAR"]["Bio_SaveXML"] = "0";
                data["AYARLAR"]["Bio_AddIdentiyPrice"] = "0";
                data["AYARLAR"]["Bio_AddVisaPrice"] = "0";
                data["AYARLAR"]["Bio_AddPasaportPrice"] = "0";
                // With "1" here, IsSinglePrint becomes false. A value of 0 would make it true.
                data["AYARLAR"]["Bio_PrintType"] = "1";
                
                data["AYARLAR"]["Phone_1PaperPrice"] = "50";
                data["AYARLAR"]["Phone_2PaperPrice"] = "80";
                data["AYARLAR"]["Phone_3PaperPrice"] = "100";
                data["AYARLAR"]["Phone_AdditionalPrice"] = "30";
                data["AYARLAR"]["Phone_Cash"] = "0";
                data["AYARLAR"]["Phone_Barcode"] = "1";
                data["AYARLAR"]["Phone_CreditCard"] = "0";
                data["AYARLAR"]["Phone_Gateway"] = "0";
                data["AYARLAR"]["Phone_Freepass"] = "0";
                data["AYARLAR"]["Phone_Mail"] = "0";
                data["AYARLAR"]["Phone_Print"] = "1";
                data["AYARLAR"]["Fotoroll_1PaperPrice"] = "50";
                data["AYARLAR"]["Fotoroll_2PaperPrice"] = "80";
                data["AYARLAR"]["Fotoroll_3PaperPrice"] = "100";
                data["AYARLAR"]["Fotoroll_AdditionalPrice"] = "30";
                data["AYARLAR"]["Fotoroll_Cash"] = "0";
                data["AYARLAR"]["Fotoroll_Barcode"] = "1";
                data["AYARLAR"]["Fotoroll_CreditCard"] = "0";
                data["AYARLAR"]["Fotoroll_Gateway"] = "0";
                data["AYARLAR"]["Fotoroll_Freepass"] = "0";
                data["AYARLAR"]["Fotoroll_AFMode"] = "AIFocus";
                data["AYARLAR"]["Fotoroll_EvAFMode"] = "Quick";
                data["AYARLAR"]["Fotoroll_CaptureTime"] = "3";
                data["AYARLAR"]["Fotoroll_Mail"] = "1";
                data["AYARLAR"]["Fotoroll_Print"] = "1";

                // Popcorn has no price or payment keys, only camera, mail and print settings.
                data["AYARLAR"]["Popcorn_AFMode"] = "AIFocus";
                data["AYARLAR"]["Popcorn_EvAFMode"] = "Quick";
                data["AYARLAR"]["Popcorn_CaptureTime"] = "3";
                data["AYARLAR"]["Popcorn_Mail"] = "1";
                data["AYARLAR"]["Popcorn_Print"] = "1";

                // Each country section holds Active plus four code values. The section name must
                // match the code after the dash in a flag file name, such as "5-TR.png" for
                // section TR.
                data["TR"]["Active"] = "0";
                data["TR"]["Kimlik"] = "BIO";
                data["TR"]["Pasaport"] = "BIO";
                data["TR"]["Vize"] = "BIO";
                data["TR"]["Vesikalık"] = "VES";

                data["DE"]["Active"] = "0";
                data["DE"]["Kimlik"] = "SCH";
                data["DE"]["Pasaport"] = "SCH";
                data["DE"]["Vize"] = "SCH";
                data["DE"]["Vesikalık"] = "SCH";
                data["FR"]["Active"] = "0";
                data["FR"]["Kimlik"] = "SCH";
                data["FR"]["Pasaport"] = "SCH";
                data["FR"]["Vize"] = "SCH";
                data["FR"]["Vesikalık"] = "SCH";
                data["US"]["Active"] = "0";
                data["US"]["Kimlik"] = "NIST";
                data["US"]["Pasaport"] = "NIST";
                data["US"]["Vize"] = "NIST";
                data["US"]["Vesikalık"] = "NIST";
                data["GR"]["Active"] = "0";
                data["GR"]["Kimlik"] = "SCH";
                data["GR"]["Pasaport"] = "SCH";
                data["GR"]["Vize"] = "SCH";
                data["GR"]["Vesikalık"] = "SCH";
                data["NL"]["Active"] = "0";
                data["NL"]["Kimlik"] = "SCH28";
                data["NL"]["Pasaport"] = "SCH28";
                data["NL"]["Vize"] = "SCH28";
                data["NL"]["Vesikalık"] = "SCH28";
                data["AT"]["Active"] = "0";
                data["AT"]["Kimlik"] = "SCH";
                data["AT"]["Pasaport"] = "SCH";
                data["AT"]["Vize"] = "SCH";
                data["AT"]["Vesikalık"] = "SCH";
                data["BE"]["Active"] = "0";
                data["BE"]["Kimlik"] = "SCH";
                data["BE"]["Pasaport"] = "SCH";
                data["BE"]["Vize"] = "SCH";
                data["BE"]["Vesikalık"] = "SCH";
                data["DK"]["Active"] = "0";
                data["DK"]["Kimlik"] = "SCH";
                data["DK"]["Pasaport"] = "SCH";
                data["DK"]["Vize"] = "SCH";
                data["DK"]["Vesikalık"] = "SCH";
                data["EE"]["Active"] = "0";
                data["EE"]["Kimlik"] = "SCH";
                data["EE"]["Pasaport"] = "SCH";
                data["EE"]["Vize"] = "SCH";
                data["EE"]["Vesikalık"] = "SCH";
                data["FI"]["Active"] = "0";
                data["FI"]["Kimlik"] = "SCH";
                data["FI"]["Pasaport"] = "SCH";
                data["FI"]["Vize"] = "SCH";
                data["FI"]["Vesikalık"] = "SCH";
                data["BG"]["Active"] = "0";
                data["BG"]["Kimlik"] = "BIO";
                data["BG"]["Pasaport"] = "BIO";
                data["BG"]["Vize"] = "BIO";
                data["BG"]["Vesikalık"] = "BIO";
                data["SE"]["Active"] = "0";
                data["SE"]["Kimlik"] = "SCH";
                data["SE"]["Pasaport"] = "SCH";
                data["SE"]["Vize"] = "SCH";
                data["SE"]["Vesikalık"] = "SCH";
                data["LE"]["Active"] = "0";
                data["LE"]["Kimlik"] = "SCH";
                data["LE"]["Pasaport"] = "SCH";
                data["LE"]["Vize"] = "SCH";
                data["LE"]["Vesikalık"] = "SCH";
                data["LT"]["Active"] = "0";
                data["LT"]["Kimlik"] = "SCH";
                data["LT"]["Pasaport"] = "SCH";
                data["LT"]["Vize"] = "SCH";
                data["LT"]["Vesikalık"] = "SCH";
                data["MT"]["Active"] = "0";
                data["MT"]["Kimlik"] = "SCH";
                data["MT"]["Pasaport"] = "SCH";
                data["MT"]["Vize"] = "SCH";
                data["MT"]["Vesikalık"] = "SCH";
                data["PL"]["Active"] = "0";
                data["PL"]["Kimlik"] = "SCH";
                data["PL"]["Pasaport"] = "SCH";
                data["PL"]["Vize"] = "SCH";
                data["PL"]["Vesikalık"] = "SCH";
                data["SK"]["Active"] = "0";
                data["SK"]["Kimlik"] = "SCH";
                data["SK"]["Pasaport"] = "SCH";
                data["SK"]["Vize"] = "SCH";
                data["SK"]["Vesikalık"] = "SCH";
                data["AU"]["Active"] = "0";
                data["AU"]["Kimlik"] = "SCH";
                data["AU"]["Pasaport"] = "SCH";
                data["AU"]["Vize"] = "SCH";
                data["AU"]["Vesikalık"] = "SCH";
                data["AE"]["Active"] = "0";
                data["AE"]["Kimlik"] = "SCH";
                data["AE"]["Pasaport"] = "SCH";
                data["AE"]["Vize"] = "SCH";
                data["AE"]["Vesikalık"] = "SCH";
                data["RU"]["Active"] = "0";
                data["RU"]["Kimlik"] = "SCH";
                data["RU"]["Pasaport"] = "SCH";
                data["RU"]["Vize"] = "SCH";
                data["RU"]["Vesikalık"] = "SCH";
                data["IE"]["Active"] = "0";
                data["IE"]["Kimlik"] = "SCH";
                data["IE"]["Pasaport"] = "SCH";
                data["IE"]["Vize"] = "SCH";
                data["IE"]["Vesikalık"] = "SCH";
                data["UA"]["Active"] = "0";
                data["UA"]["Kimlik"] = "SCH";
                data["UA"]["Pasaport"] = "SCH";
                data["UA"]["Vize"] = "SCH";
                data["UA"]["Vesikalık"] = "SCH";
                data["CA"]["Active"] = "0";
                data["CA"]["Kimlik"] = "CA";
                data["CA"]["Pasaport"] = "CA";
                data["CA"]["Vize"] = "CA";
                data["CA"]["Vesikalık"] = "CA";
                data["HR"]["Active"] = "0";
                data["HR"]["Kimlik"] = "BIO";
                data["HR"]["Pasaport"] = "BIO";
                data["HR"]["Vize"] = "BIO";
                data["HR"]["Vesikalık"] = "BIO";
                data["CZ"]["Active"] = "0";
                data["CZ"]["Kimlik"] = "SCH";
                data["CZ"]["Pasaport"] = "SCH";
                data["CZ"]["Vize"] = "SCH";
                data["CZ"]["Vesikalık"] = "SCH";
                data["ES"]["Active"] = "0";
                data["ES"]["Kimlik"] = "SCH";
                data["ES"]["Pasaport"] = "SCH";
                data["ES"]["Vize"] = "SCH";
                data["ES"]["Vesikalık"] = "SCH";
                data["CH"]["Active"] = "0";
                data["CH"]["Kimlik"] = "SCH";
                data["CH"]["Pasaport"] = "SCH";
                data["CH"]["Vize"] = "SCH";
                data["CH"]["Vesikalık"] = "SCH";
                data["IT"]["Active"] = "0";
                data["IT"]["Kimlik"] = "SCH";
                data["IT"]["Pasaport"] = "SCH";
                data["IT"]["Vize"] = "SCH";
                data["IT"]["Vesikalık"] = "SCH";
                data["IS"]["Active"] = "0";
                data["IS"]["Kimlik"] = "SCH";
                data["IS"]["Pasaport"] = "SCH";
                data["IS"]["Vize"] = "SCH";
                data["IS"]["Vesikalık"] = "SCH";
                data["LI"]["Active"] = "0";
                data["LI"]["Kimlik"] = "SCH";
                data["LI"]["Pasaport"] = "SCH";
                data["LI"]["Vize"] = "SCH";
                data["LI"]["Vesikalık"] = "SCH";
                data["HU"]["Active"] = "0";
                data["HU"]["Kimlik"] = "SCH";
                data["HU"]["Pasaport"] = "SCH";
                data["HU"]["Vize"] = "SCH";
                data["HU"]["Vesikalık"] = "SCH";
                data["NO"]["Active"] = "0";
                data["NO"]["Kimlik"] = "SCH";
                data["NO"]["Pasaport"] = "SCH";
                data["NO"]["Vize"] = "SCH";
                data["NO"]["Vesikalık"] = "SCH";
                data["LU"]["Active"] = "0";
                data["LU"]["Kimlik"] = "NIST";
                data["LU"]["Pasaport"] = "NIST";
                data["LU"]["Vize"] = "NIST";
                data["LU"]["Vesikalık"] = "NIST";
                data["PT"]["Active"] = "0";
                data["PT"]["Kimlik"] = "SCH";
                data["PT"]["Pasaport"] = "SCH";
                data["PT"]["Vize"] = "SCH";
                data["PT"]["Vesikalık"] = "SCH";
                data["IR"]["Active"] = "0";
                data["IR"]["Kimlik"] = "IR";
                data["IR"]["Pasaport"] = "IR";
                data["IR"]["Vize"] = "IR";
                data["IR"]["Vesikalık"] = "IR";
                // Document keys must equal the part after the dash in the document icon file
                // names. All four start disabled.
                data["Document"]["Kimlik"] = "0";
                data["Document"]["Pasaport"] = "0";
                data["Document"]["Vize"] = "0";
                data["Document"]["Vesikalık"] = "0";

                // Language keys must equal the codes in the language flag file names. Every listed
                // language starts enabled.
                data["Dil"]["BD"] = "1";
                data["Dil"]["CN"] = "1";
                data["Dil"]["DE"] = "1";
                data["Dil"]["GB"] = "1";
                data["Dil"]["ES"] = "1";
                data["Dil"]["FR"] = "1";
                data["Dil"]["HU"] = "1";
                data["Dil"]["ID"] = "1";
                data["Dil"]["IT"] = "1";
                data["Dil"]["JP"] = "1";
                data["Dil"]["KR"] = "1";
                data["Dil"]["PT"] = "1";
                data["Dil"]["RU"] = "1";
                data["Dil"]["SU"] = "1";
                data["Dil"]["NL"] = "1";
                data["Dil"]["TR"] = "1";
                // Default language used when the database step is skipped.
                data["Dil"]["Default"] = "TR";
                data["AYARLAR"]["Fuar"] = "0";
                // One write saves every default at once.
                parser.WriteFile(IniPath, data);
            }
        }


        /// <summary>
        /// Catches any exception, logs it and returns, so the constructor always continues. Every
        /// property assigned after the failing statement keeps its default value (0, false or
        /// null).
        /// </summary>
        private void LoadFromDatabase()
        {
            try
            {
                // Ensures settings.ini exists before it is read, so the ReadFile below always has
                // a file.
                CheckIniExists();

                FileIniDataParser parser = new FileIniDataParser();
                IniData data = parser.ReadFile(IniPath);
                // An optional sConnection key replaces the built-in connection string.
                if (data["AYARLAR"]["sConnection"] != null) Connection.sConnection = data["AYARLAR"]["sConnection"];

                // Database values are merged only when the ping succeeds. Offline, the last saved
                // settings.ini is used as it is.
                if (CheckInternet())
                {
                    DataTable dtDevice = new DataTable();
                    // Each query opens its own connection inside using blocks, so the connection
                    // and adapter are disposed even when Fill throws. A SqlException here ends the
                    // whole method before any property below is set.
                    using (SqlConnection con = new SqlConnection(Connection.sConnection))
                    {
                        using (SqlDataAdapter sda = new SqlDataAdapter())
                        {
                            con.Open();
                            sda.SelectCommand = new SqlCommand("GET_DEVICE_INFO", con);
                            // A missing sDevice key reads as null, and calling ToString on it
                            // throws. That also ends the method.
                            sda.SelectCommand.Parameters.Add("@sDevice", SqlDbType.NVarChar, 255).Value = data["AYARLAR"]["sDevice"].ToString();
                            sda.SelectCommand.CommandType = CommandType.StoredProcedure;
                            sda.Fill(dtDevice);
                        }
                    }
                    // Copies each column of the first device row into AYARLAR, using the column
                    // name as the key, except the four columns skipped below. The procedure's
                    // column names must therefore equal the ini keys read later, such as
                    // WaitingTime or Bio_1PaperPrice.
                    foreach (DataColumn dkey in dtDevice.Columns)
                    {
                        // These four columns are never written into settings.ini.
                        if (dkey.ColumnName.Equals("Description")) continue;
                        else if (dkey.ColumnName.Equals("Cpu")) continue;
                        else if (dkey.ColumnName.Equals("Ram")) continue;
                        else if (dkey.ColumnName.Equals("BarcodeActive")) continue;
                        // A database NULL becomes an empty string through DBNull.ToString.
                        // Convert.ToInt32 on that empty string then throws later in this method.
                        data["AYARLAR"][dkey.ColumnName] = dtDevice.Rows[0][dkey.ColumnName].ToString();
                    }
                    // Rows[0] throws when GET_DEVICE_INFO returns no row. The catch then ends the
                    // load before anything is written or parsed.
                    data["Dil"]["Default"] = dtDevice.Rows[0]["LanguageCode"].ToString();

                    DataTable dtCountries = new DataTable();
                    using (SqlConnection con = new SqlConnection(Connection.sConnection))
                    {
                        using (SqlDataAdapter sda = new SqlDataAdapter())
                        {
                            con.Open();
                            sda.SelectCommand = new SqlCommand("GET_SELECTED_COUNTRIES", con);
                            // iID may already have been replaced by the device row's iID column in
                            // the loop above, if that row has one.
                            sda.SelectCommand.Parameters.Add("@iDeviceID", SqlDbType.Int).Value = data["AYARLAR"]["iID"].ToString();
                            sda.SelectCommand.CommandType = CommandType.StoredProcedure;
                            sda.Fill(dtCountries);
                        }
                    }
                    DataTable dtCountriesAll = new DataTable();
                    using (SqlConnection con = new SqlConnection(Connection.sConnection))
                    {
                        using (SqlDataAdapter sda = new SqlDataAdapter())
                        {
                            con.Open();
                            sda.SelectCommand = new SqlCommand("GET_COUNTRIES", con);
                            sda.SelectCommand.CommandType = CommandType.StoredProcedure;
                            sda.Fill(dtCountriesAll);
                        }
                    }

                    // Every known country is first switched off so a country removed from the
                    // device's selection ends inactive. Sections the database does not list keep
                    // their current Active value.
                    foreach (DataRow dr in dtCountriesAll.Rows)
                    {
                        data[dr["Country"].ToString()]["Active"] = "0";
                    }
                    // Selected countries are switched on and get their four codes from the row. A
                    // country code not yet present in the file is added as a new section.
                    foreach (DataRow dr in dtCountries.Rows)
                    {
                        data[dr["Country"].ToString()]["Active"] = "1";
                        data[dr["Country"].ToString()]["Kimlik"] = dr["IdentyCode"].ToString();
                        data[dr["Country"].ToString()]["Pasaport"] = dr["PassportCode"].ToString();
                        data[dr["Country"].ToString()]["Vize"] = dr["VisaCode"].ToString();
                        data[dr["Country"].ToString()]["Vesikalık"] = dr["VesCode"].ToString();
                    }

                    DataTable dtDocuments = new DataTable();
                    using (SqlConnection con = new SqlConnection(Connection.sConnection))
                    {
                        using (SqlDataAdapter sda = new SqlDataAdapter())
                        {
                            con.Open();

                            sda.SelectCommand = new SqlCommand("GET_SELECTED_DOCUMENTS", con);
                            sda.SelectCommand.Parameters.Add("@iDeviceID", SqlDbType.Int).Value = data["AYARLAR"]["iID"].ToString();
                            sda.SelectCommand.CommandType = CommandType.StoredProcedure;
                            sda.Fill(dtDocuments);
                        }
                    }
                    DataTable dtDocumentsAll = new DataTable();
                    using (SqlConnection con = new SqlConnection(Connection.sConnection))
                    {
                        using (SqlDataAdapter sda = new SqlDataAdapter())
                        {
                            con.Open();
                            sda.SelectCommand = new SqlCommand("GET_DOCUMENTS", con);
                            sda.SelectCommand.CommandType = CommandType.StoredProcedure;
                            sda.Fill(dtDocumentsAll);
                        }
                    }


                    // Same two-step reset as for countries: switch every known document off, then
                    // switch the selected ones on.
                    foreach (DataRow dr in dtDocumentsAll.Rows)
                    {
                        data["Document"][dr["Document"].ToString()] = "0";
                    }
                    foreach (DataRow dr in dtDocuments.Rows)
                    {
                        data["Document"][dr["Document"].ToString()] = "1";
                    }


                    DataTable dtLanguageAll = new DataTable();
                    using (SqlConnection con = new SqlConnection(Connection.sConnection))
                    {
                        using (SqlDataAdapter sda = new SqlDataAdapter())
                        {
                            con.Open();
                            sda.SelectCommand = new SqlCommand("GET_LANGUAGES", con);
                            sda.SelectCommand.CommandType = CommandType.StoredProcedure;
                            sda.Fill(dtLanguageAll);
                        }
                    }
                    // Every language returned by GET_LANGUAGES is switched off before the selected
                    // ones are switched on.
                    foreach (DataRow dr in dtLanguageAll.Rows)
                    {
                        data["Dil"][dr["LanguageCode"].ToString()] = "0";
                    }
                    DataTable dtLanguage = new DataTable();
                    using (SqlConnection con = new SqlConnection(Connection.sConnection))
                    {
                        using (SqlDataAdapter sda = new SqlDataAdapter())
                        {
                            con.Open();
                            sda.SelectCommand = new SqlCommand("GET_SELECTED_LANGUAGES", con);
                            sda.SelectCommand.Parameters.Add("@iDeviceID", SqlDbType.Int).Value = data["AYARLAR"]["iID"].ToString();
                            sda.SelectCommand.CommandType = CommandType.StoredProcedure;
                            sda.Fill(dtLanguage);
                        }
                    }

                    foreach (DataRow dr in dtLanguage.Rows)
                    {
                        data["Dil"][dr["LanguageCode"].ToString()] = "1";
                    }
                    // The default language is set again from the first device row, with the same
                    // value as above.
                    data["Dil"]["Default"] = dtDevice.Rows[0]["LanguageCode"].ToString();

                    // Saves the merged file once, so a later offline start reads the values
                    // fetched here.
                    parser.WriteFile(IniPath, data);
                }
                
                // The ?. and ?? handle a missing Default key: null becomes "TR".
                DefaultLanguage = data["Dil"]["Default"]?.ToString() ?? "TR";

                // Unlike DefaultLanguage, a missing Currency key reads as null here and ToString
                // throws, ending the load.
                Currency = data["AYARLAR"]["Currency"].ToString();
                // Convert.ToInt32 on a null string gives 0, while non-numeric text throws a
                // FormatException, which the catch ends the load on.
                WaitingTime = Convert.ToInt32(data["AYARLAR"]["WaitingTime"]);
                // Copying here sets the countdown's starting point. With WaitingTime "120",
                // RemainingTime begins at 120.
                RemainingTime = WaitingTime;


                Remaining = Convert.ToInt32(data["AYARLAR"]["AcceptRemain"]);
                RemainingPage = Remaining;
                // Same pairing as WaitingTime: the additional remaining time starts equal to the
                // additional waiting time.
                AdditionalWaitingTime = Convert.ToInt32(data["AYARLAR"]["AdditionalWaitingTime"]);
                AdditionalRemainingTime = AdditionalWaitingTime;

                Theme = data["AYARLAR"]["Theme"].ToString();
                // sGroup is stored only as text, separate from Theme.
                Group = data["AYARLAR"]["sGroup"].ToString();
                // Only "Velvalin", "Dravetia" and "Vize" set Logo, the greeting colour and the five
                // main panel images. Any other theme leaves Logo and MainPanel1–5 null. The match
                // is case-sensitive.
                if (Theme == "Velvalin")
                {
                    // The theme logo is loaded from the working directory's Images folder.
                    Logo = new BitmapImage(new Uri(Path.Combine(Directory.GetCurrentDirectory(), "Images/velvalin.png")));
                    // Changes the static greeting label on MainWindow, so that label must already
                    // exist.
                    MainWindow._helloLabel.Foreground = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#E80074"));
                    // Overwrites loko.png inside the working directory's socketter tree with the
                    // theme logo. If the target folder is missing, File.Copy throws and the load
                    // ends.
                    File.Copy(Path.Combine(Directory.GetCurrentDirectory(), "Images/velvalin.png"), Path.Combine(Directory.GetCurrentDirectory(), "socketter/src/ctrimg/loko.png"), true);
                    MainPanel1 = Path.Combine(Directory.GetCurrentDirectory(), "Images/mainPanel1_velvalin.png");
                    MainPanel2 = Path.Combine(Directory.GetCurrentDirectory(), "Images/mainPanel2_velvalin.png");
                    MainPanel3 = Path.Combine(Directory.GetCurrentDirectory(), "Images/mainPanel3_velvalin.png");
                    MainPanel4 = Path.Combine(Directory.GetCurrentDirectory(), "Images/mainPanel4_velvalin.png");
                    MainPanel5 = Path.Combine(Directory.GetCurrentDirectory(), "Images/mainPanel5_velvalin.png");
                }
                else if (Theme == "Dravetia")
                {
                    Logo = new BitmapImage(new Uri(Path.Combine(Directory.GetCurrentDirectory(), "Images/dravetia.png")));
                    MainWindow._helloLabel.Foreground = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#A749F8"));
                    File.Copy(Path.Combine(Directory.GetCurrentDirectory(), "Images/dravetia.png"), Path.Combine(Directory.GetCurrentDirectory(), "socketter/src/ctrimg/loko.png"), true);
                    MainPanel1 = Path.Combine(Directory.GetCurrentDirectory(), "Images/mainPanel1_dravetia.png");
                    MainPanel2 = Path.Combine(Directory.GetCurrentDirectory(), "Images/mainPanel2_dravetia.png");
                    MainPanel3 = Path.Combine(Directory.GetCurrentDirectory(), "Images/mainPanel3_dravetia.png");
                    MainPanel4 = Path.Combine(Directory.GetCurrentDirectory(), "Images/mainPanel4_dravetia.png");
                    MainPanel5 = Path.Combine(Directory.GetCurrentDirectory(), "Images/mainPanel5_dravetia.png");
                }
                else if (Theme == "Vize")
                {
                    // "Vize" reuses every Dravetia asset and colour.
                    Logo = new BitmapImage(new Uri(Path.Combine(Directory.GetCurrentDirectory(), "Images/dravetia.png")));
                    MainWindow._helloLabel.Foreground = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#A749F8"));
                    File.Copy(Path.Combine(Directory.GetCurrentDirectory(), "Images/dravetia.png"), Path.Combine(Directory.GetCurrentDirectory(), "socketter/src/ctrimg/loko.png"), true);
                    MainPanel1 = Path.Combine(Directory.GetCurrentDirectory(), "Images/mainPanel1_dravetia.png");
                    MainPanel2 = Path.Combine(Directory.GetCurrentDirectory(), "Images/mainPanel2_dravetia.png");
                    MainPanel3 = Path.Combine(Directory.GetCurrentDirectory(), "Images/mainPanel3_dravetia.png");
                    MainPanel4 = Path.Combine(Directory.GetCurrentDirectory(), "Images/mainPanel4_dravetia.png");
                    MainPanel5 = Path.Combine(Directory.GetCurrentDirectory(), "Images/mainPanel5_dravetia.png");
                }
                // Capture times are whole numbers parsed from the ini. A missing key gives 0.
                BiometricCaptureTime = Convert.ToInt32(data["AYARLAR"]["Bio_CaptureTime"]);
                FunnyCaptureTime = Convert.ToInt32(data["AYARLAR"]["Funny_CaptureTime"]);
                PopcornCaptureTime = Convert.ToInt32(data["AYARLAR"]["Popcorn_CaptureTime"]);
                FotorollCaptureTime = Convert.ToInt32(data["AYARLAR"]["Fotoroll_CaptureTime"]);
                // sDevice is read again from data, which may have been replaced by the device
                // row's sDevice column during the online step.
                DeviceName = data["AYARLAR"]["sDevice"].ToString();
                DeviceId = Convert.ToInt32(data["AYARLAR"]["iID"]);
                // Updates the static device-name label on MainWindow.
                MainWindow._deviceNameLabel.Content = DeviceName;

                // Volume is parsed as an integer, 8 by default.
                Sound = Convert.ToInt32(data["AYARLAR"]["Volume"]);
                Printer = data["AYARLAR"]["sPrinter"].ToString();
                // Comparison is case-insensitive through ToLower. The two checks are independent,
                // and a name matching neither keeps Paper_width and Paper_height at 0.
                if (Printer.ToLower().Equals("dnp"))
                {
                    Paper_height = _dnp_height;
                    Paper_width = _dnp_width;
                }
                if (Printer.ToLower().Equals("kodak"))
                {
                    Paper_height = _kodak_height;
                    Paper_width = _kodak_width;
                }
                // Offsets are parsed as integers. The generated defaults are 0 and 0.
                PrinterX = Convert.ToInt32(data["AYARLAR"]["PrintX"]);
                PrinterY = Convert.ToInt32(data["AYARLAR"]["PrintY"]);

                // Camera settings are copied as raw strings. A missing key throws on ToString and
                // ends the load.
                Mod = data["AYARLAR"]["Mode"].ToString();
                Iso = data["AYARLAR"]["ISO"].ToString();
                Shutterspeed = data["AYARLAR"]["ShutterSpeed"].ToString();
                Fnumber = data["AYARLAR"]["FNumber"].ToString();
                Whitebalance = data["AYARLAR"]["WhiteBalance"].ToString();
                Meteringmode = data["AYARLAR"]["MeteringModes"].ToString();
                Imageformat = data["AYARLAR"]["ImageFormat"].ToString();
                PictureStyle = data["AYARLAR"]["PictureStyle"].ToString();
                ExpMode = data["AYARLAR"]["ExpMode"].ToString();
                Sharpness = Convert.ToInt32(data["AYARLAR"]["Sharpness"]);
                Contrast = Convert.ToInt32(data["AYARLAR"]["Contrast"]);
                Saturation = Convert.ToInt32(data["AYARLAR"]["Saturation"]);
                Colortone = Convert.ToInt32(data["AYARLAR"]["Colortone"]);


                // Mail and print flags are true only for exactly 1. Both 0 and a missing key
                // (which Convert turns into 0) give false, and non-numeric text ends the load.
                if (Convert.ToInt32(data["AYARLAR"]["Funny_Mail"]) == 1) IsFunnyMail = true;
                else IsFunnyMail = false;


                if (Convert.ToInt32(data["AYARLAR"]["Bio_Mail"]) == 1) IsBiometricMail = true;
                else IsBiometricMail = false;


                if (Convert.ToInt32(data["AYARLAR"]["Popcorn_Mail"]) == 1) IsPopcornMail = true;
                else IsPopcornMail = false;

                
                if (Convert.ToInt32(data["AYARLAR"]["Phone_Mail"]) == 1) IsPhoneMail = true;
                else IsPhoneMail = false;


                if (Convert.ToInt32(data["AYARLAR"]["Fotoroll_Mail"]) == 1) IsFotorollMail = true;
                else IsFotorollMail = false;


                if (Convert.ToInt32(data["AYARLAR"]["Funny_Print"]) == 1) IsFunnyPrint = true;
                else IsFunnyPrint = false;


                if (Convert.ToInt32(data["AYARLAR"]["Bio_Print"]) == 1) IsBiometricPrint = true;
                else IsBiometricPrint = false;


                if (Convert.ToInt32(data["AYARLAR"]["Popcorn_Print"]) == 1) IsPopcornPrint = true;
                else IsPopcornPrint = false;


                if (Convert.ToInt32(data["AYARLAR"]["Fotoroll_Print"]) == 1) IsFotorollPrint = true;
                else IsFotorollPrint = false;


                // The XML switch comes from the Bio_SaveXML key, not from a separate XML setting.
                if (Convert.ToInt32(data["AYARLAR"]["Bio_SaveXML"]) == 1) IsXMLActive = true;
                else IsXMLActive = false;


                if (Convert.ToInt32(data["AYARLAR"]["Phone_Print"]) == 1) IsPhonePrint = true;
                else IsPhonePrint = false;


                // Mapping is inverted compared with the other flags: Bio_PrintType 0 gives true,
                // and any other number gives false.
                if (Convert.ToInt32(data["AYARLAR"]["Bio_PrintType"]) == 0) IsSinglePrint = true;
                else IsSinglePrint = false;


                if (Convert.ToInt32(data["AYARLAR"]["ValidatorActive"]) == 1) ValidatorActive = true;
                else ValidatorActive = false;

                // Decupe is taken from Bio_Decupe, which is "1" in a generated file.
                if (Convert.ToInt32(data["AYARLAR"]["Bio_Decupe"]) == 1) Decupe = true;
                else Decupe = false;

                // The COM port name is kept as text, for example the default "COM0".
                ValidatorCom = data["AYARLAR"]["ValidatorCom"].ToString();
                // Reset to 0 each load; no ini key sets it.
                Validatorssp = 0;

                // The first step makes LightActive true when either controller flag is 1. Order
                // matters, because the NoneActive line after it can only switch it back off.
                if (Convert.ToInt32(data["AYARLAR"]["ArduinoActive"]) == 1 || Convert.ToInt32(data["AYARLAR"]["RaspiActive"]) == 1) LightActive = true;
                else LightActive = false;

                // With Arduino 1, Raspi 0 and None 1, LightActive ends false even though the first
                // test set it true.
                if (Convert.ToInt32(data["AYARLAR"]["NoneActive"]) == 1) LightActive = false;

                // ArduinoActive follows its own key only, so it can be true while LightActive is
                // false.
                if (Convert.ToInt32(data["AYARLAR"]["ArduinoActive"]) == 1) ArduinoActive = true;
                else ArduinoActive = false;
                // Read without ToString, so a missing ArduinoCom key leaves the property null
                // instead of throwing.
                ArduinoCom = data["AYARLAR"]["ArduinoCom"];

                if (Convert.ToInt32(data["AYARLAR"]["RaspiActive"]) == 1) RaspiActive = true;
                else RaspiActive = false;

                // Each position's pin, open and close numbers are parsed from separate keys.
                // Missing keys give 0.
                Frontpin = Convert.ToInt32(data["AYARLAR"]["FrontPin"]);
                Frontopen = Convert.ToInt32(data["AYARLAR"]["FrontOpen"]);
                Frontclose = Convert.ToInt32(data["AYARLAR"]["FrontClose"]);

                Toppin = Convert.ToInt32(data["AYARLAR"]["TopPin"]);
                Topopen = Convert.ToInt32(data["AYARLAR"]["TopOpen"]);
                Topclose = Convert.ToInt32(data["AYARLAR"]["TopClose"]);

                Backpin = Convert.ToInt32(data["AYARLAR"]["BackPin"]);
                Backopen = Convert.ToInt32(data["AYARLAR"]["BackOpen"]);
                Backclose = Convert.ToInt32(data["AYARLAR"]["BackClose"]);

                Initpin = Convert.ToInt32(data["AYARLAR"]["InitPin"]);
                Initopen = Convert.ToInt32(data["AYARLAR"]["InitOpen"]);
                Initclose = Convert.ToInt32(data["AYARLAR"]["InitClose"]);

                // The Raspi address is a fixed value; no ini key or database column changes it.
                Raspiurl = "http://192.168.1.4:3000";

                // MaximumPrint is read here without any range check.
                MaximumPaper = Convert.ToInt32(data["AYARLAR"]["MaximumPrint"]);

  
                // Prices are integers per paper count. Funny defaults to 50, 80 and 100 for 1, 2
                // and 3 papers, plus 30 additional.
                Funny_1_Paper_Price = Convert.ToInt32(data["AYARLAR"]["Funny_1PaperPrice"]);
                Funny_2_Paper_Price = Convert.ToInt32(data["AYARLAR"]["Funny_2PaperPrice"]);
                Funny_3_Paper_Price = Convert.ToInt32(data["AYARLAR"]["Funny_3PaperPrice"]);
                Funny_Additional_Price = Convert.ToInt32(data["AYARLAR"]["Funny_AdditionalPrice"]);

                Phone_1_Paper_Price = Convert.ToInt32(data["AYARLAR"]["Phone_1PaperPrice"]);
                Phone_2_Paper_Price = Convert.ToInt32(data["AYARLAR"]["Phone_2PaperPrice"]);
                Phone_3_Paper_Price = Convert.ToInt32(data["AYARLAR"]["Phone_3PaperPrice"]);
                Phone_Additional_Paper_Price = Convert.ToInt32(data["AYARLAR"]["Phone_AdditionalPrice"]);

                Fotoroll_1_Paper_Price = Convert.ToInt32(data["AYARLAR"]["Fotoroll_1PaperPrice"]);
                Fotoroll_2_Paper_Price = Convert.ToInt32(data["AYARLAR"]["Fotoroll_2PaperPrice"]);
                Fotoroll_3_Paper_Price = Convert.ToInt32(data["AYARLAR"]["Fotoroll_3PaperPrice"]);
                Fotoroll_Additional_Paper_Price = Convert.ToInt32(data["AYARLAR"]["Fotoroll_AdditionalPrice"]);

                // Only the plain Bio prices are loaded. The *_Real Bio properties are not assigned
                // in this method.
                Biometric_1_Paper_Price = Convert.ToInt32(data["AYARLAR"]["Bio_1PaperPrice"]);
                Biometric_2_Paper_Price = Convert.ToInt32(data["AYARLAR"]["Bio_2PaperPrice"]);
                Biometric_3_Paper_Price = Convert.ToInt32(data["AYARLAR"]["Bio_3PaperPrice"]);
                Biometric_Additional_Price = Convert.ToInt32(data["AYARLAR"]["Bio_AdditionalPrice"]);


                if (Convert.ToInt32(data["AYARLAR"]["Bio_Keyboard"]) == 1) BioKeyboardActive = true;
                else BioKeyboardActive = false;

                if (Convert.ToInt32(data["AYARLAR"]["Bio_SaveFlash"]) == 1) SaveFlash = true;
                else SaveFlash = false;

                // Mode switches for Funny, Popcorn and Fotoroll are read before image loading,
                // because the folder scans below depend on them.
                if (Convert.ToInt32(data["AYARLAR"]["Funny"]) == 1) FunnyActive = true;
                else FunnyActive = false;

                if (Convert.ToInt32(data["AYARLAR"]["Popcorn"]) == 1) PopcornActive = true;
                else PopcornActive = false;

                if (Convert.ToInt32(data["AYARLAR"]["Fotoroll"]) == 1) FotorollActive = true;
                else FotorollActive = false;

                // Each Funny folder scan appends to a static MainWindow collection without
                // clearing it. A folder that does not exist makes GetFiles throw and ends the
                // load.
                if (FunnyActive)
                {
                    DirectoryInfo diPNG = new DirectoryInfo(FunnyPNG);
                    // GetFiles does not promise any order, so the Funny frames appear in whatever
                    // order the file system returns.
                    FileInfo[] fiPNG = diPNG.GetFiles("*.png");

                    for (int i = 0; i < fiPNG.Count(); i++)
                    {
                        MainWindow._funnyPNG.Add(new Funny { ImageData = new BitmapImage(new Uri(fiPNG[i].FullName)), Name = fiPNG[i].Name });
                    }
                }

                // JPG frames load from their own folder into MainWindow._funnyJPG, separate from
                // the PNG list.
                if (FunnyActive)
                {
                    DirectoryInfo diJPG = new DirectoryInfo(FunnyJPG);
                    FileInfo[] fiJPG = diJPG.GetFiles("*.jpg");

                    for (int i = 0; i < fiJPG.Count(); i++)
                    {
                        MainWindow._funnyJPG.Add(new Funny { ImageData = new BitmapImage(new Uri(fiJPG[i].FullName)), Name = fiJPG[i].Name });
                    }
                }

                // Locked frames fill MainWindow._funnyLockedPNG and _funnyLockedJPG. The Popcorn
                // scans below put their frames in front of these.
                if (FunnyActive)
                {
                    DirectoryInfo diLPNG = new DirectoryInfo(FunnyLockedPNG);
                    FileInfo[] fiLPNG = diLPNG.GetFiles("*.png");

                    for (int i = 0; i < fiLPNG.Count(); i++)
                    {
                        MainWindow._funnyLockedPNG.Add(new Funny { ImageData = new BitmapImage(new Uri(fiLPNG[i].FullName)), Name = fiLPNG[i].Name });
                    }
                }
                if (FunnyActive)
                {
                    DirectoryInfo diLJPG = new DirectoryInfo(FunnyLockedJPG);
                    FileInfo[] fiLJPG = diLJPG.GetFiles("*.jpg");

                    for (int i = 0; i < fiLJPG.Count(); i++)
                    {
                        MainWindow._funnyLockedJPG.Add(new Funny { ImageData = new BitmapImage(new Uri(fiLJPG[i].FullName)), Name = fiLJPG[i].Name });
                    }
                }
                // Popcorn frames share the locked Funny lists. Insert(0) puts them ahead of the
                // locked frames, and because each is inserted at 0, listing order is reversed:
                // files a, b give b, a, then the locked frames.
                if (PopcornActive)
                {
                    DirectoryInfo diLPNG = new DirectoryInfo(PopcornPNG);
                    FileInfo[] fiLPNG = diLPNG.GetFiles("*.png");

                    for (int i = 0; i < fiLPNG.Count(); i++)
                    {
                        MainWindow._funnyLockedPNG.Insert(0, new Funny { ImageData = new BitmapImage(new Uri(fiLPNG[i].FullName)), Name = fiLPNG[i].Name });
                    }
                }
                if (PopcornActive)
                {
                    DirectoryInfo diLJPG = new DirectoryInfo(PopcornJPG);
                    FileInfo[] fiLJPG = diLJPG.GetFiles("*.jpg");

                    for (int i = 0; i < fiLJPG.Count(); i++)
                    {
                        MainWindow._funnyLockedJPG.Insert(0, new Funny { ImageData = new BitmapImage(new Uri(fiLJPG[i].FullName)), Name = fiLJPG[i].Name });
                    }
                }

                // The Fotoroll scans also insert at index 0, so each list holds its folder's files
                // in reverse listing order.
                if (FotorollActive)
                {
                    DirectoryInfo diLPNG = new DirectoryInfo(FotorollPNGs);
                    FileInfo[] fiLPNG = diLPNG.GetFiles("*.png");

                    for (int i = 0; i < fiLPNG.Count(); i++)
                    {
                        MainWindow._fotorollPNGs.Insert(0, new Funny { ImageData = new BitmapImage(new Uri(fiLPNG[i].FullName)), Name = fiLPNG[i].Name });
                    }
                }
                if (FotorollActive)
                {
                    DirectoryInfo diLPNG = new DirectoryInfo(FotorollCaptured_PNGs);
                    // This folder is searched for *.jpg, while the other Fotoroll folders use
                    // *.png.
                    FileInfo[] fiLPNG = diLPNG.GetFiles("*.jpg");

                    for (int i = 0; i < fiLPNG.Count(); i++)
                    {
                        MainWindow._fotorollCaptured_PNGs.Insert(0, new Funny { ImageData = new BitmapImage(new Uri(fiLPNG[i].FullName)), Name = fiLPNG[i].Name });
                    }
                }
                if (FotorollActive)
                {
                    DirectoryInfo diLPNG = new DirectoryInfo(FotorollLive_PNGs);
                    FileInfo[] fiLPNG = diLPNG.GetFiles("*.png");

                    for (int i = 0; i < fiLPNG.Count(); i++)
                    {
                        MainWindow._fotorollLive_PNGs.Insert(0, new Funny { ImageData = new BitmapImage(new Uri(fiLPNG[i].FullName)), Name = fiLPNG[i].Name });
                    }
                }
                // BioActive is read only after the image scans above. An exception during those
                // scans leaves it false.
                if (Convert.ToInt32(data["AYARLAR"]["Biometric"]) == 1) BioActive = true;
                else BioActive = false;
                
                if (BioActive)
                {
                    // Flag files must be named "<number>-<code>.png". A name whose part before the
                    // first dash is not an integer throws here and ends the load.
                    DirectoryInfo di = new DirectoryInfo(Flags);
                    FileInfo[] fi = di.GetFiles("*.png");

                    // Bubble sort by the numeric prefix, running n passes over n-1 neighbour
                    // pairs. For example, "3-TR.png" and "1-DE.png" compare 3 >= 1 and swap,
                    // giving DE then TR. Because the test uses >=, two files with the same number
                    // are swapped on every pass.
                    for (int i = 0; i < fi.Count(); i++)
                    {
                        for (int j = 0; j < fi.Count() - 1; j++)
                        {
                            if (Convert.ToInt32(Path.GetFileNameWithoutExtension(fi[j].Name).Split('-')[0])
                                >= Convert.ToInt32(Path.GetFileNameWithoutExtension(fi[j + 1].Name).Split('-')[0]))
                            {
                                var temp = fi[j];
                                fi[j] = fi[j + 1];
                                fi[j + 1] = temp;
                            }
                        }
                    }

                    for (int i = 0; i < fi.Count(); i++)
                    {
                        // The code is the text between the first and second dash, with ".png"
                        // removed: "5-TR.png" gives "TR". A file with no dash has no element [1]
                        // and throws.
                        string name = fi[i].Name.Split('-')[1];
                        string replaceName = name.Replace(".png", "");
                        // A country is listed only when its section's Active value is 1. With the
                        // default file and no database sync, every country is 0, so the list stays
                        // empty.
                        if (Convert.ToInt32(data[replaceName]["Active"].ToString()) == 1) MainWindow._countries.Add(new Countries { ImageData = new BitmapImage(new Uri(fi[i].FullName)), Name = replaceName });
                    }

                    // Documents reuse the same sort-and-split steps, checking the Document section
                    // instead of a per-country section.
                    di = new DirectoryInfo(Documents);
                    fi = di.GetFiles("*.png");

                    for (int i = 0; i < fi.Count(); i++)
                    {
                        for (int j = 0; j < fi.Count() - 1; j++)
                        {
                            if (Convert.ToInt32(Path.GetFileNameWithoutExtension(fi[j].Name).Split('-')[0])
                                >= Convert.ToInt32(Path.GetFileNameWithoutExtension(fi[j + 1].Name).Split('-')[0]))
                            {
                                var temp = fi[j];
                                fi[j] = fi[j + 1];
                                fi[j + 1] = temp;
                            }
                        }
                    }

                    for (int i = 0; i < fi.Count(); i++)
                    {
                        string name = fi[i].Name.Split('-')[1];
                        string replaceName = name.Replace(".png", "");
                        // A document icon is listed only when data["Document"][name] is exactly 1,
                        // so the icon's name must match a key in that section.
                        if (Convert.ToInt32(data["Document"][replaceName].ToString()) == 1) MainWindow._documents.Add(new Documents { ImageData = new BitmapImage(new Uri(fi[i].FullName)), Name = replaceName });
                    }

                }

                // PhoneActive is read here, with no image folder tied to it.
                if (Convert.ToInt32(data["AYARLAR"]["Phone"]) == 1) PhoneActive = true;
                else PhoneActive = false;

                // Older settings files may lack these keys. Each missing one is set to "0" and the
                // file is saved at once. This must run before the payment lists below, which call
                // ToString on these values and would throw on null.
                if (data["AYARLAR"]["Funny_Freepass"] == null)
                {
                    data["AYARLAR"]["Funny_Freepass"] = "0";
                    parser.WriteFile(IniPath, data);
                }
                if (data["AYARLAR"]["Bio_Freepass"] == null)
                {
                    data["AYARLAR"]["Bio_Freepass"] = "0";
                    parser.WriteFile(IniPath, data);
                }
                if (data["AYARLAR"]["Phone_Freepass"] == null)
                {
                    data["AYARLAR"]["Phone_Freepass"] = "0";
                    parser.WriteFile(IniPath, data);
                }
                if (data["AYARLAR"]["Fotoroll_Freepass"] == null)
                {
                    data["AYARLAR"]["Fotoroll_Freepass"] = "0";
                    parser.WriteFile(IniPath, data);
                }
                // Fuar is backfilled the same way, so the IsFuar parse at the end finds a value.
                if (data["AYARLAR"]["Fuar"] == null)
                {
                    data["AYARLAR"]["Fuar"] = "0";
                    parser.WriteFile(IniPath, data);
                }

                // Each list is built new on every load, in the fixed order CASH, BARCODE,
                // CREDIT_CARD, GATEWAY, FREEPASS. Only the exact string "1" adds a method, so with
                // the defaults the list is just [BARCODE].
                Payment_funny = new List<PAYMENT>();
                // Cash, Barcode, CreditCard and Gateway keys get no backfill. A missing one makes
                // ToString throw and ends the load.
                if (data["AYARLAR"]["Funny_Cash"].ToString().Equals("1")) Payment_funny.Add(PAYMENT.CASH);
                if (data["AYARLAR"]["Funny_Barcode"].ToString().Equals("1")) Payment_funny.Add(PAYMENT.BARCODE);
                if (data["AYARLAR"]["Funny_CreditCard"].ToString().Equals("1")) Payment_funny.Add(PAYMENT.CREDIT_CARD);
                if (data["AYARLAR"]["Funny_Gateway"].ToString().Equals("1")) Payment_funny.Add(PAYMENT.GATEWAY);
                if (data["AYARLAR"]["Funny_Freepass"].ToString().Equals("1")) Payment_funny.Add(PAYMENT.FREEPASS);

                Payment_bio = new List<PAYMENT>();
                if (data["AYARLAR"]["Bio_Cash"].ToString().Equals("1")) Payment_bio.Add(PAYMENT.CASH);
                if (data["AYARLAR"]["Bio_Barcode"].ToString().Equals("1")) Payment_bio.Add(PAYMENT.BARCODE);
                if (data["AYARLAR"]["Bio_CreditCard"].ToString().Equals("1")) Payment_bio.Add(PAYMENT.CREDIT_CARD);
                if (data["AYARLAR"]["Bio_Gateway"].ToString().Equals("1")) Payment_bio.Add(PAYMENT.GATEWAY);
                if (data["AYARLAR"]["Bio_Freepass"].ToString().Equals("1")) Payment_bio.Add(PAYMENT.FREEPASS);

                Payment_phone = new List<PAYMENT>();
                if (data["AYARLAR"]["Phone_Cash"].ToString().Equals("1")) Payment_phone.Add(PAYMENT.CASH);
                if (data["AYARLAR"]["Phone_Barcode"].ToString().Equals("1")) Payment_phone.Add(PAYMENT.BARCODE);
                if (data["AYARLAR"]["Phone_CreditCard"].ToString().Equals("1")) Payment_phone.Add(PAYMENT.CREDIT_CARD);
                if (data["AYARLAR"]["Phone_Gateway"].ToString().Equals("1")) Payment_phone.Add(PAYMENT.GATEWAY);
                if (data["AYARLAR"]["Phone_Freepass"].ToString().Equals("1")) Payment_phone.Add(PAYMENT.FREEPASS);

                Payment_fotoroll = new List<PAYMENT>();
                if (data["AYARLAR"]["Fotoroll_Cash"].ToString().Equals("1")) Payment_fotoroll.Add(PAYMENT.CASH);
                if (data["AYARLAR"]["Fotoroll_Barcode"].ToString().Equals("1")) Payment_fotoroll.Add(PAYMENT.BARCODE);
                if (data["AYARLAR"]["Fotoroll_CreditCard"].ToString().Equals("1")) Payment_fotoroll.Add(PAYMENT.CREDIT_CARD);
                if (data["AYARLAR"]["Fotoroll_Gateway"].ToString().Equals("1")) Payment_fotoroll.Add(PAYMENT.GATEWAY);
                if (data["AYARLAR"]["Fotoroll_Freepass"].ToString().Equals("1")) Payment_fotoroll.Add(PAYMENT.FREEPASS);

                // Autofocus and live-view autofocus modes are copied as strings per mode.
                FunnyAF = data["AYARLAR"]["Funny_AFMode"].ToString();
                FunnyEvfAF = data["AYARLAR"]["Funny_EvAFMode"].ToString();
                BioAF = data["AYARLAR"]["Bio_AFMode"].ToString();
                BioEvfAF = data["AYARLAR"]["Bio_EvAFMode"].ToString();
                PopcornAF = data["AYARLAR"]["Popcorn_AFMode"].ToString();
                PopcornEvfAF = data["AYARLAR"]["Popcorn_EvAFMode"].ToString();
                FotorollAF = data["AYARLAR"]["Fotoroll_AFMode"].ToString();
                FotorollEvfAF = data["AYARLAR"]["Fotoroll_EvAFMode"].ToString();

                // The extra document prices are integers, 0 in a generated file.
                Bio_AddIdentiyPrice = Convert.ToInt32(data["AYARLAR"]["Bio_AddIdentiyPrice"]);
                Bio_AddVisaPrice = Convert.ToInt32(data["AYARLAR"]["Bio_AddVisaPrice"]);
                Bio_AddPasaportPrice = Convert.ToInt32(data["AYARLAR"]["Bio_AddPasaportPrice"]);

                // Backfills each missing Dil code with "1", saving the file after each addition.
                // This makes sure the language flag check below finds a value for these codes.
                if (data["Dil"]["BD"] == null)
                {
                    data["Dil"]["BD"] = "1";
                    parser.WriteFile(IniPath, data);
                }
                if (data["Dil"]["CN"] == null)
                {
                    data["Dil"]["CN"] = "1";
                    parser.WriteFile(IniPath, data);
                }
                if (data["Dil"]["DE"] == null)
                {
                    data["Dil"]["DE"] = "1";
                    parser.WriteFile(IniPath, data);
                }
                if (data["Dil"]["GB"] == null)
                {
                    data["Dil"]["GB"] = "1";
                    parser.WriteFile(IniPath, data);
                }
                if (data["Dil"]["ES"] == null)
                {
                    data["Dil"]["ES"] = "1";
                    parser.WriteFile(IniPath, data);
                }
                if (data["Dil"]["FR"] == null)
                {
                    data["Dil"]["FR"] = "1";
                    parser.WriteFile(IniPath, data);
                }
                if (data["Dil"]["HU"] == null)
                {
                    data["Dil"]["HU"] = "1";
                    parser.WriteFile(IniPath, data);
                }
                if (data["Dil"]["ID"] == null)
                {
                    data["Dil"]["ID"] = "1";
                    parser.WriteFile(IniPath, data);
                }
                if (data["Dil"]["IT"] == null)
                {
                    data["Dil"]["IT"] = "1";
                    parser.WriteFile(IniPath, data);
                }
                if (data["Dil"]["JP"] == null)
                {
                    data["Dil"]["JP"] = "1";
                    parser.WriteFile(IniPath, data);
                }
                if (data["Dil"]["KR"] == null)
                {
                    data["Dil"]["KR"] = "1";
                    parser.WriteFile(IniPath, data);
                }
                if (data["Dil"]["PT"] == null)
                {
                    data["Dil"]["PT"] = "1";
                    parser.WriteFile(IniPath, data);
                }
                if (data["Dil"]["RU"] == null)
                {
                    data["Dil"]["RU"] = "1";
                    parser.WriteFile(IniPath, data);
                }
                if (data["Dil"]["SU"] == null)
                {
                    data["Dil"]["SU"] = "1";
                    parser.WriteFile(IniPath, data);
                }
                if (data["Dil"]["NL"] == null)
                {
                    data["Dil"]["NL"] = "1";
                    parser.WriteFile(IniPath, data);
                }
                if (data["Dil"]["TR"] == null)
                {
                    data["Dil"]["TR"] = "1";
                    parser.WriteFile(IniPath, data);
                }
                // The backfilled "TR" is only saved to the file; DefaultLanguage was given the same
                // default above.
                if (data["Dil"]["Default"] == null)
                {
                    data["Dil"]["Default"] = "TR";
                    parser.WriteFile(IniPath, data);
                }

                // Language flags use the same "<number>-<code>.png" naming and the same bubble
                // sort as the country flags.
                DirectoryInfo ldi = new DirectoryInfo(LanguageFlags);
                FileInfo[] lfi = ldi.GetFiles("*.png");

                // Sorts ascending by the number before the dash. A non-numeric prefix throws and
                // ends the load.
                for (int i = 0; i < lfi.Count(); i++)
                {
                    for (int j = 0; j < lfi.Count() - 1; j++)
                    {
                        if (Convert.ToInt32(Path.GetFileNameWithoutExtension(lfi[j].Name).Split('-')[0])
                            >= Convert.ToInt32(Path.GetFileNameWithoutExtension(lfi[j + 1].Name).Split('-')[0]))
                        {
                            var temp = lfi[j];
                            lfi[j] = lfi[j + 1];
                            lfi[j + 1] = temp;
                        }
                    }
                }

                for (int i = 0; i < lfi.Count(); i++)
                {
                    // The code is the text after the first dash, with ".png" removed, for example
                    // "2-DE.png" gives "DE".
                    string name = lfi[i].Name.Split('-')[1];
                    string replaceName = name.Replace(".png", "");
                    // A missing Dil key reads as null, as the backfill checks above rely on, and
                    // ToString on it throws. A flag file whose code has no Dil key therefore ends
                    // the load at this point.
                    if (Convert.ToInt32(data["Dil"][replaceName].ToString()) == 1) MainWindow._languages.Add(new Languages { ImageData = new BitmapImage(new Uri(lfi[i].FullName)), Name = replaceName });
                }

                // IsFuar is the last value parsed, so any exception earlier in the method leaves
                // it false.
                if (Convert.ToInt32(data["AYARLAR"]["Fuar"]) == 1) IsFuar = true;
                else IsFuar = false;
            }
            catch (Exception ex)
            {
                // Only the exception message is logged. The method returns normally, and
                // properties not yet reached keep their defaults.
                Log.Write(LOG_TYPE.SYSTEM_ERROR, "Fonksiyon: FileControl.cs:LoadFromDatabase, Hata: " + ex.Message);
            }
        }
    }
}
