/*
 * Builds resume field 203 in the layout FileTransferThread.DataForkSize reads: a 42-byte header
 * ending in the fork count, then 16 bytes per fork, so 58 bytes with DATA only and 74 with MACR
 * too.
 */
using System;
using System.IO;
using BRADERA.Helper;

namespace BRADERA.PacketProcess
{
	/// <summary>
	/// レジュームデータ（フィールド203）
	/// "RFLT" 版(2) 予約(34) フォーク数(2) に続いて各フォーク 種類(4) 受信済みサイズ(4) 予約(8)
	/// </summary>
	public class PacketFileResumeData : PacketBaseData
	{
		private const short DataType_FileResume = 203;

		/// <param name="dataSize">受信済みのデータフォークのサイズ</param>
		/// <param name="resourceSize">受信済みのリソースフォークのサイズ。0 ならリソースフォークは含めない</param>
		public PacketFileResumeData(long dataSize, int resourceSize) : base(DataType_FileResume)
		{
			MemoryStream stream = new MemoryStream();
			stream.Write(new byte[] {(byte)'R', (byte)'F', (byte)'L', (byte)'T', 0, 1}, 0, 6);
			stream.Write(new byte[34], 0, 34);
			// The fork count is 2 only when a resource size above 0 adds the MACR entry.
			stream.Write(MyArrayConverter.Int16ToByteArray(resourceSize > 0 ? 2 : 1), 0, 2);
			WriteFork(stream, "DATA", (int)dataSize);
			if (resourceSize > 0)
				WriteFork(stream, "MACR", resourceSize);
			data = stream.ToArray();
		}

		private static void WriteFork(MemoryStream stream, string forkType, int size)
		{
			stream.Write(System.Text.Encoding.ASCII.GetBytes(forkType), 0, 4);
			stream.Write(MyArrayConverter.Int32ToByteArray(size), 0, 4);
			stream.Write(new byte[8], 0, 8);
		}
	}
}
