namespace Sunshine.Classes
{
    /// <summary>
    /// The pages that Helper.Open switches on. MENU is 0, the default.
    /// </summary>
    public enum MENU
    {
        MENU = 0,
        CAMERA = 1,
        PAPER = 2,
        CASH = 3,
        BARCODE = 4,
        COUNTRY = 5,
        DOCUMENT = 6,
        NUMERIC = 7,
        WAIT = 8,
        PAYMENT = 9,
        GATEWAY = 10,
        CREDIT_CARD = 11,
        ERROR = 12,
        PRINTER = 13,
        PREVIEW = 14,
        ALPHA = 15,
        RULE = 16,
        INVALID = 17,
        MAIL = 18,
        QUIT = 19,
        QR = 20,
        FREEPASS = 21
    }
}
