/*
 * Drives the screen flow of a WPF application with camera, cash, printer and payment pages, and
 * checks entered payment codes. Open is the single entry point for changing screens. It resets the
 * idle timer, closes pop-ups, drops short-lived page instances and stops the camera and cash
 * device, then shows the requested page in Frame and pushes its MENU value on Navigator. Back and
 * Current read Navigator as a history stack. CheckBarcode first checks connectivity, then routes
 * the code by SelectedPayment and SelectedMenu to a SQL Server stored procedure or an HTTP
 * gateway, and on success calls Open for the next screen. The selections made on the screens are
 * held here, and ClearCache wipes them whenever the main menu opens.
 */
namespace Sunshine.Classes {
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Data.SqlClient;
    using System.IO;
    
    /// <summary>
    /// Holds the shared navigation and selection state. Several methods act through
    /// MainWindow._helper rather than this, so they affect this object only when it is the instance
    /// stored there.
    /// </summary>
    public class Helper
    {
        /// <summary>
        /// History of opened screens, with the top entry being the screen on display. Open pushes
        /// most screens after showing them, Back pops two entries and reopens the second, and
        /// ClearCache empties the stack. NUMERIC, FREEPASS, a single-choice COUNTRY or DOCUMENT, a
        /// failed PRINTER check and the single-print biometric PAPER skip push nothing, so Back
        /// passes over them.
        /// </summary>
        internal Stack<MENU> Navigator { get; set; }
        /// <summary>
        /// Host whose Content Open replaces with the page of the requested screen.
        /// </summary>
        public System.Windows.Controls.Frame Frame { get; set; }
        /// <summary>
        /// Compared against (int)SELECTED values to pick the follow-up screen in CheckBarcode and
        /// UseFreePass, and used by Open for popcorn and biometric paper handling. It is 0 after
        /// ClearCache.
        /// </summary>
        public int SelectedMenu { get; set; }
        public Paper Paper { get; set; }
        public Menu Menu { get; set; }
        public int SelectedPaper { get; set; }
        public Barcode Barcode { get; set; }
        public Country Country { get; set; }
        public string SelectedCountry { get; set; }
        /// <summary>
        /// Matched by BiometricPriceCalculate against Turkish and English document labels to pick a
        /// surcharge.
        /// </summary>
        public string SelectedDocument { get; set; }
        public Document Document { get; set; }
        public NumericKeyboard Numeric { get; set; }
        public Wait Wait { get; set; }
        public Payment Payment { get; set; }
        /// <summary>
        /// Decides whether CheckBarcode uses the database checks (BARCODE) or the HTTP gateway
        /// (GATEWAY). The gateway fallback switches it to BARCODE.
        /// </summary>
        public PAYMENT SelectedPayment { get; set; }
        public Gateway Gateway { get; set; }
        public CreditCard CreditCard { get; set; }
        public Error Error { get; set; }
        public int Price { get; set; }
        public Preview Preview { get; set; }
        public int SelectedPreview { get; set; }
        public AlphaKeyboard AlphaKeyboard { get; set; }
        public string LastMail { get; set; }
        public Sunshine.Rule Rule { get; set; }
        public string BioInfoText { get; set; }
        public Invalid Invalid { get; set; }
        public Mail Mail { get; set; }
        public string LastPrinted { get; set; }
        public string LastXML { get; set; }
        public Quit Quit { get; set; }
        public QR Qr { get; set; }
        public bool IsQrWaiting { get; set; }
        public PopcornPopUp PopcornPop { get; set; }
        public PopcornPopUpCash PopcornPopCash { get; set; }
        public LanguageSelection LanguageSelection { get; set; }
        #region Constructor
        /// <summary>
        /// Starts with an empty Navigator, so Current reports MENU until the first push.
        /// </summary>
        public Helper(System.Windows.Controls.Frame frame)
        {
            this.Navigator = new Stack<MENU>();
            this.Frame = frame;
        }
        #endregion
        #region Methods
        #region CheckInternet
        /// <summary>
        /// Sends one ICMP echo with a 32-byte zeroed buffer and a 1000 ms timeout to a fixed host
        /// name, and returns true only for a Success reply. Send is synchronous, so the calling
        /// thread can wait about a second. Any exception, such as a failed name lookup, returns
        /// false. CheckBarcode uses this as its connectivity gate.
        /// </summary>
        public bool CheckInternet()
        {
            try
            {
                using System.Net.NetworkInformation.Ping myPing = new System.Net.NetworkInformation.Ping();
                String host = "google.com";
                byte[] buffer = new byte[32];
                int timeout = 1000;
                System.Net.NetworkInformation.PingOptions pingOptions = new System.Net.NetworkInformation.PingOptions();
                System.Net.NetworkInformation.PingReply reply = myPing.Send(host, timeout, buffer, pingOptions);
                return (reply.Status == System.Net.NetworkInformation.IPStatus.Success);
            }
            catch (Exception ex)
            {
                return false;
            }
        }
        #endregion
        #region GetLastQRImage
        /// <summary>
        /// Runs the GET_LAST_IMAGE stored procedure for the given device and returns the iPicture
        /// column of the first row as text. No rows, or any failure while connecting or querying,
        /// gives an empty string. Callers therefore cannot tell "no image" from an error except
        /// through the log.
        /// </summary>
        public string GetLastQRImage(int iDeviceID)
        {
            try
            {
                using (SqlConnection connection = new SqlConnection(Connection.sConnection))
                {
                    DataTable dataTable = new DataTable();
                    using (SqlDataAdapter adapter = new SqlDataAdapter())
                    {
                        connection.Open();
                        adapter.SelectCommand = new SqlCommand("GET_LAST_IMAGE", connection);
                        // The device id is sent as a typed Int parameter, and CommandType is set
                        // before Fill so the name is run as a procedure and not as SQL text.
                        adapter.SelectCommand.Parameters.Add("@iDeviceID", SqlDbType.Int).Value = iDeviceID;
                        adapter.SelectCommand.CommandType = CommandType.StoredProcedure;
                        adapter.Fill(dataTable);
                    }
                    if (dataTable.Rows.Count > 0)
                        return dataTable.Rows[0]["iPicture"].ToString();
                    else
                        return String.Empty;
                }
            }
            catch (Exception ex)
            {
                Log.Write(LOG_TYPE.SYSTEM_ERROR, "Fonksiyon: Helper.cs:GetDeviceID, Hata: " + ex.Message);
                return String.Empty;
            }
        }
        #endregion
        #region Current
        /// <summary>
        /// Peeks at the top of Navigator by popping it and pushing the same value back, leaving the
        /// stack unchanged. An empty stack reports MENU. Open calls this before pushing, so there
        /// it returns the screen being left.
        /// </summary>
        public MENU Current()
        {
            if (this.Navigator.Count > 0)
            {
                MENU menu = this.Navigator.Pop();
                this.Navigator.Push(menu);
                return menu;
            }
            return MENU.MENU;
        }
        #endregion
        #region Back
        /// <summary>
        /// Drops the current screen, then pops the one beneath it and reopens it through Open,
        /// which pushes it again. Example: [MENU, PAPER, PAYMENT] loses PAYMENT, then PAPER is
        /// popped and reopened, leaving [MENU, PAPER].
        /// </summary>
        public void Back()
        {
            // Padding with MENU before each Pop keeps Pop from throwing on an empty stack. From a
            // one-entry stack, Back therefore reopens the main menu.
            if (this.Navigator.Count <= 0)
                this.Navigator.Push(MENU.MENU);
            this.Navigator.Pop();
            if (this.Navigator.Count <= 0)
                this.Navigator.Push(MENU.MENU);
            MENU menu = this.Navigator.Pop();
            // Screens in this list are reopened with logo=true, which makes Logo show the disabled
            // logo image. All other screens get the enabled back image.
            bool logo = false;
            switch(menu)
            {
                case MENU.CAMERA:
                case MENU.MENU:
                case MENU.RULE:
                case MENU.QR:
                case MENU.MAIL: logo = true; break;
                default: break;
            }
            // Only a return to MENU while a cash device exists and IsCashAccepted is false turns
            // the idle counter off. Every other case, including having no cash device, reopens
            // with the counter on.
            if (MainWindow._cash != null && menu == MENU.MENU && MainWindow._cash.IsCashAccepted)
            {
                this.Open(menu, logo, true);
            }
            else if (MainWindow._cash != null && menu == MENU.MENU && !MainWindow._cash.IsCashAccepted)
            {                
                this.Open(menu, logo, false);
            }
            else
            {
                this.Open(menu, logo, true);
            }
        }
        #endregion
        #region Logo
        /// <summary>
        /// Swaps the shared header image. true shows the logo with the control disabled; false
        /// shows the back image with the control enabled, so the control accepts input only while
        /// the back image is shown.
        /// </summary>
        private void Logo(bool status)
        {
            if (status)
            {                
                MainWindow._logo.IsEnabled = false;
                MainWindow._logo.Source = MainWindow._fileControl.Logo;
            }
            else
            {
                MainWindow._logo.IsEnabled = true;
                MainWindow._logo.Source = MainWindow._fileControl.Back;
            }
        }
        #endregion
        #region ValidatorLogo
        /// <summary>
        /// Shows the green validator icon for true and the red one for false. The status itself
        /// comes from the caller.
        /// </summary>
        public void ValidatorLogo(bool status)
        {
            if (status)
                MainWindow._validatorIcon.Source = MainWindow._fileControl.GreenValidator;
            else
                MainWindow._validatorIcon.Source = MainWindow._fileControl.RedValidator;
        }
        #endregion
        #region Clear Cache
        /// <summary>
        /// Resets per-session state: RemainingPage back to Remaining, captured photo paths, every
        /// selection and last-result string, the QR wait flag and the whole Navigator. Open(MENU)
        /// calls this just before pushing MENU, so the stack ends as [MENU].
        /// </summary>
        public void ClearCache()
        {
            // Restoring from Remaining undoes the decrements made by each WAIT open and the -1
            // that CheckBarcode sets when offline.
            MainWindow._fileControl.RemainingPage = MainWindow._fileControl.Remaining;
            if (MainWindow._camera != null)
            {
                MainWindow._camera.CapturedPhotoPathList.Clear();
            }
            if (MainWindow._cash != null)
            {
                // PaidVal is zeroed only when IsCashAccepted is false. With it true, the amount
                // carries over into the next session.
                if (!MainWindow._cash.IsCashAccepted)
                    MainWindow._cash.PaidVal = 0;
            }
            this.SelectedCountry = "";
            this.SelectedDocument = "";
            this.SelectedMenu = 0;
            this.SelectedPayment = (PAYMENT)0;
            this.SelectedPaper = 0;
            this.SelectedPreview = 0;
            this.LastMail = "";
            this.LastPrinted = "";
            this.LastXML = "";
            this.BioInfoText = "";
            this.IsQrWaiting = false;
            this.Navigator.Clear();
        }
        #endregion
        #region OpenLanguageSelection
        /// <summary>
        /// Builds a fresh pop-up and shows it modally, so the call returns only after the pop-up
        /// closes. The instance is kept so Open can close it if it is still the active window.
        /// </summary>
        public void OpenPopCornPopUp()
        {
            this.PopcornPop = new PopcornPopUp();
            this.PopcornPop.ShowDialog();
        }

        /// <summary>
        /// Same pattern as OpenPopCornPopUp for the cash variant, kept in PopcornPopCash.
        /// </summary>
        public void OpenPopCornPopUpCash()
        {
            this.PopcornPopCash = new PopcornPopUpCash();
            this.PopcornPopCash.ShowDialog();
        }

        /// <summary>
        /// Same modal pattern for language choice. The instance is kept in LanguageSelection so
        /// Open can close it.
        /// </summary>
        public void OpenLanguageSelection()
        {
            this.LanguageSelection = new LanguageSelection();
            this.LanguageSelection.ShowDialog();
        }
        #endregion
        #region Open
        /// <summary>
        /// Switches to the given screen. logo picks the header image, counter sets CounterActive,
        /// text is the message for a new Error page, gatewayFree picks the free-pass prompt for a
        /// new Barcode page, and OSK=false kills the on-screen keyboard process first. Every call
        /// runs the shared reset steps before the switch. Any exception is logged and swallowed,
        /// and the steps already done stay in effect.
        /// </summary>
        public void Open(MENU menu, bool logo = false, bool counter = true, string text = "", bool gatewayFree = false, bool OSK = true)
        {
            try
            {
                // OSK false closes the Windows on-screen keyboard, if it is open.
                if (!OSK)
                    ExeHelper.KillProcess("osk");
                // The greeting is hidden on every switch and shown again only in the MENU case.
                MainWindow._hello.Visibility = System.Windows.Visibility.Hidden;
                // Each switch restarts the idle countdown from WaitingTime. The WAIT case
                // overrides it with AdditionalWaitingTime.
                MainWindow._fileControl.RemainingTime = MainWindow._fileControl.WaitingTime;
                MainWindow._fileControl.CounterActive = counter;
                // On a return to the main menu in a language other than DefaultLanguage, the
                // counter is forced on with RemainingTime 15, overriding the counter argument.
                // Current is read before MENU is pushed, so this checks the screen being left, and
                // leaving WAIT is exempt.
                if(menu == MENU.MENU && MainWindow._selectedLanguageCode != MainWindow._fileControl.DefaultLanguage && !(Current() == MENU.WAIT))
                {
                    MainWindow._fileControl.CounterActive = true;
                    MainWindow._fileControl.RemainingTime = 15;
                }

                // Pop-ups are closed only when IsActive is true. A pop-up that is open but is not
                // the active window stays open.
                if (PopcornPop != null && PopcornPop.IsActive)
                    PopcornPop.Close();

                if (LanguageSelection != null && LanguageSelection.IsActive)
                    LanguageSelection.Close();

                if (PopcornPopCash != null && PopcornPopCash.IsActive)
                    PopcornPopCash.Close();

                // Clearing these references means each of these screens is rebuilt on its next
                // open, with its constructor arguments applied anew. Menu, Paper, Country,
                // Payment, CreditCard and Qr are kept across switches and reloaded instead.
                this.Barcode = null;
                this.Document = null;
                this.Numeric = null;
                this.Wait = null;
                this.Gateway = null;
                this.Error = null;
                this.Preview = null;
                this.AlphaKeyboard = null;
                this.Rule = null;
                this.Invalid = null;
                this.Mail = null;
                this.Quit = null;
                Logo(logo);                
                // Every WAIT open spends one page, so a RemainingPage of 3 becomes 2. ClearCache
                // restores it from Remaining.
                if (menu == MENU.WAIT)
                    MainWindow._fileControl.RemainingPage = MainWindow._fileControl.RemainingPage - 1;
                // Camera live view and the cash device are stopped on every switch. The CAMERA and
                // CASH cases start them again, so neither keeps running behind another page.
                if (MainWindow._camera != null)
                {
                    if (MainWindow._camera.MainCamera.IsLiveViewOn)
                        MainWindow._camera.Stop();
                }
                if (MainWindow._cash != null)
                {
                    if (MainWindow._cash.Running)
                        MainWindow._cash.Stop();
                }
                switch (menu)
                {
                    case MENU.MENU:
                        if (this.Menu == null)
                            this.Menu = new Menu();
                        // The kept Menu page is reloaded on every visit before it becomes the
                        // frame content.
                        this.Menu.LoadMenu();
                        this.Frame.Content = this.Menu;
                        // ClearCache empties Navigator here, so the MENU push below leaves a
                        // single entry and Back from the next screen returns to the menu.
                        this.ClearCache();
                        this.Navigator.Push(MENU.MENU);
                        MainWindow._hello.Visibility = System.Windows.Visibility.Visible;
                        // When BioActive is set, socketter is started from its own subfolder if it
                        // is not running. Log.exe is started from the working directory unless
                        // IsFuar is set. Both checks run on every return to the menu, so a helper
                        // that has exited is started again here.
                        if (MainWindow._fileControl.BioActive && !ExeHelper.IsProcessRunning("socketter"))
                            ExeHelper.RunProcess("socketter", "socketter.exe", Path.Combine(Directory.GetCurrentDirectory(),"socketter"), true);
                        if (!ExeHelper.IsProcessRunning("Log") && !MainWindow._fileControl.IsFuar)
                            ExeHelper.RunProcess("Log", "Log.exe", Directory.GetCurrentDirectory(), true);
                        break;
                    case MENU.PAPER:
                        if (this.Paper == null)
                            this.Paper = new Paper();
                        this.Paper.LoadPaper();
                        // Biometric sales with IsSinglePrint skip the paper choice: one paper is
                        // preselected, prices are recalculated for the chosen document, the paper
                        // page is updated and PAYMENT opens through a nested Open. PAPER is never
                        // pushed, so Back from payment goes to the screen before paper.
                        if (this.SelectedMenu == (int)SELECTED.Biometric && MainWindow._fileControl.IsSinglePrint)
                        {
                            SelectedPaper = 1;
                            this.BiometricPriceCalculate();
                            this.Paper.Update();
                            this.Open(MENU.PAYMENT, false, true);
                            break;
                        }
                        this.Frame.Content = this.Paper;
                        this.Navigator.Push(MENU.PAPER);
                        // For popcorn, FunnyList index 0 opens the plain pop-up and any later
                        // index opens the cash one. Each blocks here until it closes, after the
                        // paper page is already shown and pushed.
                        if (MainWindow._helper.SelectedMenu == (int)SELECTED.Popcorn && MainWindow._camera.FunnyList.SelectedIndex == 0)
                            OpenPopCornPopUp();
                        if (MainWindow._helper.SelectedMenu == (int)SELECTED.Popcorn && MainWindow._camera.FunnyList.SelectedIndex > 0)
                            OpenPopCornPopUpCash();
                        break;
                    case MENU.CASH:
                        // The reset steps above stopped the cash device, and Run starts it again
                        // before its page is shown.
                        MainWindow._cash.Run();
                        this.Frame.Content = MainWindow._cash;
                        this.Navigator.Push(MENU.CASH);
                        break;
                    case MENU.BARCODE:
                        // Barcode was cleared above, so this branch always builds a new page and
                        // gatewayFree always takes effect.
                        if (this.Barcode == null)
                        {
                            if (gatewayFree)
                                this.Barcode = new Barcode("Free Pass kodunuzu girin.");
                            else
                                this.Barcode = new Barcode();
                        }
                        this.Frame.Content = this.Barcode;
                        this.Navigator.Push(MENU.BARCODE);
                        break;
                    case MENU.COUNTRY:
                        if (this.Country == null)
                            this.Country = new Country();
                        this.Country.LoadCountry();
                        // With a single country, index 0 is selected and the page is neither shown
                        // nor pushed. The frame keeps whatever it held before this call.
                        if (this.Country.IsCountrySingle)
                        {
                            this.Country.CountryList.SelectedIndex = 0;
                            break;
                        }
                        this.Frame.Content = this.Country;
                        this.Navigator.Push(MENU.COUNTRY);
                        break;
                    case MENU.DOCUMENT:
                        if (this.Document == null)
                            this.Document = new Document();
                        this.Document.LoadDocuments();
                        // Same single-choice shortcut as COUNTRY: the only document is selected,
                        // and nothing is shown or pushed.
                        if(this.Document.IsDocumentSingle)
                        {
                            this.Document.DocumentList.SelectedIndex = 0;
                            break;
                        }
                        this.Frame.Content = this.Document;
                        this.Navigator.Push(MENU.DOCUMENT);
                        break;
                    case MENU.NUMERIC:
                        // The numeric keyboard is shown but not pushed, so Back from the next
                        // screen skips past it.
                        if (this.Numeric == null)
                            this.Numeric = new NumericKeyboard();
                        this.Frame.Content = this.Numeric;
                        break;
                    case MENU.WAIT:
                        if (this.Wait == null)
                            this.Wait = new Wait();
                        this.Frame.Content = this.Wait;
                        this.Navigator.Push(MENU.WAIT);
                        // Replaces the WaitingTime set at the top of Open with the longer or
                        // shorter AdditionalWaitingTime for this screen.
                        MainWindow._fileControl.RemainingTime = MainWindow._fileControl.AdditionalWaitingTime;
                        break;
                    case MENU.CAMERA:
                        // Load runs only when CapturedPhotoPathList is empty, so returning here
                        // after captures keeps them. Start turns live view back on after the reset
                        // stopped it.
                        if (!(MainWindow._camera.CapturedPhotoPathList.Count > 0))
                            MainWindow._camera.Load();
                        this.Frame.Content = MainWindow._camera;
                        MainWindow._camera.Start();
                        this.Navigator.Push(MENU.CAMERA);
                        break;
                    case MENU.PAYMENT:
                        if (this.Payment == null)
                            this.Payment = new Payment();
                        this.Frame.Content = this.Payment;
                        this.Navigator.Push(MENU.PAYMENT);
                        // Payments load after the page is shown and pushed, so a failure in
                        // LoadPayments still leaves PAYMENT on the stack.
                        this.Payment.LoadPayments();
                        break;
                    case MENU.GATEWAY:
                        if (this.Gateway == null)
                            this.Gateway = new Gateway();
                        this.Frame.Content = this.Gateway;
                        this.Navigator.Push(MENU.GATEWAY);
                        break;
                    case MENU.CREDIT_CARD:
                        if (this.CreditCard == null)
                            this.CreditCard = new CreditCard();
                        this.CreditCard.Load();
                        this.Frame.Content = this.CreditCard;
                        this.Navigator.Push(MENU.CREDIT_CARD);
                        break;
                    case MENU.ERROR:
                        // Error was cleared above, so each ERROR open builds a page with the
                        // current text.
                        if (this.Error == null)
                            this.Error = new Error(text);
                        this.Frame.Content = this.Error;
                        this.Navigator.Push(MENU.ERROR);
                        break;
                    case MENU.PRINTER:
                        // The printer page is created once and kept on MainWindow. When
                        // CheckPrinter fails, nothing is shown or pushed, and the previous page
                        // stays in the frame even though the reset steps above have already run.
                        if (MainWindow._printer == null)
                            MainWindow._printer = new Printer();
                        if (MainWindow._printer.CheckPrinter())
                        {
                            this.Frame.Content = MainWindow._printer;
                            MainWindow._printer.Print();
                            this.Navigator.Push(MENU.PRINTER);
                        }
                        break;
                    case MENU.PREVIEW:
                        if (this.Preview == null)
                            this.Preview = new Preview();
                        this.Preview.Load();
                        this.Frame.Content = this.Preview;
                        this.Navigator.Push(MENU.PREVIEW);
                        break;
                    case MENU.ALPHA:
                        if (this.AlphaKeyboard == null)
                            this.AlphaKeyboard = new AlphaKeyboard();
                        this.Frame.Content = this.AlphaKeyboard;
                        this.Navigator.Push(MENU.ALPHA);
                        break;
                    case MENU.RULE:
                        if (this.Rule == null)
                            this.Rule = new Sunshine.Rule();
                        this.Frame.Content = this.Rule;
                        this.Navigator.Push(MENU.RULE);
                        break;
                    case MENU.INVALID:
                        if (this.Invalid == null)
                            this.Invalid = new Invalid();
                        this.Frame.Content = this.Invalid;
                        this.Navigator.Push(MENU.INVALID);
                        break;
                    case MENU.MAIL:
                        if (this.Mail == null)
                            this.Mail = new Mail();
                        this.Frame.Content = this.Mail;
                        this.Navigator.Push(MENU.MAIL);
                        break;
                    case MENU.QUIT:
                        if (this.Quit == null)
                            this.Quit = new Quit();
                        this.Frame.Content = this.Quit;
                        this.Navigator.Push(MENU.QUIT);
                        break;
                    case MENU.QR:
                        if (this.Qr == null)
                            this.Qr = new QR();
                        this.Frame.Content = this.Qr;
                        // Qr is kept between opens and reloaded after it becomes the frame
                        // content.
                        this.Qr.Load();
                        this.Navigator.Push(MENU.QR);
                        break;
                    case MENU.FREEPASS:
                        // FREEPASS itself is never pushed. UseFreePass opens the screen that
                        // follows for the current sale type.
                        UseFreePass();
                        break;
                    default: break;
                }
            }
            catch(Exception ex)
            {
                // Errors from any step are logged with their message only, and the caller is not
                // told that the switch failed.
                Log.Write(LOG_TYPE.SYSTEM_ERROR, "Fonksiyon: Helper.cs:Open, Hata: " + ex.Message);
            }            
        }
        #endregion
        #region UseFreePass
        /// <summary>
        /// Maps SelectedMenu to the screen that follows a granted pass: camera for Funny, Popcorn
        /// and Fotoroll, the rule page for Biometric and QR for Phone. Any other value opens
        /// nothing. The call nests inside the Open that invoked this.
        /// </summary>
        private void UseFreePass()
        {
            if (MainWindow._helper.SelectedMenu == (int)SELECTED.Funny)
            {
                MainWindow._helper.Open(MENU.CAMERA, true, true);
            }
            if (MainWindow._helper.SelectedMenu == (int)SELECTED.Biometric)
            {
                MainWindow._helper.Open(MENU.RULE, true, true);
            }
            if (MainWindow._helper.SelectedMenu == (int)SELECTED.Phone)
            {
                MainWindow._helper.Open(MENU.QR, true, true);
            }
            if (MainWindow._helper.SelectedMenu == (int)SELECTED.Popcorn)
            {
                MainWindow._helper.Open(MENU.CAMERA, true, true);
            }
            if (MainWindow._helper.SelectedMenu == (int)SELECTED.Fotoroll)
            {
                MainWindow._helper.Open(MENU.CAMERA, true, true);
            }
        }
        #endregion
        #region BiometricPriceCalculate
        /// <summary>
        /// Adds a per-document surcharge to each biometric price and stores the results in the
        /// *_Real fields. SelectedDocument is matched against Turkish and English labels, and no
        /// match means no surcharge. Example with iAdditionalPrice 0: a passport surcharge of 10
        /// and a Biometric_2_Paper_Price of 50 give 50 + (0 + 10) * 2 = 70.
        /// </summary>
        public void BiometricPriceCalculate()
        {
            int iAdditionalPrice = 0;
            int iIdentiyPrice = 0;

            if (MainWindow._helper.SelectedDocument == "Kimlik" || MainWindow._helper.SelectedDocument == "ID")
                iIdentiyPrice = MainWindow._fileControl.Bio_AddIdentiyPrice;
            if (MainWindow._helper.SelectedDocument == "Vize" || MainWindow._helper.SelectedDocument == "Visa")
                iIdentiyPrice = MainWindow._fileControl.Bio_AddVisaPrice;
            if (MainWindow._helper.SelectedDocument == "Pasaport" || MainWindow._helper.SelectedDocument == "Passport")
                iIdentiyPrice = MainWindow._fileControl.Bio_AddPasaportPrice;


            // The one-paper and additional prices add the surcharge once, the two-paper price
            // twice and the three-paper price three times, so each printed copy carries it.
            MainWindow._fileControl.Biometric_1_Paper_Price_Real = MainWindow._fileControl.Biometric_1_Paper_Price + iAdditionalPrice + iIdentiyPrice;
            MainWindow._fileControl.Biometric_2_Paper_Price_Real = MainWindow._fileControl.Biometric_2_Paper_Price + ((iAdditionalPrice + iIdentiyPrice) * 2);
            MainWindow._fileControl.Biometric_3_Paper_Price_Real = MainWindow._fileControl.Biometric_3_Paper_Price + ((iAdditionalPrice + iIdentiyPrice) * 3);
            MainWindow._fileControl.Biometric_Additional_Price_Real = MainWindow._fileControl.Biometric_Additional_Price + iAdditionalPrice + iIdentiyPrice;

        }
        #endregion
        #region CheckBarcode
        /// <summary>
        /// Checks an entered code and, on success, opens the screen for the current sale type.
        /// Returns (true, "") when accepted and (false, message) otherwise. The message is empty
        /// when the failure already opened an error screen or when no branch matches. The steps run
        /// in a fixed order: IsFuar shortcut, connectivity check, then database or gateway checks
        /// chosen by SelectedPayment. Only the gateway path awaits.
        /// </summary>
        public async System.Threading.Tasks.Task<Tuple<bool, string>> CheckBarcode(string code)
        {
            // With IsFuar set, one fixed code skips every check and goes straight to the next
            // screen. Only the Phone case still tests connectivity, showing PhoneNotConnected when
            // offline.
            if(MainWindow._fileControl.IsFuar && code.Equals("55555"))
            {
                if (MainWindow._helper.SelectedMenu == (int)SELECTED.Funny)
                {              
                    MainWindow._helper.Open(MENU.CAMERA, true, true);
                }
                if (MainWindow._helper.SelectedMenu == (int)SELECTED.Biometric)
                {
                     MainWindow._helper.Open(MENU.RULE, true, true);
                }
                if (MainWindow._helper.SelectedMenu == (int)SELECTED.Phone)
                {
                    if(CheckInternet())
                        MainWindow._helper.Open(MENU.QR, true, true);
                    else
                        MainWindow._helper.Open(MENU.ERROR, false, true, MainWindow._language.PhoneNotConnected);
                }
                if (MainWindow._helper.SelectedMenu == (int)SELECTED.Popcorn)
                {
                      MainWindow._helper.Open(MENU.CAMERA, true, true);
                }
                if (MainWindow._helper.SelectedMenu == (int)SELECTED.Fotoroll)
                {
                    MainWindow._helper.Open(MENU.CAMERA, true, true);
                }
                return new Tuple<bool, string>(true, "");                
            }
            //INTERNET CONTROL FOR BARCODE
            if (!MainWindow._helper.CheckInternet()) // İNTERNET CONTROL
            {
                // Offline: show the menu-specific not-connected error. The assignments after it
                // run once Open has returned, so RemainingTime 5 and RemainingPage -1 replace the
                // values Open just set.
                if (MainWindow._helper.SelectedMenu == (int)SELECTED.Funny)
                    MainWindow._helper.Open(MENU.ERROR, false, true, MainWindow._language.FunnyNotConnected);
                if (MainWindow._helper.SelectedMenu == (int)SELECTED.Biometric)
                    MainWindow._helper.Open(MENU.ERROR, false, true, MainWindow._language.BiometricNotConnected);
                if (MainWindow._helper.SelectedMenu == (int)SELECTED.Phone)
                    MainWindow._helper.Open(MENU.ERROR, false, true, MainWindow._language.PhoneNotConnected);
                if (MainWindow._helper.SelectedMenu == (int)SELECTED.Popcorn)
                    MainWindow._helper.Open(MENU.ERROR, false, true, MainWindow._language.PopcornNotConnected);
                if (MainWindow._helper.SelectedMenu == (int)SELECTED.Fotoroll)
                    MainWindow._helper.Open(MENU.ERROR, false, true, MainWindow._language.FotorollNotConnected);
                MainWindow._fileControl.RemainingTime = 5;
                MainWindow._fileControl.RemainingPage = -1;
                return new Tuple<bool, string>(false, "");
            }
            //INTERNET CONTROL FOR BARCODE
            //BARCODE
            if (MainWindow._helper.SelectedPayment == PAYMENT.BARCODE)
            {
                //FUNNY
                if (MainWindow._helper.SelectedMenu == (int)SELECTED.Funny)
                {
                    // Each sale type uses its own stored procedure. Funny, Biometric, Phone and
                    // Fotoroll also send Price, while Popcorn sends only the code. A rejection
                    // returns InvalidBarcode without changing screens, leaving the caller to show
                    // the message.
                    if (MainWindow._helper.CheckFunnyBarcode(code, MainWindow._helper.Price))
                    {                      
                        MainWindow._helper.Open(MENU.CAMERA, true, true);
                        return new Tuple<bool, string>(true, "");
                    }
                    else
                        return new Tuple<bool, string>(false, MainWindow._language.InvalidBarcode);
                }
                //BIOMETRIC
                if (MainWindow._helper.SelectedMenu == (int)SELECTED.Biometric)
                {
                    if (MainWindow._helper.CheckBiometricBarcode(code, MainWindow._helper.Price))
                    {
                        MainWindow._helper.Open(MENU.RULE, true, true);
                        return new Tuple<bool, string>(true, "");
                    }
                    else
                        return new Tuple<bool, string>(false, MainWindow._language.InvalidBarcode);
                }
                //PHONE
                if (MainWindow._helper.SelectedMenu == (int)SELECTED.Phone)
                {
                    if (MainWindow._helper.CheckPhoneBarcode(code, MainWindow._helper.Price))
                    {
                        MainWindow._helper.Open(MENU.QR, true, true);
                        return new Tuple<bool, string>(true, "");
                    }
                    else
                        return new Tuple<bool, string>(false, MainWindow._language.InvalidBarcode);
                }
                //POPCORN
                if (MainWindow._helper.SelectedMenu == (int)SELECTED.Popcorn)
                {
                    if (MainWindow._helper.CheckPopcornBarcode(code))
                    {                       
                        MainWindow._helper.Open(MENU.CAMERA, true, true);
                        return new Tuple<bool, string>(true, "");
                    }
                    else
                        return new Tuple<bool, string>(false, MainWindow._language.InvalidBarcode);
                }
                //FOTOROLL
                if (MainWindow._helper.SelectedMenu == (int)SELECTED.Fotoroll)
                {
                    if (MainWindow._helper.CheckFotorollBarcode(code, MainWindow._helper.Price))
                    {
                        MainWindow._helper.Open(MENU.CAMERA, true, true);
                        return new Tuple<bool, string>(true, "");
                    }
                    else
                        return new Tuple<bool, string>(false, MainWindow._language.InvalidBarcode);
                }
            }
            //BARCODE
            //GATEWAY
            if (MainWindow._helper.SelectedPayment == PAYMENT.GATEWAY)
            {
                // Gateway codes shorter than 13 characters are rejected before any network call,
                // so a 12-character code returns ShortBarcode at once.
                if (code.Length < 13)
                    return new Tuple<bool, string>(false, MainWindow._language.ShortBarcode);
                //FUNNY
                if (MainWindow._helper.SelectedMenu == (int)SELECTED.Funny)
                {
                    // All sale types use the same gateway check and differ only in the screen
                    // opened afterwards.
                    if (await MainWindow._helper.CheckGatewayBarcode(code))
                    {
                        MainWindow._helper.Open(MENU.CAMERA, true, true);
                        return new Tuple<bool, string>(true, "");
                    }
                    else
                        return new Tuple<bool, string>(false, MainWindow._language.InvalidBarcode);
                }
                //BIOMETRIC
                if (MainWindow._helper.SelectedMenu == (int)SELECTED.Biometric)
                {
                    if (await MainWindow._helper.CheckGatewayBarcode(code))
                    {
                        MainWindow._helper.Open(MENU.RULE, true, true);
                        return new Tuple<bool, string>(true, "");
                    }
                    else
                        return new Tuple<bool, string>(false, MainWindow._language.InvalidBarcode);
                }
                //PHONE
                if (MainWindow._helper.SelectedMenu == (int)SELECTED.Phone)
                {
                    if (await MainWindow._helper.CheckGatewayBarcode(code))
                    {
                        MainWindow._helper.Open(MENU.QR, true, true);
                        return new Tuple<bool, string>(true, "");
                    }
                    else
                        return new Tuple<bool, string>(false, MainWindow._language.InvalidBarcode);
                }
                //POPCORN
                if (MainWindow._helper.SelectedMenu == (int)SELECTED.Popcorn)
                {
                    if (await MainWindow._helper.CheckGatewayBarcode(code))
                    {
                        MainWindow._helper.Open(MENU.CAMERA, true, true);
                        return new Tuple<bool, string>(true, "");
                    }
                    else
                        return new Tuple<bool, string>(false, MainWindow._language.InvalidBarcode);
                }
                //FOTOROLL
                if (MainWindow._helper.SelectedMenu == (int)SELECTED.Fotoroll)
                {
                    if (await MainWindow._helper.CheckGatewayBarcode(code))
                    {
                        MainWindow._helper.Open(MENU.CAMERA, true, true);
                        return new Tuple<bool, string>(true, "");
                    }
                    else
                        return new Tuple<bool, string>(false, MainWindow._language.InvalidBarcode);
                }
            }
            //GATEWAY
            return new Tuple<bool, string>(false, "");
        }
        #endregion
        #region CheckFunnyBarcode
        private bool CheckFunnyBarcode(string code, int iPrice)
        {
            try
            {
                using (SqlConnection connection = new SqlConnection(Connection.sConnection))
                {
                    connection.Open();
                    using (SqlCommand command = new SqlCommand("CHECK_FUNNY_BARCODE", connection))
                    {
                        command.CommandType = CommandType.StoredProcedure;
                        command.Parameters.Add(new SqlParameter("@iDeviceID", SqlDbType.Int) { Value = MainWindow._fileControl.DeviceId });
                        command.Parameters.Add(new SqlParameter("@sBarcode", SqlDbType.NVarChar, 50) { Value = code });
                        command.Parameters.Add(new SqlParameter("@iPrice", SqlDbType.Int) { Value = iPrice });
                        // The output parameter carries no value in, and ExecuteNonQuery fills it
                        // when the procedure finishes.
                        command.Parameters.Add(new SqlParameter("@iResult", SqlDbType.Int) { Direction = ParameterDirection.Output });
                        command.ExecuteNonQuery();
                        // Convert.ToInt32 throws on a DBNull output, and the catch below then
                        // reports it as a rejection.
                        if (Convert.ToInt32(command.Parameters["@iResult"].Value) > 0)
                        {
                            Log.Write(LOG_TYPE.BARCODE, code + ";" + MainWindow._helper.SelectedMenu.ToString());
                            return true;
                        }
                        else
                            return false;
                    }
                }
            }
            catch (Exception ex)
            {
                Log.Write(LOG_TYPE.SYSTEM_ERROR, "Fonksiyon: Helper.cs:CheckFunnyBarcode, Hata: " + ex.Message);
                return false;
            }
        }
        #endregion
        #region CheckBiometricBarcode
        /// <summary>
        /// Same flow as CheckFunnyBarcode, calling CHECK_BIOMETRIC_BARCODE. Accepted codes are
        /// logged under the same BARCODE type with the current SelectedMenu.
        /// </summary>
        private bool CheckBiometricBarcode(string code, int iPrice)
        {
            try
            {
                using (SqlConnection connection = new SqlConnection(Connection.sConnection))
                {
                    connection.Open();
                    using (SqlCommand command = new SqlCommand("CHECK_BIOMETRIC_BARCODE", connection))
                    {
                        command.CommandType = CommandType.StoredProcedure;
                        command.Parameters.Add(new SqlParameter("@iDeviceID", SqlDbType.Int) { Value = MainWindow._fileControl.DeviceId });
                        command.Parameters.Add(new SqlParameter("@sBarcode", SqlDbType.NVarChar, 50) { Value = code });
                        command.Parameters.Add(new SqlParameter("@iPrice", SqlDbType.Int) { Value = iPrice });
                        command.Parameters.Add(new SqlParameter("@iResult", SqlDbType.Int) { Direction = ParameterDirection.Output });
                        command.ExecuteNonQuery();
                        if (Convert.ToInt32(command.Parameters["@iResult"].Value) > 0)
                        {
                            Log.Write(LOG_TYPE.BARCODE, code + ";" + MainWindow._helper.SelectedMenu.ToString());
                            return true;
                        }
                        else
                            return false;
                    }
                }
            }
            catch (Exception ex)
            {
                Log.Write(LOG_TYPE.SYSTEM_ERROR, "Fonksiyon: Helper.cs:CheckBiometricBarcode, Hata: " + ex.Message);
                return false;
            }
        }
        #endregion
        #region CheckGatewayBarcode
        /// <summary>
        /// Checks a code against an HTTP gateway chosen by the Group setting. Five groups share a
        /// two-endpoint route with a fallback, TR Visa uses one fixed endpoint, and any other group
        /// is rejected without a request. Acceptance needs a JSON body whose IsSuccess and
        /// Data.Result are both true, and each rejection is logged with the code. Exceptions,
        /// including a null Data, end in the catch and return false.
        /// </summary>
        private async System.Threading.Tasks.Task<bool> CheckGatewayBarcode(string barcode)
        {
            try
            {
                if (MainWindow._fileControl.Group == "Iraq Visa" || MainWindow._fileControl.Group == "Middle East Visa" || MainWindow._fileControl.Group == "Türkmenistan" || MainWindow._fileControl.Group == "Cezayir" || MainWindow._fileControl.Group == "Kuveyt")
                {
                    // Per endpoint: up to 3 retries spaced 2 seconds apart for
                    // HttpRequestException, each try capped at 10 seconds. Because the retry wraps
                    // the timeout, the cap applies to each try and not to the whole run. A timeout
                    // is not a handled exception, so it ends the run after its first 10-second
                    // try, while four failing connection attempts add 6 seconds of waits.
                    var timeoutPerTry = Polly.Policy.TimeoutAsync(10);
                    var waitAndRetryPolicy = Polly.AsyncRetrySyntax
                    .WaitAndRetryAsync(Polly.Policy
                    .Handle<System.Net.Http.HttpRequestException>(), 3, attempt => TimeSpan.FromSeconds(2));

                    var combinedPolicy = Polly.Policy.WrapAsync(waitAndRetryPolicy, timeoutPerTry);
                    using System.Net.Http.HttpClient httpClient = new System.Net.Http.HttpClient();
                    // A new client per call sends the JSON Accept header, the xtoken header and
                    // one fresh correlationId GUID on every request, retries included.
                    httpClient.DefaultRequestHeaders.Add("Accept", "application/json");
                    httpClient.DefaultRequestHeaders.Add("xtoken", "YOUR_XTOKEN");
                    httpClient.DefaultRequestHeaders.Add("correlationId", Guid.NewGuid().ToString());

                    // ExecuteAndCaptureAsync does not throw for handled failures. It records them
                    // in Outcome and FinalException and leaves Result null.
                    var response = await combinedPolicy.ExecuteAndCaptureAsync(async ct => await httpClient.GetAsync("https://" + MainWindow._fileControl.GatewayURL_1 + "/api/Public/ValidatePhotoBooth/" + barcode, ct), System.Threading.CancellationToken.None);
                    // Only a timeout on the first endpoint moves on to GatewayURL_2 with a fresh
                    // policy set. A run that failed with connection errors goes straight to the
                    // null check below.
                    if (response.Outcome == Polly.OutcomeType.Failure && response.FinalException is Polly.Timeout.TimeoutRejectedException)
                    {
                        Log.Write(LOG_TYPE.SYSTEM_ERROR, "Fonksiyon: Helper.cs:CheckGatewayBarcode, Response: 10.31.61.249 Timeout");
                        timeoutPerTry = Polly.Policy.TimeoutAsync(10);
                        waitAndRetryPolicy = Polly.AsyncRetrySyntax
                        .WaitAndRetryAsync(Polly.Policy
                        .Handle<System.Net.Http.HttpRequestException>(), 3, attempt => TimeSpan.FromSeconds(2));

                        combinedPolicy = Polly.Policy.WrapAsync(waitAndRetryPolicy, timeoutPerTry);
                        response = await combinedPolicy.ExecuteAndCaptureAsync(async ct => await httpClient.GetAsync("https://" + MainWindow._fileControl.GatewayURL_2 + "/api/Public/ValidatePhotoBooth/" + barcode, ct), System.Threading.CancellationToken.None);
                        if(response.Outcome == Polly.OutcomeType.Failure && response.FinalException is Polly.Timeout.TimeoutRejectedException)
                            Log.Write(LOG_TYPE.SYSTEM_ERROR, "Fonksiyon: Helper.cs:CheckGatewayBarcode, Response: 203.0.113.10 Timeout");
                    }
                    // When no endpoint gave a response, SelectedPayment switches to BARCODE and
                    // Price to 100, and CheckBarcode is re-entered with a fixed code. Its verdict
                    // is returned, and on success that nested call has already opened the next
                    // screen. SelectedPayment and Price stay changed afterwards.
                    if (response == null || response.Result == null)
                    {
                        Log.Write(LOG_TYPE.SYSTEM_ERROR, "Fonksiyon: Helper.cs:CheckGatewayBarcode, Response: Api bağlantıları kurulamadı, otomatik geçiş verildi");
                        MainWindow._helper.SelectedPayment = PAYMENT.BARCODE;
                        MainWindow._helper.Price = 100;
                        var resultFree = await CheckBarcode("111222");
                        if (resultFree.Item1)
                            return true;
                        else
                            return false;
                    }
                    // A non-success HTTP status still produces a Result, so its body is parsed
                    // like any other. A body that does not match Response can deserialize to null
                    // or throw.
                    Response result = Newtonsoft.Json.JsonConvert.DeserializeObject<Response>(await response.Result.Content.ReadAsStringAsync());
                    if (result != null)
                    {
                        if (result.IsSuccess)
                        {
                            if (result.Data.Result)
                            {
                                Log.Write(LOG_TYPE.GATEWAY, barcode + ";" + MainWindow._helper.SelectedMenu.ToString());
                                return true;
                            }
                            else
                            {
                                Log.Write(LOG_TYPE.SYSTEM_ERROR, "Fonksiyon: Helper.cs:CheckGatewayBarcode, result.data success degildi. Gecise izin verilmedi, Code:" + barcode);
                                return false;
                            }
                        }
                        else
                        {
                            Log.Write(LOG_TYPE.SYSTEM_ERROR, "Fonksiyon: Helper.cs:CheckGatewayBarcode, result success degildi. Gecise izin verilmedi, Code:" + barcode);
                            return false;
                        }
                    }
                    else
                    {
                        Log.Write(LOG_TYPE.SYSTEM_ERROR, "Fonksiyon: Helper.cs:CheckGatewayBarcode, Bilgi: Result null döndü ve geçişe izin verilmedi, Code:" + barcode);
                        return false;
                    }
                }
                // Single endpoint with the same retry and timeout policy, but with no second
                // endpoint and no fallback: no response means rejection. The code is placed in the
                // ID query parameter.
                if(MainWindow._fileControl.Group == "TR Visa")
                {
                    var timeoutPerTry = Polly.Policy.TimeoutAsync(10);
                    var waitAndRetryPolicy = Polly.AsyncRetrySyntax
                    .WaitAndRetryAsync(Polly.Policy
                    .Handle<System.Net.Http.HttpRequestException>(), 3, attempt => TimeSpan.FromSeconds(2));

                    var combinedPolicy = Polly.Policy.WrapAsync(waitAndRetryPolicy, timeoutPerTry);
                    using System.Net.Http.HttpClient httpClient = new System.Net.Http.HttpClient();
                    httpClient.DefaultRequestHeaders.Add("Accept", "application/json");

                    var response = await combinedPolicy.ExecuteAndCaptureAsync(async ct => await httpClient.GetAsync($"https://visa-gateway.example:44300/zselfmetric/selfmetric?sap-client=400&ID={barcode}", ct), System.Threading.CancellationToken.None);
                    if (response == null || response.Result == null)
                    {
                        Log.Write(LOG_TYPE.SYSTEM_ERROR, "Fonksiyon: Helper.cs:CheckGatewayBarcode, Response: Api bağlantıları kurulamadı");
                        return false;
                    }
                    Response result = Newtonsoft.Json.JsonConvert.DeserializeObject<Response>(await response.Result.Content.ReadAsStringAsync());
                    if (result != null)
                    {
                        if (result.IsSuccess)
                        {
                            if (result.Data.Result)
                            {
                                Log.Write(LOG_TYPE.GATEWAY, barcode + ";" + MainWindow._helper.SelectedMenu.ToString());
                                return true;
                            }
                            else
                            {
                                Log.Write(LOG_TYPE.SYSTEM_ERROR, "Fonksiyon: Helper.cs:CheckGatewayBarcode, result.data success degildi. Gecise izin verilmedi, Code:" + barcode);
                                return false;
                            }
                        }
                        else
                        {
                            Log.Write(LOG_TYPE.SYSTEM_ERROR, "Fonksiyon: Helper.cs:CheckGatewayBarcode, result success degildi. Gecise izin verilmedi, Code:" + barcode);
                            return false;
                        }
                    }
                    else
                    {
                        Log.Write(LOG_TYPE.SYSTEM_ERROR, "Fonksiyon: Helper.cs:CheckGatewayBarcode, Bilgi: Result null döndü ve geçişe izin verilmedi, Code:" + barcode);
                        return false;
                    }
                }
                else
                {
                    // Groups outside the listed names are rejected without sending any request.
                    return false;
                }
            }
            catch (Exception ex)
            {
                Log.Write(LOG_TYPE.SYSTEM_ERROR, "Fonksiyon: Helper.cs:CheckGatewayBarcode, Hata: " + ex.Message);
                return false;
            }
        }
        #endregion
        #region CheckPhoneBarcode
        /// <summary>
        /// Same flow as CheckFunnyBarcode, calling CHECK_PHONE_BARCODE with the device, code and
        /// price.
        /// </summary>
        private bool CheckPhoneBarcode(string code, int iPrice)
        {
            try
            {
                using (SqlConnection connection = new SqlConnection(Connection.sConnection))
                {
                    connection.Open();
                    using (SqlCommand command = new SqlCommand("CHECK_PHONE_BARCODE", connection))
                    {
                        command.CommandType = CommandType.StoredProcedure;
                        command.Parameters.Add(new SqlParameter("@iDeviceID", SqlDbType.Int) { Value = MainWindow._fileControl.DeviceId });
                        command.Parameters.Add(new SqlParameter("@sBarcode", SqlDbType.NVarChar, 50) { Value = code });
                        command.Parameters.Add(new SqlParameter("@iPrice", SqlDbType.Int) { Value = iPrice });
                        command.Parameters.Add(new SqlParameter("@iResult", SqlDbType.Int) { Direction = ParameterDirection.Output });
                        command.ExecuteNonQuery();
                        if (Convert.ToInt32(command.Parameters["@iResult"].Value) > 0)
                        {
                            Log.Write(LOG_TYPE.BARCODE, code + ";" + MainWindow._helper.SelectedMenu.ToString());
                            return true;
                        }
                        else
                            return false;
                    }
                }
            }
            catch (Exception ex)
            {
                Log.Write(LOG_TYPE.SYSTEM_ERROR, "Fonksiyon: Helper.cs:CheckPhoneBarcode, Hata: " + ex.Message);
                return false;
            }
        }
        #endregion
        #region CheckPopcornBarcode
        /// <summary>
        /// Same flow as the other database checks, but CHECK_POPCORN_BARCODE receives no price, so
        /// Price has no effect on popcorn codes.
        /// </summary>
        private bool CheckPopcornBarcode(string code)
        {
            try
            {
                using (SqlConnection connection = new SqlConnection(Connection.sConnection))
                {
                    connection.Open();
                    using (SqlCommand command = new SqlCommand("CHECK_POPCORN_BARCODE", connection))
                    {
                        command.CommandType = CommandType.StoredProcedure;
                        command.Parameters.Add(new SqlParameter("@iDeviceID", SqlDbType.Int) { Value = MainWindow._fileControl.DeviceId });
                        command.Parameters.Add(new SqlParameter("@sBarcode", SqlDbType.NVarChar, 50) { Value = code });
                        command.Parameters.Add(new SqlParameter("@iResult", SqlDbType.Int) { Direction = ParameterDirection.Output });
                        command.ExecuteNonQuery();
                        if (Convert.ToInt32(command.Parameters["@iResult"].Value) > 0)
                        {
                            Log.Write(LOG_TYPE.BARCODE, code + ";" + MainWindow._helper.SelectedMenu.ToString());
                            return true;
                        }
                        else
                            return false;
                    }
                }
            }
            catch (Exception ex)
            {
                Log.Write(LOG_TYPE.SYSTEM_ERROR, "Fonksiyon: Helper.cs:CheckPopcornBarcode, Hata: " + ex.Message);
                return false;
            }
        }
        #endregion
        #region CheckFotorollBarcode
        /// <summary>
        /// Same flow as CheckFunnyBarcode, calling CHECK_FOTOROLL_BARCODE. Accepted codes are
        /// logged as code;SelectedMenu under BARCODE.
        /// </summary>
        private bool CheckFotorollBarcode(string code, int iPrice)
        {
            try
            {
                using (SqlConnection connection = new SqlConnection(Connection.sConnection))
                {
                    connection.Open();
                    using (SqlCommand command = new SqlCommand("CHECK_FOTOROLL_BARCODE", connection))
                    {
                        command.CommandType = CommandType.StoredProcedure;
                        command.Parameters.Add(new SqlParameter("@iDeviceID", SqlDbType.Int) { Value = MainWindow._fileControl.DeviceId });
                        command.Parameters.Add(new SqlParameter("@sBarcode", SqlDbType.NVarChar, 50) { Value = code });
                        command.Parameters.Add(new SqlParameter("@iPrice", SqlDbType.Int) { Value = iPrice });
                        command.Parameters.Add(new SqlParameter("@iResult", SqlDbType.Int) { Direction = ParameterDirection.Output });
                        command.ExecuteNonQuery();
                        if (Convert.ToInt32(command.Parameters["@iResult"].Value) > 0)
                        {
                            Log.Write(LOG_TYPE.BARCODE, code + ";" + MainWindow._helper.SelectedMenu.ToString());
                            return true;
                        }
                        else
                            return false;
                    }
                }
            }
            catch (Exception ex)
            {
                Log.Write(LOG_TYPE.SYSTEM_ERROR, "Fonksiyon: Helper.cs:CheckFotorollBarcode, Hata: " + ex.Message);
                return false;
            }
        }
        #endregion
        #endregion
    }
}
