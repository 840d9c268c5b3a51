namespace Sunshine.Classes.Language
{
    /// <summary>
    /// English texts. The 62 arguments must follow the base parameter order exactly. Each group
    /// below maps to consecutive properties, starting with BarcodeInfo.
    /// </summary>
    public class English : Language
    {
        /// <summary>
        /// Mapping is by position, not by meaning. For example, "Enter barcode" lands in
        /// GatewayInfo and "Choose a template" lands in PreviewInfo. Check the base parameter index
        /// before editing a string.
        /// </summary>
        public English() : base("Please scan your barcode", "Popcorn is not available at the moment, please try again later.", "Invalid barcode, please try again.", "Short barcode length, please try again.",
            "Checking barcode, please wait.", "Biometric photo is not available at the moment, please try again later.", "Funny Photo is not available at the moment, please try again later.", "Photo Print is not available at the moment, please try again later.", "Fotoroll is not available at the moment, please try again later.",
        "Please follow the sample template.", "Print", "Take a photo", "Preparing your photo", "Try again", "Touch to unlock", "Take a look at the camera", "No refund will be made",
        "No change will be provided", "Total", "Paid", "Remain", "Please make individual payments equal to the amount", "Only banknotes are accepted", "Select a country to continue",
        "Continue your transaction from the POS device.", "Continue", "Select document type", "Enter barcode", "Could not connect to the gateway server", "Enter information",
        "Your digital photo has been sent", "Your photo cannot be printed due to the following reasons", "Take again", "Enter an e-mail address to receive a digital photo", "The mail could not be sent, please try again", "The e-mail address is invalid",
        "An error occurred, please contact help@kiosk-support.example", "The e-mail address can not be empty. Please try again.",
        "FUNNY PHOTO", "PASSPORT, VISA  ID PHOTO", "PHOTO PRINT", "POPCORN", "PHOTOROLL", "Qty", "Select the print quantity",
        "I'm Not Interested", "Accept", "Special offer for you", "Digital Photo", "Send E-mail", "Free",
        "Choose the payment method", "CASH", "BARCODE", "CREDIT CARD", "BARCODE (API)",
        "Choose a template", "Preparing your photo", "To receive a digital photo", "Upload a photo by scanning the QR code from your mobile phone",
        "Biometric photo rules", "Your session will terminated due to inactivity, do you want to continue?")
        {

        }
    }
}
