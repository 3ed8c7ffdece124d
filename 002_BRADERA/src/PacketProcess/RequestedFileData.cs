/*
 * Builds the head of an upload: the FILP header followed by the INFO fork that describes the file.
 * The result is stored in the inherited data buffer, and TransferFile sends it before the DATA and
 * MACR forks, so SetData must run first. ForkHeader is shared with TransferFile for those later
 * fork headers.
 */
using System;
using System.IO;
using System.Net.Sockets;
using BRADERA.Helper;
using BRADERA.DOC;

namespace BRADERA.PacketProcess
{
	/// <summary>
	/// アップロードするファイルの先頭部分
	/// "FILP" 版(2) 予約(16) フォーク数(2)、INFO フォークのヘッダ(16) と INFO の中身。
	/// この後に DATA と MACR のフォークヘッダ（16byte ずつ）とファイルの中身が続くので、
	/// 転送サイズは 32 + Data.Length + ファイルサイズ になる。
	/// </summary>
	public class RequestedFileData : PacketBaseData
	{
		private TcpClient socket;
		private RqFileData fileData;

		public RequestedFileData(TcpClient socket) : base(0)
		{
			this.socket = socket;
		}

		public void SetData(string name, string fileType, string creator, string comment,
			DateTime created, DateTime modified, int flags, RqFileData fileData)
		{
			this.fileData = fileData;
			byte[] nameBytes = SupportClass.GetEncodedBytes(SettingManager.EncodeName, name);
			// A null comment is written as an empty one with length 0.
			byte[] commentBytes = SupportClass.GetEncodedBytes(SettingManager.EncodeName, comment == null ? "" : comment);

			MemoryStream info = new MemoryStream();
			info.Write(FourChars("AMAC"), 0, 4);
			info.Write(FourChars(fileType), 0, 4);
			info.Write(FourChars(creator), 0, 4);
			info.Write(MyArrayConverter.Int32ToByteArray(flags), 0, 4);
			// Writes 4 zero bytes and then 32 more between the flags and the creation time.
			info.Write(new byte[4 + 32], 0, 36);
			info.Write(HLTime.ToHotlineTime(created), 0, 8);
			info.Write(HLTime.ToHotlineTime(modified), 0, 8);
			info.Write(new byte[2], 0, 2);
			info.Write(MyArrayConverter.Int16ToByteArray(nameBytes.Length), 0, 2);
			info.Write(nameBytes, 0, nameBytes.Length);
			info.Write(MyArrayConverter.Int16ToByteArray(commentBytes.Length), 0, 2);
			info.Write(commentBytes, 0, commentBytes.Length);

			MemoryStream all = new MemoryStream();
			all.Write(FourChars("FILP"), 0, 4);
			all.Write(MyArrayConverter.Int16ToByteArray(1), 0, 2);
			all.Write(new byte[16], 0, 16);
			// The fork count is 3 because INFO, DATA and MACR are all sent, although only INFO is
			// written here.
			all.Write(MyArrayConverter.Int16ToByteArray(3), 0, 2);
			all.Write(ForkHeader("INFO", info.Length), 0, 16);
			info.WriteTo(all);
			data = all.ToArray();
		}

		/// <summary>
		/// フォークのヘッダ: 種類(4) 圧縮(4) 予約(4) サイズ(4)
		/// </summary>
		internal static byte[] ForkHeader(string forkType, long size)
		{
			byte[] b = new byte[16];
			// Exactly four characters are encoded, so forkType must have at least four.
			System.Text.Encoding.ASCII.GetBytes(forkType, 0, 4, b, 0);
			// Puts the size, cut to 32 bits, in bytes 12 to 15; the compression and reserved bytes
			// stay zero.
			Array.Copy(MyArrayConverter.Int32ToByteArray((int)size), 0, b, 12, 4);
			return b;
		}

		private static byte[] FourChars(string s)
		{
			// Pads short values with spaces and cuts long ones, e.g. "TXT" becomes "TXT "; null
			// gives four spaces.
			byte[] b = new byte[] {(byte)' ', (byte)' ', (byte)' ', (byte)' '};
			if (s != null)
				System.Text.Encoding.ASCII.GetBytes(s, 0, Math.Min(s.Length, 4), b, 0);
			return b;
		}
	}
}
