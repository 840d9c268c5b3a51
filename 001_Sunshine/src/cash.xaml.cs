using System;
using System.ComponentModel;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using Sunshine.Classes;
using Sunshine.Classes.Money;
using Sunshine.Classes.Money.Classes;

namespace Sunshine
{
    /// <summary>
    /// Interaction logic for Cash.xaml
    /// </summary>
    public partial class Cash : Page
    {
        /// <summary>
        /// Set when a note is accepted and cleared again once the price is reached; it is not reset
        /// when a session stops early.
        /// </summary>
        public bool IsCashAccepted { get; set; } = false;
        private CValidator Validator;
        public bool Running = false;
        /// <summary>
        /// Delay between validator polls; the loop in Open spins on timer1 until this many
        /// milliseconds pass.
        /// </summary>
        private int pollTimer = 250; //ms
        /// <summary>
        /// Each connect routine opens the port at most this many times before giving up and
        /// reporting the validator offline.
        /// </summary>
        private int reconnectionAttempts = 2; //attempts
        /// <summary>
        /// Seconds to wait between connect attempts, converted to milliseconds for
        /// reconnectionTimer.
        /// </summary>
        private int reconnectionInterval = 3; //seconds
        /// <summary>
        /// Volatile because ConnectToValidatorThreaded sets it from another thread while Open spins
        /// on it.
        /// </summary>
        public volatile bool Connected = false;
        /// <summary>
        /// Set by the threaded reconnect when it gives up; Open then leaves the poll loop without
        /// closing the port.
        /// </summary>
        private volatile bool ConnectionFail = false;
        private Thread ConnectionThread;
        private System.Windows.Forms.Timer reconnectionTimer = new System.Windows.Forms.Timer();
        private System.Windows.Forms.Timer timer1 = new System.Windows.Forms.Timer();
        BackgroundWorker worker;
        /// <summary>
        /// The first Open call only connects and resets the validator without polling; later calls
        /// play the payment sound and poll for notes.
        /// </summary>
        private bool isFirst;
        public Cash()
        {
            InitializeComponent();
            worker = new BackgroundWorker();
            worker.DoWork += Open;

            timer1.Interval = pollTimer;
            timer1.Enabled = false;

            Validator = new CValidator();

            reconnectionTimer.Tick += new System.EventHandler(reconnectionTimer_Tick);
            timer1.Tick += new System.EventHandler(timer1_Tick);
            this.isFirst = true;
        }

        /// <summary>
        /// Disarming the timer is the whole job: Open waits for Enabled to go false to end one poll
        /// interval.
        /// </summary>
        private void timer1_Tick(object sender, System.EventArgs e)
        {
            timer1.Enabled = false;
        }

        /// <summary>
        /// Ends the wait between connection attempts, which loops while the timer is still enabled.
        /// </summary>
        private void reconnectionTimer_Tick(object sender, System.EventArgs e)
        {
            if (sender is System.Windows.Forms.Timer)
            {
                System.Windows.Forms.Timer t = sender as System.Windows.Forms.Timer;
                t.Enabled = false;
            }
        }

        /// <summary>
        /// Labels are set here rather than in the constructor so a language change shows on the
        /// next visit.
        /// </summary>
        public void Run()
        {
            CashInfo1.Text = MainWindow._language.CashInfo1;
            CashInfo2.Text = MainWindow._language.CashInfo2;
            CashInfo3.Text = MainWindow._language.CashInfo3;
            CashInfo4.Text = MainWindow._language.CashInfo4;

            CashTotal.Text = MainWindow._language.CashTotal;
            CashPaid.Text = MainWindow._language.CashPaid;
            CashRemain.Text = MainWindow._language.CashRemain;

            worker.RunWorkerAsync();
        }

        public void Stop()
        {
            this.Running = false;
        }

        /// <summary>
        /// Runs on the worker thread but marshals the whole session onto the UI thread, so the poll
        /// loop keeps the UI alive only through DoEvents.
        /// </summary>
        private void Open(object sender, DoWorkEventArgs e)
        {
            if (!this.isFirst) Player.Payment();

            this.Dispatcher.Invoke(() =>
            {
                Global.ComPort = MainWindow._fileControl.ValidatorCom;
                Global.SSPAddress = MainWindow._fileControl.Validatorssp;

                //Connect to note validator
                this.Validator.CommandStructure.ComPort = Global.ComPort;
                this.Validator.CommandStructure.SSPAddress = Global.SSPAddress;
                this.Validator.CommandStructure.Timeout = 3000;
                // If connection fails, Running stays at its prior value; on a later visit a true
                // value from an earlier session would start polling an unconnected validator.
                if (ConnectToValidator())
                {
                    if (this.isFirst)
                    {
                        this.Validator.Reset();

                        // The first run is a warm-up: the validator is reset and the loop below is
                        // skipped.
                        this.Running = false;
                        this.isFirst = false;
                    }
                    else this.Running = true;
                    
                }

                while (Running)
                {
                    if (!this.Validator.DoPoll())
                    {
                        // A failed poll starts a background reconnect and pumps messages until it
                        // either connects or sets ConnectionFail.
                        this.Connected = false;
                        this.ConnectionFail = false;
                        this.ConnectionThread = new Thread(new ThreadStart(ConnectToValidatorThreaded));
                        this.ConnectionThread.Start();

                        while (!this.Connected)
                        {
                            if (this.ConnectionFail)
                            {
                                return;
                            }

                            System.Windows.Forms.Application.DoEvents();
                        }
                    }
                    
                    // The last note value is added every tick and then zeroed, so each note is
                    // counted once; zero adds nothing.
                    PaidVal += this.Validator.GetLastNoteVal();
                    if (this.Validator.GetLastNoteVal() > 0)
                    {
                        Log.Write(LOG_TYPE.MONEY, this.Validator.GetLastNoteVal().ToString() + MainWindow._fileControl.Currency + ";" + MainWindow._helper.SelectedMenu.ToString());
                        // Inserting a note refills the screen timeout.
                        MainWindow._fileControl.RemainingTime = MainWindow._fileControl.WaitingTime;
                        this.IsCashAccepted = true;
                    }
                    this.Validator.SetLastNoteVal(0);

                    //If user paid this works
                    if (PaidVal >= MainWindow._helper.Price && PaidVal != 0)
                    {
                        this.IsCashAccepted = false;

                        if (MainWindow._helper.SelectedMenu == (int)SELECTED.Funny) MainWindow._helper.Open(Sunshine.Classes.MENU.CAMERA, true, true, "", false);
                        if (MainWindow._helper.SelectedMenu == (int)SELECTED.Biometric) MainWindow._helper.Open(Sunshine.Classes.MENU.RULE, true, true, "", false);
                        if (MainWindow._helper.SelectedMenu == (int)SELECTED.Phone) MainWindow._helper.Open(Sunshine.Classes.MENU.QR, true, true, "", false);
                        // Menu 4 goes on as menu 1 after logging the amount separately, and the
                        // camera is loaded by hand.
                        if (MainWindow._helper.SelectedMenu == (int)SELECTED.Popcorn)
                        {
                            Log.Write(LOG_TYPE.POPCORNMONEY, PaidVal.ToString() + MainWindow._fileControl.Currency);
                            MainWindow._helper.SelectedMenu = (int)SELECTED.Funny;
                            MainWindow._helper.Open(Sunshine.Classes.MENU.CAMERA, true, true, "", false);
                            MainWindow._camera.Load();
                        }
                        if (MainWindow._helper.SelectedMenu == (int)SELECTED.Fotoroll) MainWindow._helper.Open(Sunshine.Classes.MENU.CAMERA, true, true, "", false);
                        // Overpaying is allowed; any excess stays in PaidVal and Remaining shows a
                        // negative value.
                        Running = false;
                    }

                    this.Update();
                    timer1.Enabled = true;
                    // Busy wait for one pollTimer interval; Sleep(1) keeps the CPU use down while
                    // DoEvents lets the timer tick.
                    while (timer1.Enabled)
                    {
                        System.Windows.Forms.Application.DoEvents();
                        System.Threading.Thread.Sleep(1);
                    }
                }

                this.Validator.SSPComms.CloseComPort();
            });
        }

        /// <summary>
        /// Sets Connected and the validator icon, and on every failure sends the visitor back to
        /// the main menu.
        /// </summary>
        private bool ConnectToValidator()
        {
            try
            {
                this.reconnectionTimer.Interval = this.reconnectionInterval * 1000;
                //Try to connect to the note validator the number of times specified in reconnectionAttempts
                for (int attempts = 0; attempts < this.reconnectionAttempts; attempts++)
                {
                    this.reconnectionTimer.Enabled = true; //The reconnection time is based on this timer ticking so start it

                    // The port may still be open from an earlier attempt or session.
                    this.Validator.SSPComms.CloseComPort(); //Close the port just to make sure it's closed

                    //Encryption is initialised as off when a port is opened so tell the SSP class
                    this.Validator.CommandStructure.EncryptionStatus = false;

                    //Open the port and try to negotiate encryption keys
                    if (this.Validator.OpenComPort() && this.Validator.NegotiateKeys())
                    {
                        this.Validator.CommandStructure.EncryptionStatus = true; //Tell the SSP class encryption has been negotiated

                        //SSP Version 6 is the first that supports encryption so must set the version to 6    
                        //FindMaxProtocolVersion takes the validators max protocol version and sets the SSP host to the same version
                        //This is so it supports all features of the validator
                        byte maxPVersion = this.FindMaxProtocolVersion();

                        //If the validator is old and doesn't support encryption then we must give an error as the software requires encryption
                        if (maxPVersion >= 6)
                        {
                            this.Validator.SetProtocolVersion(maxPVersion);
                        }
                        else
                        {
                            this.Connected = false;

                            MainWindow._helper.Open(Sunshine.Classes.MENU.MENU, true, false, "", false);
                            MainWindow._validatorIcon.Source = MainWindow._fileControl.RedValidator;
                            return false;
                        }

                        this.Validator.ValidatorSetupRequest();
                        this.Validator.GetSerialNumber();
                        //Sets the inhibits on the validator so only certain notes can be accepted
                        if (!this.IsUnitTypeSupported(this.Validator.UnitType))
                        {
                            this.Connected = false;

                            MainWindow._helper.Open(Sunshine.Classes.MENU.MENU, true, false, "", false);
                            MainWindow._validatorIcon.Source = MainWindow._fileControl.RedValidator;
                            return false;
                        }

                        this.Validator.SetInhibits();

                        //Enables the validator so we can start stacking bank notes
                        this.Validator.EnableValidator();
                        MainWindow._validatorIcon.Source = MainWindow._fileControl.GreenValidator;
                        this.Connected = true;
                        return true;
                    }

                    //Wait until the reconnectionTimer's interval time has passed or it has been disabled
                    while (this.reconnectionTimer.Enabled) System.Windows.Forms.Application.DoEvents();
                }

                //If we fail to connect then we must show an error so we know that the validator is offline
                this.Connected = false;
                MainWindow._helper.Open(Sunshine.Classes.MENU.MENU, true, false, "", false);
                MainWindow._validatorIcon.Source = MainWindow._fileControl.RedValidator;
                Log.SendTelegram(MainWindow._fileControl.DeviceName, "Para sayma makinesine bağlanılamadı.");
                return false;
            }
            catch (Exception ex)
            {
                Log.Write(LOG_TYPE.VALIDATOR_ERROR, "Fonksiyon: Cash.cs:ConnectToValidator, Hata: " + ex.Message);
                Log.SendTelegram(MainWindow._fileControl.DeviceName, "Para sayma makinesine bağlanılamadı.");
                Log.SendTelegram(MainWindow._fileControl.DeviceName, "Fonksiyon: Cash.cs:ConnectToValidator, Hata: " + ex.Message);
                return false;
            }
        }

        //Threaded function to connect to the validator, that doesn't directly change the state of the form
        private void ConnectToValidatorThreaded()
        {
            try
            {
                this.reconnectionTimer.Interval = this.reconnectionInterval * 1000;
                //Try to connect to the note validator the number of times specified in reconnectionAttempts
                for (int attempts = 0; attempts < this.reconnectionAttempts; attempts++)
                {
                    this.reconnectionTimer.Enabled = true; //The reconnection time is based on this timer ticking so start it
                    this.Validator.SSPComms.CloseComPort(); //Close the port just to make sure it's closed

                    //Encryption is initialised as off when a port is opened so tell the SSP class
                    this.Validator.CommandStructure.EncryptionStatus = false;

                    //Open the port and try to negotiate encryption keys
                    if (this.Validator.OpenComPort() && this.Validator.NegotiateKeys())
                    {
                        this.Validator.CommandStructure.EncryptionStatus = true; //Tell the SSP class encryption has been negotiated

                        //SSP Version 6 is the first that supports encryption so must set the version to 6    
                        //FindMaxProtocolVersion takes the validators max protocol version and sets the SSP host to the same version
                        //This is so it supports all features of the validator
                        byte maxPVersion = this.FindMaxProtocolVersion();

                        //If the validator is old and doesn't support encryption then we must give an error as the software requires encryption
                        if (maxPVersion >= 6)
                        {
                            this.Validator.SetProtocolVersion(maxPVersion);
                        }
                        else
                        {
                            this.Connected = false;
                            this.ConnectionFail = true;
                            return;
                        }

                        //Sets the inhibits on the validator so only certain notes can be accepted
                        this.Validator.ValidatorSetupRequest();
                        this.Validator.SetInhibits();

                        //Enables the validator so we can start stacking bank notes
                        this.Validator.EnableValidator();

                        this.Connected = true;
                        return;
                    }

                    //Wait until the reconnectionTimer's interval time has passed or it has been disabled
                    while (this.reconnectionTimer.Enabled) System.Windows.Forms.Application.DoEvents();
                }

                //If we fail to connect then we must show an error so we know that the validator is offline
                this.Connected = false;
                this.ConnectionFail = true;
            }
            catch (Exception ex)
            {
                // Any exception ends the reconnect wait in Open.
                this.ConnectionFail = true;
                Log.Write(LOG_TYPE.VALIDATOR_ERROR, "Fonksiyon: Cash.cs:ConnectToValidatorThreaded, Hata: " + ex.Message);
                Log.SendTelegram(MainWindow._fileControl.DeviceName, "Para sayma makinesine bağlanılamadı.");
                Log.SendTelegram(MainWindow._fileControl.DeviceName, "Fonksiyon: Cash.cs:ConnectToValidatorThreaded, Hata: " + ex.Message);
            }
        }


        bool IsUnitTypeSupported(char type)
        {
            if (type == 0x00) return true;
            else return false;
        }

        //Finds the max protocol version that the validator supports
        byte FindMaxProtocolVersion()
        {
            //Start at the lowest protocol version that supports encryption
            byte version = 0x06;
            while (true)
            {
                //Set the protocol version and if it fails it sets it to the max protocol that the validator supports
                this.Validator.SetProtocolVersion(version);

                //If the validator couldn't set the version then return the version before the fail
                if (this.Validator.CommandStructure.ResponseData[0] == 0xF8)
                    return (byte)--version;

                //Iterate to the next version
                version++;

                //No validator can be above version 20, just return the lowest possible version
                if (version > 20) return 0x06;
            }
        }

        /// <summary>
        /// Whole currency units added over the session; it is never reset in this class, so a later
        /// session starts from the old total.
        /// </summary>
        public int PaidVal = 0;

        private void Update()
        {
            Price.Text = MainWindow._fileControl.Currency + " " + MainWindow._helper.Price.ToString();
            Paid.Text = MainWindow._fileControl.Currency + " " + PaidVal.ToString();
            // Negative when the visitor has paid more than the price.
            Remaining.Text = MainWindow._fileControl.Currency + " " + (MainWindow._helper.Price - PaidVal).ToString();
        }
    }
}
