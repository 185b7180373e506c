// Stand-in for Microsoft SQL Server, which no registry serves: it listens on 127.0.0.1 and speaks as much TDS 7.4
// as System.Data.SqlClient sends here (PRELOGIN, LOGIN7, SQL batches, sp_executesql RPCs), handing each statement
// to SQLite as it was written. Usage: SqlServer <database file> <port> <schema.sql, applied to a new database file>
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using Microsoft.Data.Sqlite;

string db = "Data Source=" + args[0];
if (!File.Exists(args[0]))
{
    using var connection = new SqliteConnection(db);
    connection.Open();
    // Only INT IDENTITY(1,1) is turned into INTEGER; the rest of the schema reaches SQLite as
    // written, unlike SQL Server, which reads T-SQL.
    string schema = Regex.Replace(File.ReadAllText(args[2]), @"INT\s+IDENTITY\s*\(\s*1\s*,\s*1\s*\)", "INTEGER", RegexOptions.IgnoreCase);
    new SqliteCommand(schema, connection).ExecuteNonQuery();
}
var listener = new TcpListener(IPAddress.Loopback, int.Parse(args[1]));
listener.Start();
while (true)
{
    TcpClient client = listener.AcceptTcpClient();
    new Thread(() => Tds.Serve(client, db)).Start();
}

static class Tds
{
    static readonly byte[] Collation = { 0x09, 0x04, 0xD0, 0x00, 0x34 };

    public static void Serve(TcpClient client, string db)
    {
        using NetworkStream stream = client.GetStream();
        using var connection = new SqliteConnection(db);
        connection.Open();
        try
        {
            while (true)
            {
                var message = new MemoryStream();
                byte[] header = new byte[8];
                do
                {
                    stream.ReadExactly(header);
                    byte[] data = new byte[(header[2] << 8 | header[3]) - 8];
                    stream.ReadExactly(data);
                    message.Write(data);
                } while ((header[1] & 1) == 0);
                message.Position = 0;
                var r = new BinaryReader(message);
                var w = new BinaryWriter(new MemoryStream());
                switch (header[0])
                {
                    case 0x12: // PRELOGIN: version 16, encryption not supported
                        w.Write(new byte[] { 0, 0, 11, 0, 6, 1, 0, 17, 0, 1, 0xFF, 16, 0, 0, 0, 0, 0, 2 });
                        break;
                    case 0x10: // LOGIN7: any login is taken; the collation that the client writes with its nvarchar parameters
                        w.Write(new byte[] { 0xE3, 8, 0, 7, 5 });
                        w.Write(Collation);
                        w.Write((byte)0);
                        w.Write((byte)0xAD);
                        w.Write((short)(10 + 2 * "SqlServer".Length));
                        w.Write(new byte[] { 1, 0x74, 0, 0, 4 });
                        WriteName(w, "SqlServer");
                        w.Write(new byte[] { 16, 0, 0, 0 });
                        WriteDone(w, 0, 0);
                        break;
                    case 0x01: // SQL batch
                        message.Position = r.ReadInt32();
                        Execute(w, connection, Encoding.Unicode.GetString(r.ReadBytes((int)message.Length)), new List<(string, object)>());
                        break;
                    case 0x03: // RPC: sp_executesql with the statement, the parameters' declaration, then the parameters
                        message.Position = r.ReadInt32();
                        ushort procName = r.ReadUInt16();
                        // The procedure name or id is skipped, so every RPC runs as sp_executesql,
                        // whereas SQL Server calls the procedure named.
                        r.ReadBytes(procName == 0xFFFF ? 4 : procName * 2 + 2);
                        var parameters = new List<(string, object)>();
                        while (message.Position < message.Length)
                        {
                            string name = Encoding.Unicode.GetString(r.ReadBytes(r.ReadByte() * 2));
                            r.ReadByte();
                            object value = null;
                            // Only INTN and NVARCHAR are parsed, and INTN only at 4 bytes, whereas
                            // SQL Server accepts every TDS parameter type.
                            if (r.ReadByte() == 0x26) // INTN
                            {
                                r.ReadByte();
                                if (r.ReadByte() == 4) value = r.ReadInt32();
                            }
                            else // NVARCHAR
                            {
                                r.ReadBytes(7);
                                ushort length = r.ReadUInt16();
                                if (length != 0xFFFF) value = Encoding.Unicode.GetString(r.ReadBytes(length));
                            }
                            parameters.Add((name, value));
                        }
                        // The declaration is dropped, so parameters reach SQLite untyped, unlike
                        // SQL Server, which types them from it.
                        Execute(w, connection, (string)parameters[0].Item2, parameters.GetRange(2, parameters.Count - 2));
                        break;
                }
                byte[] reply = ((MemoryStream)w.BaseStream).ToArray();
                for (int offset = 0; ; offset += 4088)
                {
                    int length = Math.Min(4088, reply.Length - offset);
                    bool last = offset + length == reply.Length;
                    stream.Write(new byte[] { 4, (byte)(last ? 1 : 0), (byte)((length + 8) >> 8), (byte)(length + 8), 0, 0, 1, 0 });
                    stream.Write(reply, offset, length);
                    if (last) break;
                }
            }
        }
        catch (EndOfStreamException) { }
        catch (IOException) { }
    }

    // COLMETADATA, ROW and DONE for what SQLite returns; an ERROR token where it refuses the statement
    static void Execute(BinaryWriter w, SqliteConnection connection, string sql, List<(string, object)> parameters)
    {
        var command = new SqliteCommand(sql, connection);
        foreach (var (name, value) in parameters) command.Parameters.AddWithValue(name, value ?? DBNull.Value);
        try
        {
            using SqliteDataReader reader = command.ExecuteReader();
            long rows = 0;
            if (reader.FieldCount > 0)
            {
                var isInt = new bool[reader.FieldCount];
                w.Write((byte)0x81);
                w.Write((short)reader.FieldCount);
                for (int i = 0; i < reader.FieldCount; i++)
                {
                    // Columns go out only as 4-byte INTN, where SQLite's declared type contains
                    // INT, or as NVARCHAR(4000), whereas SQL Server sends each column's own type,
                    // such as bigint or datetime.
                    isInt[i] = reader.GetDataTypeName(i).Contains("INT", StringComparison.OrdinalIgnoreCase);
                    w.Write(0);
                    w.Write((short)1);
                    if (isInt[i]) w.Write(new byte[] { 0x26, 4 });
                    else
                    {
                        w.Write((byte)0xE7);
                        w.Write((short)8000);
                        w.Write(Collation);
                    }
                    WriteName(w, reader.GetName(i));
                }
                for (; reader.Read(); rows++)
                {
                    w.Write((byte)0xD1);
                    for (int i = 0; i < reader.FieldCount; i++)
                    {
                        if (isInt[i] && reader.IsDBNull(i)) w.Write((byte)0);
                        else if (isInt[i]) { w.Write((byte)4); w.Write(reader.GetInt32(i)); }
                        else if (reader.IsDBNull(i)) w.Write((ushort)0xFFFF);
                        else
                        {
                            byte[] text = Encoding.Unicode.GetBytes(reader.GetString(i));
                            w.Write((ushort)text.Length);
                            w.Write(text);
                        }
                    }
                }
            }
            WriteDone(w, 0x10, reader.FieldCount > 0 ? rows : reader.RecordsAffected);
        }
        catch (SqliteException e)
        {
            byte[] text = Encoding.Unicode.GetBytes(e.Message);
            w.Write((byte)0xAA);
            w.Write((short)(4 + 1 + 1 + 2 + text.Length + 1 + 1 + 4));
            w.Write(50000);
            w.Write(new byte[] { 1, 16 });
            w.Write((short)(text.Length / 2));
            w.Write(text);
            w.Write(new byte[] { 0, 0 });
            w.Write(1);
            WriteDone(w, 0x02, 0);
        }
    }

    static void WriteName(BinaryWriter w, string name)
    {
        w.Write((byte)name.Length);
        w.Write(Encoding.Unicode.GetBytes(name));
    }

    static void WriteDone(BinaryWriter w, short status, long rows)
    {
        w.Write((byte)0xFD);
        w.Write(status);
        w.Write((short)0);
        w.Write(rows);
    }
}
