/*
 * Tests Tracker.ConnectTo against two trackers: the server's own, after a second server has
 * registered with it by UDP, and a listener in the test that sends a reply cut short and then
 * closes. The first test checks both listed entries field by field; the second checks that a
 * partial reply yields null, not a partial list, and that the call returns within 5 s.
 */
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using BRADERA.TrackerProtocol;
using Xunit;

namespace BRADERA.Tests
{
    public class TrackerTest
    {
        [Fact]
        public void TheTrackerListsItsServerAndOneThatRegistered()
        {
            using (var server = new StandInServer())
            {
                // Another server tells the tracker about itself by UDP: version, port 5600, 3 users,
                // reserved, id, then name and description.
                var sjis = Encoding.GetEncoding(932);
                byte[] name = sjis.GetBytes("二つ目"), desc = sjis.GetBytes("説明です");
                // Each string is sent as a one-byte length followed by its bytes.
                var udp = new byte[] { 0, 1, 0x15, 0xE0, 0, 3, 0, 0, 0, 0, 0, 0, (byte)name.Length }
                    .Concat(name).Concat(new[] { (byte)desc.Length }).Concat(desc).ToArray();
                // Registration goes to the port just above the TCP tracker port.
                new UdpClient().Send(udp, udp.Length, new IPEndPoint(IPAddress.Loopback, server.TrackerPort + 1));

                TrackerData[] list = null;
                // Registration is asynchronous, so the list is fetched up to 50 times with 100 ms
                // sleeps and the loop stops once two entries come back.
                for (int i = 0; i < 50 && (list == null || list.Length < 2); i++, Thread.Sleep(100))
                    list = new Tracker().ConnectTo("127.0.0.1:" + server.TrackerPort);

                Assert.Equal(2, list.Length);
                // The server's own entry comes first.
                Assert.Equal(new[] { "127.0.0.1", server.Port.ToString(), "BradServer" }, new[] { list[0].Address, list[0].Port, list[0].Name });
                Assert.Equal(new[] { "5600", "3", "二つ目", "説明です" }, new[] { list[1].Port, list[1].UsersNumber.ToString(), list[1].Name, list[1].Comment });
            }
        }

        [Fact]
        public void ATrackerThatHangsUpPartwayGivesNoList()
        {
            // Two servers: both in the first batch, or one now and one in a batch that never comes.
            // Only the first server's record arrives before the tracker hangs up.
            foreach (byte batch in new byte[] { 2, 1 })
            {
                var listener = new TcpListener(IPAddress.Loopback, 0);
                listener.Start();
                new Thread(() =>
                {
                    using (TcpClient client = listener.AcceptTcpClient())
                    {
                        NetworkStream stream = client.GetStream();
                        var hello = new byte[6];
                        // Read may return fewer bytes than asked, so the loop keeps reading until
                        // all 6 are in.
                        for (int read = 0; read < 6; read += stream.Read(hello, read, 6 - read)) { }
                        // The reply echoes the 6-byte hello and then sends a header and a single
                        // record, with batch in the header.
                        var reply = hello.Concat(new byte[] { 0, 1, 0, 0, 0, 2, 0, batch, 127, 0, 0, 1, 0x15, 0x7C, 0, 1, 0, 0, 1, (byte)'A', 0 }).ToArray();
                        stream.Write(reply, 0, reply.Length);
                    }
                    listener.Stop();
                }).Start();

                // It starts non-null, so the Null assert shows that ConnectTo itself returned
                // null.
                TrackerData[] list = new TrackerData[0];
                // As a background thread, a hung fetch does not keep the test process alive.
                var fetch = new Thread(() => list = new Tracker().ConnectTo("127.0.0.1:" + ((IPEndPoint)listener.LocalEndpoint).Port)) { IsBackground = true };
                fetch.Start();
                // The message names the batch that hung.
                Assert.True(fetch.Join(5000), "batch " + batch);
                Assert.Null(list);
            }
        }
    }
}
