// A stand-in for the chat/file server the client talks to: the wire format.
// A transaction is a 20-byte big-endian header (flags 1, isReply 1, type 2, id 4, error 4,
// totalSize 4, dataSize 4), then a u16 field count and fields of id u16, size u16, data.
using System;
using System.Collections.Generic;
using System.IO;

namespace BradServer
{
	/// <summary>
	/// One transaction, read from or written to a client.
	/// </summary>
	class Tx
	{
		public int Type, Id, Error;
		public bool IsReply;
		public List<KeyValuePair<int, byte[]>> Fields = new List<KeyValuePair<int, byte[]>>();

		public Tx(int type) { Type = type; }

		/// <summary>A reply: isReply 1, type 0 and the request's id.</summary>
		public static Tx ReplyTo(Tx t) { return new Tx(0) { IsReply = true, Id = t.Id }; }

		public Tx Add(int id, byte[] data) { Fields.Add(new KeyValuePair<int, byte[]>(id, data)); return this; }
		public Tx Add(int id, string s) { return Add(id, Srv.Enc.GetBytes(s)); }
		public Tx Add16(int id, int v) { return Add(id, W.Be(v, 2)); }
		public Tx Add32(int id, long v) { return Add(id, W.Be(v, 4)); }

		public byte[] Get(int id)
		{
			foreach (var f in Fields)
				if (f.Key == id) return f.Value;
			return null;
		}
		public string Str(int id) { byte[] b = Get(id); return b == null ? null : Srv.Enc.GetString(b); }
		/// <summary>A big-endian number of any width up to 4 bytes; def when the field is missing.</summary>
		public int Int(int id, int def) { byte[] b = Get(id); return b == null ? def : W.BeInt(b, 0, Math.Min(b.Length, 4)); }

		public static Tx Read(Stream s)
		{
			byte[] h = W.ReadN(s, 20);
			byte[] d = W.ReadN(s, W.BeInt(h, 16, 4));
			Tx t = new Tx(W.BeInt(h, 2, 2)) { IsReply = h[1] == 1, Id = W.BeInt(h, 4, 4), Error = W.BeInt(h, 8, 4) };
			int n = d.Length >= 2 ? W.BeInt(d, 0, 2) : 0, p = 2;
			for (int i = 0; i < n; i++)
			{
				int len = W.BeInt(d, p + 2, 2);
				byte[] f = new byte[len];
				Array.Copy(d, p + 4, f, 0, len);
				t.Add(W.BeInt(d, p, 2), f);
				p += 4 + len;
			}
			return t;
		}

		public byte[] ToBytes()
		{
			MemoryStream d = new MemoryStream();
			W.Put(d, Fields.Count, 2);
			foreach (var f in Fields)
			{
				int size = Math.Min(f.Value.Length, 0xFFFF);	// a field holds at most 64 KB (long flat news is cut)
				W.Put(d, f.Key, 2);
				W.Put(d, size, 2);
				d.Write(f.Value, 0, size);
			}
			MemoryStream m = new MemoryStream();
			m.WriteByte(0);
			m.WriteByte((byte)(IsReply ? 1 : 0));
			W.Put(m, Type, 2);
			W.Put(m, Id, 4);
			W.Put(m, Error, 4);
			W.Put(m, d.Length, 4);
			W.Put(m, d.Length, 4);
			d.WriteTo(m);
			return m.ToArray();
		}
	}

	/// <summary>
	/// A request refused: the reply carries error 1 and this message in field 100.
	/// </summary>
	class Refuse : Exception
	{
		public Refuse(string msg) : base(msg) { }
	}

	/// <summary>
	/// Byte helpers: everything on the wire is big-endian.
	/// </summary>
	static class W
	{
		public static byte[] ReadN(Stream s, int n)
		{
			byte[] b = new byte[n];
			for (int p = 0, k; p < n; p += k)
				if ((k = s.Read(b, p, n - p)) <= 0) throw new EndOfStreamException();
			return b;
		}
		public static int BeInt(byte[] b, int off, int n)
		{
			int v = 0;
			for (int i = 0; i < n; i++) v = v << 8 | b[off + i];
			return v;
		}
		public static byte[] Be(long v, int n)
		{
			MemoryStream m = new MemoryStream();
			Put(m, v, n);
			return m.ToArray();
		}
		public static void Put(Stream m, long v, int n)
		{
			for (int i = n - 1; i >= 0; i--) m.WriteByte((byte)(v >> (8 * i)));
		}
		public static void Bytes(Stream m, byte[] b) { m.Write(b, 0, b.Length); }
		public static void Ascii(Stream m, string s) { Bytes(m, System.Text.Encoding.ASCII.GetBytes(s)); }
		public static string Ascii(byte[] b, int off) { return System.Text.Encoding.ASCII.GetString(b, off, 4); }

		/// <summary>A string with a u8 length before it.</summary>
		public static void PStr(Stream m, string s)
		{
			byte[] b = Srv.Enc.GetBytes(s);
			m.WriteByte((byte)Math.Min(b.Length, 255));
			m.Write(b, 0, Math.Min(b.Length, 255));
		}
		public static string PStr(byte[] b, ref int p)
		{
			string s = Srv.Enc.GetString(b, p + 1, b[p]);
			p += 1 + b[p];
			return s;
		}

		/// <summary>Login names and passwords travel with each byte inverted (255 - b).</summary>
		public static string Inv(byte[] b)
		{
			if (b == null) return "";
			byte[] r = new byte[b.Length];
			for (int i = 0; i < b.Length; i++) r[i] = (byte)(255 - b[i]);
			return Srv.Enc.GetString(r);
		}
		public static byte[] Inv(string s)
		{
			byte[] b = Srv.Enc.GetBytes(s);
			for (int i = 0; i < b.Length; i++) b[i] = (byte)(255 - b[i]);
			return b;
		}

		/// <summary>
		/// A folder path (file fields 202/212, news field 325): u16 count, then per level
		/// u16 0, u8 length, name. A missing field is the root.
		/// </summary>
		public static List<string> Path(byte[] f)
		{
			List<string> r = new List<string>();
			int n = f == null || f.Length < 2 ? 0 : BeInt(f, 0, 2);
			for (int i = 0, p = 2; i < n; i++)
			{
				p += 2;
				r.Add(PStr(f, ref p));
			}
			return r;
		}

		/// <summary>A date: year u16, milliseconds u16, seconds since 1 January of that year u32.</summary>
		public static byte[] Date(DateTime d)
		{
			MemoryStream m = new MemoryStream();
			Put(m, d.Year, 2);
			Put(m, 0, 2);
			Put(m, (long)(d - new DateTime(d.Year, 1, 1)).TotalSeconds, 4);
			return m.ToArray();
		}
	}
}
