// A stand-in for the chat/file server the client talks to: start, settings, users, chat,
// messages, private chats and accounts. One process, a thread per connection, all state
// guarded by one lock (Srv.G). Accounts live in <data>/accounts.txt (made with an admin
// account and the guest account an empty login logs in to when missing); the agreement is
// <data>/agreement.txt when present. A line typed on the console goes to every logged-in user
// as a message without a sender (the client's admin message).
//   mono BradServer.exe --port 5500 --tracker 5498 --files <folder> --data <folder>
//                       [--name <server name>] [--desc <description>] [--slots <downloads at once>]
//                       [--parent <process id>: stops when that process has ended]
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace BradServer
{
	class User
	{
		public int Id, Icon;
		public string Nick = "", Login = "", Ip;
		public Account Acc;
		/// <summary>Shown in the user list once the client has sent its nick (121 or 304).</summary>
		public bool Listed;
		public DateTime Since = DateTime.Now;
		public TcpClient Conn;

		/// <summary>Status flags of the user list: 2 = may disconnect users (shown as admin).</summary>
		public int Flags { get { return Acc != null && Acc.Has(22) ? 2 : 0; } }

		public void Send(Tx t)
		{
			byte[] b = t.ToBytes();
			try { lock (this) Conn.GetStream().Write(b, 0, b.Length); }
			catch (Exception) { }
		}

		/// <summary>User record (field 300): sock u16, icon u16, flags u16, nick length u16, nick.</summary>
		public byte[] Record()
		{
			MemoryStream m = new MemoryStream();
			byte[] nick = Srv.Enc.GetBytes(Nick);
			W.Put(m, Id, 2);
			W.Put(m, Icon, 2);
			W.Put(m, Flags, 2);
			W.Put(m, nick.Length, 2);
			W.Bytes(m, nick);
			return m.ToArray();
		}
	}

	class Account
	{
		public string Login, Pass = "", Nick = "";
		/// <summary>64 access bits; bit n is byte n/8, mask 0x80 >> n%8 (0 delete file ... 40 send message).</summary>
		public byte[] Access = new byte[8];
		public bool Has(int bit) { return (Access[bit / 8] & (0x80 >> bit % 8)) != 0; }
	}

	class Chat
	{
		public int Id;
		public string Subject = "";
		public List<User> Members = new List<User>();
	}

	static partial class Srv
	{
		public static Encoding Enc = Encoding.GetEncoding("shift_jis");
		public static readonly object G = new object();
		public static int Port = 5500, TrackerPort = 5498, Slots = 2;
		public static string FilesRoot = "files", DataDir = "data", Name = "BradServer", Desc = "";
		static List<User> users = new List<User>();
		static Dictionary<string, Account> accounts = new Dictionary<string, Account>();
		static HashSet<string> banned = new HashSet<string>();
		static Dictionary<int, Chat> chats = new Dictionary<int, Chat>();
		static int nextUser, nextChat;

		static void Main(string[] args)
		{
			int parent = 0;
			for (int i = 0; i + 1 < args.Length; i += 2)
			{
				string v = args[i + 1];
				switch (args[i])
				{
					case "--port": Port = int.Parse(v); break;
					case "--tracker": TrackerPort = int.Parse(v); break;
					case "--files": FilesRoot = v; break;
					case "--data": DataDir = v; break;
					case "--name": Name = v; break;
					case "--desc": Desc = v; break;
					case "--slots": Slots = int.Parse(v); break;
					case "--parent": parent = int.Parse(v); break;
					default: Console.Error.WriteLine("unknown setting " + args[i]); return;
				}
			}
			FilesRoot = Path.GetFullPath(FilesRoot);
			Directory.CreateDirectory(FilesRoot);
			Directory.CreateDirectory(DataDir);
			LoadAccounts();
			LoadNews();
			Listen(Port, Serve);
			Listen(Port + 1, Files.Transfer);
			Tracker.Start(TrackerPort);
			Console.WriteLine("{0}: server on 127.0.0.1:{1}, transfers on {2}, tracker on {3}, files in {4}",
				Name, Port, Port + 1, TrackerPort, FilesRoot);
			new Thread(() =>
			{
				// A console line goes to every logged-in user; at the end of the input (none, or closed:
				// Mono then reads a file it opened) the server goes on without it.
				try
				{
					for (string line; (line = Console.ReadLine()) != null; )
						try { lock (G) Cast(users.Where(o => o.Acc != null), new Tx(104).Add(101, line)); }
						catch (ArgumentException) { }	// Mono's Shift_JIS fails on characters beyond U+FFFF
				}
				catch (IOException) { }
			}) { IsBackground = true }.Start();
			while (parent != 0 && Alive(parent)) Thread.Sleep(1000);
			if (parent != 0) Environment.Exit(0);
		}

		static bool Alive(int pid)
		{
			try { return !System.Diagnostics.Process.GetProcessById(pid).HasExited; }
			catch (ArgumentException) { return false; }
		}

		/// <summary>Accepts connections on 127.0.0.1:port, each served by its own thread.</summary>
		public static void Listen(int port, Action<TcpClient> serve)
		{
			TcpListener l = new TcpListener(IPAddress.Loopback, port);
			l.Start();
			new Thread(() =>
			{
				while (true)
				{
					TcpClient c = l.AcceptTcpClient();
					new Thread(() =>
					{
						try { serve(c); }
						catch (Exception) { }
						finally { c.Close(); }
					}) { IsBackground = true }.Start();
				}
			}).Start();
		}

		static void Serve(TcpClient c)
		{
			Stream s = c.GetStream();
			// Handshake: "TRTPHOTL" 00 01 00 02 is answered with "TRTP" 00 00 00 00.
			if (W.Ascii(W.ReadN(s, 12), 0) != "TRTP") return;
			s.Write(new byte[] { 0x54, 0x52, 0x54, 0x50, 0, 0, 0, 0 }, 0, 8);
			User u = new User { Conn = c, Ip = ((IPEndPoint)c.Client.RemoteEndPoint).Address.ToString() };
			lock (G)
			{
				u.Id = ++nextUser;
				users.Add(u);
			}
			try
			{
				while (true)
				{
					Tx t = Tx.Read(s);
					Tx r = Tx.ReplyTo(t);
					Action after = null;
					try
					{
						if (u.Acc == null && t.Type != 107) throw new Refuse("ログインしていません。");
						lock (G) after = Handle(u, t, r);
					}
					catch (Exception e)
					{
						r = Tx.ReplyTo(t);
						r.Error = 1;
						r.Add(100, e is Refuse ? e.Message : "要求を処理できません。");
					}
					Console.WriteLine("user {0} ({1}): {2}{3}", u.Id, u.Login, t.Type, r.Error != 0 ? " refused: " + r.Str(100) : "");
					u.Send(r);
					if (after != null) after();
					if (u.Acc == null) break;
				}
			}
			finally
			{
				lock (G) Leave(u);
			}
		}

		static Action Handle(User u, Tx t, Tx r)
		{
			switch (t.Type)
			{
				case 107: return Login(u, t, r);
				case 121:	// agree (sends nick and icon)
				case 304:	// set nick and icon
					bool first = !u.Listed;
					u.Nick = t.Str(102) ?? u.Nick;
					u.Icon = t.Int(104, u.Icon);
					u.Listed = true;
					Tx change = new Tx(301).Add16(103, u.Id).Add16(104, u.Icon).Add16(112, u.Flags).Add(102, u.Nick);
					Cast(Listed().Where(o => !(first && o == u)), change);
					break;
				case 300:
					foreach (User o in Listed()) r.Add(300, o.Record());
					break;
				case 303:
				{
					Need(u, 24);
					User o = Find(t);
					r.Add(101, "ニックネーム: " + o.Nick + "\rアカウント: " + o.Login + "\rアドレス: " + o.Ip
						+ "\r接続時刻: " + o.Since.ToString("yyyy/MM/dd HH:mm:ss")).Add(102, o.Nick);
					break;
				}
				case 105:
					ChatLine(u, t);
					break;
				case 108:
					Find(t).Send(new Tx(104).Add16(103, u.Id).Add(102, u.Nick).Add(101, t.Str(101) ?? ""));
					break;
				case 110:
				{
					Need(u, 22);
					User o = Find(t);
					if (o.Acc.Has(23)) throw new Refuse(o.Nick + " さんは切断できません。");
					if (t.Int(113, 0) == 1) banned.Add(o.Login);
					try { o.Conn.Client.Shutdown(SocketShutdown.Both); } catch (Exception) { }
					o.Conn.Close();
					break;
				}
				case 112:	// create a private chat and invite the user in 103
				{
					Need(u, 11);
					User o = Find(t);
					Chat c = new Chat { Id = ++nextChat };
					c.Members.Add(u);
					chats[c.Id] = c;
					o.Send(Invite(u, c));
					r.Add32(114, c.Id).Add16(103, u.Id).Add16(104, u.Icon).Add16(112, u.Flags).Add(102, u.Nick);
					break;
				}
				case 113:
				{
					Chat c = MyChat(u, t);
					Find(t).Send(Invite(u, c));
					break;
				}
				case 114:	// decline: the members are told in their chat
				{
					Chat c;
					if (chats.TryGetValue(t.Int(114, 0), out c))
						Cast(c.Members, new Tx(106).Add(101, "\r *** " + u.Nick + " さんは招待を断りました。").Add32(114, c.Id));
					break;
				}
				case 115:	// join: the reply carries the subject and the members
				{
					Chat c;
					if (!chats.TryGetValue(t.Int(114, 0), out c)) throw new Refuse("そのプライベートチャットはありません。");
					if (!c.Members.Contains(u))
					{
						Cast(c.Members, new Tx(117).Add32(114, c.Id).Add16(103, u.Id).Add16(104, u.Icon).Add16(112, u.Flags).Add(102, u.Nick));
						c.Members.Add(u);
					}
					r.Add(115, c.Subject);
					foreach (User o in c.Members) r.Add(300, o.Record());
					break;
				}
				case 116:
					LeaveChat(u, MyChat(u, t));
					break;
				case 120:
				{
					Chat c = MyChat(u, t);
					c.Subject = t.Str(115) ?? "";
					Cast(c.Members, new Tx(119).Add32(114, c.Id).Add(115, c.Subject));
					break;
				}
				case 352:	// get account: the login comes and goes plain, the password goes inverted
				{
					Need(u, 16);
					Account a = AccountOf(t.Str(105));
					r.Add(102, a.Nick).Add(105, a.Login).Add(106, W.Inv(a.Pass)).Add(110, a.Access);
					break;
				}
				case 350:	// create account
				case 353:	// edit account; a password of one 0 byte keeps the old one
				{
					Need(u, t.Type == 350 ? 14 : 17);
					string login = W.Inv(t.Get(105));
					Account a;
					if (t.Type == 353) a = AccountOf(login);
					else if (login == "") throw new Refuse("ログイン名を入力してください。");
					else if (accounts.ContainsKey(login)) throw new Refuse("そのアカウントは既にあります。");
					else accounts[login] = a = new Account { Login = login };
					byte[] pass = t.Get(106);
					if (pass != null && !(pass.Length == 1 && pass[0] == 0)) a.Pass = W.Inv(pass);
					a.Nick = t.Str(102) ?? "";
					byte[] acc = t.Get(110) ?? new byte[0];
					a.Access = new byte[8];
					Array.Copy(acc, a.Access, Math.Min(8, acc.Length));
					SaveAccounts();
					break;
				}
				case 351:
					Need(u, 15);
					accounts.Remove(AccountOf(W.Inv(t.Get(105))).Login);
					SaveAccounts();
					break;
				case 101: case 103:
				case 370: case 371: case 380: case 381: case 382: case 400: case 410: case 411:
					News(u, t, r);
					break;
				case 200: case 202: case 203: case 204: case 205: case 206: case 207: case 208: case 209:
					Files.Handle(u, t, r);
					break;
				default:
					throw new Refuse("この要求には対応していません。");
			}
			return null;
		}

		static Action Login(User u, Tx t, Tx r)
		{
			if (u.Acc != null) return null;
			string login = W.Inv(t.Get(105));
			Account a;
			accounts.TryGetValue(login == "" ? "guest" : login, out a);
			if (a == null || a.Pass != W.Inv(t.Get(106))) throw new Refuse("ログイン名かパスワードが違います。");
			if (banned.Contains(a.Login)) throw new Refuse("このアカウントは締め出されています。");
			u.Acc = a;
			u.Login = a.Login;
			u.Nick = a.Nick;
			r.Add16(160, 151).Add(162, Name);
			string agreement = Path.Combine(DataDir, "agreement.txt");
			if (!File.Exists(agreement) || a.Has(27)) return null;
			Tx m = new Tx(109).Add(101, File.ReadAllText(agreement).Replace("\r\n", "\r").Replace('\n', '\r'));
			return () => u.Send(m);
		}

		/// <summary>
		/// Chat (105 → 106): each line becomes "\r" + nick right-aligned in 13 bytes + ":  " + text,
		/// or "\r *** nick text" for an emote (109 = 1); with 114 it goes to that chat's members only.
		/// </summary>
		static void ChatLine(User u, Tx t)
		{
			int id = t.Int(114, 0);
			List<User> to = id == 0 ? Listed() : MyChat(u, t).Members;
			if (id == 0) Need(u, 10);
			int pad = Math.Max(0, 13 - Enc.GetByteCount(u.Nick));
			StringBuilder text = new StringBuilder();
			foreach (string line in (t.Str(101) ?? "").Split('\r'))
				text.Append(t.Int(109, 0) == 1 ? "\r *** " + u.Nick + " " + line : "\r" + new string(' ', pad) + u.Nick + ":  " + line);
			Tx m = new Tx(106).Add(101, text.ToString());
			if (id != 0) m.Add32(114, id);
			Cast(to, m);
		}

		static Tx Invite(User u, Chat c)
		{
			return new Tx(113).Add32(114, c.Id).Add16(103, u.Id).Add(102, u.Nick);
		}

		static Chat MyChat(User u, Tx t)
		{
			Chat c;
			if (!chats.TryGetValue(t.Int(114, 0), out c) || !c.Members.Contains(u)) throw new Refuse("そのプライベートチャットはありません。");
			return c;
		}

		static void LeaveChat(User u, Chat c)
		{
			c.Members.Remove(u);
			Cast(c.Members, new Tx(118).Add32(114, c.Id).Add16(103, u.Id));
			if (c.Members.Count == 0) chats.Remove(c.Id);
		}

		static void Leave(User u)
		{
			users.Remove(u);
			foreach (Chat c in chats.Values.Where(c => c.Members.Contains(u)).ToList()) LeaveChat(u, c);
			Files.Forget(u);
			if (u.Listed) Cast(Listed(), new Tx(302).Add16(103, u.Id));
		}

		public static List<User> Listed() { return users.FindAll(o => o.Listed); }

		static void Cast(IEnumerable<User> to, Tx t)
		{
			foreach (User o in to.ToList()) o.Send(t);
		}

		static User Find(Tx t)
		{
			int id = t.Int(103, -1);
			return users.Find(o => o.Id == id && o.Listed) ?? throw new Refuse("そのユーザーはいません。");
		}

		public static void Need(User u, int bit)
		{
			if (!u.Acc.Has(bit)) throw new Refuse("権限がありません。");
		}

		static Account AccountOf(string login)
		{
			Account a;
			if (login == null || !accounts.TryGetValue(login, out a)) throw new Refuse("そのアカウントはありません。");
			return a;
		}

		// accounts.txt: one account a line, login TAB password TAB nick TAB access in hex.
		static string AccountsFile { get { return Path.Combine(DataDir, "accounts.txt"); } }

		static void LoadAccounts()
		{
			if (!File.Exists(AccountsFile))
			{
				accounts["admin"] = new Account { Login = "admin", Pass = "admin", Nick = "admin", Access = Enumerable.Repeat((byte)0xFF, 8).ToArray() };
				// Guest: upload, download, read and send chat, private chats, shown in the list, read and post news,
				// send messages (bits 1 2 9-13 20 21 40); no account or admin rights, and it sees the agreement.
				accounts["guest"] = new Account { Login = "guest", Nick = "guest", Access = new byte[] { 0x60, 0x7C, 0x0C, 0, 0, 0x80, 0, 0 } };
				SaveAccounts();
			}
			foreach (string line in File.ReadAllLines(AccountsFile))
			{
				string[] f = line.Split('\t');
				if (f.Length < 4) continue;
				Account a = new Account { Login = f[0], Pass = f[1], Nick = f[2] };
				for (int i = 0; i < 8 && 2 * i + 2 <= f[3].Length; i++) a.Access[i] = Convert.ToByte(f[3].Substring(2 * i, 2), 16);
				accounts[a.Login] = a;
			}
		}

		static void SaveAccounts()
		{
			File.WriteAllLines(AccountsFile, accounts.Values.Select(a =>
				a.Login + "\t" + a.Pass + "\t" + a.Nick + "\t" + BitConverter.ToString(a.Access).Replace("-", "")));
		}
	}
}
