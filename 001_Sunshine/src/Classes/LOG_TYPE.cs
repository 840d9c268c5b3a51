namespace Sunshine.Classes
{
    /// <summary>
    /// The kinds of entry that Log.Write files, each in its own folder.
    /// </summary>
    public enum LOG_TYPE
    {
        MONEY,
        POPCORNMONEY,
        BARCODE,
        CREDIT_CARD,
        GATEWAY,
        PRINTER_ERROR,
        VALIDATOR_ERROR,
        ARDUINO_ERROR,
        CAMERA_ERROR,
        SYSTEM_ERROR,
        INFO,
        CHANGE_PAPER,
        PAPER_INFO
    }
}
