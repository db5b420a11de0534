// Stand-in for Microsoft SQL Server, which cannot be had here: a small TDS 7.4 server on 127.0.0.1
// that the site's System.Data.SqlClient logs in to (any login, no encryption) and that hands every
// statement to SQLite through Microsoft.Data.Sqlite. Only the T-SQL used by the DAOs in src/Core and
// by src/App_Data/schema.sql is translated (see Translate).
// Start: dotnet stubs/SqlServer/bin/SqlServer.dll [--port 1433] [--db src/App_Data/MyBlog.db] [--schema src/App_Data/schema.sql]
// A database file that does not exist yet is created and the schema is run on it.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using Microsoft.Data.Sqlite;

namespace SqlServerStandIn
{
	class Program
	{
		// SQL_Latin1_General_CP1_CI_AS: LCID 0x0409 with its compare flags, sort ID 52.
		static readonly byte[] Collation = { 0x09, 0x04, 0xD0, 0x00, 0x34 };
		static readonly object dbLock = new object();
		static SqliteConnection db;

		static void Main(string[] args)
		{
			int port = 1433;
			string dbFile = "src/App_Data/MyBlog.db", schema = "src/App_Data/schema.sql";
			for (int i = 0; i + 1 < args.Length; i += 2)
			{
				switch (args[i])
				{
					case "--port": port = int.Parse(args[i + 1]); break;
					case "--db": dbFile = args[i + 1]; break;
					case "--schema": schema = args[i + 1]; break;
					default: throw new ArgumentException("unknown option " + args[i]);
				}
			}

			bool fresh = !File.Exists(dbFile);
			db = new SqliteConnection("Data Source=" + dbFile);
			db.Open();
			// year() and month() only ever receive Convert(datetime, …), which becomes julianday().
			db.CreateFunction("year", (double? jd) => jd == null ? (int?)null : FromJulian(jd.Value).Year);
			db.CreateFunction("month", (double? jd) => jd == null ? (int?)null : FromJulian(jd.Value).Month);
			if (fresh)
			{
				try
				{
					using (SqliteCommand cmd = db.CreateCommand())
					{
						cmd.CommandText = "begin;" + Translate(File.ReadAllText(schema)) + ";commit;";
						cmd.ExecuteNonQuery();
					}
				}
				catch
				{
					db.Close();
					SqliteConnection.ClearAllPools();
					File.Delete(dbFile);
					throw;
				}
			}

			TcpListener listener = new TcpListener(IPAddress.Loopback, port);
			listener.Start();
			Console.WriteLine("listening on 127.0.0.1:" + port);
			while (true)
			{
				TcpClient client = listener.AcceptTcpClient();
				Task.Factory.StartNew(() => Serve(client), TaskCreationOptions.LongRunning);
			}
		}

		/// <summary>
		/// Turns the T-SQL of the DAOs and the schema into SQLite's dialect. [bracketed] names,
		/// Count(*) as count and like need nothing.
		/// </summary>
		static string Translate(string sql)
		{
			const RegexOptions I = RegexOptions.IgnoreCase;
			Match top = Regex.Match(sql, @"^\s*select\s+top\s+(\d+)\s+", I);
			if (top.Success) sql = "select " + sql.Substring(top.Length) + " limit " + top.Groups[1].Value;
			sql = Regex.Replace(sql, @"\bleft\s*\(([^(),]+),\s*(\d+)\s*\)", "substr($1,1,$2)", I);
			sql = Regex.Replace(sql, @"\bconvert\s*\(\s*datetime\s*,\s*([^()]+?)\s*\)", "julianday($1)", I);
			// + next to a string literal joins strings: '%' + @Key + '%'
			sql = Regex.Replace(sql, @"('(?:[^']|'')*')\s*\+", "$1 ||");
			sql = Regex.Replace(sql, @"\+\s*('(?:[^']|'')*')", "|| $1");
			sql = Regex.Replace(sql, @"\bN'", "'");
			sql = Regex.Replace(sql, @"\bint\s+identity\s*\(\s*1\s*,\s*1\s*\)\s+primary\s+key", "integer primary key autoincrement", I);
			return sql;
		}

		class Result
		{
			public string[] Names = new string[0];
			public char[] Kinds = new char[0];	// i = int, s = nvarchar(max), d = datetime
			public List<object[]> Rows = new List<object[]>();
			public int Affected;
			public int Command;
		}

		static Result Run(string sql, Dictionary<string, object> parameters)
		{
			lock (dbLock)
			{
				using (SqliteCommand cmd = db.CreateCommand())
				{
					cmd.CommandText = Translate(sql);
					foreach (KeyValuePair<string, object> p in parameters) cmd.Parameters.AddWithValue(p.Key, p.Value ?? DBNull.Value);
					Result res = new Result();
					using (SqliteDataReader r = cmd.ExecuteReader())
					{
						int n = r.FieldCount;
						res.Names = new string[n];
						res.Kinds = new char[n];
						for (int i = 0; i < n; i++)
						{
							res.Names[i] = r.GetName(i);
							res.Kinds[i] = (r.GetDataTypeName(i) ?? "").ToLowerInvariant().Contains("int") ? 'i' : 's';
						}
						while (r.Read())
						{
							object[] row = new object[n];
							r.GetValues(row);
							res.Rows.Add(row);
						}
						r.Close();
						res.Affected = n > 0 ? res.Rows.Count : r.RecordsAffected;
						// A column's kind is that of its values: text wins, then REAL (only julianday() makes one).
						for (int i = 0; i < n; i++)
						{
							if (res.Rows.Exists(row => row[i] is string)) res.Kinds[i] = 's';
							else if (res.Rows.Exists(row => row[i] is double)) res.Kinds[i] = 'd';
							else if (res.Rows.Exists(row => row[i] is long)) res.Kinds[i] = 'i';
						}
					}
					string verb = Regex.Match(sql, @"^\s*(\w+)").Groups[1].Value.ToLowerInvariant();
					res.Command = res.Names.Length > 0 ? 0xC1 : verb == "insert" ? 0xC3 : verb == "delete" ? 0xC4 : verb == "update" ? 0xC5 : 0;
					return res;
				}
			}
		}

		static void Serve(TcpClient client)
		{
			using (client)
			{
				client.NoDelay = true;
				NetworkStream stream = client.GetStream();
				int packetSize = 4096;
				try
				{
					while (true)
					{
						byte type;
						byte[] msg = ReadMessage(stream, out type);
						if (msg == null) return;
						MemoryStream reply = new MemoryStream();
						BinaryWriter w = new BinaryWriter(reply);
						int newSize = packetSize;
						try
						{
							switch (type)
							{
								case 0x12: PreLogin(w); break;
								case 0x10: newSize = Login(msg, w); break;
								case 0x01: WriteResult(w, Run(Encoding.Unicode.GetString(msg, BitConverter.ToInt32(msg, 0), msg.Length - BitConverter.ToInt32(msg, 0)), new Dictionary<string, object>()), false); break;
								case 0x03: Rpc(msg, w); break;
								case 0x06: Done(w, 0xFD, 0x20, 0, 0); break;
								default: throw new NotSupportedException("TDS packet type 0x" + type.ToString("X2"));
							}
						}
						catch (Exception e) when (!(e is IOException))
						{
							reply.SetLength(0);
							Error(w, e.Message);
							Done(w, type == 0x03 ? (byte)0xFE : (byte)0xFD, 0x02, 0, 0);
						}
						w.Flush();
						Send(stream, reply.ToArray(), packetSize);
						packetSize = newSize;
					}
				}
				catch (IOException)
				{
				}
			}
		}

		/// <summary>
		/// Reads the packets of one message up to the one marked end-of-message; null once the
		/// client has gone. The reset-connection bits of pooled connections need no action here.
		/// </summary>
		static byte[] ReadMessage(Stream s, out byte type)
		{
			MemoryStream msg = new MemoryStream();
			byte[] header = new byte[8];
			type = 0;
			while (true)
			{
				if (!ReadFully(s, header, 8)) return null;
				type = header[0];
				byte[] body = new byte[((header[2] << 8) | header[3]) - 8];
				if (!ReadFully(s, body, body.Length)) return null;
				msg.Write(body, 0, body.Length);
				if ((header[1] & 0x01) != 0) return msg.ToArray();
			}
		}

		static bool ReadFully(Stream s, byte[] buf, int count)
		{
			for (int got = 0, n; got < count; got += n)
				if ((n = s.Read(buf, got, count - got)) == 0) return false;
			return true;
		}

		static void Send(Stream s, byte[] data, int packetSize)
		{
			MemoryStream all = new MemoryStream();
			int id = 1, offset = 0;
			do
			{
				int len = Math.Min(packetSize - 8, data.Length - offset);
				bool last = offset + len == data.Length;
				all.Write(new byte[] { 0x04, (byte)(last ? 1 : 0), (byte)((len + 8) >> 8), (byte)(len + 8), 0, 0, (byte)id++, 0 }, 0, 8);
				all.Write(data, offset, len);
				offset += len;
			} while (offset < data.Length);
			all.WriteTo(s);
		}

		static void PreLogin(BinaryWriter w)
		{
			// Options VERSION, ENCRYPTION (2 = not supported, so TLS is never started), INSTOPT, THREADID, MARS.
			byte[][] values = { new byte[] { 11, 0, 0x0C, 0x38, 0, 0 }, new byte[] { 2 }, new byte[] { 0 }, new byte[0], new byte[] { 0 } };
			int offset = values.Length * 5 + 1;
			for (int i = 0; i < values.Length; i++)
			{
				w.Write((byte)i);
				w.Write((byte)(offset >> 8)); w.Write((byte)offset);
				w.Write((byte)(values[i].Length >> 8)); w.Write((byte)values[i].Length);
				offset += values[i].Length;
			}
			w.Write((byte)0xFF);
			foreach (byte[] v in values) w.Write(v);
		}

		static int Login(byte[] msg, BinaryWriter w)
		{
			int packetSize = BitConverter.ToInt32(msg, 8);
			string database = Encoding.Unicode.GetString(msg, BitConverter.ToUInt16(msg, 68), 2 * BitConverter.ToUInt16(msg, 70));
			// LOGINACK: interface T-SQL, TDS 7.4, program name and version 11.0.3128.
			string prog = "Microsoft SQL Server";
			w.Write((byte)0xAD);
			w.Write((ushort)(1 + 4 + 1 + 2 * prog.Length + 4));
			w.Write((byte)1);
			w.Write(new byte[] { 0x74, 0x00, 0x00, 0x04 });
			BVarChar(w, prog);
			w.Write(new byte[] { 11, 0, 0x0C, 0x38 });
			if (database.Length > 0) EnvChange(w, 1, database, "master");
			EnvChange(w, 4, packetSize.ToString(CultureInfo.InvariantCulture), "4096");
			// The default collation, which the client needs to send nvarchar parameters.
			w.Write((byte)0xE3);
			w.Write((ushort)(1 + 1 + Collation.Length + 1));
			w.Write((byte)7);
			w.Write((byte)Collation.Length);
			w.Write(Collation);
			w.Write((byte)0);
			Done(w, 0xFD, 0, 0, 0);
			return packetSize;
		}

		/// <summary>
		/// An RPC call of sp_executesql: the statement, its parameter list, then each parameter
		/// (nvarchar short or long, int), bound to SQLite by name.
		/// </summary>
		static void Rpc(byte[] msg, BinaryWriter w)
		{
			BinaryReader r = new BinaryReader(new MemoryStream(msg));
			r.BaseStream.Position = r.ReadInt32();	// ALL_HEADERS
			int nameLength = r.ReadUInt16();
			string proc = nameLength == 0xFFFF ? (r.ReadUInt16() == 10 ? "sp_executesql" : "") : Encoding.Unicode.GetString(r.ReadBytes(2 * nameLength));
			if (!proc.Equals("sp_executesql", StringComparison.OrdinalIgnoreCase)) throw new NotSupportedException("procedure " + proc);
			r.ReadUInt16();	// option flags
			List<object> values = new List<object>();
			Dictionary<string, object> parameters = new Dictionary<string, object>();
			while (r.BaseStream.Position < msg.Length)
			{
				string name = Encoding.Unicode.GetString(r.ReadBytes(2 * r.ReadByte()));
				byte status = r.ReadByte();
				object value = ReadValue(r);
				if ((status & 0x02) != 0 && values.Count >= 2)
					throw new InvalidOperationException("The parameterized query expects the parameter '" + name + "', which was not supplied.");
				if (values.Count >= 2) parameters[name] = value;
				values.Add(value);
			}
			Result res = Run((string)values[0], parameters);
			WriteResult(w, res, true);
			w.Write((byte)0x79);	// RETURNSTATUS
			w.Write(0);
			Done(w, 0xFE, 0, 0, 0);
		}

		static object ReadValue(BinaryReader r)
		{
			byte type = r.ReadByte();
			switch (type)
			{
				case 0x26:	// INTN
				{
					r.ReadByte();
					switch (r.ReadByte())
					{
						case 0: return null;
						case 1: return (long)r.ReadByte();
						case 2: return (long)r.ReadInt16();
						case 4: return (long)r.ReadInt32();
						default: return r.ReadInt64();
					}
				}
				case 0xE7:	// NVARCHAR
				{
					int max = r.ReadUInt16();
					r.ReadBytes(5);	// collation
					if (max != 0xFFFF)
					{
						int len = r.ReadUInt16();
						return len == 0xFFFF ? null : Encoding.Unicode.GetString(r.ReadBytes(len));
					}
					if (r.ReadUInt64() == ulong.MaxValue) return null;
					MemoryStream text = new MemoryStream();
					for (int chunk; (chunk = r.ReadInt32()) != 0; ) text.Write(r.ReadBytes(chunk), 0, chunk);
					return Encoding.Unicode.GetString(text.ToArray());
				}
				default:
					throw new NotSupportedException("parameter type 0x" + type.ToString("X2"));
			}
		}

		/// <summary>
		/// COLMETADATA and ROW tokens for a select, then DONE (or DONEINPROC inside an RPC) with the
		/// row count.
		/// </summary>
		static void WriteResult(BinaryWriter w, Result res, bool rpc)
		{
			if (res.Names.Length > 0)
			{
				w.Write((byte)0x81);
				w.Write((ushort)res.Names.Length);
				for (int i = 0; i < res.Names.Length; i++)
				{
					w.Write(0);	// user type
					w.Write((ushort)1);	// nullable
					if (res.Kinds[i] == 'i') { w.Write((byte)0x26); w.Write((byte)4); }
					else if (res.Kinds[i] == 'd') { w.Write((byte)0x6F); w.Write((byte)8); }
					else { w.Write((byte)0xE7); w.Write((ushort)0xFFFF); w.Write(Collation); }
					BVarChar(w, res.Names[i]);
				}
				foreach (object[] row in res.Rows)
				{
					w.Write((byte)0xD1);
					for (int i = 0; i < row.Length; i++)
					{
						object v = row[i];
						if (res.Kinds[i] == 's')
						{
							if (v is DBNull) { w.Write(ulong.MaxValue); continue; }
							byte[] text = Encoding.Unicode.GetBytes(Convert.ToString(v, CultureInfo.InvariantCulture));
							w.Write((ulong)text.Length);
							if (text.Length > 0) { w.Write(text.Length); w.Write(text); }
							w.Write(0);
						}
						else if (v is DBNull) w.Write((byte)0);
						else if (res.Kinds[i] == 'i') { w.Write((byte)4); w.Write(Convert.ToInt32(v)); }
						else
						{
							// datetime: days since 1900-01-01 and 1/300 seconds since midnight.
							DateTime d = FromJulian((double)v);
							w.Write((byte)8);
							w.Write((d.Date - new DateTime(1900, 1, 1)).Days);
							w.Write((int)Math.Round(d.TimeOfDay.Ticks * 300.0 / TimeSpan.TicksPerSecond));
						}
					}
				}
			}
			// DONE_COUNT, and DONE_MORE inside an RPC since RETURNSTATUS and DONEPROC follow.
			Done(w, rpc ? (byte)0xFF : (byte)0xFD, rpc ? 0x11 : 0x10, res.Command, res.Affected);
		}

		static DateTime FromJulian(double jd)
		{
			return DateTime.FromOADate(jd - 2415018.5);
		}

		static void Done(BinaryWriter w, byte token, int status, int command, long count)
		{
			w.Write(token);
			w.Write((ushort)status);
			w.Write((ushort)command);
			w.Write(count);
		}

		static void Error(BinaryWriter w, string message)
		{
			string server = "127.0.0.1";
			w.Write((byte)0xAA);
			w.Write((ushort)(4 + 1 + 1 + 2 + 2 * message.Length + 1 + 2 * server.Length + 1 + 4));
			w.Write(50000);	// number
			w.Write((byte)1);	// state
			w.Write((byte)16);	// class: an error the statement caused
			w.Write((ushort)message.Length);
			w.Write(Encoding.Unicode.GetBytes(message));
			BVarChar(w, server);
			BVarChar(w, "");
			w.Write(1);	// line
		}

		static void EnvChange(BinaryWriter w, byte type, string newValue, string oldValue)
		{
			w.Write((byte)0xE3);
			w.Write((ushort)(1 + 1 + 2 * newValue.Length + 1 + 2 * oldValue.Length));
			w.Write(type);
			BVarChar(w, newValue);
			BVarChar(w, oldValue);
		}

		static void BVarChar(BinaryWriter w, string s)
		{
			w.Write((byte)s.Length);
			w.Write(Encoding.Unicode.GetBytes(s));
		}
	}
}
