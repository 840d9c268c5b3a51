// Stand-in for SQL Server, which can't be had here. It listens on 127.0.0.1 and speaks enough of
// the TDS protocol for the SqlClient in Mono's System.Data (PRELOGIN without encryption, LOGIN7,
// RPC calls of stored procedures) and holds only the procedures that 002_Log/src/Program.cs calls.
//
//   mono SqlServer.exe <port> <tables.json>
//
// The tables live in the JSON file: it is read for each call and written back after each change.
//   ACCOUNTING_BARCODE, ACCOUNTING_GATEWAY, ACCOUNTING_MONEY, ACCOUNTING_POPCORNMONEY: arrays of rows
//   Devices: { "<iDeviceID>": { iPaperCount, iMediaPaper, sVersion, dLastSeen, isRestart, isExeRestart, ... } }
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace SqlServer
{
    class Procedure
    {
        public string[] Parameters;
        public Func<JObject, Dictionary<string, object>, Result> Run;
    }

    /// <summary>What a procedure answers: an optional one-column result set and output values.</summary>
    class Result
    {
        public string Column;
        public byte ColumnType;
        public List<object> Rows = new List<object>();
        public Dictionary<string, object> Outputs = new Dictionary<string, object>();
    }

    class SqlException : Exception
    {
        public readonly int Number;
        public SqlException(int number, string message) : base(message) { Number = number; }
    }

    static class Program
    {
        const byte INTN = 0x26, DATETIMN = 0x6F, NVARCHAR = 0xE7;
        static readonly byte[] Collation = { 0x09, 0x04, 0xD0, 0x00, 0x34 };
        static readonly DateTime Epoch = new DateTime(1900, 1, 1);

        static string _tablesPath;
        static readonly object _lock = new object();

        static readonly Dictionary<string, Procedure> Procedures = new Dictionary<string, Procedure>
        {
            ["ADD_LOG_ACCOUNTING_BARCODE"] = Add("ACCOUNTING_BARCODE", "@iDeviceID", "@iSelectedMenu", "@sCode", "@dUsedDate"),
            ["ADD_LOG_ACCOUNTING_GATEWAY"] = Add("ACCOUNTING_GATEWAY", "@iDeviceID", "@iSelectedMenu", "@sCode", "@dUsedDate"),
            ["ADD_LOG_ACCOUNTING_MONEY"] = Add("ACCOUNTING_MONEY", "@iDeviceID", "@iSelectedMenu", "@iPrice", "@sCurrency", "@dUsedDate"),
            ["ADD_LOG_ACCOUNTING_MONEY_POPCORN_TO_MONEY"] = Add("ACCOUNTING_POPCORNMONEY", "@iDeviceID", "@iPrice", "@sCurrency", "@dUsedDate"),
            ["GET_LOG_ACCOUNTING_BARCODE_LAST"] = Last("ACCOUNTING_BARCODE"),
            ["GET_LOG_ACCOUNTING_GATEWAY_LAST"] = Last("ACCOUNTING_GATEWAY"),
            ["GET_LOG_ACCOUNTING_MONEY_LAST"] = Last("ACCOUNTING_MONEY"),
            ["GET_LOG_ACCOUNTING_POPCORNMONEY_LAST"] = Last("ACCOUNTING_POPCORNMONEY"),
            ["UPDATE_LOG_REMAINING_PAPER"] = Update("iPaperCount", "@iDeviceID", "@iPaperCount"),
            ["UPDATE_LOG_MEDIA_PAPER"] = Update("iMediaPaper", "@iDeviceID", "@iMediaPaper"),
            ["UPDATE_LAST_SEEN"] = Update("LastSeen", "@iDeviceID"),
            ["UPDATE_VERSION"] = Update("sVersion", "@iDeviceID", "@sVersion"),
            ["CHECK_RESTART"] = Check("isRestart"),
            ["CHECK_EXE_RESTART"] = Check("isExeRestart"),
            ["ACCEPT_RESTART"] = Accept("isRestart"),
            ["ACCEPT_EXE_RESTART"] = Accept("isExeRestart"),
        };

        static void Main(string[] args)
        {
            _tablesPath = args[1];
            var listener = new TcpListener(IPAddress.Loopback, int.Parse(args[0]));
            listener.Start();
            Console.WriteLine("SQL Server stand-in on 127.0.0.1:" + args[0] + ", tables in " + _tablesPath);
            while (true)
            {
                var client = listener.AcceptTcpClient();
                new Thread(() => Serve(client)) { IsBackground = true }.Start();
            }
        }

        #region Procedures
        static Procedure Add(string table, params string[] parameters) => new Procedure
        {
            Parameters = parameters,
            Run = (tables, args) =>
            {
                var row = new JObject();
                foreach (var arg in args) row[arg.Key.TrimStart('@')] = JToken.FromObject(arg.Value ?? JValue.CreateNull());
                Table(tables, table).Add(row);
                return new Result();
            }
        };

        static Procedure Last(string table) => new Procedure
        {
            Parameters = new[] { "@iDeviceID" },
            Run = (tables, args) =>
            {
                var result = new Result { Column = "dUsedDate", ColumnType = DATETIMN };
                var dates = (tables[table] as JArray ?? new JArray()).Where(row => (long)row["iDeviceID"] == Convert.ToInt64(args["@iDeviceID"]))
                    .Select(row => (DateTime)row["dUsedDate"]).ToList();
                if (dates.Count > 0) result.Rows.Add(dates.Max());
                return result;
            }
        };

        static Procedure Update(string field, params string[] parameters) => new Procedure
        {
            Parameters = parameters,
            Run = (tables, args) =>
            {
                var device = Device(tables, args);
                device["d" + field.TrimStart('i', 's')] = DateTime.Now;
                if (parameters.Length > 1) device[field] = JToken.FromObject(args[parameters[1]]);
                return new Result();
            }
        };

        static Procedure Check(string flag) => new Procedure
        {
            Parameters = new[] { "@iDeviceID" },
            Run = (tables, args) =>
            {
                var result = new Result { Column = flag, ColumnType = INTN };
                result.Rows.Add((int?)Device(tables, args)[flag] ?? 0);
                return result;
            }
        };

        static Procedure Accept(string flag) => new Procedure
        {
            Parameters = new[] { "@iDeviceID", "@iResult" },
            Run = (tables, args) =>
            {
                Device(tables, args)[flag] = 0;
                var result = new Result();
                result.Outputs["@iResult"] = (byte)1;
                return result;
            }
        };

        static JArray Table(JObject tables, string name) => (JArray)(tables[name] ?? (tables[name] = new JArray()));

        static JObject Device(JObject tables, Dictionary<string, object> args)
        {
            var devices = (JObject)(tables["Devices"] ?? (tables["Devices"] = new JObject()));
            var id = Convert.ToInt64(args["@iDeviceID"]).ToString();
            return (JObject)(devices[id] ?? (devices[id] = new JObject()));
        }

        static Result Call(string name, Dictionary<string, object> args)
        {
            if (!Procedures.TryGetValue(name, out var procedure))
                throw new SqlException(2812, "Could not find stored procedure '" + name + "'.");
            foreach (var arg in args.Keys.Where(a => !procedure.Parameters.Contains(a)))
                throw new SqlException(8145, arg + " is not a parameter for procedure " + name + ".");
            foreach (var parameter in procedure.Parameters.Where(p => !args.ContainsKey(p)))
                throw new SqlException(201, "Procedure or function '" + name + "' expects parameter '" + parameter + "', which was not supplied.");
            lock (_lock)
            {
                var tables = File.Exists(_tablesPath) ? JObject.Parse(File.ReadAllText(_tablesPath)) : new JObject();
                var before = tables.ToString();
                var result = procedure.Run(tables, args);
                if (tables.ToString() != before) File.WriteAllText(_tablesPath, tables.ToString(Formatting.Indented));
                return result;
            }
        }
        #endregion

        #region TDS
        static void Serve(TcpClient client)
        {
            using (client)
            using (var stream = client.GetStream())
            {
                try
                {
                    while (true)
                    {
                        var message = ReadMessage(stream, out var type);
                        if (message == null) return;
                        // Only PRELOGIN, LOGIN7, RPC and attention messages are served here. A SQL
                        // batch or any other message type gets error 40000 and the connection
                        // stays open, whereas SQL Server also runs batches.
                        if (type == 0x12) Send(stream, PreLogin());
                        else if (type == 0x10) Send(stream, Login(message));
                        else if (type == 0x03) Send(stream, Rpc(message));
                        else if (type == 0x06) Send(stream, Done(0xFD, 0x20, 0));
                        else Send(stream, Error(new SqlException(40000, "The stand-in serves stored procedure calls only.")));
                    }
                }
                catch (IOException) { }
            }
        }

        /// <summary>Reads the packets of one message up to the one marked end of message.</summary>
        static byte[] ReadMessage(Stream stream, out byte type)
        {
            type = 0;
            var message = new MemoryStream();
            while (true)
            {
                var header = ReadExactly(stream, 8);
                if (header == null) return null;
                type = header[0];
                int length = (header[2] << 8 | header[3]) - 8;
                message.Write(ReadExactly(stream, length), 0, length);
                if ((header[1] & 0x01) != 0) return message.ToArray();
            }
        }

        static byte[] ReadExactly(Stream stream, int count)
        {
            var buffer = new byte[count];
            for (int read = 0, n; read < count; read += n)
                if ((n = stream.Read(buffer, read, count - read)) == 0) return null;
            return buffer;
        }

        /// <summary>Sends a reply as tabular result packets of at most 4096 bytes.</summary>
        static void Send(Stream stream, byte[] data)
        {
            // Packets are cut at a fixed 4096 bytes, header included. SQL Server uses the packet
            // size the client asks for in LOGIN7 and confirms it with an ENVCHANGE token, which
            // Login here does not send.
            for (int offset = 0; offset < data.Length || offset == 0; offset += 4088)
            {
                int length = Math.Min(4088, data.Length - offset);
                bool last = offset + length >= data.Length;
                var packet = new byte[length + 8];
                packet[0] = 0x04;
                packet[1] = (byte)(last ? 0x01 : 0x00);
                packet[2] = (byte)((length + 8) >> 8);
                packet[3] = (byte)(length + 8);
                packet[6] = (byte)(offset / 4088 + 1);
                Array.Copy(data, offset, packet, 8, length);
                stream.Write(packet, 0, packet.Length);
                if (last) break;
            }
        }

        /// <summary>
        /// The reply ignores what the client sent and always answers encryption not supported
        /// (0x02) in its ENCRYPTION option, where SQL Server can negotiate TLS.
        /// </summary>
        static byte[] PreLogin()
        {
            // VERSION, ENCRYPTION (not supported), INSTOPT, THREADID, MARS, then the terminator.
            var options = new[] { new byte[] { 12, 0, 0x07, 0xD0, 0, 0 }, new byte[] { 0x02 }, new byte[] { 0 }, new byte[0], new byte[] { 0 } };
            var data = new MemoryStream();
            int offset = options.Length * 5 + 1;
            for (int i = 0; i < options.Length; i++)
            {
                data.Write(new[] { (byte)i, (byte)(offset >> 8), (byte)offset, (byte)(options[i].Length >> 8), (byte)options[i].Length }, 0, 5);
                offset += options[i].Length;
            }
            data.WriteByte(0xFF);
            foreach (var option in options) data.Write(option, 0, option.Length);
            return data.ToArray();
        }

        /// <summary>
        /// Only the database name is read from LOGIN7. User name and password are never checked,
        /// where SQL Server refuses a bad login with error 18456. A database that does not exist
        /// still becomes current, instead of failing with error 4060.
        /// </summary>
        static byte[] Login(byte[] login7)
        {
            // The database that LOGIN7 names (offset and length at bytes 68 and 70) becomes current.
            var database = Encoding.Unicode.GetString(login7, BitConverter.ToUInt16(login7, 68), BitConverter.ToUInt16(login7, 70) * 2);
            return Token(w =>
            {
                SizedToken(w, 0xE3, body => { body.Write((byte)1); BVarchar(body, database == "" ? "master" : database); BVarchar(body, "master"); });
                SizedToken(w, 0xE3, body => { body.Write((byte)7); body.Write((byte)5); body.Write(Collation); body.Write((byte)0); });
                SizedToken(w, 0xAD, body =>
                {
                    body.Write((byte)1);
                    body.Write(new byte[] { 0x74, 0x00, 0x00, 0x04 });
                    BVarchar(body, "Microsoft SQL Server");
                    body.Write(new byte[] { 12, 0, 0x07, 0xD0 });
                });
                w.Write(Done(0xFD, 0, 0));
            });
        }

        static byte[] Rpc(byte[] message)
        {
            var r = new BinaryReader(new MemoryStream(message), Encoding.Unicode);
            r.BaseStream.Position = r.ReadInt32();
            var nameLength = r.ReadUInt16();
            // A procedure given by ID (0xFFFF, then a number) becomes a name such as "#10". Call
            // cannot find that name and answers error 2812, whereas SQL Server runs the system
            // procedure with that ID, such as 10 for sp_executesql.
            var name = nameLength == 0xFFFF ? "#" + r.ReadUInt16() : Ucs2(r, nameLength);
            r.ReadUInt16();
            var args = new Dictionary<string, object>();
            var outputs = new List<string>();
            while (r.BaseStream.Position < r.BaseStream.Length)
            {
                var parameter = Ucs2(r, r.ReadByte());
                if ((r.ReadByte() & 0x01) != 0) outputs.Add(parameter);
                args[parameter] = ReadValue(r);
            }
            Console.WriteLine(name + " " + string.Join(", ", args.Select(a => a.Key + "=" + (a.Value is DateTime date ? date.ToString("yyyy-MM-dd HH:mm:ss.fff") : a.Value))));
            try
            {
                var result = Call(name, args);
                var tokens = new MemoryStream();
                var w = new BinaryWriter(tokens);
                if (result.Column != null)
                {
                    w.Write((byte)0x81); w.Write((ushort)1);
                    w.Write(0); w.Write((ushort)0x0001);
                    TypeInfo(w, result.ColumnType);
                    BVarchar(w, result.Column);
                    foreach (var row in result.Rows)
                    {
                        w.Write((byte)0xD1);
                        WriteValue(w, result.ColumnType, row);
                    }
                    w.Write(Done(0xFF, 0x11, result.Rows.Count));
                }
                w.Write((byte)0x79); w.Write(0);
                for (int i = 0; i < outputs.Count; i++)
                {
                    w.Write((byte)0xAC); w.Write((ushort)i);
                    BVarchar(w, outputs[i]);
                    w.Write((byte)0x01); w.Write(0); w.Write((ushort)0x0001);
                    result.Outputs.TryGetValue(outputs[i], out var value);
                    // Output parameters always come back declared as an int of length 1, whatever
                    // type the caller gave them; SQL Server returns each in its declared type.
                    w.Write(INTN); w.Write((byte)1);
                    WriteValue(w, INTN, value);
                }
                w.Write(Done(0xFE, 0, 0));
                return tokens.ToArray();
            }
            catch (SqlException exp)
            {
                Console.WriteLine(name + " refused: " + exp.Message);
                return Error(exp);
            }
        }

        /// <summary>
        /// Only int, datetime and nvarchar parameters are read. Any other type throws an
        /// IOException, which Serve catches by closing the connection, where SQL Server accepts
        /// every type it defines.
        /// </summary>
        static object ReadValue(BinaryReader r)
        {
            var type = r.ReadByte();
            if (type == INTN)
            {
                r.ReadByte();
                switch (r.ReadByte())
                {
                    case 1: return r.ReadByte();
                    case 2: return r.ReadInt16();
                    case 4: return r.ReadInt32();
                    case 8: return r.ReadInt64();
                    default: return null;
                }
            }
            if (type == DATETIMN)
            {
                r.ReadByte();
                if (r.ReadByte() == 0) return null;
                return Epoch.AddDays(r.ReadInt32()).AddTicks(r.ReadUInt32() * TimeSpan.TicksPerSecond / 300);
            }
            if (type == NVARCHAR)
            {
                r.ReadUInt16();
                r.ReadBytes(Collation.Length);
                var length = r.ReadUInt16();
                return length == 0xFFFF ? null : Encoding.Unicode.GetString(r.ReadBytes(length));
            }
            throw new IOException("TDS type 0x" + type.ToString("X2") + " is not served by the stand-in.");
        }

        static void TypeInfo(BinaryWriter w, byte type)
        {
            w.Write(type); w.Write((byte)(type == INTN ? 4 : 8));
        }

        static void WriteValue(BinaryWriter w, byte type, object value)
        {
            if (value == null) { w.Write((byte)0); return; }
            if (type == DATETIMN)
            {
                var date = (DateTime)value;
                w.Write((byte)8);
                w.Write((date.Date - Epoch).Days);
                w.Write((uint)Math.Round((date - date.Date).Ticks * 300.0 / TimeSpan.TicksPerSecond));
            }
            else if (value is byte small) { w.Write((byte)1); w.Write(small); }
            else { w.Write((byte)4); w.Write(Convert.ToInt32(value)); }
        }

        static byte[] Error(SqlException exp)
        {
            return Token(w =>
            {
                SizedToken(w, 0xAA, body =>
                {
                    body.Write(exp.Number); body.Write((byte)1); body.Write((byte)16);
                    body.Write((ushort)exp.Message.Length); body.Write(Encoding.Unicode.GetBytes(exp.Message));
                    BVarchar(body, "stand-in"); BVarchar(body, ""); body.Write(1);
                });
                w.Write(Done(0xFE, 0x02, 0));
            });
        }

        static byte[] Done(byte token, ushort status, long count)
        {
            return Token(w => { w.Write(token); w.Write(status); w.Write((ushort)0); w.Write(count); });
        }

        static byte[] Token(Action<BinaryWriter> write)
        {
            var data = new MemoryStream();
            write(new BinaryWriter(data));
            return data.ToArray();
        }

        /// <summary>A token whose body follows its two-byte length.</summary>
        static void SizedToken(BinaryWriter w, byte token, Action<BinaryWriter> write)
        {
            var body = Token(write);
            w.Write(token); w.Write((ushort)body.Length); w.Write(body);
        }

        static void BVarchar(BinaryWriter w, string text)
        {
            w.Write((byte)text.Length); w.Write(Encoding.Unicode.GetBytes(text));
        }

        static string Ucs2(BinaryReader r, int chars) => Encoding.Unicode.GetString(r.ReadBytes(chars * 2));
        #endregion
    }
}
