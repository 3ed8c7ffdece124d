/*
 * Fetches the server list from a tracker over TCP. ConnectTo opens the connection and sends a
 * six-byte greeting that the tracker must echo back unchanged. It then reads header blocks
 * (TrackerPacketInfo) and server entries (TrackerData) until the server count from the first
 * header is filled. The socket is kept in a field so DisConnect can close its stream, and any
 * failure in ConnectTo, including a wrong echo, returns null.
 */
using System;
using System.Net;
using System.Net.Sockets;
using BRADERA.PacketProcess;

namespace BRADERA.TrackerProtocol
{
	/// <summary>	/// トラッカーとのコネクション操作を行うクラス群
	/// </summary>
	internal class Tracker
	{
		private TcpClient TrackerSocket;

		internal Tracker()
		{
		}

		/// <summary>		/// 現在のコネクションを切る
		/// </summary>
		public void DisConnect()
		{
			try
			{
				if(TrackerSocket!=null)
					TrackerSocket.GetStream().Close();
			}
			catch(Exception)
			{
			}
		}
        /// <summary>
        /// 指定したサーバ名を含むパケットの発行
        /// </summary>
        public TrackerData[] ConnectTo(string serverAddress)
        {
            string tmpAddress="";
            string tmpPortNum="";
            // The address is split at ':', and a bare host gets port 5498; "host:6000" gives
            // address "host" and port 6000.
            string[] internalAddress=serverAddress.Split(':');
            if(internalAddress.Length>1)
            {
                tmpAddress=internalAddress[0];
                tmpPortNum=internalAddress[1];
            }
            else
            {
                tmpAddress=internalAddress[0];
                tmpPortNum="5498";
            }

            TrackerData[] trackerData;
            try
            {
                // Only the first resolved address is tried.
                IPAddress ipAddress=Dns.Resolve(tmpAddress).AddressList[0];
                IPEndPoint remoteEP=new IPEndPoint(ipAddress,Convert.ToInt32(tmpPortNum));
                TrackerSocket=new TcpClient();
                TrackerSocket.Connect(remoteEP);

                NetworkStream stream=TrackerSocket.GetStream();
                byte[] connectResponse={(byte)'H',(byte)'T',(byte)'R',(byte)'K',0,1};
                stream.Write(connectResponse,0,connectResponse.Length);
                stream.Flush();
                byte[] reply=new byte[6];
                ReceiveAllData receive=new ReceiveAllData();
                receive.Receive(stream,reply,0,reply.Length);
                // A reply that differs in any of the six bytes throws DisConnectedException, which
                // the catch below turns into null.
                for(int i=0;i<6;i++)
                    if(reply[i]!=connectResponse[i])
                        throw new DisConnectedException();
                /*以上、CONNECT_RESPONSEの処理*/
                /*次に、トラッカーの返事*/
                TrackerPacketInfo packetInfo=new TrackerPacketInfo();
                packetInfo.StartReceive(TrackerSocket);
                int serversLeft=packetInfo.ServerQuantity;
                trackerData=new TrackerData[serversLeft];
                int i2=0;
                // The first header gives the total ServerQuantity and how many entries follow it;
                // later headers only add to the running limit. For ServerQuantity 5 and DataNumber
                // 3, three entries are read, then a second header with DataNumber 2 raises the
                // limit to 5, and the last two entries follow.
                int packetInfoNum=packetInfo.DataNumber;
                int numberWillReceive=packetInfoNum;
                while(serversLeft>0)
                {
                    // i2 is also capped by ServerQuantity, so trackerData is not indexed past its
                    // length.
                    while(i2<numberWillReceive&&i2<packetInfo.ServerQuantity)
                    {
                        trackerData[i2]=new TrackerData();
                        trackerData[i2].StartReceive(TrackerSocket);
                        i2++;
                        serversLeft--;
                    }
                    if(serversLeft!=0)
                    {
                        /*以下、残りのサーバデータの処理*/
                        TrackerPacketInfo nextInfo=new TrackerPacketInfo();
                        nextInfo.StartReceive(TrackerSocket);
                        packetInfoNum=nextInfo.DataNumber;
                    }
                    numberWillReceive+=packetInfoNum;
                }
                TrackerSocket.GetStream().Close();
                return trackerData;
            }
            catch(Exception )
            {
                return null;
            }
            
        }

	}//Tracker 読みもと
}//BRADERA.TrackerProtocol
