/*
 * Reads one server entry from the tracker stream and exposes its address, port, user count, name
 * and comment as display values. Entries are big-endian: StartReceive converts the numbers, and
 * Address rebuilds a dotted string from the stored integer.
 */
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using BRADERA.PacketProcess;
using BRADERA.Helper;

namespace BRADERA.TrackerProtocol
{
	/// <summary>	/// トラッカーの実体を返すクラス（実体ということにしておこう
	/// </summary>
	public class TrackerData
	{
		private int address;
		private string comment;
		private string name;
		private short usersNumber;
		private char port;
		private short garbage;


		/// <summary>		/// （文字列として）サーバのＩＰアドレスを取得する
		/// </summary>
		public string Address
		{
			get
			{
				return Int32ToAddress();
			}
		}

		/// <summary>		/// サーバのコメント
		/// </summary>
		public string Comment
		{
			get
			{
				return comment;
			}
		}

		/// <summary>		/// サーバの名前
		/// </summary>
		public string Name
		{
			get
			{
				return name;
			}
		}

		/// <summary>		/// サーバの全ユーザー数
		/// </summary>
		public short UsersNumber
		{
			get
			{
				return usersNumber;
			}
		}

		/// <summary>		/// サーバのポート番号（号が変換できないっぽいので）
		/// </summary>
		public string Port
		{
			get
			{
				// port holds the raw 16-bit value, so this gives its number, 0 to 65535, as text.
				return Convert.ToInt64(port).ToString();
			}
		}

		internal TrackerData()
		{
		}

		//作成
		private string Int32ToAddress()
		{
			// Joins with dots the numeric value of each of the four chars that MyArrayConverter
			// produces, in array order.
			char[] bytes=MyArrayConverter.Int32ToCharArray(address);
			return ((int)bytes[0]).ToString()+"."+((int)bytes[1]).ToString()+"."+((int)bytes[2]).ToString()+"."+((int)bytes[3]).ToString();
		}

		internal void StartReceive(TcpClient TrackerSocket)
		{
			try
			{
				NetworkStream srecv=TrackerSocket.GetStream();
				BinaryReader bReader=new BinaryReader(srecv, System.Text.Encoding.BigEndianUnicode);

				// BinaryReader reads little-endian; HostToNetworkOrder swaps the bytes on a
				// little-endian host, giving the big-endian value carried on the wire.
				address=IPAddress.HostToNetworkOrder(bReader.ReadInt32());
				// With the BigEndianUnicode encoding, ReadChar takes two bytes in big-endian
				// order.
				port=bReader.ReadChar();
				usersNumber=IPAddress.HostToNetworkOrder(bReader.ReadInt16());
				garbage=IPAddress.HostToNetworkOrder(bReader.ReadInt16());

				// One length byte comes before each of the name and the comment, so each is 0 to
				// 255 bytes long and is decoded with code page 932 (Shift_JIS).
				byte[] nameLength=new byte[bReader.ReadByte()];
				ReceiveAllData w0=new ReceiveAllData();
				w0.Receive(srecv,nameLength,0,nameLength.Length);
				name=System.Text.Encoding.GetEncoding(932).GetString(nameLength);

				byte[] commentLength=new byte[bReader.ReadByte()];
				w0.Receive(srecv,commentLength,0,commentLength.Length);
				comment=System.Text.Encoding.GetEncoding(932).GetString(commentLength);
			}
			catch(Exception)
			{
				throw;
			}
		}
	}//TrackerData 読みもと
}//BRADERA.TrackerProtocol
