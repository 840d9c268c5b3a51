/*
 * Supplies the French wording for the kiosk prompts, error messages and payment captions by naming
 * each string in a call to the Language base constructor, with no other code in the class. The
 * payment buttons are translated and uppercased, such as ESPÈCES and CARTE DE CRÉDIT, while
 * product titles like PHOTO PRINT and POPCORN stay in English. Accented characters are written
 * directly in the literals, so the source file's encoding must preserve them for the text to
 * appear correctly.
 */
namespace Sunshine.Classes.Language {
    /// <summary>
    /// Extends Language with only a parameterless constructor, so all stored texts and any behavior
    /// come from the base class once construction finishes.
    /// </summary>
    public class Francais : Language {
        /// <summary>
        /// Each argument is bound by name, so a base parameter that is renamed or newly required
        /// breaks this call at compile time until it is updated here. Apostrophes in words like
        /// n'est and l'adresse sit inside double-quoted literals and need no escaping.
        /// notInterestedCancelButton holds both gendered forms separated by a slash, so it is one
        /// string, not two options. Many texts run longer than their English counterparts, for
        /// example the photo print unavailable message.
        /// </summary>
        public Francais() : base(
            scanYourBarcode: "Scannez votre code-barres",
            popcornIsUnavailableTemporarily: "Le Popcorn n'est actuellement pas disponible, veuillez réessayer ultérieurement.",
            invalidBarcode: "Code-barres invalide, veuillez réessayer.",
            shortBarcode: "Longueur du code-barres trop courte, veuillez réessayer.",
            checkingBarcode: "Vérification du code-barres, veuillez patienter.",
            biometricPhotoIsUnavailableTemporarily: "La photo biométrique n'est actuellement pas disponible, veuillez réessayer ultérieurement.",
            funnyPhotoIsUnavailableTemporarily: "La Photo Amusante n'est actuellement pas disponible, veuillez réessayer ultérieurement.",
            photoPrintIsUnavailableTemporarily: "L'Impression de Photo n'est actuellement pas disponible, veuillez réessayer ultérieurement.",
            photorollIsUnavailableTemporarily: "Le Fotoroll n'est actuellement pas disponible, veuillez réessayer ultérieurement.",
            plotTemplateSample: "Veuillez suivre le modèle d'exemple.",
            print: "Imprimer",
            takePhoto: "Prendre une photo",
            preparingYourPhoto: "Préparation de votre photo",
            tryAgain: "Réessayer",
            touchToUnlock: "Appuyez pour déverrouiller",
            lookAtTheCamera: "Regardez l'appareil photo",
            noRefundsWillBeGivenForLabel: "Aucun remboursement ne sera effectué",
            noExchangeWillBeProvidedForLabel: "Pas de monnaie rendue",
            totalLabel: "Total",
            paidLabel: "Payé",
            remainingLabel: "Restant",
            pleaseMakePayments: "Veuillez effectuer des paiements individuels équivalents au montant",
            noteOnlyAcceptsPaperMoney: "Seuls les billets sont acceptés",
            selectCountryToContinue: "Sélectionnez un pays pour continuer",
            continueWithYourTransactionFromThe: "Continuez votre transaction à partir de l'appareil POS.",
            continueButton: "Continuer",
            selectDocumentType: "Sélectionnez le type de document",
            enterBarcode: "Saisissez le code-barres",
            unableToConnectToTheServerPleaseTryLater: "Impossible de se connecter au serveur de la passerelle",
            sentInformation: "Saisissez les informations",
            digitalPhotoSentMessage: "Votre photo numérique a été envoyée",
            pictureCouldNotBePrintedMessage: "Votre photo ne peut pas être imprimée pour les raisons suivantes",
            takeAgainButton: "Reprendre",
            sendMailMessage: "Saisissez une adresse e-mail pour recevoir une photo numérique",
            errorEmailCouldNotBeSended: "Impossible d'envoyer l'e-mail, veuillez réessayer",
            errorEmailCheckFormatMessage: "L'adresse e-mail n'est pas au bon format",
            anErrorOccurredPleaseContactToMessage: "Une erreur est survenue, veuillez contacter help@photokiosk.example",
            emailAddressEmptyErrorMessage: "L'adresse e-mail ne peut pas être vide, veuillez réessayer",
            funnyPhotoTitle: "FUNNY PHOTO",
            passportVisaAndIdPhotoTitle: "PASSPORT, VISA  ID PHOTO",
            photoPrintTitle: "PHOTO PRINT",
            popcornTitle: "POPCORN",
            photoRollTitle: "PHOTOROLL",
            quantityLabel: "Quantité",
            selectPrinterQuantity: "Sélectionnez la quantité d'impressions",
            notInterestedCancelButton: "Je ne suis pas intéressé/e",
            acceptButton: "Accepter",
            specialOfferForYou: "Offre spéciale pour vous",
            digitalPhotoColumn: "Photo Numérique",
            sendViaEmailButton: "Envoyer un e-mail",
            freeButton: "Gratuit",
            selectPaymentMethod: "Sélectionnez le mode de paiement",
            cashButton: "ESPÈCES",
            barcodeButton: "CODE-BARRES",
            cardButton: "CARTE DE CRÉDIT",
            barcodeApiButton: "CODE-BARRES (API)",
            selectATemplateLabel: "Sélectionnez un modèle",
            preparingYourPhotoLabel: "Préparation de votre photo",
            toReceiveTheDigitalPhotoLabel: "Pour recevoir une photo numérique",
            uploadImageQRCodeLabel: "Téléchargez une photo en scannant le code QR depuis votre téléphone portable",
            biometricPhotoRuleTips: "Règles de la photo biométrique",
            inactivityMessageBox: "Votre session sera terminée en raison d'une inactivité. Souhaitez-vous continuer ?"
        )
        { }
    }
}
