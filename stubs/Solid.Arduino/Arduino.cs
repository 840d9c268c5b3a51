// Stand-in for the Solid.Arduino Firmata library: the members that the kiosk's lights call. Find
// answers null when no Firmata board answers on a serial port, as on this machine.
using System;
using System.IO.Ports;
using Solid.Arduino.Firmata;

namespace Solid.Arduino.Firmata
{
    public enum PinMode
    {
        PwmOutput = 3
    }
}

namespace Solid.Arduino
{
    public interface ISerialConnection : IDisposable
    {
        void Write(byte[] buffer, int offset, int count);
        int ReadByte();
    }

    public class EnhancedSerialConnection : SerialPort, ISerialConnection
    {
        private EnhancedSerialConnection(string portName) : base(portName, 57600) { ReadTimeout = 1000; }

        /// <summary>The first serial port where a board answers a protocol version request, or null.</summary>
        public static ISerialConnection Find()
        {
            foreach (var name in GetPortNames())
            {
                var connection = new EnhancedSerialConnection(name);
                try
                {
                    connection.Open();
                    new ArduinoSession(connection).GetProtocolVersion();
                    return connection;
                }
                catch (Exception)
                {
                    connection.Dispose();
                }
            }
            return null;
        }
    }

    /// <summary>Firmata messages over a serial connection.</summary>
    public class ArduinoSession : IDisposable
    {
        private readonly ISerialConnection connection;

        public ArduinoSession(ISerialConnection connection) { this.connection = connection; }

        public string GetFirmware()
        {
            Send(0xF0, 0x79, 0xF7);
            Expect(0xF0);
            Expect(0x79);
            var name = new System.Text.StringBuilder(ReadByte() + "." + ReadByte() + " ");
            for (int b = ReadByte(); b != 0xF7; b = ReadByte())
                name.Append((char)(b | ReadByte() << 7));
            return name.ToString();
        }

        public string GetProtocolVersion()
        {
            Send(0xF9);
            Expect(0xF9);
            return ReadByte() + "." + ReadByte();
        }

        public void SetDigitalPinMode(int pinNumber, PinMode mode) => Send(0xF4, (byte)pinNumber, (byte)mode);

        /// <summary>Writes a PWM value to the pin as an analog message.</summary>
        public void SetDigitalPin(int pinNumber, int level) => Send((byte)(0xE0 | pinNumber & 0x0F), (byte)(level & 0x7F), (byte)(level >> 7 & 0x7F));

        public void Dispose() => connection.Dispose();

        private void Send(params byte[] message) => connection.Write(message, 0, message.Length);

        private int ReadByte()
        {
            int b = connection.ReadByte();
            if (b < 0) throw new System.IO.EndOfStreamException("The board closed the connection.");
            return b;
        }

        private void Expect(int value)
        {
            while (ReadByte() != value) { }
        }
    }
}
