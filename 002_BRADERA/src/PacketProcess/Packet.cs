/*
 * Holds one transaction and converts it to and from the wire format, with all numbers big-endian.
 * For sending, SetUp fills kind, serial and fields, and Send writes the whole packet in one locked
 * write. For receiving, StartReceive reads chunks until the declared total is reached, then
 * ParseFields rebuilds the fields that foreach and ErrMsg walk.
 */
using System;
using System.Collections;
using System.IO;
using System.Net.Sockets;
using BRADERA.Helper;
using BRADERA.DOC;

namespace BRADERA.PacketProcess
{
	/// <summary>
	/// 1トランザクション分のパケット
	/// ヘッダ(20byte): フラグ(1) 応答(1) 種類(2) ID(4) エラー(4) 全体サイズ(4) データサイズ(4)
	/// データ: フィールド数(2) に続いて各フィールド ID(2) サイズ(2) データ
	/// </summary>
	public class Packet : IEnumerable
	{
		private const int HeaderSize = 20;
		private const short DataType_ErrMsg = 100;

		private TcpClient socket;
		private int kind;
		private int serialNumber;
		private int errorCode;
		private ArrayList fields = new ArrayList();

		public Packet(TcpClient socket)
		{
			this.socket = socket;
		}

		/// <summary>
		/// 受信したパケットでは先頭4バイト（フラグ、応答、種類）。応答は 0x00010000 になる。
		/// </summary>
		public int Kind
		{
			get { return kind; }
		}

		public int SerialNumber
		{
			get { return serialNumber; }
		}

		/// <summary>
		/// 0 以外ならリクエストは失敗している
		/// </summary>
		public int ErrorCode
		{
			get { return errorCode; }
		}

		/// <summary>
		/// 失敗した応答のエラー文字列（フィールド100）。無ければ ""
		/// </summary>
		public string ErrMsg
		{
			get
			{
				foreach (PacketBaseData field in fields)
				{
					if (field.Type == DataType_ErrMsg)
						return SupportClass.GetEncodedString(SettingManager.EncodeName, field.Data).Replace("\r", "\r\n");
				}
				return "";
			}
		}

		public void SetUp(int kind, int serial, PacketBaseData[] datas)
		{
			this.kind = kind;
			this.serialNumber = serial;
			fields.Clear();
			if (datas != null)
				fields.AddRange(datas);
		}

		public IEnumerator GetEnumerator()
		{
			return fields.GetEnumerator();
		}

		/// <summary>
		/// パケットを送信する。ソケットが使えない時は DisConnectedException
		/// </summary>
		public void Send()
		{
			MemoryStream body = new MemoryStream();
			body.Write(MyArrayConverter.Int16ToByteArray(fields.Count), 0, 2);
			foreach (PacketBaseData field in fields)
			{
				// A null Data is sent as a zero-length field.
				byte[] data = field.Data == null ? new byte[0] : field.Data;
				body.Write(MyArrayConverter.Int16ToByteArray(field.Type), 0, 2);
				body.Write(MyArrayConverter.Int16ToByteArray(data.Length), 0, 2);
				body.Write(data, 0, data.Length);
			}
			int size = (int)body.Length;

			MemoryStream all = new MemoryStream();
			all.Write(MyArrayConverter.Int32ToByteArray(kind), 0, 4);
			all.Write(MyArrayConverter.Int32ToByteArray(serialNumber), 0, 4);
			// Outgoing packets always carry error code 0.
			all.Write(MyArrayConverter.Int32ToByteArray(0), 0, 4);
			all.Write(MyArrayConverter.Int32ToByteArray(size), 0, 4);
			// Total and data size are equal, so a sent packet is never split into continuation
			// chunks; e.g. one 3-byte field gives a body of 2+4+3 = 9 and a 29-byte buffer.
			all.Write(MyArrayConverter.Int32ToByteArray(size), 0, 4);
			body.WriteTo(all);
			byte[] buffer = all.ToArray();

			try
			{
				// 複数のスレッドから送信されるので、1パケットを1度に書き込む
				lock (socket)
				{
					socket.GetStream().Write(buffer, 0, buffer.Length);
				}
			}
			catch (Exception e)
			{
				// Any write failure, a closed socket included, surfaces as DisConnectedException.
				throw new DisConnectedException("送信できません", e);
			}
		}

		/// <summary>
		/// 1トランザクションを受信し終えるまで読み込む
		/// </summary>
		public void StartReceive()
		{
			NetworkStream stream;
			try
			{
				stream = socket.GetStream();
			}
			catch (Exception e)
			{
				throw new DisConnectedException("受信できません", e);
			}

			byte[] header = new byte[HeaderSize];
			MemoryStream body = new MemoryStream();
			int totalSize;
			// 全体サイズがデータサイズより大きい時は、続きのパケットが来る
			do
			{
				// Each chunk's header overwrites kind, serial and error code, so the last chunk's
				// values are kept; e.g. a total of 100 read as data 60 then 40 ends when the body
				// reaches 100.
				ReceiveAllData.ReadAllData(stream, header, 0, HeaderSize);
				kind = ToInt32(header, 0);
				serialNumber = ToInt32(header, 4);
				errorCode = ToInt32(header, 8);
				totalSize = ToInt32(header, 12);
				int dataSize = ToInt32(header, 16);
				// ToInt32 is signed, so a size with the top bit set comes out negative and is
				// refused here.
				if (dataSize < 0 || totalSize < 0)
					throw new IllegalPacketException("サイズが不正です");
				byte[] data = new byte[dataSize];
				ReceiveAllData.ReadAllData(stream, data, 0, dataSize);
				body.Write(data, 0, dataSize);
			} while (body.Length < totalSize);

			// Fields are parsed only after all chunks are joined, so one field may span chunks.
			ParseFields(body.ToArray());
		}

		private void ParseFields(byte[] data)
		{
			fields.Clear();
			if (data.Length < 2)
				return;
			int count = (data[0] << 8) | data[1];
			int offset = 2;
			for (int i = 0; i < count; i++)
			{
				// Checks bounds before each read and throws IllegalPacketException instead of
				// indexing past the body.
				if (offset + 4 > data.Length)
					throw new IllegalPacketException("フィールドが不正です");
				// The id is a signed short, so ids above 32767 come out negative; the size is
				// unsigned, up to 65535.
				short type = (short)((data[offset] << 8) | data[offset + 1]);
				int size = (data[offset + 2] << 8) | data[offset + 3];
				offset += 4;
				if (offset + size > data.Length)
					throw new IllegalPacketException("フィールドが不正です");
				byte[] fieldData = new byte[size];
				Array.Copy(data, offset, fieldData, 0, size);
				fields.Add(new PacketBaseData(type, fieldData));
				offset += size;
			}
		}

		internal static int ToInt32(byte[] b, int index)
		{
			// Big-endian and signed: 00 01 00 00 gives 65536, the reply kind.
			return (b[index] << 24) | (b[index + 1] << 16) | (b[index + 2] << 8) | b[index + 3];
		}
	}
}
