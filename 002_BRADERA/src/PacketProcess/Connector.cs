/*
 * Opens a TCP connection to a server given as "host" or "host:port", exchanges a fixed handshake
 * and returns the connected client. ConnectTo first registers the calling thread through
 * AddThread, so that KillThread can later close the socket and abort that thread. A handshake
 * mismatch, a resolve or connect error, or a disConnect flag set during the attempt all end in
 * OnConnectionFailed and a DisConnectedException.
 */
using System;
using System.Threading;
using System.Windows.Forms;
using BRADERA.Helper;

namespace BRADERA.PacketProcess
{
	/// <summary>
	/// Summary description for Connector.
	/// </summary>
	public class Connector : IWorkerThread
	{
		#region field
		/// <summary>
		/// Used when the address has no colon part; it is converted to an int only after name
		/// resolution.
		/// </summary>
		private const string HLDefault_Port = "5500";

		private readonly byte[] HL_Hallo = new byte[]
			{
				0x54, 0x52, 0x54, 0x50, 0x48, 0x4F, 0x54, 0x4C, 0x00, 0x01, 0x00,0x02
			};

		private readonly byte[] HL_OK = new byte[]
			{
				0x54, 0x52, 0x54, 0x50, 0x00,0x00,0x00,0x00
			};

		private HLTcpClient HLSocket;
		private NetworkMediator network;
		private Thread thread;
		#endregion
		/// <summary>
		/// flag to decide whether Connect can continue
		/// </summary>
		public bool disConnect = false;

		internal Connector(NetworkMediator network)
		{
			this.network = network;
		}
		private Connector(){}

		#region public method
		/// <summary>
		/// connect and send handshake
		/// </summary>
		public HLTcpClient ConnectTo(string serverAddress,
			out string ServerAddress, out int ServerPort, out HLTcpClient returnSocket)
		{
			AddThread();
			string _hostServerAddress = "";
			string _hostServerPort = "";

			//アドレスとポートを分離
			string target= serverAddress;
			// Example: "srv:6000" gives host "srv" and port "6000"; "srv" alone takes port 5500;
			// "a:b:c" uses "a" and "b" and ignores the rest.
			string[]hostAddress = target.Split(':');
			if (hostAddress.Length > 1) 
			{
				_hostServerAddress = hostAddress[0];
				_hostServerPort = hostAddress[1];
			} 
			else 
			{
				_hostServerAddress = hostAddress[0];
				_hostServerPort = HLDefault_Port;
			}

			try
			{
				// Only the first resolved address is tried. Any exception from here to the end of
				// the try block, including a non-numeric port, lands in the catch below and is
				// rethrown as DisConnectedException.
				System.Net.IPAddress ipadd = System.Net.Dns.Resolve(_hostServerAddress).AddressList[0];
				System.Net.IPEndPoint ep = new System.Net.IPEndPoint(ipadd, Convert.ToInt32(_hostServerPort));

				// ソケットを生成して、指定したリモート ホストに接続する
				HLSocket = new HLTcpClient();
				returnSocket = HLSocket;
				HLSocket.Connect(ep);
				//handshake
				byte[] Local_hal = HL_Hallo;
				HLSocket.GetStream().Write(Local_hal,0,Local_hal.Length);
				byte[] Local_ok = new byte[HL_OK.Length];

				//check handshake
				ReceiveAllData receiver = new ReceiveAllData();
				// Reads exactly as many bytes as HL_OK holds and compares them one by one; any
				// differing byte closes the stream and fails the connection.
				receiver.Receive(HLSocket.GetStream(), Local_ok, 0, Local_ok.Length);
				for(int i = 0; i < HL_OK.Length; i++)
				{
					if(Local_ok[i] != HL_OK[i])
					{
						try{HLSocket.GetStream().Close();}catch(Exception){}
						network.Eventchannel.OnConnectionFailed(_hostServerAddress + ":" + _hostServerPort);
						throw new DisConnectedException("ホットラインサーバと確認できず、接続を切断");
					}
				}
				// Checked once, after the handshake: if disConnect has been set meanwhile, this
				// attempt is abandoned instead of returning the socket.
				if(disConnect)
				{
					//disConnectが true の時、新たに Connect が試行された
					throw new DisConnectedException("新しい接続が試行されています。接続は中断されました。");
				}
				ServerAddress = _hostServerAddress;
				ServerPort = Convert.ToInt32(_hostServerPort);
				return HLSocket;
			}
			catch(Exception )
			{
				network.Eventchannel.OnConnectionFailed(_hostServerAddress + ":" + _hostServerPort);
				throw new DisConnectedException("ホットラインサーバと確認できず、接続を切断");
			}
		}

		#endregion

		#region implement IWorkerThread

		public void AddThread()
		{
			thread = Thread.CurrentThread;
			App.AddRunnningThread(this);
		}
		public void KillThread()
		{
			// Each step has its own try, so a socket that was never created or a failing abort
			// does not stop the other step.
			try{HLSocket.GetStream().Close();}catch(Exception){}
			try{thread.Abort();}catch(Exception){}
		}

		#endregion
    
	}
}
