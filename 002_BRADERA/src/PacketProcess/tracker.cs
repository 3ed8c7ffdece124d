/*
 * Connects to a tracker, sends a six-byte request, checks that the same six bytes come back, and
 * then reads TrackerData entries in batches. Each batch is preceded by a TrackerPacketInfo header.
 * The first header's ServerQuantity sizes the result array, and each header's DataNumber sets how
 * many entries follow. Any failure while connecting or reading makes ConnectTo return null.
 */
using System;
using System.Net.Sockets;
using System.Net;

using BRADERA.Helper;

namespace BRADERA.PacketProcess
{
	//===============================
	//トラッカークラス
	//===============================
	internal class Tracker
	{
		public Tracker()
		{		
		}

		private TcpClient TrackerSocket;
		
		//切断
		public void DisConnect()	{
			// Errors while closing are ignored, and nothing happens if ConnectTo never created a
			// socket.
			try{
				if(TrackerSocket!=null)	{
					TrackerSocket.GetStream().Close();
					}
			}catch(System.Exception){}
		}
		
		//接続してデータ取得
		public TrackerData[] ConnectTo(string serverAddress){
			string IpAddress = "";
			string PortNo = "";

			string[] serverAddr = serverAddress.Split(':');

			// "host:port" is split at the colon; without a colon, port 5498 is used.
			if(serverAddr.Length > 1)
			{
				IpAddress = serverAddr[0];
				PortNo = serverAddr[1];
			}
			else
			{
				IpAddress = serverAddr[0];
				PortNo = "5498";
			}

			try	{
				//サーバーへ接続
				IPEndPoint serverEP = new IPEndPoint(Dns.Resolve(IpAddress).AddressList[0],Convert.ToInt32(PortNo));
				TrackerSocket	 = new TcpClient();
				TrackerSocket.Connect(serverEP);
				NetworkStream stream= TrackerSocket.GetStream();

				//----------------------------------
				//トラッカー情報要求
				//----------------------------------
				byte[] info={(byte)'H',(byte)'T',(byte)'R',(byte)'K',0,1};

				stream.Write(info,0,info.Length);
				stream.Flush();
			
				//----------------------------------
				//受信
				//----------------------------------
				byte[] responseinfo=new byte[6];
				ReceiveAllData receiveAll = new ReceiveAllData();
				receiveAll.Receive(stream,responseinfo,0,responseinfo.Length);

				// The server must echo the request exactly; any differing byte is treated as a
				// failed connection.
				for(int i=0;i<responseinfo.Length;i++)
				{
					if(responseinfo[i]!=info[i])
						throw new Exceptions.DisConnectedException();
				}

				//----------------------------------
				//型情報取得
				//----------------------------------
				TrackerPacketInfo	TPInfo = new TrackerPacketInfo();
				TPInfo.StartReceive(TrackerSocket);

				//----------------------------------
				//サーバーリスト準備
				//----------------------------------
				int cntServers	= TPInfo.ServerQuantity;
				TrackerData[] trkData = new TrackerData[cntServers];

				//----------------------------------
				//到着パケットループ処理
				//----------------------------------
				int cntRecv = 0,OldNumber=TPInfo.DataNumber;
				int recvLimit = OldNumber;
				
				// With a total of 5 and a first batch of 3, three entries are read, then a header
				// with a batch of 2 raises recvLimit to 5, and two more entries end the loop.
				while(cntServers > 0){
					while(cntRecv<recvLimit && cntRecv<TPInfo.ServerQuantity){
						//次のパケットの所在
						trkData[cntRecv] = new TrackerData();
						
						//パケットからサーバーデータを取得
						trkData[cntRecv].StartReceive(TrackerSocket );
						cntRecv++;
						cntServers--;
					}
				
					if(cntServers!=0){
						TrackerPacketInfo WorkTPInfo	= new TrackerPacketInfo();
						WorkTPInfo.StartReceive(TrackerSocket);
						OldNumber				= WorkTPInfo.DataNumber;
					}

					recvLimit += OldNumber;
				}
				// The stream is closed after a successful read; DisConnect can close it from
				// outside during a read.
				TrackerSocket.GetStream().Close();
			
				return trkData;
			}
			catch(System.Exception)
			{
				return null;
			}
		}
	}
}
