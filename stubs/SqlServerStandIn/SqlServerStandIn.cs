// A stand-in for SQL Server, for this project's tests and example only: System.Data.SqlClient
// connects to it on loopback. It speaks the part of TDS 7.4 that the CallCenterApi DAL makes
// SqlClient send (no TLS, no sign-in check) and hands every statement to SQLite.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using Microsoft.Data.Sqlite;

namespace CallCenterApi.Stubs
{
  public static class SqlServerStandIn
  {
    static readonly byte[] Collation = { 0x04, 0x08, 0xD0, 0x00, 0x00 }; // Chinese_PRC_CI_AS
    static readonly DateTime Epoch = new DateTime(1900, 1, 1);
    static Encoding varcharEncoding;
    static string database;

    // Arguments: the schema file and the port.
    public static void Main(string[] args)
    {
      int port = Start(args[0], int.Parse(args[1]));
      Console.WriteLine("SQL Server stand-in listening on 127.0.0.1," + port);
      Thread.Sleep(Timeout.Infinite);
    }

    // Runs the schema on a new SQLite database and serves it on loopback; returns the port.
    public static int Start(string schemaFile, int port)
    {
      Encoding.RegisterProvider(CodePagesEncodingProvider.Instance);
      varcharEncoding = Encoding.GetEncoding(936);
      database = "Data Source=" + Path.GetTempFileName();
      using (var connection = new SqliteConnection(database))
      {
        connection.Open();
        new SqliteCommand(Rewrite(File.ReadAllText(schemaFile)), connection).ExecuteNonQuery();
      }
      var listener = new TcpListener(IPAddress.Loopback, port);
      listener.Start();
      new Thread(() =>
      {
        while (true)
        {
          var client = listener.AcceptTcpClient();
          new Thread(() => Serve(client)) { IsBackground = true }.Start();
        }
      }) { IsBackground = true }.Start();
      return ((IPEndPoint)listener.LocalEndpoint).Port;
    }

    static void Serve(TcpClient client)
    {
      using (client)
      using (var sqlite = new SqliteConnection(database))
      {
        sqlite.Open();
        var stream = client.GetStream();
        try
        {
          byte type;
          for (byte[] message; (message = Read(stream, out type)) != null;)
          {
            var reply = new BinaryWriter(new MemoryStream());
            if (type == 0x12) // PRELOGIN: VERSION, ENCRYPTION = not supported, INSTOPT, MARS
              reply.Write(new byte[] { 0, 0, 21, 0, 6, 1, 0, 27, 0, 1, 2, 0, 28, 0, 1, 4, 0, 29, 0, 1, 0xFF, 16, 0, 0, 0, 0, 0, 2, 0, 0 });
            else if (type == 0x10) // LOGIN7
              Login(reply);
            else if (type == 0x01 || type == 0x03) // SQL batch, RPC
              Execute(reply, sqlite, message, type == 0x03);
            else
              continue;
            Send(stream, ((MemoryStream)reply.BaseStream).ToArray());
          }
        }
        catch (IOException)
        {
        }
      }
    }

    static byte[] Read(Stream stream, out byte type)
    {
      var message = new MemoryStream();
      var header = new byte[8];
      type = 0;
      do
      {
        if (stream.ReadAtLeast(header, 8, false) < 8)
          return null;
        var payload = new byte[(header[2] << 8 | header[3]) - 8];
        if (stream.ReadAtLeast(payload, payload.Length, false) < payload.Length)
          return null;
        message.Write(payload);
      } while ((header[1] & 0x01) == 0);
      type = header[0];
      return message.ToArray();
    }

    static void Send(Stream stream, byte[] data)
    {
      int offset = 0;
      byte id = 1;
      do
      {
        int length = Math.Min(4096 - 8, data.Length - offset);
        var packet = new byte[length + 8];
        packet[0] = 0x04;
        packet[1] = (byte)(offset + length == data.Length ? 1 : 0);
        packet[2] = (byte)((length + 8) >> 8);
        packet[3] = (byte)(length + 8);
        packet[6] = id++;
        Array.Copy(data, offset, packet, 8, length);
        stream.Write(packet);
        offset += length;
      } while (offset < data.Length);
    }

    /// <summary>
    /// The login's database name is never read, so any Initial Catalog is accepted and every
    /// connection sees the one SQLite file, where SQL Server would refuse a login to a database it
    /// lacks.
    /// </summary>
    static void Login(BinaryWriter w)
    {
      w.Write(new byte[] { 0xE3, 8, 0, 7, 5 }); // ENVCHANGE: SQL collation
      w.Write(Collation);
      w.Write((byte)0);
      var name = Encoding.Unicode.GetBytes("SQL Server stand-in");
      w.Write((byte)0xAD); // LOGINACK
      w.Write((ushort)(10 + name.Length));
      w.Write(new byte[] { 1, 0x74, 0, 0, 4, (byte)(name.Length / 2) });
      w.Write(name);
      w.Write(new byte[] { 16, 0, 0, 0 });
      Done(w, 0, 0, 0);
    }

    static void Done(BinaryWriter w, int status, int command, long count)
    {
      w.Write((byte)0xFD);
      w.Write((ushort)status);
      w.Write((ushort)command);
      w.Write(count);
    }

    // SQL batch: ALL_HEADERS, then the text. RPC to sp_executesql: ALL_HEADERS, proc id, option
    // flags, then @stmt, @params and the statement's own parameters.
    static void Execute(BinaryWriter w, SqliteConnection sqlite, byte[] message, bool rpc)
    {
      var r = new BinaryReader(new MemoryStream(message));
      r.ReadBytes(r.ReadInt32() - 4);
      var command = new SqliteCommand { Connection = sqlite };
      try
      {
        if (!rpc)
          command.CommandText = Encoding.Unicode.GetString(r.ReadBytes(message.Length));
        else
        {
          r.ReadBytes(6);
          var values = new List<object>();
          while (r.BaseStream.Position < message.Length)
          {
            var name = Encoding.Unicode.GetString(r.ReadBytes(r.ReadByte() * 2));
            var status = r.ReadByte();
            var value = Value(r);
            if ((status & 0x02) != 0)
              throw new ArgumentException("The parameterized query '(" + values[1] + ")' expects the parameter '" + name + "', which was not supplied.");
            values.Add(value);
            if (values.Count > 2)
              command.Parameters.AddWithValue(name, value ?? DBNull.Value);
          }
          command.CommandText = (string)values[0];
        }
        command.CommandText = Rewrite(command.CommandText);
        var results = new BinaryWriter(new MemoryStream());
        using (var reader = command.ExecuteReader())
        {
          do
            if (reader.FieldCount > 0)
              Results(results, reader);
          while (reader.NextResult());
          Done(results, reader.RecordsAffected >= 0 ? 0x10 : 0, 0xC3, Math.Max(reader.RecordsAffected, 0));
        }
        w.Write(((MemoryStream)results.BaseStream).ToArray());
      }
      catch (Exception e) when (e is SqliteException || e is ArgumentException || e is InvalidOperationException)
      {
        var text = Encoding.Unicode.GetBytes(e.Message);
        w.Write((byte)0xAA); // ERROR, class 16
        w.Write((ushort)(14 + text.Length));
        // The error number is SQLite's result code, or 8178 for every other failure, and the class
        // is always 16, whereas SQL Server reports its own number and severity for each error.
        w.Write(e is SqliteException sqliteError ? sqliteError.SqliteErrorCode : 8178);
        w.Write(new byte[] { 1, 16 });
        w.Write((ushort)(text.Length / 2));
        w.Write(text);
        w.Write(new byte[6]);
        Done(w, 0x02, 0, 0);
      }
    }

    // A parameter's TYPE_INFO and value: INTN, DATETIMN, NVARCHAR and BIGVARCHAR (PLP when max).
    static object Value(BinaryReader r)
    {
      byte type = r.ReadByte();
      if (type == 0x26 || type == 0x6F)
      {
        r.ReadByte();
        int length = r.ReadByte();
        if (length == 0)
          return null;
        if (type == 0x26)
          return r.ReadInt32();
        return Epoch.AddDays(r.ReadInt32()).AddTicks(r.ReadUInt32() * 100000L / 3);
      }
      // Any other parameter type, such as bit or decimal, comes back as a server error here, while
      // SQL Server accepts them.
      if (type != 0xE7 && type != 0xA7)
        throw new ArgumentException("TDS type 0x" + type.ToString("X2") + " is not supported");
      bool plp = r.ReadUInt16() == 0xFFFF;
      r.ReadBytes(5);
      var data = new MemoryStream();
      if (plp)
      {
        if (r.ReadUInt64() == ulong.MaxValue)
          return null;
        for (int chunk; (chunk = r.ReadInt32()) != 0;)
          data.Write(r.ReadBytes(chunk));
      }
      else
      {
        int length = r.ReadUInt16();
        if (length == 0xFFFF)
          return null;
        data.Write(r.ReadBytes(length));
      }
      return (type == 0xE7 ? Encoding.Unicode : varcharEncoding).GetString(data.ToArray());
    }

    // COLMETADATA, ROWs and DONE: integers as int, dates as datetime, the rest as nvarchar(max).
    static void Results(BinaryWriter w, SqliteDataReader reader)
    {
      var kinds = new string[reader.FieldCount];
      w.Write((byte)0x81);
      w.Write((ushort)kinds.Length);
      for (int i = 0; i < kinds.Length; i++)
      {
        var declared = reader.GetDataTypeName(i).ToLowerInvariant();
        // Column types come from the text of SQLite's declared type, so results report int,
        // datetime or nvarchar(max) instead of the column's own SQL Server type.
        kinds[i] = declared.Contains("date") ? "date" : declared.Contains("int") ? "int" : "text";
        w.Write(0);
        w.Write((ushort)1);
        if (kinds[i] == "date")
          w.Write(new byte[] { 0x6F, 8 });
        else if (kinds[i] == "int")
          w.Write(new byte[] { 0x26, 4 });
        else
        {
          w.Write(new byte[] { 0xE7, 0xFF, 0xFF });
          w.Write(Collation);
        }
        w.Write((byte)reader.GetName(i).Length);
        w.Write(Encoding.Unicode.GetBytes(reader.GetName(i)));
      }
      long rows = 0;
      for (; reader.Read(); rows++)
      {
        w.Write((byte)0xD1);
        for (int i = 0; i < kinds.Length; i++)
        {
          bool isNull = reader.IsDBNull(i);
          if (kinds[i] == "text")
          {
            if (isNull)
            {
              w.Write(ulong.MaxValue);
              continue;
            }
            var text = Encoding.Unicode.GetBytes(reader.GetString(i));
            w.Write((long)text.Length);
            if (text.Length > 0)
            {
              w.Write(text.Length);
              w.Write(text);
            }
            w.Write(0);
          }
          else if (isNull)
            w.Write((byte)0);
          else if (kinds[i] == "int")
          {
            w.Write((byte)4);
            w.Write(reader.GetInt32(i));
          }
          else
          {
            var date = reader.GetDateTime(i);
            w.Write((byte)8);
            w.Write((date.Date - Epoch).Days);
            w.Write((uint)((date.TimeOfDay.Ticks * 3 + 50000) / 100000));
          }
        }
      }
      Done(w, 0x11, 0xC1, rows);
    }

    // Only the T-SQL forms that the DAL and the schema use and SQLite lacks.
    static string Rewrite(string sql)
    {
      // Other T-SQL, such as TOP (n) with parentheses, reaches SQLite unchanged and may fail where
      // SQL Server would run it.
      sql = Regex.Replace(sql, @"\btop\s+(\d+)\b(.*)", "$2 limit $1", RegexOptions.IgnoreCase | RegexOptions.Singleline);
      sql = Regex.Replace(sql, @"\bint\s+identity\(1,1\)\s+not\s+null\s+primary\s+key", "INTEGER PRIMARY KEY AUTOINCREMENT", RegexOptions.IgnoreCase);
      sql = Regex.Replace(sql, "@@identity", "last_insert_rowid()", RegexOptions.IgnoreCase);
      return Regex.Replace(sql, @"\(max\)", "", RegexOptions.IgnoreCase);
    }
  }
}
