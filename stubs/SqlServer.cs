// Stand-in for SQL Server, which can't be had here: a small TDS server on 127.0.0.1 that answers
// what System.Data.SqlClient sends for MSDB's calls (pre-login without encryption, login, SQL
// batches and sp_executesql) and hands the SQL to SQLite, keeping each database as a file.
// Start: Stubs.exe [port, 1433] [folder of the databases, the current one]
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using Mono.Data.Sqlite;
namespace Stubs {
    public class SqlServer {
        // Tokens of a tabular result
        const byte COLMETADATA = 0x81, ROW = 0xD1, ERROR = 0xAA, LOGINACK = 0xAD, ENVCHANGE = 0xE3, DONE = 0xFD, DONEPROC = 0xFE;
        const ushort DONE_ERROR = 0x02, DONE_COUNT = 0x10;
        // SQL_Latin1_General_CP1_CI_AS, for nvarchar columns and the login's collation change
        static readonly byte[] Collation = { 0x09, 0x04, 0xD0, 0x00, 0x34 };
        // Options VERSION, ENCRYPTION (not supported), INSTOPT and MARS (off), then their data
        static readonly byte[] PreLoginReply = { 0, 0, 21, 0, 6, 1, 0, 27, 0, 1, 2, 0, 28, 0, 1, 4, 0, 29, 0, 1, 0xFF, 16, 0, 0, 0, 0, 0, 2, 0, 0 };
        TcpListener listener;
        string folder;
        public SqlServer(int port, string folder) {
            listener = new TcpListener(IPAddress.Loopback, port);
            this.folder = folder;
        }
        public int Port {
            get { return ((IPEndPoint)listener.LocalEndpoint).Port; }
        }
        public static void Main(string[] args) {
            SqlServer server = new SqlServer(args.Length > 0 ? int.Parse(args[0]) : 1433, args.Length > 1 ? args[1] : ".");
            server.Start();
            Console.WriteLine("SQL Server stand-in on 127.0.0.1," + server.Port);
            Thread.Sleep(Timeout.Infinite);
        }
        public void Start() {
            Directory.CreateDirectory(folder);
            listener.Start();
            Background(() => {
                while (true) {
                    TcpClient client = listener.AcceptTcpClient();
                    Background(() => Serve(client));
                }
            });
        }
        static void Background(ThreadStart start) {
            Thread thread = new Thread(start);
            thread.IsBackground = true;
            thread.Start();
        }
        void Serve(TcpClient client) {
            SqliteConnection db = null;
            try {
                NetworkStream stream = client.GetStream();
                byte type;
                byte[] data;
                while ((data = Receive(stream, out type)) != null) {
                    if (type == 0x12) {
                        Send(stream, PreLoginReply);
                    } else if (type == 0x10) {
                        // LOGIN7: the database name's offset and length stand at 68 and 70.
                        string name = Encoding.Unicode.GetString(data, BitConverter.ToUInt16(data, 68), 2 * BitConverter.ToUInt16(data, 70));
                        db = new SqliteConnection("Data Source=" + Path.Combine(folder, name + ".db"));
                        db.Open();
                        Send(stream, Reply(w => {
                            Token(w, ENVCHANGE, t => { t.Write((byte)1); BVarChar(t, name); BVarChar(t, ""); });
                            Token(w, ENVCHANGE, t => { t.Write((byte)7); t.Write((byte)Collation.Length); t.Write(Collation); t.Write((byte)0); });
                            Token(w, LOGINACK, t => { t.Write((byte)1); t.Write(new byte[] { 0x74, 0, 0, 4 }); BVarChar(t, "SQL Server stand-in"); t.Write(new byte[] { 16, 0, 0, 0 }); });
                            Done(w, DONE, 0, 0, 0);
                        }));
                    } else if (type == 0x01) {
                        // SQL batch: ALL_HEADERS, whose first four bytes give its length, then the text
                        int start = BitConverter.ToInt32(data, 0);
                        Send(stream, Execute(db, Encoding.Unicode.GetString(data, start, data.Length - start), new Dictionary<string, object>(), DONE));
                    } else if (type == 0x03) {
                        Send(stream, Rpc(db, data));
                    }
                }
            } catch (IOException) {
                // The client went away.
            } finally {
                if (db != null) {
                    db.Dispose();
                }
                client.Close();
            }
        }
        // Reads one message, packet by packet up to the one marked end of message; null at the end of the stream.
        static byte[] Receive(Stream stream, out byte type) {
            MemoryStream message = new MemoryStream();
            byte[] header = new byte[8];
            type = 0;
            do {
                if (!ReadFully(stream, header)) {
                    return null;
                }
                type = header[0];
                byte[] body = new byte[(header[2] << 8 | header[3]) - 8];
                if (!ReadFully(stream, body)) {
                    return null;
                }
                message.Write(body, 0, body.Length);
            } while ((header[1] & 1) == 0);
            return message.ToArray();
        }
        static bool ReadFully(Stream stream, byte[] buffer) {
            for (int read = 0, n; read < buffer.Length; read += n) {
                if ((n = stream.Read(buffer, read, buffer.Length - read)) == 0) {
                    return false;
                }
            }
            return true;
        }
        // Sends a tabular result in packets of at most 4096 bytes.
        static void Send(Stream stream, byte[] data) {
            byte id = 1;
            int offset = 0;
            do {
                int size = Math.Min(4088, data.Length - offset);
                int length = size + 8;
                byte status = (byte)(offset + size == data.Length ? 1 : 0);
                stream.Write(new byte[] { 0x04, status, (byte)(length >> 8), (byte)length, 0, 0, id++, 0 }, 0, 8);
                stream.Write(data, offset, size);
                offset += size;
            } while (offset < data.Length);
        }
        // An RPC request: only sp_executesql, whose first parameter is the statement, the second
        // its parameters' declarations, and the others the values bound by name.
        static byte[] Rpc(SqliteConnection db, byte[] data) {
            int pos = BitConverter.ToInt32(data, 0);
            // SqlClient names sp_executesql by its ProcID, 10, after the name length 0xFFFF.
            if (BitConverter.ToUInt16(data, pos) != 0xFFFF || BitConverter.ToUInt16(data, pos + 2) != 10) {
                return Reply(w => Failure(w, "Only sp_executesql is answered", DONEPROC));
            }
            // then the option flags, and the parameters
            pos += 6;
            List<string> names = new List<string>();
            List<object> values = new List<object>();
            while (pos < data.Length) {
                int length = data[pos];
                names.Add(Encoding.Unicode.GetString(data, pos + 1, 2 * length));
                pos += 1 + 2 * length + 1;
                byte type = data[pos];
                if (type != 0xE7) {
                    return Reply(w => Failure(w, "Only nvarchar parameters are answered, not type 0x" + type.ToString("X2"), DONEPROC));
                }
                // nvarchar: maximum length, collation, then the value's length in bytes, 0xFFFF for NULL
                length = BitConverter.ToUInt16(data, pos + 8);
                values.Add(length == 0xFFFF ? (object)DBNull.Value : Encoding.Unicode.GetString(data, pos + 10, length));
                pos += 10 + (length == 0xFFFF ? 0 : length);
            }
            Dictionary<string, object> parameters = new Dictionary<string, object>();
            for (int i = 2; i < names.Count; i++) {
                parameters.Add(names[i], values[i]);
            }
            return Execute(db, (string)values[0], parameters, DONEPROC);
        }
        // Runs the SQL on SQLite and answers its rows, or the count of rows that INSERT, UPDATE and DELETE changed.
        static byte[] Execute(SqliteConnection db, string sql, Dictionary<string, object> parameters, byte done) {
            try {
                using (SqliteCommand command = new SqliteCommand(sql, db)) {
                    foreach (KeyValuePair<string, object> parameter in parameters) {
                        command.Parameters.AddWithValue(parameter.Key, parameter.Value);
                    }
                    using (SqliteDataReader reader = command.ExecuteReader()) {
                        if (reader.FieldCount == 0) {
                            string verb = sql.TrimStart().Split(' ', '\t', '\r', '\n')[0].ToLowerInvariant();
                            int changed = Array.IndexOf(new string[] { "insert", "delete", "update" }, verb);
                            return Reply(w => Done(w, done, changed < 0 ? (ushort)0 : DONE_COUNT, changed < 0 ? 0 : 0xC3 + changed, reader.RecordsAffected));
                        }
                        List<object[]> rows = new List<object[]>();
                        while (reader.Read()) {
                            object[] row = new object[reader.FieldCount];
                            reader.GetValues(row);
                            rows.Add(row);
                        }
                        return Reply(w => Rows(w, reader, rows, done));
                    }
                }
            } catch (Exception e) {
                return Reply(w => Failure(w, e.Message, done));
            }
        }
        // The kind of a value: 0 NULL, 1 int, 2 bigint, 3 float, 4 nvarchar
        static int Kind(object value) {
            TypeCode code = Convert.GetTypeCode(value);
            if (code == TypeCode.DBNull) {
                return 0;
            }
            if (code >= TypeCode.Boolean && code <= TypeCode.UInt64) {
                long n = Convert.ToInt64(value);
                return n >= int.MinValue && n <= int.MaxValue ? 1 : 2;
            }
            return code >= TypeCode.Single && code <= TypeCode.Decimal ? 3 : 4;
        }
        static void Rows(BinaryWriter w, SqliteDataReader reader, List<object[]> rows, byte done) {
            // A column takes the widest kind of its values; one of NULLs alone is nvarchar.
            int[] kinds = new int[reader.FieldCount];
            foreach (object[] row in rows) {
                for (int i = 0; i < row.Length; i++) {
                    kinds[i] = Math.Max(kinds[i], Kind(row[i]));
                }
            }
            w.Write(COLMETADATA);
            w.Write((ushort)kinds.Length);
            for (int i = 0; i < kinds.Length; i++) {
                // user type, flags (nullable), type info, name
                w.Write(0);
                w.Write((ushort)1);
                if (kinds[i] == 1 || kinds[i] == 2) {
                    w.Write(new byte[] { 0x26, (byte)(kinds[i] == 1 ? 4 : 8) });
                } else if (kinds[i] == 3) {
                    w.Write(new byte[] { 0x6D, 8 });
                } else {
                    kinds[i] = 4;
                    w.Write((byte)0xE7);
                    w.Write((ushort)8000);
                    w.Write(Collation);
                }
                BVarChar(w, reader.GetName(i));
            }
            foreach (object[] row in rows) {
                w.Write(ROW);
                for (int i = 0; i < row.Length; i++) {
                    if (row[i] is DBNull) {
                        if (kinds[i] == 4) {
                            w.Write((ushort)0xFFFF);
                        } else {
                            w.Write((byte)0);
                        }
                    } else if (kinds[i] == 1) {
                        w.Write((byte)4);
                        w.Write(Convert.ToInt32(row[i]));
                    } else if (kinds[i] == 2) {
                        w.Write((byte)8);
                        w.Write(Convert.ToInt64(row[i]));
                    } else if (kinds[i] == 3) {
                        w.Write((byte)8);
                        w.Write(Convert.ToDouble(row[i]));
                    } else {
                        byte[] text = Encoding.Unicode.GetBytes(Convert.ToString(row[i], CultureInfo.InvariantCulture));
                        w.Write((ushort)text.Length);
                        w.Write(text);
                    }
                }
            }
            Done(w, done, DONE_COUNT, 0xC1, rows.Count);
        }
        // An error of severity 16, which SqlClient raises as SqlException.
        static void Failure(BinaryWriter w, string message, byte done) {
            Token(w, ERROR, t => {
                t.Write(50000);
                t.Write((byte)1);
                t.Write((byte)16);
                t.Write((ushort)message.Length);
                t.Write(Encoding.Unicode.GetBytes(message));
                BVarChar(t, "stand-in");
                BVarChar(t, "");
                t.Write(1);
            });
            Done(w, done, DONE_ERROR, 0, 0);
        }
        static void Done(BinaryWriter w, byte token, ushort status, int command, long count) {
            w.Write(token);
            w.Write(status);
            w.Write((ushort)command);
            w.Write(count);
        }
        static byte[] Reply(Action<BinaryWriter> write) {
            MemoryStream data = new MemoryStream();
            write(new BinaryWriter(data));
            return data.ToArray();
        }
        // A token whose length, two bytes, stands before its data
        static void Token(BinaryWriter w, byte token, Action<BinaryWriter> write) {
            byte[] data = Reply(write);
            w.Write(token);
            w.Write((ushort)data.Length);
            w.Write(data);
        }
        static void BVarChar(BinaryWriter w, string text) {
            w.Write((byte)text.Length);
            w.Write(Encoding.Unicode.GetBytes(text));
        }
    }
}
