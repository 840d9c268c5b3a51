/*
 * Defines the English text set for the kiosk by passing one literal per named parameter to the
 * Language base constructor; the class has no fields, methods or overrides of its own. Its
 * argument list uses the same names in the same order as the other language classes, so it can be
 * read side by side with them when adding or checking a key. Product titles and payment buttons
 * are uppercase literals, while prompts and errors use sentence case.
 */
namespace Sunshine.Classes.Language {
    /// <summary>
    /// A Language subtype whose only member is its constructor; every text comes from the arguments
    /// below.
    /// </summary>
    public class English : Language {
        /// <summary>
        /// Named arguments bind each literal to the base parameter of the same name, so the list
        /// reads as a key-to-text table, and a wrong or missing required key is a compile error.
        /// quantityLabel here is the short form Pcs, whereas the sibling classes spell out a word
        /// for quantity, so the label's length varies by language. Strings that end in full stops,
        /// such as the unavailable messages, carry that punctuation inside the literal itself.
        /// </summary>
        public English() : base(
            scanYourBarcode: "Scan your barcode",
            popcornIsUnavailableTemporarily: "The Popcorn is currently unavailable, please try again later.",
            invalidBarcode: "Invalid barcode, please try again.",
            shortBarcode: "Short barcode length, please try again.",
            checkingBarcode: "Checking barcode, please wait.",
            biometricPhotoIsUnavailableTemporarily: "Biometric photo is currently unavailable, please try again later.",
            funnyPhotoIsUnavailableTemporarily: "Funny Photo is currently unavailable, please try again later.",
            photoPrintIsUnavailableTemporarily: "Photo Print is currently unavailable, please try again later.",
            photorollIsUnavailableTemporarily: "Fotoroll is currently unavailable, please try again later.",
            plotTemplateSample: "Please follow the sample template.",
            print: "Print",
            takePhoto: "Take photo",
            preparingYourPhoto: "Preparing your photo",
            tryAgain: "Try again",
            touchToUnlock: "Touch to unlock",
            lookAtTheCamera: "Look at the camera",
            noRefundsWillBeGivenForLabel: "No refunds will be given",
            noExchangeWillBeProvidedForLabel: "No change will be provided",
            totalLabel: "Total",
            paidLabel: "Paid",
            remainingLabel: "Remaining",
            pleaseMakePayments: "Please make individual payments equal to the amount",
            noteOnlyAcceptsPaperMoney: "Only paper money is accepted",
            selectCountryToContinue: "Select a country to proceed",
            continueWithYourTransactionFromThe: "Continue your transaction from the POS device.",
            continueButton: "Continue",
            selectDocumentType: "Select document type",
            enterBarcode: "Enter barcode",
            unableToConnectToTheServerPleaseTryLater: "Could not connect to the gateway server",
            sentInformation: "Enter information",
            digitalPhotoSentMessage: "Your digital photo has been sent",
            pictureCouldNotBePrintedMessage: "Your photo cannot be printed due to the following reasons",
            takeAgainButton: "Take again",
            sendMailMessage: "Enter an email address to receive a digital photo",
            errorEmailCouldNotBeSended: "Email could not be sent, please try again",
            errorEmailCheckFormatMessage: "Email address is not in the correct format",
            anErrorOccurredPleaseContactToMessage: "An error occurred, please contact help@photokiosk.example",
            emailAddressEmptyErrorMessage: "Email address cannot be empty, please try again",
            funnyPhotoTitle: "FUNNY PHOTO",
            passportVisaAndIdPhotoTitle: "PASSPORT, VISA  ID PHOTO",
            photoPrintTitle: "PHOTO PRINT",
            popcornTitle: "POPCORN",
            photoRollTitle: "PHOTOROLL",
            quantityLabel: "Pcs",
            selectPrinterQuantity: "Select the print quantity",
            notInterestedCancelButton: "I'm not interested",
            acceptButton: "Accept",
            specialOfferForYou: "Special offer for you",
            digitalPhotoColumn: "Digital Photo",
            sendViaEmailButton: "Send Email",
            freeButton: "Free",
            selectPaymentMethod: "Select payment method",
            cashButton: "CASH",
            barcodeButton: "BARCODE",
            cardButton: "CREDIT CARD",
            barcodeApiButton: "BARCODE (API)",
            selectATemplateLabel: "Select a template",
            preparingYourPhotoLabel: "Preparing your photo",
            toReceiveTheDigitalPhotoLabel: "To receive a digital photo",
            uploadImageQRCodeLabel: "Upload a photo by scanning the QR code from your mobile phone",
            biometricPhotoRuleTips: "Biometric photo rules",
            inactivityMessageBox: "Your session will be terminated due to inactivity. Do you want to continue?"
        ) { }
    }
}
