/*
 * Parses one file-list entry: ASCII type and creator, the size as an unsigned 32-bit value, and
 * the name, whose length is at bytes 18 and 19 and whose bytes start at 20.
 */
using System;
using System.Text;
using BRADERA.Helper;
using BRADERA.DOC;

namespace BRADERA.PacketProcess
{
	/// <summary>
	/// ファイル一覧の1項目（フィールド200）
	/// 種類(4) クリエイター(4) サイズ(4) 予約(4) 名前のスクリプト(2) 名前の長さ(2) 名前
	/// フォルダは種類 "fldr"、サイズは中の項目数
	/// </summary>
	public class PacketFileListData
	{
		public string FileName;
		public string FileType;
		public string FileCreator;
		public long FileSize;

		public PacketFileListData(byte[] data)
		{
			FileType = Encoding.ASCII.GetString(data, 0, 4);
			FileCreator = Encoding.ASCII.GetString(data, 4, 4);
			FileSize = (uint)Packet.ToInt32(data, 8);
			int length = (data[18] << 8) | data[19];
			FileName = SupportClass.GetEncodedString(SettingManager.EncodeName, data, 20, length);
		}
	}
}
