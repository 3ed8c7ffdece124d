/*
 * Holds one server entry read from a tracker connection. StartReceive reads the entry's fixed-size
 * fields and two length-prefixed strings from the socket's stream, and the properties expose them
 * as text. Tracker creates one instance per entry and calls StartReceive on each in stream order.
 */
using System;
using System.Net.Sockets;
using System.IO;
using System.Net;
using System.Text;

using BRADERA.Helper;

namespace BRADERA.PacketProcess
{
	//===============================
	//トラッカーデータクラス
	//===============================
	internal class TrackerData
	{
		public TrackerData(){}

		/// <summary>
		/// The address is rebuilt on each read as four numbers joined by dots, in the order
		/// MyArrayConverter.Int32ToCharArray returns them.
		/// </summary>
		public string Address {get {return Int32ToAddress();}}
		public string Comment{get {return comment;}}
		public string Name {get {return name;}}
		public short UsersNumber {get {return usersNumber;}}
		/// <summary>
		/// The 16-bit char is widened and printed as a decimal number.
		/// </summary>
		public string Port {get {return ((Int64)(this.port)).ToString();}}
		
		//ホットラインのサーバーデータ
		//アドレス
		private int address;

		private char port;

		//コメント
		private string comment;
			
		//サーバー名
		private string name;

		//接続数
		private short usersNumber;

		//接続数のバイト配列に加えるため
		private short garbage;

		//====================
		//Get メソッド
		//====================
		private string Int32ToAddress()
		{
			//アドレス計算
			char[] AddByte = MyArrayConverter.Int32ToCharArray(address);
			
			//アドレス格納用
			string[] Work = {((int)AddByte[0]).ToString(),
								".",
								((int)AddByte[1]).ToString(),
								".",
								((int)AddByte[2]).ToString(),
								".",
								((int)AddByte[3]).ToString()};

			//アドレス格納
			return string.Concat(Work);
		}

		/// <summary>
		/// サーバーデータを受信する
		/// </summary>
		public void StartReceive(TcpClient TrackerSocket)
		{
			try{
				//バイナリリーダー生成
				NetworkStream stream= TrackerSocket.GetStream();

				// BinaryReader reads integers little-endian, so on a little-endian host
				// HostToNetworkOrder swaps them back to big-endian order. The BigEndianUnicode
				// encoding makes ReadChar take the port's two bytes high byte first.
				BinaryReader work	= new BinaryReader(stream, System.Text.Encoding.BigEndianUnicode);

				//アドレスの格納
				address	= IPAddress.HostToNetworkOrder(work.ReadInt32());
				
				//ポート
				port			= work.ReadChar();
			
				//ユーザ数
				usersNumber		= IPAddress.HostToNetworkOrder(work.ReadInt16());

				//ゴミ
				garbage			= IPAddress.HostToNetworkOrder(work.ReadInt16());

				//サーバー名バイト数
				byte[] nameByte		= new byte[(int)work.ReadByte()];

				//サーバー名バイト受信
				ReceiveAllData receiveAll = new ReceiveAllData();
				// Each string follows a one-byte length, so it holds at most 255 bytes. The bytes
				// are read straight from the stream and then decoded with code page 932.
				receiveAll.Receive(stream,nameByte,0,nameByte.Length);

				//サーバー名取得
				name = Encoding.GetEncoding(932).GetString(nameByte);
			
				//サーバーコメントバイト数
				byte[] commentByte	= new byte[(int)work.ReadByte()];
			
				//サーバーコメントバイト受信
				receiveAll.Receive(stream,commentByte,0,commentByte.Length);

				//サーバーコメント取得
				comment= Encoding.GetEncoding(932).GetString(commentByte);
			}catch(System.Exception){throw;}
		}
	}
}
