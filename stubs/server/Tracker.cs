// A stand-in for the chat/file server the client talks to: its tracker. On its TCP port it
// answers "HTRK" 00 01 with the same 6 bytes, then one batch: type u16 1, size u16, total u16,
// count u16, and per server IPv4 (4), port u16, users u16, 2 reserved, name and description
// (u8 length each). It lists this server and those that told it about themselves by UDP on the
// tracker port + 1 (version u16, port u16, users u16, reserved u16, id u32, name, description)
// within the last 10 minutes.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;

namespace BradServer
{
	static class Tracker
	{
		class Entry
		{
			public byte[] Ip;
			public int Port, Users;
			public string Name, Desc;
			public DateTime Seen;
		}

		static Dictionary<string, Entry> told = new Dictionary<string, Entry>();

		public static void Start(int port)
		{
			Srv.Listen(port, Answer);
			UdpClient udp = new UdpClient(new IPEndPoint(IPAddress.Loopback, port + 1));
			new Thread(() =>
			{
				while (true)
				{
					IPEndPoint from = null;
					byte[] b = udp.Receive(ref from);
					try
					{
						int p = 12;
						Entry e = new Entry { Ip = from.Address.GetAddressBytes(), Port = W.BeInt(b, 2, 2), Users = W.BeInt(b, 4, 2), Seen = DateTime.Now };
						e.Name = W.PStr(b, ref p);
						e.Desc = W.PStr(b, ref p);
						lock (told) told[from.Address + ":" + e.Port] = e;
					}
					catch (Exception) { }
				}
			}) { IsBackground = true }.Start();
		}

		static void Answer(TcpClient c)
		{
			Stream s = c.GetStream();
			byte[] hello = W.ReadN(s, 6);
			if (W.Ascii(hello, 0) != "HTRK") return;
			s.Write(hello, 0, 6);
			List<Entry> list = new List<Entry>();
			lock (Srv.G) list.Add(new Entry { Ip = IPAddress.Loopback.GetAddressBytes(), Port = Srv.Port, Users = Srv.Listed().Count, Name = Srv.Name, Desc = Srv.Desc });
			lock (told) list.AddRange(told.Values.Where(e => e.Seen > DateTime.Now.AddMinutes(-10)));
			MemoryStream m = new MemoryStream();
			foreach (Entry e in list)
			{
				W.Bytes(m, e.Ip);
				W.Put(m, e.Port, 2);
				W.Put(m, e.Users, 2);
				W.Put(m, 0, 2);
				W.PStr(m, e.Name);
				W.PStr(m, e.Desc);
			}
			MemoryStream h = new MemoryStream();
			W.Put(h, 1, 2);
			W.Put(h, m.Length + 4, 2);
			W.Put(h, list.Count, 2);
			W.Put(h, list.Count, 2);
			m.WriteTo(h);
			h.WriteTo(s);
		}
	}
}
