namespace Sunshine.Classes
{
    /// <summary>
    /// Values start at 1 with no member for 0, so a default-initialized PAYMENT matches no method;
    /// keep existing numbers fixed.
    /// </summary>
    public enum PAYMENT
    {
        /// <summary>
        /// kontant betalning
        /// </summary>
        CASH = 1,
        /// <summary>
        /// barkod betalning
        /// </summary>
        BARCODE = 2,
        /// <summary>
        /// credit card
        /// </summary>
        CREDIT_CARD = 3,
        /// <summary>
        /// gateway
        /// </summary>
        GATEWAY = 4,
        /// <summary>
        /// gratis checkin pass
        /// </summary>
        FREEPASS = 5
    }
}
