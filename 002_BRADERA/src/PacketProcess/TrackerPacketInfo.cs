using System;
using System.Net.Sockets;
using System.IO;

namespace BRADERA.PacketProcess
{
	//===============================
	//トラッカー受信パケットクラス
	//===============================
	internal class TrackerPacketInfo
	{
		public TrackerPacketInfo(){}

		public int ServerQuantity{get {return this.serverQuantity;}}
		public int DataNumber{get {return this.dataNumber;}}

		private int serverQuantity;
		private int dataNumber;
		/// <summary>
		/// The four leading bytes of each header are read and discarded.
		/// </summary>
		private byte[] garbage;	//サーバーからの要求ID 接続するだけだからいらない

		public void StartReceive(TcpClient TrackerSocket)
		{
			try{
				NetworkStream stream= TrackerSocket.GetStream();
				garbage = new byte[4];

				//受信
				ReceiveAllData receiveAll = new ReceiveAllData();
				receiveAll.Receive( stream,garbage,0,garbage.Length);
				// Each ReadChar takes two bytes decoded as one big-endian UTF-16 unit, which gives
				// a 16-bit count.
				BinaryReader work	= new BinaryReader(stream, System.Text.Encoding.BigEndianUnicode);

				serverQuantity = work.ReadChar();
				dataNumber	= work.ReadChar();
			}catch(System.Exception){throw;}
		}
	}
}
