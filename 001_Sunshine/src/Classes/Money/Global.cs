namespace Sunshine.Classes.Money
{
    /// <summary>
    /// The validator's serial port and SSP address, as read from the settings.
    /// </summary>
    public static class Global
    {
        public static string ComPort;
        public static byte SSPAddress;
    }
}
