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
                var udp = new byte[] { 0, 1, 0x15, 0xE0, 0, 3, 0, 0, 0, 0, 0, 0, (byte)name.Length }
                    .Concat(name).Concat(new[] { (byte)desc.Length }).Concat(desc).ToArray();
                new UdpClient().Send(udp, udp.Length, new IPEndPoint(IPAddress.Loopback, server.TrackerPort + 1));

                TrackerData[] list = null;
                for (int i = 0; i < 50 && (list == null || list.Length < 2); i++, Thread.Sleep(100))
                    list = new Tracker().ConnectTo("127.0.0.1:" + server.TrackerPort);

                Assert.Equal(2, list.Length);
                Assert.Equal(new[] { "127.0.0.1", server.Port.ToString(), "BradServer" }, new[] { list[0].Address, list[0].Port, list[0].Name });
                Assert.Equal(new[] { "5600", "3", "二つ目", "説明です" }, new[] { list[1].Port, list[1].UsersNumber.ToString(), list[1].Name, list[1].Comment });
            }
        }
    }
}
