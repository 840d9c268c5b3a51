using System;
using System.Numerics;
using ITLlib;

namespace Sunshine.Classes.Money.Classes
{
    /// <summary>
    /// Drives the note validator over ITLlib's serial SSP link with the protocol's public
    /// commands. Every command answers with a first byte of 0xF0 when it succeeded.
    /// </summary>
    public class CValidator
    {
        private const byte CMD_RESET = 0x01, CMD_SET_INHIBITS = 0x02, CMD_SETUP_REQUEST = 0x05, CMD_HOST_PROTOCOL_VERSION = 0x06,
            CMD_POLL = 0x07, CMD_ENABLE = 0x0A, CMD_GET_SERIAL_NUMBER = 0x0C, CMD_SYNC = 0x11,
            CMD_SET_GENERATOR = 0x4A, CMD_SET_MODULUS = 0x4B, CMD_REQUEST_KEY_EXCHANGE = 0x4C;
        private const byte OK = 0xF0;
        // Poll events that carry one data byte, the channel.
        private const byte NOTE_CREDIT = 0xEE, READ_NOTE = 0xEF, FRAUD_ATTEMPT = 0xE6;

        // Primes for the key exchange: the modulus is 2^61 - 1.
        private static readonly BigInteger Generator = 7919, Modulus = 2305843009213693951;

        private int[] _channelValues = new int[0];
        private int _lastNoteValue;

        public SSPCommand CommandStructure { get; } = new SSPCommand();
        public SSPComms SSPComms { get; } = new SSPComms();
        /// <summary>The unit type from the setup request; 0x00 is a note validator.</summary>
        public char UnitType { get; private set; } = (char)0xFF;
        public uint SerialNumber { get; private set; }

        public bool OpenComPort()
        {
            return SSPComms.OpenComPort(CommandStructure);
        }

        /// <summary>
        /// Synchronises, then agrees on the encryption key: generator and modulus are sent, the
        /// host's intermediate key is exchanged for the validator's, and the key is
        /// validatorInter ^ hostRandom mod modulus.
        /// </summary>
        public bool NegotiateKeys()
        {
            if (!Send(CMD_SYNC)) return false;
            var hostRandom = new BigInteger(BitConverter.ToUInt64(Guid.NewGuid().ToByteArray(), 0) % (ulong)Modulus);
            if (!Send(CMD_SET_GENERATOR, Bytes(Generator)) || !Send(CMD_SET_MODULUS, Bytes(Modulus))) return false;
            if (!Send(CMD_REQUEST_KEY_EXCHANGE, Bytes(BigInteger.ModPow(Generator, hostRandom, Modulus)))) return false;
            var validatorInter = BitConverter.ToUInt64(CommandStructure.ResponseData, 1);
            CommandStructure.Key = (ulong)BigInteger.ModPow(validatorInter, hostRandom, Modulus);
            return true;
        }

        /// <summary>The answer stays in CommandStructure.ResponseData; 0xF8 means the version is not supported.</summary>
        public void SetProtocolVersion(byte pVersion)
        {
            Send(CMD_HOST_PROTOCOL_VERSION, pVersion);
        }

        /// <summary>
        /// Reads the unit type and the value of each channel. For n channels the answer holds the
        /// unit type at 1, n at 12, and from protocol 6 on each channel's value as four bytes
        /// from 17 + 5n.
        /// </summary>
        public void ValidatorSetupRequest()
        {
            if (!Send(CMD_SETUP_REQUEST)) return;
            byte[] data = CommandStructure.ResponseData;
            UnitType = (char)data[1];
            int channels = data[12];
            _channelValues = new int[channels];
            for (int i = 0; i < channels; i++)
                _channelValues[i] = data[16 + 2 * channels] >= 6 ? BitConverter.ToInt32(data, 17 + 5 * channels + 4 * i) : data[13 + i];
        }

        public void GetSerialNumber()
        {
            if (Send(CMD_GET_SERIAL_NUMBER))
                SerialNumber = (uint)(CommandStructure.ResponseData[1] << 24 | CommandStructure.ResponseData[2] << 16 | CommandStructure.ResponseData[3] << 8 | CommandStructure.ResponseData[4]);
        }

        /// <summary>Accepts the notes of every channel.</summary>
        public void SetInhibits()
        {
            Send(CMD_SET_INHIBITS, 0xFF, 0xFF);
        }

        public void EnableValidator()
        {
            Send(CMD_ENABLE);
        }

        public void Reset()
        {
            Send(CMD_RESET);
        }

        /// <summary>
        /// Polls once. A credited note sets the last note value to its channel's value. False when
        /// the validator does not answer OK.
        /// </summary>
        public bool DoPoll()
        {
            if (!Send(CMD_POLL)) return false;
            byte[] data = CommandStructure.ResponseData;
            for (int i = 1; i < CommandStructure.ResponseDataLength; i++)
            {
                if (data[i] == NOTE_CREDIT && data[i + 1] >= 1 && data[i + 1] <= _channelValues.Length)
                    _lastNoteValue = _channelValues[data[i + 1] - 1];
                if (data[i] == NOTE_CREDIT || data[i] == READ_NOTE || data[i] == FRAUD_ATTEMPT)
                    i++;
            }
            return true;
        }

        public int GetLastNoteVal()
        {
            return _lastNoteValue;
        }

        public void SetLastNoteVal(int value)
        {
            _lastNoteValue = value;
        }

        private static byte[] Bytes(BigInteger value)
        {
            return BitConverter.GetBytes((ulong)value);
        }

        private bool Send(byte command, params byte[] parameters)
        {
            CommandStructure.CommandData[0] = command;
            parameters.CopyTo(CommandStructure.CommandData, 1);
            CommandStructure.CommandDataLength = (byte)(parameters.Length + 1);
            return SSPComms.SendCommand(CommandStructure) && CommandStructure.ResponseData[0] == OK;
        }
    }
}
