/*
 * Holds one user-list entry, either from given values or decoded from field bytes. Decoding reads
 * four big-endian 2-byte values, and the fourth gives the length of the nick that starts at byte
 * 8.
 */
using System;
using BRADERA.Helper;
using BRADERA.DOC;

namespace BRADERA.PacketProcess
{
	/// <summary>
	/// ユーザー一覧の1人分（フィールド300）: ソケット(2) アイコン(2) 色(2) 名前の長さ(2) 名前
	/// </summary>
	public class PacketUserListData
	{
		public int Sock;
		public int Icon;
		public short Clr;
		public string Nick;

		public PacketUserListData(int sock, int icon, short clr, string nick)
		{
			Sock = sock;
			Icon = icon;
			Clr = clr;
			Nick = nick;
		}

		public PacketUserListData(byte[] data)
		{
			Sock = (data[0] << 8) | data[1];
			Icon = (data[2] << 8) | data[3];
			// The short cast makes a color such as FF FF read as -1.
			Clr = (short)((data[4] << 8) | data[5]);
			int length = (data[6] << 8) | data[7];
			Nick = SupportClass.GetEncodedString(SettingManager.EncodeName, data, 8, length);
		}
	}
}
