/*
 * Checks the client's Packet class and message loop against a server side the test writes and
 * reads by hand. A frame is a 20-byte header of five big-endian 4-byte values (kind, id, error,
 * then the body length twice, of which ReadFrame takes the second), followed by a body of a 2-byte
 * field count and, per field, a 2-byte id, a 2-byte size and the data. Encode builds such frames
 * and ReadFrame parses them, while Pair gives a loopback connection for a Packet to use.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using BRADERA.PacketProcess;
using BRADERA.PacketProcess.PacketDecode;
using Xunit;

namespace BRADERA.Tests
{
    /// <summary>
    /// The packet layer over a loopback socket: the test plays the server's side of the wire.
    /// </summary>
    public class PacketTest
    {
        static readonly Encoding Sjis = Encoding.GetEncoding("Shift_JIS");

        // A transaction as the server reads or writes it.
        class Frame { public int Kind, Id, Error; public List<KeyValuePair<int, byte[]>> Fields = new List<KeyValuePair<int, byte[]>>(); }

        /// <summary>
        /// Reads n bytes at i as one big-endian number: bytes 00 01 00 00 give 0x00010000, and 00
        /// 07 gives 7.
        /// </summary>
        static int Int(byte[] b, int i, int n) { int v = 0; for (int k = 0; k < n; k++) v = (v << 8) | b[i + k]; return v; }
        /// <summary>
        /// Writes the low n bytes of v most significant first, so Be(7, 2) is {0, 7}; higher bytes
        /// are dropped.
        /// </summary>
        static byte[] Be(int v, int n) { var b = new byte[n]; for (int k = n - 1; k >= 0; k--) { b[k] = (byte)v; v >>= 8; } return b; }

        static byte[] Read(Stream s, int n)
        {
            var b = new byte[n];
            // A socket read may return fewer bytes than asked, so this loops until n arrive; a
            // return of 0 means the peer closed, and the read ends with IOException.
            for (int o = 0; o < n;) { int r = s.Read(b, o, n - o); if (r <= 0) throw new IOException("closed"); o += r; }
            return b;
        }

        static Frame ReadFrame(Stream s)
        {
            var h = Read(s, 20);
            var f = new Frame { Kind = Int(h, 0, 4), Id = Int(h, 4, 4), Error = Int(h, 8, 4) };
            var d = Read(s, Int(h, 16, 4));
            // o starts past the 2-byte field count and moves on by 4 bytes of id and size plus the
            // data for each field.
            for (int i = 0, o = 2; i < Int(d, 0, 2); i++)
            {
                int size = Int(d, o + 2, 2);
                var data = new byte[size];
                Array.Copy(d, o + 4, data, 0, size);
                f.Fields.Add(new KeyValuePair<int, byte[]>(Int(d, o, 2), data));
                o += 4 + size;
            }
            return f;
        }

        static byte[] Encode(int kind, int id, int error, params object[] fields)
        {
            var body = new MemoryStream();
            body.Write(Be(fields.Length / 2, 2), 0, 2);
            for (int i = 0; i < fields.Length; i += 2)
            {
                // Fields come as id, value pairs; a byte array goes as is and a string as its
                // Shift_JIS bytes.
                var data = fields[i + 1] as byte[] ?? Sjis.GetBytes((string)fields[i + 1]);
                body.Write(Be((int)fields[i], 2), 0, 2);
                body.Write(Be(data.Length, 2), 0, 2);
                body.Write(data, 0, data.Length);
            }
            var all = new MemoryStream();
            // Example: Encode(106, 0, 0, 101, "still here") has a body of 2 + 4 + 10 = 16 bytes
            // and a frame of 20 + 16 = 36.
            foreach (var v in new[] { kind, id, error, (int)body.Length, (int)body.Length }) all.Write(Be(v, 4), 0, 4);
            body.WriteTo(all);
            return all.ToArray();
        }

        static byte[] User(int sock, int icon, string nick)
        {
            var n = Sjis.GetBytes(nick);
            var b = new MemoryStream();
            // Each entry is four 2-byte numbers (sock, icon, 0 and the nick's byte length), then
            // the nick: a 5-byte nick gives 13 bytes.
            foreach (var v in new[] { sock, icon, 0, n.Length }) b.Write(Be(v, 2), 0, 2);
            b.Write(n, 0, n.Length);
            return b.ToArray();
        }

        // Client and server ends of one loopback connection.
        static void Pair(out TcpClient client, out NetworkStream server)
        {
            // Port 0 lets the system pick a free port, read back from LocalEndpoint.
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            client = new HLTcpClient();
            client.Connect(IPAddress.Loopback, ((IPEndPoint)listener.LocalEndpoint).Port);
            server = listener.AcceptTcpClient().GetStream();
            // Stopping the listener closes only the listening socket; the accepted connection
            // stays open.
            listener.Stop();
        }

        [Fact]
        public void SentFieldsKeepTheirOrderAndTheHeaderCarriesKindAndSerial()
        {
            TcpClient client; NetworkStream server;
            Pair(out client, out server);
            var packet = new Packet(client);
            packet.SetUp(105, 7, new[] { new PacketBaseData(101, Sjis.GetBytes("hi")), new PacketBaseData(109, new byte[] { 0, 1 }), new PacketBaseData(114) });
            packet.Send();

            var f = ReadFrame(server);
            Assert.Equal(105, f.Kind);
            Assert.Equal(7, f.Id);
            Assert.Equal(new[] { 101, 109, 114 }, f.Fields.ConvertAll(x => x.Key).ToArray());
            Assert.Equal("hi", Sjis.GetString(f.Fields[0].Value));
            Assert.Empty(f.Fields[2].Value);
        }

        [Fact]
        public void AReplySplitAcrossReadsIsReadWhole()
        {
            TcpClient client; NetworkStream server;
            Pair(out client, out server);
            // The body is 2 + 4 + 18 bytes, the nine characters taking two Shift_JIS bytes each,
            // so the frame is 44 bytes; the first write of 7 bytes ends inside the header.
            var frame = Encode(0x00010000, 3, 0, 101, "一度に届かない返事");
            // The 200 ms pause makes the frame arrive in two reads, which StartReceive must join.
            var writer = new Thread(() => { server.Write(frame, 0, 7); Thread.Sleep(200); server.Write(frame, 7, frame.Length - 7); });
            writer.Start();

            var packet = new Packet(client);
            packet.StartReceive();
            writer.Join();
            Assert.Equal(0x00010000, packet.Kind);
            Assert.Equal(3, packet.SerialNumber);
            foreach (PacketBaseData field in packet)
                Assert.Equal("一度に届かない返事", Sjis.GetString(field.Data));

            server.Close();
            // With the server's end closed, a new receive finds no data and must report it as
            // DisConnectedException.
            Assert.Throws<DisConnectedException>(() => new Packet(client).StartReceive());
        }

        [Fact]
        public void LoginUserListAndAFailedTaskThroughTheMessageLoop()
        {
            var app = TestApp.Create();
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;

            var loggedIn = new ManualResetEvent(false);
            var gotUsers = new ManualResetEvent(false);
            var failed = new ManualResetEvent(false);
            var chat = new ManualResetEvent(false);
            string serverName = null, errMsg = null;
            PacketUserListData[] users = null;
            // Each handler records what it gets and sets an event the test thread waits on for up
            // to 5 seconds.
            app.Eventchannel.LoginSucceed += (name, version) => { serverName = name; loggedIn.Set(); };
            app.Eventchannel.UserList += (serial, list) => { users = list; gotUsers.Set(); };
            app.Eventchannel.TaskFailed += (serial, msg, show) => { errMsg = msg; failed.Set(); };
            app.Eventchannel.Chat += text => chat.Set();

            Frame login = null;
            var server = new Thread(() =>
            {
                var s = listener.AcceptTcpClient().GetStream();
                // The client's opening 12 bytes are read and dropped before the 8-byte answer is
                // written.
                Read(s, 12);
                s.Write(Encoding.ASCII.GetBytes("TRTP\0\0\0\0"), 0, 8);
                login = ReadFrame(s);
                var reply = Encode(0x00010000, login.Id, 0, 160, new byte[] { 0, 151 }, 162, "テスト鯖");
                s.Write(reply, 0, reply.Length);
                // Frames of other kinds are read and ignored until one of kind 300 arrives.
                for (Frame f = ReadFrame(s); ; f = ReadFrame(s))
                {
                    if (f.Kind == 300)
                    {
                        var list = Encode(0x00010000, f.Id, 0, 300, User(1, 128, "alice"), 300, User(2, 129, "ぼぶ"));
                        s.Write(list, 0, list.Length);
                        // The error frame takes its id from the serial RequestUserInfo returns, so
                        // it answers a task the client has started; error 1 with field 100 must
                        // raise TaskFailed carrying that text.
                        var bad = Encode(0x00010000, app.UserSender.RequestUserInfo(9, false, false), 1, 100, "そのユーザーはいません");
                        s.Write(bad, 0, bad.Length);
                        var after = Encode(106, 0, 0, 101, "still here");
                        s.Write(after, 0, after.Length);
                        break;
                    }
                }
            });
            server.Start();

            app.Connect("127.0.0.1:" + port, "guest", "secret", "nick", 128);
            Assert.True(loggedIn.WaitOne(5000));
            Assert.Equal("テスト鯖", serverName);
            // login is set on the server thread before the reply is written, and the LoginSucceed
            // event waited on above can only follow that reply, so login is set by now.
            Assert.Equal(107, login.Kind);
            Assert.Equal(new[] { 105, 106, 160 }, login.Fields.ConvertAll(x => x.Key).ToArray());
            // login and password are sent with every byte inverted
            Assert.Equal(Encoding.ASCII.GetBytes("guest"), Array.ConvertAll(login.Fields[0].Value, b => (byte)(255 - b)));
            Assert.Equal(Encoding.ASCII.GetBytes("secret"), Array.ConvertAll(login.Fields[1].Value, b => (byte)(255 - b)));

            Assert.True(gotUsers.WaitOne(5000));
            Assert.Equal(new[] { "alice", "ぼぶ" }, Array.ConvertAll(users, u => u.Nick));
            Assert.Equal(129, users[1].Icon);
            Assert.True(failed.WaitOne(5000));
            Assert.Equal("そのユーザーはいません", errMsg);
            // the loop goes on after a failed task
            Assert.True(chat.WaitOne(5000));
            app.Disconnect();
            listener.Stop();
        }
    }
}
