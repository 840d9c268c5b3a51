namespace PrinterInfo
{
    /// <summary>
    /// A printer found by CspStat.LoadCitizenPrinters; every member reads from the printer.
    /// </summary>
    interface IPrintable
    {
        Cx_Native.PrinterStatus Status { get; }
        string MediaRemaining { get; }
        int PrinterLifeCount { get; }
        int SetCutter2INCH { get; }
        int SetCutterStandard { get; }
    }
}
