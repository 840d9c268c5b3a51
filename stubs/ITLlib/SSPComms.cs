// Stand-in for ITLlib, the bill validator's serial SSP driver: the members that the kiosk's cash
// page and its CValidator call. It sends SSP packets (STX, sequence and address, length, data,
// CRC-16, with 0x7F stuffing) over a serial port and reads the reply. It keeps EncryptionStatus
// and Key but does not encrypt. Opening a port that does not exist fails.
using System;
using System.IO;
using System.IO.Ports;

namespace ITLlib
{
    public class SSPCommand
    {
        public string ComPort;
        public byte SSPAddress;
        public int Timeout;
        public bool EncryptionStatus;
        public ulong Key;
        public byte[] CommandData = new byte[255];
        public byte CommandDataLength;
        public byte[] ResponseData = new byte[255];
        public byte ResponseDataLength;
    }

    public class SSPComms
    {
        private const byte STX = 0x7F;
        private SerialPort port;
        private bool sequence;

        public bool OpenComPort(SSPCommand cmd)
        {
            try
            {
                port = new SerialPort(cmd.ComPort, 9600, Parity.None, 8, StopBits.Two);
                port.Open();
                return true;
            }
            catch (Exception)
            {
                port = null;
                return false;
            }
        }

        public void CloseComPort()
        {
            port?.Close();
            port = null;
        }

        /// <summary>Sends CommandData and fills ResponseData; false when no valid reply comes in time.</summary>
        public bool SendCommand(SSPCommand cmd)
        {
            if (port == null) return false;
            try
            {
                var body = new byte[cmd.CommandDataLength + 4];
                body[0] = (byte)((sequence ? 0x80 : 0) | cmd.SSPAddress);
                body[1] = cmd.CommandDataLength;
                Array.Copy(cmd.CommandData, 0, body, 2, cmd.CommandDataLength);
                ushort crc = Crc(body, body.Length - 2);
                body[body.Length - 2] = (byte)crc;
                body[body.Length - 1] = (byte)(crc >> 8);
                sequence = !sequence;

                var packet = new MemoryStream();
                packet.WriteByte(STX);
                foreach (var b in body)
                {
                    packet.WriteByte(b);
                    if (b == STX) packet.WriteByte(STX);
                }
                port.ReadTimeout = cmd.Timeout;
                port.DiscardInBuffer();
                port.Write(packet.ToArray(), 0, (int)packet.Length);

                while (port.ReadByte() != STX) { }
                var reply = new byte[259];
                reply[0] = Read();
                reply[1] = Read();
                for (int i = 2; i < reply[1] + 4; i++) reply[i] = Read();
                crc = Crc(reply, reply[1] + 2);
                if (reply[reply[1] + 2] != (byte)crc || reply[reply[1] + 3] != (byte)(crc >> 8)) return false;
                Array.Copy(reply, 2, cmd.ResponseData, 0, reply[1]);
                cmd.ResponseDataLength = reply[1];
                return true;
            }
            catch (Exception ex) when (ex is TimeoutException || ex is IOException || ex is InvalidOperationException)
            {
                return false;
            }
        }

        /// <summary>Reads one byte, taking a doubled STX as one data byte.</summary>
        private byte Read()
        {
            int b = port.ReadByte();
            if (b == STX) port.ReadByte();
            return (byte)b;
        }

        /// <summary>CRC-16 with polynomial 0x8005, seeded with 0xFFFF.</summary>
        private static ushort Crc(byte[] data, int length)
        {
            ushort crc = 0xFFFF;
            for (int i = 0; i < length; i++)
            {
                crc ^= (ushort)(data[i] << 8);
                for (int bit = 0; bit < 8; bit++)
                    crc = (crc & 0x8000) != 0 ? (ushort)((crc << 1) ^ 0x8005) : (ushort)(crc << 1);
            }
            return crc;
        }
    }
}
