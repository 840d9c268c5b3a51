/*
 * Supplies Dutch wording for each kiosk prompt, payment label, email message and button caption
 * through named arguments to the Language base constructor, and contains no other logic. Unlike
 * the Bengali, Chinese and French classes, it translates the product titles as well, for example
 * GRAPPIGE FOTO and FOTOROL. It keeps those titles in uppercase, like the payment buttons CONTANT
 * and CREDITCARD. Anything that reads the titles or captions therefore gets already-cased text
 * from here, because the class applies no casing itself.
 */
namespace Sunshine.Classes.Language {
    /// <summary>
    /// Subclass of Language with only a parameterless constructor, so it can be created with new
    /// Dutch() and needs no further calls before its texts are used.
    /// </summary>
    public class Dutch : Language {
        /// <summary>
        /// Because every argument is named, the base constructor binds each string by key. If
        /// Language gains a new required parameter, this call stops compiling until a Dutch text is
        /// added for it. The two preparing-your-photo arguments hold identical text but are
        /// separate keys, and each product's unavailable message also stands alone. A wording
        /// change must therefore be made on every key that should show it. The apostrophe in foto's
        /// needs no escaping because the literals are double-quoted.
        /// </summary>
        public Dutch() : base(
            scanYourBarcode: "Scan uw barcode",
            popcornIsUnavailableTemporarily: "Popcorn is momenteel niet beschikbaar, probeer het later opnieuw.",
            invalidBarcode: "Ongeldige barcode, probeer het opnieuw.",
            shortBarcode: "Korte barcode, probeer het opnieuw.",
            checkingBarcode: "Barcode wordt gecontroleerd, even geduld aub.",
            biometricPhotoIsUnavailableTemporarily: "Biometrische foto is momenteel niet beschikbaar, probeer het later opnieuw.",
            funnyPhotoIsUnavailableTemporarily: "Grappige foto is momenteel niet beschikbaar, probeer het later opnieuw.",
            photoPrintIsUnavailableTemporarily: "Fotoafdruk is momenteel niet beschikbaar, probeer het later opnieuw.",
            photorollIsUnavailableTemporarily: "Fotorol is momenteel niet beschikbaar, probeer het later opnieuw.",
            plotTemplateSample: "Volg het voorbeeldsjabloon.",
            print: "Afdrukken",
            takePhoto: "Foto maken",
            preparingYourPhoto: "Uw foto wordt voorbereid",
            tryAgain: "Opnieuw proberen",
            touchToUnlock: "Aanraken om te ontgrendelen",
            lookAtTheCamera: "Kijk naar de camera",
            noRefundsWillBeGivenForLabel: "Er worden geen restituties gegeven",
            noExchangeWillBeProvidedForLabel: "Geen wisselgeld beschikbaar",
            totalLabel: "Totaal",
            paidLabel: "Betaald",
            remainingLabel: "Resterend",
            pleaseMakePayments: "Maak alstublieft individuele betalingen gelijk aan het bedrag",
            noteOnlyAcceptsPaperMoney: "Alleen papiergeld wordt geaccepteerd",
            selectCountryToContinue: "Selecteer een land om door te gaan",
            continueWithYourTransactionFromThe: "Vervolg uw transactie vanaf het POS-apparaat.",
            continueButton: "Doorgaan",
            selectDocumentType: "Selecteer documenttype",
            enterBarcode: "Voer barcode in",
            unableToConnectToTheServerPleaseTryLater: "Kan geen verbinding maken met de gateway-server",
            sentInformation: "Informatie invoeren",
            digitalPhotoSentMessage: "Uw digitale foto is verzonden",
            pictureCouldNotBePrintedMessage: "Uw foto kan niet worden afgedrukt vanwege de volgende redenen",
            takeAgainButton: "Opnieuw maken",
            sendMailMessage: "Voer een e-mailadres in om een digitale foto te ontvangen",
            errorEmailCouldNotBeSended: "E-mail kan niet worden verzonden, probeer het opnieuw",
            errorEmailCheckFormatMessage: "E-mailadres heeft niet het juiste formaat",
            anErrorOccurredPleaseContactToMessage: "Er is een fout opgetreden, neem contact op met help@photokiosk.example",
            emailAddressEmptyErrorMessage: "E-mailadres mag niet leeg zijn, probeer het opnieuw",
            funnyPhotoTitle: "GRAPPIGE FOTO",
            passportVisaAndIdPhotoTitle: "PASPOORT, VISA  ID-FOTO",
            photoPrintTitle: "FOTOAFDRUK",
            popcornTitle: "POPCORN",
            photoRollTitle: "FOTOROL",
            quantityLabel: "Aantal",
            selectPrinterQuantity: "Selecteer het aantal afdrukken",
            notInterestedCancelButton: "Ik ben niet geïnteresseerd",
            acceptButton: "Accepteren",
            specialOfferForYou: "Speciale aanbieding voor u",
            digitalPhotoColumn: "Digitale foto",
            sendViaEmailButton: "E-mail verzenden",
            freeButton: "Gratis",
            selectPaymentMethod: "Selecteer betaalmethode",
            cashButton: "CONTANT",
            barcodeButton: "BARCODE",
            cardButton: "CREDITCARD",
            barcodeApiButton: "BARCODE (API)",
            selectATemplateLabel: "Selecteer een sjabloon",
            preparingYourPhotoLabel: "Uw foto wordt voorbereid",
            toReceiveTheDigitalPhotoLabel: "Om een digitale foto te ontvangen",
            uploadImageQRCodeLabel: "Upload een foto door de QR-code op uw mobiele telefoon te scannen",
            biometricPhotoRuleTips: "Regels voor biometrische foto's",
            inactivityMessageBox: "Uw sessie wordt beëindigd wegens inactiviteit. Wilt u doorgaan?"
            ) {}
    }
}
