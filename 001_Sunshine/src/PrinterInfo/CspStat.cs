/*
 * Keeps the detected printers as a list of IPrintable and hands out one shared list through
 * Instance, which is built on first use with double-checked locking on a volatile field. The
 * loading method asks the native library for a table of ports and appends one Device_RX per
 * matching row, so the list is empty until loading runs.
 */
using System.Collections.Generic;

namespace PrinterInfo
{
    class CspStat : List<IPrintable>
    {
        private static volatile CspStat instance;
        private static object syncRoot = new object();
        private IPrintable printer;

        public CspStat()
        {
        }

        public static CspStat Instance
        {
            get
            {
                // The null check is repeated inside the lock, so two threads that both see null
                // still build only one instance.
                if (instance == null)
                {
                    lock (syncRoot)
                    {
                        if (instance == null)
                            instance = new CspStat();
                    }
                }

                return instance;
            }
        }

        /// <summary>
        /// Fills an 8-row by 2-byte table under Cx_Native.lockObj, so enumeration never overlaps
        /// other locked native calls, then walks the first portsDetected rows. A row whose first
        /// byte is 5 becomes a Device_RX whose port number is that row index, and other rows are
        /// skipped. New devices are appended after whatever the list already holds.
        /// </summary>
        internal void LoadCitizenPrinters()
        {
            int arraywidth = 2; int arrayheight = 8;

            byte[,] portArray = new byte[arrayheight, arraywidth];
            long portsDetected;
            lock (Cx_Native.lockObj)
            {
                portsDetected = Cx_Native.GetPrinterPortNum(portArray, arraywidth * arrayheight);
            }
            for (int outerCounter = 0; outerCounter < portsDetected; outerCounter++)
            {
                switch (portArray[outerCounter, 0])
                {
                    case 5:
                        printer = new Device_RX(outerCounter);
                        this.Add(printer);
                        break;
                  
                }
            }

        }

    }
}
