/*
 * Parses one folder-or-group entry of a thread news listing from raw field bytes. It keeps only
 * the entry's kind, item count and name, and exposes them read-only.
 */
using System;
using BRADERA.Helper;
using BRADERA.DOC;

namespace BRADERA.PacketProcess
{
	/// <summary>
	/// スレッドニュースのフォルダとグループ（フィールド323）
	/// 種類(2: 2=フォルダ 3=グループ) 件数(2)、グループは GUID(16) と番号(4+4) が続き、名前の長さ(1) 名前
	/// </summary>
	public class PacketTNewsFolderAndGroup
	{
		private const short Kind_Group = 3;

		private string name;
		private short size;
		private bool group;

		public PacketTNewsFolderAndGroup(byte[] data)
		{
			int offset = 0;
			group = MyArrayConverter.ByteArrayToInt16(new byte[] {data[0], data[1]}) == Kind_Group;
			size = MyArrayConverter.ByteArrayToInt16(new byte[] {data[2], data[3]});
			// A group carries a 16-byte GUID and two 4-byte numbers after its 4-byte kind and
			// count, so its name length byte sits at 4 + 16 + 8 = 28; a folder's sits at 4.
			offset = group ? 28 : 4;
			name = SupportClass.GetEncodedString(SettingManager.EncodeName, data, offset + 1, data[offset]);
		}

		public string Name
		{
			get { return name; }
		}

		/// <summary>
		/// 中にある項目の数
		/// </summary>
		public short Size
		{
			get { return size; }
		}

		public bool isGroup
		{
			get { return group; }
		}
	}
}
