// Stand-in for SQL Server: answers System.Data.SqlClient over TDS 7.4 on 127.0.0.1 (no encryption), running SQL
// batches on the in-memory database and RPC calls on the stored procedures. Usage: SqlServer --port N --schema FILE
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace SqlServerStandIn;

public static class Program
{
    public static void Main(string[] args)
    {
        Encoding.RegisterProvider(CodePagesEncodingProvider.Instance);
        int port = int.Parse(args[Array.IndexOf(args, "--port") + 1]);
        Database db = new();
        db.Execute(File.ReadAllText(args[Array.IndexOf(args, "--schema") + 1]));
        Procedures procedures = new(db);
        TcpListener listener = new(IPAddress.Loopback, port);
        listener.Start();
        Console.WriteLine("SQL Server stand-in on 127.0.0.1," + port);
        while (true)
        {
            TcpClient client = listener.AcceptTcpClient();
            new Thread(() => new TdsConnection(client.GetStream(), db, procedures).Run()) { IsBackground = true }.Start();
        }
    }
}

class TdsConnection(Stream stream, Database db, Procedures procedures)
{
    static readonly byte[] Collation = { 0x09, 0x04, 0xD0, 0x00, 0x34 };
    static readonly Encoding Latin = Encoding.GetEncoding(1252);
    readonly MemoryStream reply = new();
    byte[] message = Array.Empty<byte>();
    int at;

    public void Run()
    {
        try
        {
            while (true)
            {
                int type = ReadMessage();
                if (type < 0) return;
                reply.SetLength(0);
                // Other message types, such as the attention sent when a command is cancelled, get
                // no reply, whereas SQL Server answers an attention with an acknowledging DONE.
                if (type == 0x12) PreLogin();
                else if (type == 0x10) Login();
                else if (type == 0x01 || type == 0x03) Request(type);
                else continue;
                Send();
            }
        }
        catch (IOException) { }
        finally { stream.Dispose(); }
    }

    int ReadMessage()
    {
        MemoryStream body = new();
        byte[] header = new byte[8];
        int type;
        while (true)
        {
            if (!ReadFully(header)) return -1;
            type = header[0];
            byte[] data = new byte[((header[2] << 8) | header[3]) - 8];
            if (!ReadFully(data)) return -1;
            body.Write(data);
            if ((header[1] & 0x01) != 0) break;
        }
        message = body.ToArray();
        at = 0;
        return type;
    }

    bool ReadFully(byte[] buffer)
    {
        for (int read = 0, n; read < buffer.Length; read += n)
            if ((n = stream.Read(buffer, read, buffer.Length - read)) == 0) return false;
        return true;
    }

    void Send()
    {
        byte[] data = reply.ToArray();
        for (int offset = 0; offset < data.Length || offset == 0;)
        {
            int size = Math.Min(4088, data.Length - offset);
            bool last = offset + size >= data.Length;
            stream.Write(new byte[] { 0x04, (byte)(last ? 1 : 0), (byte)((size + 8) >> 8), (byte)(size + 8), 0, 0, 1, 0 });
            stream.Write(data, offset, size);
            offset += size;
            if (last) break;
        }
        stream.Flush();
    }

    void PreLogin()
    {
        // VERSION, ENCRYPTION (not supported), INSTOPT, THREADID (empty), MARS, then their data.
        byte[] options = { 0, 0, 26, 0, 6, 1, 0, 32, 0, 1, 2, 0, 33, 0, 1, 3, 0, 34, 0, 0, 4, 0, 34, 0, 1, 0xFF };
        reply.Write(options);
        reply.Write(new byte[] { 14, 0, 0x07, 0xD0, 0, 0, 2, 0, 0 });
    }

    void Login()
    {
        // Any login is accepted without checking credentials, and the database is always KRA
        // whatever the client asked for.
        EnvChange(1, Ucs("KRA"), Ucs("master"));
        byte[] collation = new byte[6];
        collation[0] = 5;
        Collation.CopyTo(collation, 1);
        EnvChange(7, collation, new byte[] { 0 });
        byte[] program = Encoding.Unicode.GetBytes("SQL Server stand-in");
        reply.WriteByte(0xAD);
        U16(1 + 4 + 1 + program.Length + 4);
        reply.Write(new byte[] { 1, 0x74, 0, 0, 4, (byte)(program.Length / 2) });
        reply.Write(program);
        reply.Write(new byte[] { 14, 0, 0x07, 0xD0 });
        EnvChange(4, Ucs("4096"), Ucs("4096"));
        Done(0xFD, 0, 0, 0);
    }

    static byte[] Ucs(string text)
    {
        byte[] bytes = Encoding.Unicode.GetBytes(text);
        byte[] withLength = new byte[bytes.Length + 1];
        withLength[0] = (byte)text.Length;
        bytes.CopyTo(withLength, 1);
        return withLength;
    }

    void EnvChange(int type, byte[] newValue, byte[] oldValue)
    {
        reply.WriteByte(0xE3);
        U16(1 + newValue.Length + oldValue.Length);
        reply.WriteByte((byte)type);
        reply.Write(newValue);
        reply.Write(oldValue);
    }

    void Request(int type)
    {
        at = BitConverter.ToInt32(message, 0);
        bool rpc = type == 0x03;
        try
        {
            List<Result> results;
            if (rpc)
            {
                int nameLength = U16At();
                string name = Encoding.Unicode.GetString(message, at, nameLength * 2);
                at += nameLength * 2 + 2;
                Dictionary<string, object?> args = new(StringComparer.OrdinalIgnoreCase);
                while (at < message.Length)
                {
                    string parameter = Encoding.Unicode.GetString(message, at + 1, message[at] * 2).TrimStart('@');
                    at += 1 + message[at] * 2 + 1;
                    args[parameter] = ReadValue();
                }
                results = procedures.Call(name, args);
            }
            else
                results = db.Execute(Encoding.Unicode.GetString(message, at, message.Length - at));
            for (int i = 0; i < results.Count; i++)
            {
                WriteResult(results[i]);
                Done(rpc ? 0xFF : 0xFD, 0x10 | (rpc || i < results.Count - 1 ? 1 : 0), 0xC1, results[i].Rows.Count);
            }
            // A batch with no result set, such as an INSERT, ends in a DONE without a row count,
            // so ExecuteNonQuery returns -1 where SQL Server gives the rows affected.
            if (rpc)
            {
                reply.WriteByte(0x79);
                // The return status is always 0 and no output parameters are sent, unlike SQL
                // Server.
                reply.Write(new byte[4]);
                Done(0xFE, 0, 0, 0);
            }
            else if (results.Count == 0)
                Done(0xFD, 0, 0, 0);
        }
        catch (Exception e)
        {
            // Any failure of the statement is the client's error, as on a real server; the server goes on.
            reply.SetLength(0);
            byte[] text = Encoding.Unicode.GetBytes(e.Message);
            reply.WriteByte(0xAA);
            U16(4 + 1 + 1 + 2 + text.Length + 1 + 1 + 4);
            // Every failure is reported as error 50000, class 16, whereas SQL Server gives each
            // error its own number.
            reply.Write(BitConverter.GetBytes(50000));
            reply.Write(new byte[] { 1, 16 });
            U16(e.Message.Length);
            reply.Write(text);
            reply.Write(new byte[] { 0, 0, 1, 0, 0, 0 });
            Done(rpc ? 0xFE : 0xFD, 0x02, 0, 0);
        }
    }

    int U16At()
    {
        int value = message[at] | (message[at + 1] << 8);
        at += 2;
        return value;
    }

    object? ReadValue()
    {
        int type = message[at++];
        if (type == 0xA7 || type == 0xE7)
        {
            int max = U16At();
            at += 5;
            Encoding encoding = type == 0xA7 ? Latin : Encoding.Unicode;
            if (max != 0xFFFF)
            {
                int length = U16At();
                if (length == 0xFFFF) return null;
                at += length;
                return encoding.GetString(message, at - length, length);
            }
            if (BitConverter.ToUInt64(message, at) == ulong.MaxValue) { at += 8; return null; }
            at += 8;
            MemoryStream plp = new();
            for (int chunk; (chunk = BitConverter.ToInt32(message, at)) != 0; at += chunk)
            {
                at += 4;
                plp.Write(message, at, chunk);
            }
            at += 4;
            return encoding.GetString(plp.ToArray());
        }
        if (type == 0x6F || type == 0x26)
        {
            at++;
            int length = message[at++];
            at += length;
            if (length == 0) return null;
            if (type == 0x26) return BitConverter.ToInt32(message, at - 4);
            return new DateTime(1900, 1, 1).AddDays(BitConverter.ToInt32(message, at - 8))
                .AddMilliseconds(BitConverter.ToUInt32(message, at - 4) * 10 / 3.0);
        }
        throw new SqlError("The stand-in does not take parameters of TDS type 0x" + type.ToString("X2") + ".");
    }

    void WriteResult(Result result)
    {
        reply.WriteByte(0x81);
        U16(result.Names.Count);
        for (int i = 0; i < result.Names.Count; i++)
        {
            reply.Write(new byte[] { 0, 0, 0, 0, 1, 0 });
            // Int and bit columns both go out as a 4-byte int, so SqlClient reads a bit as Int32,
            // not Boolean; text always goes out as nvarchar(max), whatever its declared type.
            if (result.Kinds[i] == Kind.Int) reply.Write(new byte[] { 0x26, 4 });
            else if (result.Kinds[i] == Kind.Date) reply.Write(new byte[] { 0x6F, 8 });
            else { reply.Write(new byte[] { 0xE7, 0xFF, 0xFF }); reply.Write(Collation); }
            byte[] name = Ucs(result.Names[i]);
            reply.Write(name);
        }
        foreach (object?[] row in result.Rows)
        {
            reply.WriteByte(0xD1);
            for (int i = 0; i < row.Length; i++)
            {
                object? value = row[i];
                if (result.Kinds[i] == Kind.Int)
                {
                    reply.WriteByte((byte)(value == null ? 0 : 4));
                    if (value != null) reply.Write(BitConverter.GetBytes((int)value));
                }
                else if (result.Kinds[i] == Kind.Date)
                {
                    reply.WriteByte((byte)(value == null ? 0 : 8));
                    if (value == null) continue;
                    DateTime date = (DateTime)value;
                    reply.Write(BitConverter.GetBytes((int)(date.Date - new DateTime(1900, 1, 1)).TotalDays));
                    reply.Write(BitConverter.GetBytes((uint)Math.Round(date.TimeOfDay.TotalMilliseconds * 3 / 10)));
                }
                else if (value == null)
                    reply.Write(BitConverter.GetBytes(ulong.MaxValue));
                else
                {
                    byte[] text = Encoding.Unicode.GetBytes(Database.Text(value));
                    reply.Write(BitConverter.GetBytes((ulong)text.Length));
                    if (text.Length > 0) { reply.Write(BitConverter.GetBytes(text.Length)); reply.Write(text); }
                    reply.Write(new byte[4]);
                }
            }
        }
    }

    void Done(int token, int status, int command, long rows)
    {
        reply.WriteByte((byte)token);
        U16(status);
        U16(command);
        reply.Write(BitConverter.GetBytes(rows));
    }

    void U16(int value)
    {
        reply.WriteByte((byte)value);
        reply.WriteByte((byte)(value >> 8));
    }
}
