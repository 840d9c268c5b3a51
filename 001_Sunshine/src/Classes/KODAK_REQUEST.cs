namespace Sunshine.Classes
{
    /// <summary>
    /// The jobs that AsynchronousClient.KodakSocket sends to the printer service.
    /// </summary>
    public enum KODAK_REQUEST
    {
        CHECK,
        SEARCH,
        PREHEAT,
        PAPER,
        PRINTCOUNT,
        PWINFO,
        INK,
        PRINT
    }
}
