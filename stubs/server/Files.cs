// A stand-in for the chat/file server the client talks to: the files folder and transfers.
// Paths are folder fields (202, 212) plus a name (201). An upload in progress is kept as
// "<name>.hpf" (listed as type HTft, creator HTLC) and renamed when complete; aliases are
// symbolic links. Comments are kept in memory. Transfers come in on port+1: 16 bytes
// "HTXF", reference, size, reserved, then the file in the "FILP" layout (INFO and DATA forks).
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Sockets;
using System.Runtime.InteropServices;
using System.Threading;

namespace BradServer
{
	static class Files
	{
		class Xfer
		{
			public int Ref, Pos;
			public User Owner;
			public string Path;
			public bool Up;
			public long Offset;
		}

		static Dictionary<string, string> comments = new Dictionary<string, string>();
		static Dictionary<int, Xfer> pending = new Dictionary<int, Xfer>();
		/// <summary>Downloads asked for and not started, in order; Slots of them run at once.</summary>
		static List<Xfer> queue = new List<Xfer>();
		static int running, nextRef = 1;

		[DllImport("libc")]
		static extern int symlink(string target, string link);

		/// <summary>Called under Srv.G for 200-209.</summary>
		public static void Handle(User u, Tx t, Tx r)
		{
			switch (t.Type)
			{
				case 200:	// list a folder: one field 200 per item
				{
					string[] entries = Directory.GetFileSystemEntries(Folder(t, 202));
					Array.Sort(entries, StringComparer.Ordinal);
					foreach (string p in entries)
					{
						string[] tc = Kind(p);
						MemoryStream m = new MemoryStream();
						byte[] name = Srv.Enc.GetBytes(Path.GetFileName(p));
						W.Ascii(m, tc[0]);
						W.Ascii(m, tc[1]);
						W.Put(m, IsFolder(p) ? Directory.GetFileSystemEntries(p).Length : Size(p), 4);
						W.Put(m, 0, 4);
						W.Put(m, 0, 2);
						W.Put(m, name.Length, 2);
						W.Bytes(m, name);
						r.Add(200, m.ToArray());
					}
					break;
				}
				case 206:	// info
				{
					string p = Item(t);
					string[] tc = Kind(p);
					FileSystemInfo fi = IsFolder(p) ? (FileSystemInfo)new DirectoryInfo(p) : new FileInfo(p);
					r.Add(201, fi.Name).Add(205, tc[0]).Add(206, tc[1].Trim('\0')).Add(213, System.Text.Encoding.ASCII.GetBytes(tc[0]))
						.Add(208, W.Date(fi.CreationTime)).Add(209, W.Date(fi.LastWriteTime)).Add(210, Comment(p));
					if (!IsFolder(p)) r.Add32(207, Size(p));
					break;
				}
				case 207:	// set info: new name 211, comment 210
				{
					string p = Item(t), name = t.Str(211), comment = t.Str(210);
					if (comment != null && comment.Trim() == "") comment = "";
					if (comment != null && comment != Comment(p))
					{
						Srv.Need(u, IsFolder(p) ? 29 : 28);
						comments[p] = comment;
					}
					if (name != null && name != Path.GetFileName(p))
					{
						Srv.Need(u, IsFolder(p) ? 7 : 3);
						Move(p, Join(Path.GetDirectoryName(p), name));
					}
					break;
				}
				case 208:	// move into folder 212
				{
					string p = Item(t);
					Srv.Need(u, IsFolder(p) ? 8 : 4);
					Move(p, Join(Folder(t, 212), Path.GetFileName(p)));
					break;
				}
				case 209:	// alias in folder 212
				{
					Srv.Need(u, 31);
					string p = Item(t), link = Join(Folder(t, 212), Path.GetFileName(p));
					if (Exists(link)) throw new Refuse("同じ名前があります。");
					if (symlink(p, link) != 0) throw new Refuse("エイリアスを作れません。");
					break;
				}
				case 204:	// delete
				{
					string p = Item(t);
					Srv.Need(u, IsFolder(p) ? 6 : 0);
					if (IsFolder(p) && !IsLink(p)) Directory.Delete(p, true);
					else File.Delete(p);
					comments.Remove(p);
					break;
				}
				case 205:	// new folder
				{
					Srv.Need(u, 5);
					string p = Join(Folder(t, 202), t.Str(201));
					if (Exists(p)) throw new Refuse("同じ名前があります。");
					Directory.CreateDirectory(p);
					break;
				}
				case 202:	// download, resumed from the DATA offset of 203
				{
					Srv.Need(u, 2);
					string p = Item(t);
					if (IsFolder(p)) throw new Refuse("フォルダはダウンロードできません。");
					Xfer x = new Xfer { Ref = nextRef++, Owner = u, Path = p, Offset = Math.Min(ResumeOffset(t.Get(203)), Size(p)) };
					pending[x.Ref] = x;
					queue.Add(x);
					x.Pos = Position(x);
					r.Add32(108, 24 + 16 + Info(p).Length + 16 + Size(p) - x.Offset).Add32(207, Size(p)).Add32(107, x.Ref);
					if (x.Pos > 0) r.Add16(116, x.Pos);
					break;
				}
				case 203:	// upload; 204 = 1 asks to resume a partial upload
				{
					Srv.Need(u, 1);
					string p = Join(Folder(t, 202), t.Str(201));
					if (Exists(p)) throw new Refuse("同名のファイルがあります。");
					bool resume = t.Int(204, 0) == 1;
					Xfer x = new Xfer { Ref = nextRef++, Owner = u, Path = p, Up = true, Offset = resume && File.Exists(p + ".hpf") ? Size(p + ".hpf") : 0 };
					pending[x.Ref] = x;
					r.Add32(107, x.Ref);
					if (resume) r.Add(203, Resume(x.Offset));
					break;
				}
			}
		}

		/// <summary>The transfer connection (port+1).</summary>
		public static void Transfer(TcpClient c)
		{
			Stream s = c.GetStream();
			byte[] h = W.ReadN(s, 16);
			Xfer x;
			lock (Srv.G)
			{
				if (W.Ascii(h, 0) != "HTXF" || !pending.TryGetValue(W.BeInt(h, 4, 4), out x)) return;
				pending.Remove(x.Ref);
			}
			if (x.Up) Receive(x, s);
			else Send(x, s);
		}

		static void Send(Xfer x, Stream s)
		{
			byte[] info;
			lock (Srv.G)
			{
				while (Position(x) > 0) Monitor.Wait(Srv.G);
				queue.Remove(x);
				running++;
				info = Info(x.Path);
			}
			try
			{
				using (FileStream f = File.OpenRead(x.Path))
				{
					MemoryStream m = new MemoryStream();
					W.Ascii(m, "FILP");
					W.Put(m, 1, 2);
					W.Bytes(m, new byte[16]);
					W.Put(m, 2, 2);
					Fork(m, "INFO", info.Length);
					W.Bytes(m, info);
					Fork(m, "DATA", f.Length - x.Offset);
					m.WriteTo(s);
					f.Seek(x.Offset, SeekOrigin.Begin);
					f.CopyTo(s);
				}
			}
			finally
			{
				lock (Srv.G)
				{
					running--;
					Reposition();
				}
			}
		}

		/// <summary>Reads the FILP forks: INFO gives the comment, DATA goes to "<name>.hpf" from the offset.</summary>
		static void Receive(Xfer x, Stream s)
		{
			string part = x.Path + ".hpf";
			int forks = W.BeInt(W.ReadN(s, 24), 22, 2);
			for (int i = 0; i < forks; i++)
			{
				byte[] h = W.ReadN(s, 16);
				long size = (uint)W.BeInt(h, 12, 4);
				if (W.Ascii(h, 0) == "DATA")
				{
					using (FileStream f = new FileStream(part, FileMode.OpenOrCreate))
					{
						f.SetLength(x.Offset);
						f.Seek(x.Offset, SeekOrigin.Begin);
						Copy(s, f, size);
					}
				}
				else if (W.Ascii(h, 0) == "INFO")
				{
					byte[] info = W.ReadN(s, (int)size);
					int at = 72 + W.BeInt(info, 70, 2);
					if (at + 2 <= info.Length)
						lock (Srv.G) comments[x.Path] = Srv.Enc.GetString(info, at + 2, Math.Min(W.BeInt(info, at, 2), info.Length - at - 2));
				}
				else Copy(s, Stream.Null, size);
			}
			if (!File.Exists(part)) File.Create(part).Close();
			File.Move(part, x.Path);
		}

		static void Copy(Stream from, Stream to, long n)
		{
			byte[] b = new byte[65536];
			for (int k; n > 0; n -= k)
			{
				if ((k = from.Read(b, 0, (int)Math.Min(b.Length, n))) <= 0) throw new EndOfStreamException();
				to.Write(b, 0, k);
			}
		}

		/// <summary>Waiting count of a download: 0 when it may start.</summary>
		static int Position(Xfer x)
		{
			return Math.Max(0, running + queue.IndexOf(x) - Srv.Slots + 1);
		}

		/// <summary>Tells waiting downloads their new place (211) and wakes those that may start.</summary>
		static void Reposition()
		{
			foreach (Xfer q in queue)
			{
				int p = Position(q);
				if (p != q.Pos && p > 0) q.Owner.Send(new Tx(211).Add32(107, q.Ref).Add16(116, p));
				q.Pos = p;
			}
			Monitor.PulseAll(Srv.G);
		}

		/// <summary>A user left: the downloads they had not started are dropped.</summary>
		public static void Forget(User u)
		{
			foreach (Xfer x in new List<Xfer>(pending.Values))
				if (x.Owner == u) pending.Remove(x.Ref);
			if (queue.RemoveAll(x => x.Owner == u) > 0) Reposition();
		}

		static void Fork(Stream m, string type, long size)
		{
			W.Ascii(m, type);
			W.Put(m, 0, 4);
			W.Put(m, 0, 4);
			W.Put(m, size, 4);
		}

		/// <summary>INFO fork: platform, type, creator, flags, platform flags, 32 reserved, dates, name, comment.</summary>
		static byte[] Info(string p)
		{
			string[] tc = Kind(p);
			FileInfo fi = new FileInfo(p);
			byte[] name = Srv.Enc.GetBytes(fi.Name), comment = Srv.Enc.GetBytes(Comment(p));
			MemoryStream m = new MemoryStream();
			W.Ascii(m, "AMAC");
			W.Ascii(m, tc[0]);
			W.Ascii(m, tc[1]);
			W.Bytes(m, new byte[40]);
			W.Bytes(m, W.Date(fi.CreationTime));
			W.Bytes(m, W.Date(fi.LastWriteTime));
			W.Put(m, 0, 2);
			W.Put(m, name.Length, 2);
			W.Bytes(m, name);
			W.Put(m, comment.Length, 2);
			W.Bytes(m, comment);
			return m.ToArray();
		}

		/// <summary>Resume data (203): "RFLT", version 1, 34 reserved, fork count, then per fork type, offset, 8 reserved.</summary>
		static byte[] Resume(long offset)
		{
			MemoryStream m = new MemoryStream();
			W.Ascii(m, "RFLT");
			W.Put(m, 1, 2);
			W.Bytes(m, new byte[34]);
			W.Put(m, 2, 2);
			W.Ascii(m, "DATA");
			W.Put(m, offset, 4);
			W.Bytes(m, new byte[8]);
			W.Ascii(m, "MACR");
			W.Bytes(m, new byte[12]);
			return m.ToArray();
		}

		static long ResumeOffset(byte[] rf)
		{
			for (int i = 0; rf != null && rf.Length >= 42 && i < W.BeInt(rf, 40, 2) && 42 + 16 * i + 8 <= rf.Length; i++)
				if (W.Ascii(rf, 42 + 16 * i) == "DATA") return (uint)W.BeInt(rf, 42 + 16 * i + 4, 4);
			return 0;
		}

		/// <summary>Type and creator codes: folder, alias of a file, partial upload, text, anything else.</summary>
		static string[] Kind(string p)
		{
			if (IsFolder(p)) return new[] { "fldr", "\0\0\0\0" };
			if (IsLink(p)) return new[] { "alis", "\0\0\0\0" };
			if (p.EndsWith(".hpf")) return new[] { "HTft", "HTLC" };
			if (p.EndsWith(".txt", StringComparison.OrdinalIgnoreCase)) return new[] { "TEXT", "ttxt" };
			return new[] { "BINA", "dosa" };
		}

		static bool IsLink(string p) { return (File.GetAttributes(p) & FileAttributes.ReparsePoint) != 0; }
		/// <summary>A folder, or an alias of one (browsed like a folder).</summary>
		static bool IsFolder(string p) { return Directory.Exists(p); }
		static bool Exists(string p) { return File.Exists(p) || Directory.Exists(p); }
		static long Size(string p)
		{
			if (!File.Exists(p)) return 0;
			if (!IsLink(p)) return new FileInfo(p).Length;
			using (FileStream f = File.OpenRead(p)) return f.Length;	// FileInfo gives the link's own size
		}
		static string Comment(string p) { string c; return comments.TryGetValue(p, out c) ? c : ""; }

		static void Move(string from, string to)
		{
			if (Exists(to)) throw new Refuse("同じ名前があります。");
			if (IsFolder(from) && !IsLink(from)) Directory.Move(from, to);
			else File.Move(from, to);
			string c;
			if (comments.TryGetValue(from, out c))
			{
				comments.Remove(from);
				comments[to] = c;
			}
		}

		/// <summary>A folder under the files root from a path field.</summary>
		static string Folder(Tx t, int field)
		{
			string p = Srv.FilesRoot;
			foreach (string name in W.Path(t.Get(field))) p = Join(p, name);
			if (!IsFolder(p)) throw new Refuse("フォルダが見つかりません。");
			return p;
		}

		/// <summary>The item the request names: folder 202 plus name 201.</summary>
		static string Item(Tx t)
		{
			string p = Join(Folder(t, 202), t.Str(201));
			if (!Exists(p)) throw new Refuse("ファイルが見つかりません。");
			return p;
		}

		static string Join(string folder, string name)
		{
			if (string.IsNullOrEmpty(name) || name == "." || name == ".." || name.IndexOfAny(new[] { '/', '\0' }) >= 0)
				throw new Refuse("名前が正しくありません。");
			return Path.Combine(folder, name);
		}
	}
}
