/*
 * Represents one detected printer as an IPrintable whose properties query the hardware each time
 * they are read. Every getter except Name and isTowerPrinter calls a Cx_Native wrapper with this
 * device's portNumber, so most reads reach the native library and may wait on the shared lock.
 * Nothing is cached, so two reads of the same property can differ.
 */
namespace PrinterInfo
{
    class Device_RX : IPrintable
    {
        public Device_RX(int portNumber)
        {
            this.portNumber = portNumber;
        }
        public string Name
        {
            get
            {
                // Formats a dash on either side of a dash, which gives "---" for every device.
                return string.Format("{0}-{1}", "-", "-");
            }
        }

        public string SerialNumber
        {
            get
            {
                return Cx_Native.GetSerialNumber(portNumber);
            }
        }

        public string Firmware
        {
            get
            {
                return Cx_Native.GetFirmwareVersion(portNumber);
            }
        }
        /// <summary>
        /// Set by the constructor to the row index CspStat found. Changing it sends every later
        /// query to that other port.
        /// </summary>
        public int portNumber { get; set; }
        public string Resolution
        {
            get
            {
                return Cx_Native.GetResolution(portNumber);
            }
        }

        public string MediaType
        {
            get
            {
                return Cx_Native.GetMediaType(portNumber);
            }
        }
        public int PrinterLifeCount
        {
            get
            {
                return Cx_Native.GetLifeCounter(portNumber);
            }
        }

        public int CounterA
        {
            get {
                return Cx_Native.GetCounterA(portNumber);
            }
        }
        public int CounterB {
            get {
                return Cx_Native.GetCounterB(portNumber);
            }
        }
        public int xRes {
            get {
                return Cx_Native.xRes(portNumber);
            }
        }
        public int yRes {
            get {
                return Cx_Native.yRes(portNumber);
            }

        }

        public bool isTowerPrinter {
            get {
                return false;  
            }
        }

        public string CVD {
            get {
                return Cx_Native.GetColorDataVersionWrapper(portNumber);
            }
        }
        public Cx_Native.PrinterStatus Status {
            get {
                return Cx_Native.GetStatus(portNumber);
            }

        }

        /// <summary>
        /// The media counter minus the default offset of 50, as text, so a raw 120 reads as "70".
        /// </summary>
        public string MediaRemaining {
            get {
                return Cx_Native.GetMediaCounterWrapper(portNumber).ToString();
            }
        }


        /// <summary>
        /// Reading this property sets the printer's cutter to 2-inch mode and returns the native
        /// result. Any code that evaluates the getter, including a debugger watch, sends the
        /// command, and the same holds for SetCutterStandard.
        /// </summary>
        public int SetCutter2INCH {
            get {
                return Cx_Native.SetCutter2INCH(portNumber);
            }
        }

        public int SetCutterStandard {
            get {
                return Cx_Native.SetCutterStandard(portNumber);
            }
        }

    }
}
