using Sunshine.Classes.PopcornManage;

namespace Sunshine.Classes.Language
{
    /// <summary>
    /// Holds every on-screen text for one display language. Each language is a subclass that passes
    /// its strings to the base constructor, so all languages expose the same property set.
    /// </summary>
    public class Language
    {
        /// <summary>
        /// Every property has a public setter, so a text can be replaced after construction.
        /// Properties are never checked for null or empty here.
        /// </summary>
        public string BarcodeInfo { get; set; }
        public string PopcornNotConnected { get; set; }
        public string InvalidBarcode { get; set; }
        public string ShortBarcode { get; set; }
        public string CheckingBarcode { get; set; }
        public string BiometricNotConnected { get; set; }
        public string FunnyNotConnected { get; set; }
        public string PhoneNotConnected { get; set; }
        public string FotorollNotConnected { get; set; }
        public string CameraTheme { get; set; }
        public string CameraTakePrint { get; set; }
        public string TakePhoto { get; set; }
        public string PhotoReady { get; set; }
        public string CameraTryAgain { get; set; }
        public string ThemeLockTouch { get; set; }
        public string LookCamera { get; set; }
        /// <summary>
        /// The seven cash texts are filled from seven consecutive constructor arguments, CashInfo1
        /// through CashInfo4 with Total, Paid and Remain in between. Keep their relative order in
        /// every subclass.
        /// </summary>
        public string CashInfo1 { get; set; }
        public string CashInfo2 { get; set; }
        public string CashTotal { get; set; }
        public string CashPaid { get; set; }
        public string CashRemain { get; set; }
        public string CashInfo3 { get; set; }
        public string CashInfo4 { get; set; }
        public string SelectionCountry { get; set; }
        public string ContinueWithPos { get; set; }
        public string CardContinue { get; set; }
        public string SelectionDocument { get; set; }
        public string GatewayInfo { get; set; }
        public string GatewayErrorInfo { get; set; }
        public string AlphaInfo { get; set; }
        public string AlphaSendInfo { get; set; }
        public string InvalidInfo { get; set; }
        public string InvalidRepeat { get; set; }
        public string MailInfo { get; set; }
        public string MailError1 { get; set; }
        public string MailError2 { get; set; }
        public string MailError3 { get; set; }
        public string MailError4 { get; set; }
        /// <summary>
        /// Menu1 to Menu5 receive the main menu labels. Several languages pass the same
        /// untranslated capitals here, so labels can match across languages.
        /// </summary>
        public string Menu1 { get; set; }
        public string Menu2 { get; set; }
        public string Menu3 { get; set; }
        public string Menu4 { get; set; }
        public string Menu5 { get; set; }
        public string Count { get; set; }
        public string SelectionCount { get; set; }
        public string PaperReject { get; set; }
        public string PaperAccept { get; set; }
        public string PaperInfo { get; set; }
        public string PaperInfo2 { get; set; }
        public string PaperSendMail { get; set; }
        public string PaperFree { get; set; }
        /// <summary>
        /// PaymentInfo and Payment1 to Payment4 come from arguments, but Payment5 never does. It is
        /// set in the constructor body.
        /// </summary>
        public string PaymentInfo { get; set; }
        public string Payment1 { get; set; }
        public string Payment2 { get; set; }
        public string Payment3 { get; set; }
        public string Payment4 { get; set; }
        public string Payment5 { get; set; }
        public string PreviewInfo { get; set; }
        public string PrinterInfo { get; set; }
        public string PrinterSendMail { get; set; }
        public string QRInfo { get; set; }
        public string RuleInfo { get; set; }
        public string WaitInfo { get; set; }


        /// <summary>
        /// Takes 62 strings that are assigned purely by position. Every parameter is a string, so
        /// swapping two arguments still compiles and shows the wrong text in the wrong place. A new
        /// text must be added to this list and to every subclass at the same index. For example, a
        /// subclass passing 61 strings fails to compile, but one passing 62 in a shifted order does
        /// not.
        /// </summary>
        public Language(string _barcodeInfo, string _popcornNotConnected, string _invalidBarcode, string _shortBarcode,
            string _checkingBarcode, string _biometricNotConnected, string _funnyNotConnected, string _phoneNotConnected, string _fotorollNotConnected,
            string _cameraTheme, string _cameraTakePrint, string _takePhoto, string _photoReady, string _cameraTryAgain,
            string _themeLockTouch, string _lookCamera,
            string _cashInfo1, string _cashInfo2, string _cashTotal, string _cashPaid, string _cashRemain, string _cashInfo3, string _cashInfo4,
            string _selectionCountry, string _continueWithPos, string _cardContinue, string _selectionDocument,
            string _gatewayInfo, string _gatewayErrorInfo, string _alphaInfo, string _alphaSendInfo, string _invalidInfo, string _invalidRepeat, string _mailInfo,
            string _mailError1, string _mailError2, string _mailError3, string _mailError4,
            string _menu1, string _menu2, string _menu3, string _menu4, string _menu5,
            string _count, string _selectionCount,
            string _paperReject, string _paperAccept, string _paperInfo, string _paperInfo2, string _paperSendMail, string _paperFree,
            string _paymentInfo, string _payment1, string _payment2, string _payment3, string _payment4,
            string _previewInfo, string _printerInfo, string _printerSendMail,
            string _qrInfo, string _ruleInfo, string _waitInfo)
        {
            // Assignment order only mirrors the parameter list. No property depends on another, so
            // these lines can be reordered freely.
            this.BarcodeInfo = _barcodeInfo;
            this.PopcornNotConnected = _popcornNotConnected;
            this.InvalidBarcode = _invalidBarcode;
            this.ShortBarcode = _shortBarcode;
            this.CheckingBarcode = _checkingBarcode;
            this.BiometricNotConnected = _biometricNotConnected;
            this.FunnyNotConnected = _funnyNotConnected;
            this.PhoneNotConnected = _phoneNotConnected;
                        this.FotorollNotConnected = _fotorollNotConnected;

            this.CameraTheme = _cameraTheme;
            this.CameraTakePrint = _cameraTakePrint;
            this.TakePhoto = _takePhoto;
            this.PhotoReady = _photoReady;
            this.CameraTryAgain = _cameraTryAgain;
            this.ThemeLockTouch = _themeLockTouch;
            this.LookCamera = _lookCamera;

            this.CashInfo1 = _cashInfo1;
            this.CashInfo2 = _cashInfo2;
            this.CashTotal = _cashTotal;
            this.CashPaid = _cashPaid;
            this.CashRemain = _cashRemain;
            this.CashInfo3 = _cashInfo3;
            this.CashInfo4 = _cashInfo4;

            this.SelectionCountry = _selectionCountry;
            this.ContinueWithPos = _continueWithPos;
            this.CardContinue = _cardContinue;
            this.SelectionDocument = _selectionDocument;

            this.GatewayInfo = _gatewayInfo;
            this.GatewayErrorInfo = _gatewayErrorInfo;
            this.AlphaInfo = _alphaInfo;
            this.AlphaSendInfo = _alphaSendInfo;
            this.InvalidInfo = _invalidInfo;
            this.InvalidRepeat = _invalidRepeat;
            this.MailInfo = _mailInfo;

            this.MailError1 = _mailError1;
            this.MailError2 = _mailError2;
            this.MailError3 = _mailError3;
            this.MailError4 = _mailError4;

            this.Menu1 = _menu1;
            this.Menu2 = _menu2;
            this.Menu3 = _menu3;
            this.Menu4 = _menu4;
            this.Menu5 = _menu5;

            this.Count = _count;
            this.SelectionCount = _selectionCount;

            this.PaperReject = _paperReject;
            this.PaperAccept = _paperAccept;
            this.PaperInfo = _paperInfo;
            this.PaperInfo2 = _paperInfo2;
            this.PaperSendMail = _paperSendMail;
            this.PaperFree = _paperFree;

            this.PaymentInfo = _paymentInfo;
            this.Payment1 = _payment1;
            this.Payment2 = _payment2;
            this.Payment3 = _payment3;
            this.Payment4 = _payment4;
            // Payment5 is fixed to the same literal for every language and has no matching
            // parameter. A subclass cannot change it through the constructor, only by setting the
            // property afterwards.
            this.Payment5 = "FREEPASS";

            this.PreviewInfo = _previewInfo;
            this.PrinterInfo = _printerInfo;
            this.PrinterSendMail = _printerSendMail;
            this.QRInfo = _qrInfo;
            this.RuleInfo = _ruleInfo;
            this.WaitInfo = _waitInfo;
        }
    }
}
