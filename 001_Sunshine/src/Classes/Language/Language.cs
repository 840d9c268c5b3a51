/*
 * Holds one complete set of user-facing kiosk texts for a single language. The only constructor
 * takes every text as a positional string parameter and copies it into a public read-write
 * property. Subclasses such as German or Spanish exist only to supply their strings to this
 * constructor. All properties are plain auto-properties, so nothing is computed on access, and
 * after construction any caller can read or overwrite a text.
 */
namespace Sunshine.Classes.Language
{
    /// <summary>
    /// The class is not abstract, so it can also be created directly with any 62 strings. It has no
    /// parameterless constructor, so every subclass must call the one below.
    /// </summary>
    public class Language
    {
        /// <summary>
        /// There are 63 properties but only 62 parameters. Property names often differ from
        /// parameter names, so the assignments in the constructor are the only record of which
        /// message each property holds.
        /// </summary>
        public string BarcodeInfo { get; set; }
        public string PopcornNotConnected { get; set; }
        public string InvalidBarcode { get; set; }
        public string ShortBarcode { get; set; }
        public string CheckingBarcode { get; set; }
        public string BiometricNotConnected { get; set; }
        public string FunnyNotConnected { get; set; }
        /// <summary>
        /// PhoneNotConnected receives the eighth argument, the photo-print-unavailable message.
        /// </summary>
        public string PhoneNotConnected { get; set; }
        public string FotorollNotConnected { get; set; }
        /// <summary>
        /// CameraTheme through LookCamera receive parameters 10 to 16: the template hint, the print
        /// and capture buttons, the preparing message, retry, unlock and the look-at-camera text.
        /// </summary>
        public string CameraTheme { get; set; }
        public string CameraTakePrint { get; set; }
        public string TakePhoto { get; set; }
        public string PhotoReady { get; set; }
        public string CameraTryAgain { get; set; }
        public string ThemeLockTouch { get; set; }
        public string LookCamera { get; set; }
        /// <summary>
        /// CashInfo1 and CashInfo2 come from the no-refund and no-change parameters, and CashInfo3
        /// and CashInfo4 come from the exact-payment and banknotes-only ones. The three total, paid
        /// and remaining labels are assigned between the two pairs.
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
        /// <summary>
        /// GatewayInfo holds the enter-barcode prompt (argument 28), and GatewayErrorInfo holds the
        /// cannot-reach-server message (argument 29).
        /// </summary>
        public string GatewayInfo { get; set; }
        public string GatewayErrorInfo { get; set; }
        public string AlphaInfo { get; set; }
        public string AlphaSendInfo { get; set; }
        public string InvalidInfo { get; set; }
        public string InvalidRepeat { get; set; }
        public string MailInfo { get; set; }
        /// <summary>
        /// MailError1 to MailError4 are, in order: send failed, wrong format, general error with
        /// contact text, and empty address.
        /// </summary>
        public string MailError1 { get; set; }
        public string MailError2 { get; set; }
        public string MailError3 { get; set; }
        public string MailError4 { get; set; }
        /// <summary>
        /// Menu1 to Menu5 are the funny photo, passport/visa/ID, photo print, popcorn and photoroll
        /// titles. Most subclasses pass these in English capitals.
        /// </summary>
        public string Menu1 { get; set; }
        public string Menu2 { get; set; }
        public string Menu3 { get; set; }
        public string Menu4 { get; set; }
        public string Menu5 { get; set; }
        /// <summary>
        /// Count holds the quantity label and SelectionCount holds the prompt to choose how many
        /// prints, from arguments 44 and 45.
        /// </summary>
        public string Count { get; set; }
        public string SelectionCount { get; set; }
        public string PaperReject { get; set; }
        public string PaperAccept { get; set; }
        public string PaperInfo { get; set; }
        public string PaperInfo2 { get; set; }
        public string PaperSendMail { get; set; }
        public string PaperFree { get; set; }
        /// <summary>
        /// PaymentInfo and Payment1 to Payment4 come from arguments 52 to 56: the prompt, then the
        /// cash, barcode, card and API barcode buttons.
        /// </summary>
        public string PaymentInfo { get; set; }
        public string Payment1 { get; set; }
        public string Payment2 { get; set; }
        public string Payment3 { get; set; }
        public string Payment4 { get; set; }
        /// <summary>
        /// Payment5 is the only property with no matching constructor parameter.
        /// </summary>
        public string Payment5 { get; set; }
        public string PreviewInfo { get; set; }
        public string PrinterInfo { get; set; }
        public string PrinterSendMail { get; set; }
        public string QRInfo { get; set; }
        public string RuleInfo { get; set; }
        public string WaitInfo { get; set; }


        /// <summary>
        /// Takes 62 strings with no defaults, checks or overloads. A null or empty argument is
        /// stored as it is, and because every parameter is a string, swapped arguments compile
        /// silently. For example, German passes its preparing-photo phrase as argument 13 and again
        /// as argument 58, so PhotoReady and PrinterInfo end up holding equal text.
        /// </summary>
        public Language(string scanYourBarcode, string popcornIsUnavailableTemporarily, string invalidBarcode, string shortBarcode,
            string checkingBarcode, string biometricPhotoIsUnavailableTemporarily, string funnyPhotoIsUnavailableTemporarily, string photoPrintIsUnavailableTemporarily, string photorollIsUnavailableTemporarily,
            string plotTemplateSample, string print, string takePhoto, string preparingYourPhoto, string tryAgain,
            string touchToUnlock, string lookAtTheCamera,
            string noRefundsWillBeGivenForLabel, string noExchangeWillBeProvidedForLabel, string totalLabel, string paidLabel, string remainingLabel, string pleaseMakePayments, string noteOnlyAcceptsPaperMoney,
            string selectCountryToContinue, string continueWithYourTransactionFromThe, string continueButton, string selectDocumentType,
            string enterBarcode, string unableToConnectToTheServerPleaseTryLater, string sentInformation, string digitalPhotoSentMessage, string pictureCouldNotBePrintedMessage, string takeAgainButton, string sendMailMessage,
            string errorEmailCouldNotBeSended, string errorEmailCheckFormatMessage, string anErrorOccurredPleaseContactToMessage, string emailAddressEmptyErrorMessage,
            string funnyPhotoTitle, string passportVisaAndIdPhotoTitle, string photoPrintTitle, string popcornTitle, string photoRollTitle,
            string quantityLabel, string selectPrinterQuantity,
            string notInterestedCancelButton, string acceptButton, string specialOfferForYou, string digitalPhotoColumn, string sendViaEmailButton, string freeButton,
            string selectPaymentMethod, string cashButton, string barcodeButton, string cardButton, string barcodeApiButton,
            string selectATemplateLabel, string preparingYourPhotoLabel, string toReceiveTheDigitalPhotoLabel,
            string uploadImageQRCodeLabel, string biometricPhotoRuleTips, string inactivityMessageBox)
        {
            // Each assignment is independent of the others, so their order has no effect on the
            // final state.
            this.BarcodeInfo = scanYourBarcode;
            this.PopcornNotConnected = popcornIsUnavailableTemporarily;
            this.InvalidBarcode = invalidBarcode;
            this.ShortBarcode = shortBarcode;
            this.CheckingBarcode = checkingBarcode;
            this.BiometricNotConnected = biometricPhotoIsUnavailableTemporarily;
            this.FunnyNotConnected = funnyPhotoIsUnavailableTemporarily;
            this.PhoneNotConnected = photoPrintIsUnavailableTemporarily;
                        this.FotorollNotConnected = photorollIsUnavailableTemporarily;

            this.CameraTheme = plotTemplateSample;
            this.CameraTakePrint = print;
            this.TakePhoto = takePhoto;
            this.PhotoReady = preparingYourPhoto;
            this.CameraTryAgain = tryAgain;
            this.ThemeLockTouch = touchToUnlock;
            this.LookCamera = lookAtTheCamera;

            this.CashInfo1 = noRefundsWillBeGivenForLabel;
            this.CashInfo2 = noExchangeWillBeProvidedForLabel;
            this.CashTotal = totalLabel;
            this.CashPaid = paidLabel;
            this.CashRemain = remainingLabel;
            this.CashInfo3 = pleaseMakePayments;
            this.CashInfo4 = noteOnlyAcceptsPaperMoney;

            this.SelectionCountry = selectCountryToContinue;
            this.ContinueWithPos = continueWithYourTransactionFromThe;
            this.CardContinue = continueButton;
            this.SelectionDocument = selectDocumentType;

            this.GatewayInfo = enterBarcode;
            this.GatewayErrorInfo = unableToConnectToTheServerPleaseTryLater;
            this.AlphaInfo = sentInformation;
            this.AlphaSendInfo = digitalPhotoSentMessage;
            this.InvalidInfo = pictureCouldNotBePrintedMessage;
            this.InvalidRepeat = takeAgainButton;
            this.MailInfo = sendMailMessage;

            this.MailError1 = errorEmailCouldNotBeSended;
            this.MailError2 = errorEmailCheckFormatMessage;
            this.MailError3 = anErrorOccurredPleaseContactToMessage;
            this.MailError4 = emailAddressEmptyErrorMessage;

            this.Menu1 = funnyPhotoTitle;
            this.Menu2 = passportVisaAndIdPhotoTitle;
            this.Menu3 = photoPrintTitle;
            this.Menu4 = popcornTitle;
            this.Menu5 = photoRollTitle;

            this.Count = quantityLabel;
            this.SelectionCount = selectPrinterQuantity;

            this.PaperReject = notInterestedCancelButton;
            this.PaperAccept = acceptButton;
            this.PaperInfo = specialOfferForYou;
            this.PaperInfo2 = digitalPhotoColumn;
            this.PaperSendMail = sendViaEmailButton;
            this.PaperFree = freeButton;

            this.PaymentInfo = selectPaymentMethod;
            this.Payment1 = cashButton;
            this.Payment2 = barcodeButton;
            this.Payment3 = cardButton;
            this.Payment4 = barcodeApiButton;
            // This is a fixed literal that no subclass argument can change. Every language
            // therefore shows the same Payment5 text, and editing it here changes all languages at
            // once.
            this.Payment5 = "FREEPASS";

            this.PreviewInfo = selectATemplateLabel;
            this.PrinterInfo = preparingYourPhotoLabel;
            this.PrinterSendMail = toReceiveTheDigitalPhotoLabel;
            this.QRInfo = uploadImageQRCodeLabel;
            this.RuleInfo = biometricPhotoRuleTips;
            // WaitInfo takes the last parameter, the inactivity prompt that asks whether to
            // continue the session.
            this.WaitInfo = inactivityMessageBox;
        }
    }
}
