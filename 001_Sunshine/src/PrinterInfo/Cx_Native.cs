/*
 * Wraps the native printer status library in static methods and maps its raw status words onto a
 * local enum. Callers such as Device_RX pass a port number, which most wrappers forward unchanged
 * to an imported function. Text results come back through a 256-byte unmanaged buffer that the
 * wrapper allocates, reads as ANSI text and frees. Many wrappers hold the shared lockObj around
 * the native call, and CspStat takes the same lock while enumerating ports, so those calls run one
 * at a time across threads. ConvertToLocalStatus turns the grouped bit codes into PrinterStatus
 * values.
 */
using System;
using System.Runtime.InteropServices;

namespace PrinterInfo
{
    internal class Cx_Native
    {
        /// <summary>
        /// A single monitor shared by every locked wrapper here and by CspStat's port enumeration.
        /// It is public so that code outside this class can join the same serialisation, and a new
        /// wrapper must lock this exact object to take part in it.
        /// </summary>
        public static object lockObj = new object();
        #region enumDataStructures
        /// <summary>
        /// The status vocabulary returned to callers. Members are numbered from zero in declaration
        /// order, so inserting one shifts every later ordinal. ConvertToLocalStatus links them to
        /// the raw constants below by writing each name explicitly, not by numeric value.
        /// </summary>
        public enum PrinterStatus
        {
            STATUS_UNKNOWN, STATUS_OK, STATUS_NOSTATUS,
            STATUS_PAPEROUT, STATUS_RIBBONOUT, STATUS_COVEROPEN, STATUS_RIBBONERR, STATUS_PAPERERR, STATUS_PAPERJAM, STATUS_SCRAPBOXERR,
            STATUS_MOTCOOLING, STATUS_DATAERR, STATUS_SYSTEMERR, STATUS_HARDWAREERR, STATUS_NOT_INITIALIZED, STATUS_OFFLINE,
            UNIT_ERROR_JAMMING_SUPPLY, UNIT_ERROR_JAMMING_PASS, UNIT_ERROR_JAMMING_SHELL, UNIT_ERROR_JAMMING_EJECT,
            UNIT_ERROR_JAMMING_REMOVE, UNIT_ERROR_CAPSTAN_MOTOR, UNIT_ERROR_SHELL_MOTOR, UNIT_ERROR_PINCH, UNIT_ERROR_PASS_GUIDE,
            UNIT_ERROR_SKEW_GUIDE, UNIT_ERROR_SKEW_REJECT, UNIT_ERROR_SHELL_ROTATE, UNIT_ERROR_LEVER, UNIT_ERROR_CUTTER,
            UNIT_ERROR_TRAY_OUT, UNIT_ERROR_COVER_OUT, UNIT_ERROR_SYSTEM,
            STATUS_FLSHPROG_IDLE, STATUS_FLSHPROG_WRITING, STATUS_FLSHPROG_FINISHED, STATUS_FLSHPROG_DATA_ERR1,
            STATUS_FLSHPROG_DEVICE_ERR1, STATUS_FLSHPROG_OTHERS_ERR1

        }

        private enum CxMediaTypes
        {
            Unknown = 0,
            _DSC = 100,
            _2DSC = 110,
            _L = 200,
            _2L = 210,
            _PC = 301,
            _A5 = 310,
            _A5W = 400,
            _8x10 = 500,
            _8x12 = 510,
            _A4 = 600
        }
        #endregion
        #region Const data

        /// <summary>
        /// Cutter mode codes passed to the native SetCutterMode; SetCutterStandard sends 0 and
        /// SetCutter2INCH sends 120.
        /// </summary>
        protected internal const UInt32 CUTTER_MODE_STANDARD = 0x0000;
        protected internal const UInt32 CUTTER_MODE_NONSCRAP = 0x0001;
        protected internal const UInt32 CUTTER_MODE_SINGLECUT = 0x0002;
        protected internal const UInt32 CUTTER_MODE_NONSCRAP_1 = 100;
        protected internal const UInt32 CUTTER_MODE_NONSCRAP_2 = 101;
        protected internal const UInt32 CUTTER_MODE_NONSCRAP_3 = 102;
        protected internal const UInt32 CUTTER_MODE_2INCHCUT = 120;
        protected internal const UInt32 CUTTER_MODE_L2IMAGEPRINT = 130;


        // Status Group
        protected internal const UInt32 GROUP_USUALLY = 0x10000;
        /// <summary>
        /// Each group is one bit above the low 16 bits, for example 0x20000 is bit 17 and 0x200000
        /// is bit 21. A raw status word carries its group bit plus a code in the low bits, and
        /// ConvertToLocalStatus tests these group bits to choose which table to match against.
        /// </summary>
        protected internal const UInt32 GROUP_SETTING = 0x20000;
        protected internal const UInt32 GROUP_HARDWARE = 0x40000;
        protected internal const UInt32 GROUP_SYSTEM = 0x80000;
        protected internal const UInt32 GROUP_FLSHPROG = 0x100000;
        protected internal const UInt32 GROUP_DUNIT = 0x200000;

        // Status
        protected internal const UInt32 STATUS_ERROR = 0x80000000;
        // Status(Usuall:0001xxxxx)
        protected internal const UInt32 STATUS_USUALLY_IDLE = 0x10001;
        /// <summary>
        /// Within the usual group each code sets a single low bit, such as 0x10001 for idle and
        /// 0x10002 for printing. The conversion compares whole values, so a word with two low bits
        /// set, such as 0x10003, matches none of these codes.
        /// </summary>
        protected internal const UInt32 STATUS_USUALLY_PRINTING = 0x10002;
        protected internal const UInt32 STATUS_USUALLY_STANDSTILL = 0x10004;
        protected internal const UInt32 STATUS_USUALLY_PAPER_END = 0x10008;
        protected internal const UInt32 STATUS_USUALLY_RIBBON_END = 0x10010;
        protected internal const UInt32 STATUS_USUALLY_COOLING = 0x10020;
        protected internal const UInt32 STATUS_USUALLY_MOTCOOLING = 0x10040;
        // Status(Setting:0002xxxxx)
        protected internal const UInt32 STATUS_SETTING_COVER_OPEN = 0x20001;
        protected internal const UInt32 STATUS_SETTING_PAPER_JAM = 0x20002;
        protected internal const UInt32 STATUS_SETTING_RIBBON_ERR = 0x20004;
        protected internal const UInt32 STATUS_SETTING_PAPER_ERR = 0x20008; protected internal const UInt32 STATUS_SETTING_DATA_ERR = 0x20010; protected internal const UInt32 STATUS_SETTING_SCRAPBOX_ERR = 0x20020;
        // Status(Hardware:0004xxxxx)
        protected internal const UInt32 STATUS_HARDWARE_ERR01 = 0x40001; protected internal const UInt32 STATUS_HARDWARE_ERR02 = 0x40002; protected internal const UInt32 STATUS_HARDWARE_ERR03 = 0x40004; protected internal const UInt32 STATUS_HARDWARE_ERR04 = 0x40008; protected internal const UInt32 STATUS_HARDWARE_ERR05 = 0x40010; protected internal const UInt32 STATUS_HARDWARE_ERR06 = 0x40020; protected internal const UInt32 STATUS_HARDWARE_ERR07 = 0x40040; protected internal const UInt32 STATUS_HARDWARE_ERR08 = 0x40080; protected internal const UInt32 STATUS_HARDWARE_ERR09 = 0x40100;
        // Status(System:0008xxxxx)
        protected internal const UInt32 STATUS_SYSTEM_ERR01 = 0x080001;
        // Status(FlshProg:0010xxxxx)
        protected internal const UInt32 STATUS_FLSHPROG_IDLE = 0x100001;
        /// <summary>
        /// Flash programming codes use the same layout under bit 20 (0x100000), with one low bit
        /// per state.
        /// </summary>
        protected internal const UInt32 STATUS_FLSHPROG_WRITING = 0x100002;
        protected internal const UInt32 STATUS_FLSHPROG_FINISHED = 0x100004;
        protected internal const UInt32 STATUS_FLSHPROG_DATA_ERR1 = 0x100008;
        protected internal const UInt32 STATUS_FLSHPROG_DEVICE_ERR1 = 0x100010;
        protected internal const UInt32 STATUS_FLSHPROG_OTHERS_ERR1 = 0x100020;

        // Unit error
        protected internal const UInt32 UNIT_ERROR_JAMMING_SUPPLY = 0x200011;
        /// <summary>
        /// Unit error codes are not single bits: 0x200011 and 0x200013 share bits, so only the
        /// exact comparison in the conversion switch can tell them apart.
        /// </summary>
        protected internal const UInt32 UNIT_ERROR_JAMMING_PASS = 0x200013;
        protected internal const UInt32 UNIT_ERROR_JAMMING_SHELL = 0x200017;
        protected internal const UInt32 UNIT_ERROR_JAMMING_EJECT = 0x20001B;
        protected internal const UInt32 UNIT_ERROR_JAMMING_REMOVE = 0x20001E;
        protected internal const UInt32 UNIT_ERROR_CAPSTAN_MOTOR = 0x200031;
        protected internal const UInt32 UNIT_ERROR_SHELL_MOTOR = 0x200041;
        protected internal const UInt32 UNIT_ERROR_PINCH = 0x200051;
        protected internal const UInt32 UNIT_ERROR_PASS_GUIDE = 0x200061;
        protected internal const UInt32 UNIT_ERROR_SKEW_GUIDE = 0x200071;
        protected internal const UInt32 UNIT_ERROR_SKEW_REJECT = 0x200081;
        protected internal const UInt32 UNIT_ERROR_SHELL_ROTATE = 0x200091;
        protected internal const UInt32 UNIT_ERROR_LEVER = 0x2000A1;
        protected internal const UInt32 UNIT_ERROR_CUTTER = 0x2000B1;
        protected internal const UInt32 UNIT_ERROR_TRAY_OUT = 0x2000C1;
        protected internal const UInt32 UNIT_ERROR_COVER_OUT = 0x2000D1;
        protected internal const UInt32 UNIT_ERROR_SYSTEM = 0x2000F1;

        #endregion

        #region CspStatNativeCalls
        /// <summary>
        /// EntryPoint binds the exported GetStatus to the managed name nGetStatus, which leaves the
        /// name GetStatus free for the wrapper below. The raw word it returns goes through
        /// ConvertToLocalStatus.
        /// </summary>
        [DllImport("CspStat.dll", EntryPoint = "GetStatus", CallingConvention = CallingConvention.StdCall, CharSet = CharSet.Unicode)]
        private static extern UInt32 nGetStatus(int portno);
        /// <summary>
        /// Returns how many ports were found and writes one row per port into pArray. CspStat
        /// passes arraysize as the total byte count of its table, 2 × 8 = 16, and reads only the
        /// first column of the first N rows, where N is this return value.
        /// </summary>
        [DllImport("CspStat.dll", CallingConvention = CallingConvention.StdCall, CharSet = CharSet.Unicode)]
        protected internal static extern Int32 GetPrinterPortNum(byte[,] pArray, int arraysize);
        /// <summary>
        /// The wrappers treat a return above zero as success and only then read the buffer as ANSI
        /// text up to its first zero byte.
        /// </summary>
        [DllImport("CspStat.dll", CallingConvention = CallingConvention.StdCall, CharSet = CharSet.Unicode)]
        private static extern Int32 GetFirmwVersion(int id, IntPtr ret);
        [DllImport("CspStat.dll", CallingConvention = CallingConvention.StdCall, CharSet = CharSet.Unicode)]
        private static extern Int32 GetVersionDuplex(int id, IntPtr ret);

        [DllImport("CspStat.dll", CallingConvention = CallingConvention.StdCall, CharSet = CharSet.Unicode)]
        protected static extern Int32 GetSerialNo(int id, IntPtr ret);
        [DllImport("CspStat.dll", CallingConvention = CallingConvention.StdCall, CharSet = CharSet.Unicode)]
        private static extern Int32 GetResolutionH(int id);
        [DllImport("CspStat.dll", CallingConvention = CallingConvention.StdCall, CharSet = CharSet.Unicode)]
        private static extern Int32 GetResolutionV(int id);
        [DllImport("CspStat.dll", CallingConvention = CallingConvention.StdCall, CharSet = CharSet.Unicode)]
        private static extern Int32 GetMedia(int portno, IntPtr media);
        [DllImport("CspStat.dll", CallingConvention = CallingConvention.StdCall, CharSet = CharSet.Unicode)]
        private static extern Int32 GetCounterL(int portno);
        /// <summary>
        /// Lower-case managed names here and just below keep GetCounterA and GetCounterB free for
        /// the locking wrappers.
        /// </summary>
        [DllImport("CspStat.dll", EntryPoint = "GetCounterA", CallingConvention = CallingConvention.StdCall, CharSet = CharSet.Unicode)]
        private static extern Int32 getCounterA(int portno);
        [DllImport("CspStat.dll", EntryPoint = "GetCounterB", CallingConvention = CallingConvention.StdCall, CharSet = CharSet.Unicode)]
        private static extern Int32 getCounterB(int portno);
        [DllImport("CspStat.dll", CallingConvention = CallingConvention.StdCall, CharSet = CharSet.Unicode)]

        private static extern Int32 GetMediaCounter(int portno);
        [DllImport("CspStat.dll", CallingConvention = CallingConvention.StdCall, CharSet = CharSet.Unicode)]
        private static extern Int32 GetFreeBuffer(int portno);
        [DllImport("CspStat.dll", CallingConvention = CallingConvention.StdCall, CharSet = CharSet.Unicode)]
        private static extern Int32 SetMediaSize(int portno, int mediaSizeType);
        [DllImport("CspStat.dll", CallingConvention = CallingConvention.StdCall, CharSet = CharSet.Unicode)]
        private static extern Int32 SetCutterMode(int portno, UInt32 ct);
        [DllImport("CspStat.dll", CallingConvention = CallingConvention.StdCall, CharSet = CharSet.Unicode)]
        private static extern Int32 SendImageData(int portno, byte[] bmpData, int xPos, int yPos, int width, int height);
        [DllImport("CspStat.dll", CallingConvention = CallingConvention.StdCall, CharSet = CharSet.Unicode)]
        private static extern Int32 PrintImageData(int portno);
        [DllImport("CspStat.dll", CallingConvention = CallingConvention.StdCall, CharSet = CharSet.Unicode)]
        private static extern Int32 GetCounterP(int portno);
        [DllImport("CspStat.dll", CallingConvention = CallingConvention.StdCall, CharSet = CharSet.Unicode)]
        private static extern bool SetCounterP(int portno, Int32 count);
        [DllImport("CspStat.dll", CallingConvention = CallingConvention.StdCall, CharSet = CharSet.Unicode)]
        private static extern Int32 GetMiniLabPrinterAdd(int portno);

        [DllImport("CspStat.dll", CallingConvention = CallingConvention.StdCall, CharSet = CharSet.Unicode)]
        protected internal static extern Int32 SetMiniLabGroupNoIni(int portno, int grno, int srno, int option);
        /// <summary>
        /// MarshalAs LPStr overrides the Unicode CharSet for this parameter, so the text is passed
        /// as single-byte ANSI characters.
        /// </summary>
        [DllImport("CspStat.dll", CallingConvention = CallingConvention.StdCall, CharSet = CharSet.Unicode)]
        protected internal static extern Int32 SetMiniLabBackprintData(int portnum, [MarshalAs(UnmanagedType.LPStr)] String text, int testlen);
        [DllImport("CspStat.dll", CallingConvention = CallingConvention.StdCall, CharSet = CharSet.Unicode)]
        protected internal static extern Int32 SetMiniLabSerialNo(int portnum, int serialnum, int final);
        [DllImport("CspStat.dll", CallingConvention = CallingConvention.StdCall, CharSet = CharSet.Unicode)]
        private static extern Int32 SetMiniLabOutputDest(int portno, int ct);
        [DllImport("CspStat.dll", CallingConvention = CallingConvention.StdCall, CharSet = CharSet.Unicode)]
        private static extern Int32 GetColorDataVersion(int id, IntPtr ret);





        #endregion
        #region Application Layer Methods

        /// <summary>
        /// Reads the version into a 256-byte unmanaged buffer, holding the lock only for the native
        /// call. A return above zero yields the trimmed text. A return of zero or less yields null,
        /// because ret stays null and ret?.Trim() passes null through.
        /// </summary>
        internal static String GetFirmwareVersion(int portNumber)
        {
            String ret = null;
            IntPtr strBuf = Marshal.AllocHGlobal(256);
            Int32 iRet = 0;
            // scope boundary driver need to lock
            lock (lockObj)
            {
                iRet = GetFirmwVersion(portNumber, strBuf);
            }
            // The buffer from AllocHGlobal is not zeroed, so its contents are read only after the
            // native call reports success.
            if (iRet > 0)
                ret = Marshal.PtrToStringAnsi(strBuf);
            Marshal.FreeHGlobal(strBuf);
            return ret?.Trim();
        }

        /// <summary>
        /// Uses the same buffer pattern as GetFirmwareVersion, but when the call fails it returns
        /// an empty string instead of null, and it does not trim the text.
        /// </summary>
        public static String GetDuplexFirmwareVersion(int printerPort)
        {
            String ret = "";
            IntPtr strBuf = Marshal.AllocHGlobal(256);
            if (GetVersionDuplex(printerPort, strBuf) > 0)
                ret = Marshal.PtrToStringAnsi(strBuf);
            Marshal.FreeHGlobal(strBuf);
            return ret;
        }


        /// <summary>
        /// Works like GetFirmwareVersion: it returns null when the native call returns zero or
        /// less, and otherwise the trimmed ANSI text from the 256-byte buffer.
        /// </summary>
        internal static String GetSerialNumber(int portNumber)
        {
            String ret = null;
            IntPtr strBuf = Marshal.AllocHGlobal(256);
            Int32 iRet = 0;
            // scope boundary driver need to lock
            lock (lockObj)
            {
                iRet = GetSerialNo(portNumber, strBuf);
            }
            if (iRet > 0)
                ret = Marshal.PtrToStringAnsi(strBuf);
            Marshal.FreeHGlobal(strBuf);
            return ret?.Trim();
        }

        /// <summary>
        /// Joins the two axes as horizontal "x" vertical, so 300 and 600 give "300x600". Each axis
        /// comes from a separate native call.
        /// </summary>
        internal static string GetResolution(int portNumber)
        {
            return GetResolutionH(portNumber) + "x" + GetResolutionV(portNumber);
        }

        internal static int xRes(int portNumber)
        {
            return GetResolutionH(portNumber);
        }
        internal static int yRes(int portNumber)
        {
            return GetResolutionV(portNumber);
        }

        /// <summary>
        /// Returns an empty string for every port without calling the native library, and
        /// Device_RX.MediaType passes that through.
        /// </summary>
        internal static string GetMediaType(int portNumber)
        {
            return "";
        }

        /// <summary>
        /// These counter wrappers hold lockObj only for their one native call. Returning from
        /// inside a lock statement still releases the monitor.
        /// </summary>
        internal static int GetLifeCounter(int portNumber)
        {
            lock(lockObj)
                return GetCounterL(portNumber);
        }
        internal static int GetCounterA(int portNumber) {
            lock (lockObj)
                return getCounterA(portNumber);
        }
        internal static int GetCounterB(int portNumber) {
            lock (Cx_Native.lockObj)
                return getCounterB(portNumber);
        }
        /// <summary>
        /// Unlike the firmware wrappers, this one keeps the lock across allocation, native call and
        /// read, and reports "Unknown" instead of null when the call returns zero or less. The
        /// finally block frees the buffer on both return paths and also when the read throws.
        /// </summary>
        internal static string GetColorDataVersionWrapper(int portno_in) {
            lock (lockObj)
            {
                IntPtr strBuf = Marshal.AllocHGlobal(256);
                try
                {
                    if (GetColorDataVersion(portno_in, strBuf) > 0)
                        return Marshal.PtrToStringAnsi(strBuf);
                    else
                        return "Unknown";
                }
                finally
                {
                    Marshal.FreeHGlobal(strBuf);
                }
            }
        }
        /// <summary>
        /// The raw word is converted while the lock is still held, although the conversion itself
        /// touches no shared state.
        /// </summary>
        internal static PrinterStatus GetStatus(int portno) {
            lock (lockObj)
                return ConvertToLocalStatus(nGetStatus(portno));
        }

        /// <summary>
        /// Sends cutter mode 120 and returns the native result unchanged, without checking it.
        /// </summary>
        internal static int SetCutter2INCH(int portno) {
            lock (lockObj)
                return SetCutterMode(portno, CUTTER_MODE_2INCHCUT);
        }

        internal static int SetCutterStandard(int portno) {
            lock (lockObj)
                return SetCutterMode(portno, CUTTER_MODE_STANDARD);
        }

        /// <summary>
        /// First compares the whole word with the error value, then tests group bits in a fixed
        /// order: usual, system, setting, unit, hardware, flash. The first group whose bit is set
        /// decides the result, and within it the whole value must equal a listed code, otherwise
        /// the result is STATUS_SYSTEMERR. Example: 0x20002 has neither the usual nor the system
        /// bit, does have the setting bit, and equals STATUS_SETTING_PAPER_JAM, so it gives
        /// STATUS_PAPERJAM. Any word with the system bit gives STATUS_SYSTEMERR, and any word with
        /// the hardware bit gives STATUS_HARDWAREERR.
        /// </summary>
        internal static PrinterStatus ConvertToLocalStatus(UInt32 status) {

            // This is an exact match, so a word with the top bit plus a group bit, such as
            // 0x80010001, skips this branch, lands in the usual group, matches no code there and
            // still gives STATUS_SYSTEMERR.
            if (status == STATUS_ERROR)
                return PrinterStatus.STATUS_SYSTEMERR;
            else if ((status & GROUP_USUALLY) != 0) {

                // Compares whole values, so 0x10008 gives STATUS_PAPEROUT, while an unlisted usual
                // word such as 0x10080, or one that also carries another group bit, gives
                // STATUS_SYSTEMERR.
                switch (status) {
                    case STATUS_USUALLY_IDLE:
                        return PrinterStatus.STATUS_OK;
                    case STATUS_USUALLY_PRINTING:
                        return PrinterStatus.STATUS_OK;
                    case STATUS_USUALLY_STANDSTILL:
                        return PrinterStatus.STATUS_OK;
                    case STATUS_USUALLY_PAPER_END:
                        return PrinterStatus.STATUS_PAPEROUT;
                    case STATUS_USUALLY_RIBBON_END:
                        return PrinterStatus.STATUS_RIBBONOUT;
                    // Idle, printing, standstill and head cooling all count as OK; only motor
                    // cooling is reported separately.
                    case STATUS_USUALLY_COOLING:
                        return PrinterStatus.STATUS_OK;
                    case STATUS_USUALLY_MOTCOOLING:
                        return PrinterStatus.STATUS_MOTCOOLING;
                    default:
                        return PrinterStatus.STATUS_SYSTEMERR;
                }
            }
            else if ((status & GROUP_SYSTEM) != 0)
                return PrinterStatus.STATUS_SYSTEMERR;
            else if ((status & GROUP_SETTING) != 0) {
                switch (status) {
                    case STATUS_SETTING_COVER_OPEN: return PrinterStatus.STATUS_COVEROPEN;
                    case STATUS_SETTING_PAPER_JAM: return PrinterStatus.STATUS_PAPERJAM;
                    case STATUS_SETTING_RIBBON_ERR: return PrinterStatus.STATUS_RIBBONERR;
                    case STATUS_SETTING_PAPER_ERR: return PrinterStatus.STATUS_PAPERERR;
                    case STATUS_SETTING_DATA_ERR: return PrinterStatus.STATUS_DATAERR;
                    case STATUS_SETTING_SCRAPBOX_ERR: return PrinterStatus.STATUS_SCRAPBOXERR;
                    default: return PrinterStatus.STATUS_SYSTEMERR;
                }
            }
            else if ((status & GROUP_DUNIT) != 0) {
                // Reached only when neither the usual, system nor setting bit is set. Unit codes
                // are matched by full value, so 0x2000B1 gives UNIT_ERROR_CUTTER, while an
                // unlisted word such as 0x200021 gives STATUS_SYSTEMERR.
                switch (status) {
                    case UNIT_ERROR_JAMMING_SUPPLY: return PrinterStatus.UNIT_ERROR_JAMMING_SUPPLY;
                    case UNIT_ERROR_JAMMING_PASS: return PrinterStatus.UNIT_ERROR_JAMMING_PASS;
                    case UNIT_ERROR_JAMMING_SHELL: return PrinterStatus.UNIT_ERROR_JAMMING_SHELL;
                    case UNIT_ERROR_JAMMING_EJECT: return PrinterStatus.UNIT_ERROR_JAMMING_EJECT;
                    case UNIT_ERROR_JAMMING_REMOVE: return PrinterStatus.UNIT_ERROR_JAMMING_REMOVE;
                    case UNIT_ERROR_CAPSTAN_MOTOR: return PrinterStatus.UNIT_ERROR_CAPSTAN_MOTOR;
                    case UNIT_ERROR_SHELL_MOTOR: return PrinterStatus.UNIT_ERROR_SHELL_MOTOR;
                    case UNIT_ERROR_PINCH: return PrinterStatus.UNIT_ERROR_PINCH;
                    case UNIT_ERROR_PASS_GUIDE: return PrinterStatus.UNIT_ERROR_PASS_GUIDE;
                    case UNIT_ERROR_SKEW_GUIDE: return PrinterStatus.UNIT_ERROR_SKEW_GUIDE;

                    case UNIT_ERROR_SKEW_REJECT: return PrinterStatus.UNIT_ERROR_SKEW_REJECT;
                    case UNIT_ERROR_SHELL_ROTATE: return PrinterStatus.UNIT_ERROR_SHELL_ROTATE;
                    case UNIT_ERROR_LEVER: return PrinterStatus.UNIT_ERROR_LEVER;

                    case UNIT_ERROR_CUTTER: return PrinterStatus.UNIT_ERROR_CUTTER;
                    case UNIT_ERROR_TRAY_OUT: return PrinterStatus.UNIT_ERROR_TRAY_OUT;

                    case UNIT_ERROR_COVER_OUT: return PrinterStatus.UNIT_ERROR_COVER_OUT;
                    case UNIT_ERROR_SYSTEM: return PrinterStatus.UNIT_ERROR_SYSTEM;


                    default: return PrinterStatus.STATUS_SYSTEMERR;
                }
            }
            else if ((status & GROUP_HARDWARE) != 0)
                return PrinterStatus.STATUS_HARDWAREERR;
            else if ((status & GROUP_FLSHPROG) != 0) {
                // Reached only when no earlier group bit is set. Each listed flash state maps to
                // the enum member of the same name, and any other flash word, such as 0x100040,
                // gives STATUS_SYSTEMERR.
                switch (status) {
                    case STATUS_FLSHPROG_IDLE: return PrinterStatus.STATUS_FLSHPROG_IDLE;
                    case STATUS_FLSHPROG_WRITING: return PrinterStatus.STATUS_FLSHPROG_WRITING;
                    case STATUS_FLSHPROG_FINISHED: return PrinterStatus.STATUS_FLSHPROG_FINISHED;
                    case STATUS_FLSHPROG_DATA_ERR1: return PrinterStatus.STATUS_FLSHPROG_DATA_ERR1;
                    case STATUS_FLSHPROG_DEVICE_ERR1: return PrinterStatus.STATUS_FLSHPROG_DEVICE_ERR1;
                    case STATUS_FLSHPROG_OTHERS_ERR1: return PrinterStatus.STATUS_FLSHPROG_OTHERS_ERR1;
                    default: return PrinterStatus.STATUS_SYSTEMERR;
                }
            }
            else
                return PrinterStatus.STATUS_SYSTEMERR;
        }

        /// <summary>
        /// Subtracts ribbonOffset, 50 unless the caller passes another value, from the native media
        /// counter while holding the lock. A raw 350 gives 300, and a raw value below the offset
        /// gives a negative number, which is returned as is.
        /// </summary>
        internal static int GetMediaCounterWrapper(int portno, int ribbonOffset = 50)
        {
            lock (lockObj)
            {
                int ret = GetMediaCounter(portno);
                return ret - ribbonOffset;
            }
        }
        #endregion
    }
}
