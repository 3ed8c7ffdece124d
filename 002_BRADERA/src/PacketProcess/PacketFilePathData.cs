/*
 * Turns a ':'-separated path into path fields, either whole or as a file-name field plus the
 * parent folder's path.
 */
using System;
using System.IO;
using BRADERA.Helper;
using BRADERA.DOC;

namespace BRADERA.PacketProcess
{
	/// <summary>
	/// ':' 区切りのパスをパスフィールドにする
	/// パス: 階層数(2) に続いて各階層 予約(2) 名前の長さ(1) 名前
	/// </summary>
	public class PacketFilePathData : PacketBaseData
	{
		private const short DataType_FileName = 201;

		private PacketFilePathData(short type, byte[] data) : base(type, data)
		{
		}

		/// <summary>
		/// split が false の時は [0] にパス全体。
		/// true の時は [0] に最後の名前（ファイル名フィールド）、[1] にその親フォルダのパス。
		/// </summary>
		public static PacketBaseData[] CreateFilePathData(string path, int fieldType, bool split)
		{
			// Empty names are dropped: "a::b:" gives a and b, and "" or ":" gives no names.
			string[] names = path.Split(new char[] {':'}, StringSplitOptions.RemoveEmptyEntries);
			if (!split)
				return new PacketBaseData[] {new PacketFilePathData((short)fieldType, EncodePath(names, 0, names.Length))};

			// E.g. "a:b:c" gives file name c and folder path a, b; a single name gives an empty
			// folder path with count 0.
			string name = names.Length > 0 ? names[names.Length - 1] : "";
			int folderLength = Math.Max(names.Length - 1, 0);
			return new PacketBaseData[]
				{
					new PacketFilePathData(DataType_FileName, SupportClass.GetEncodedBytes(SettingManager.EncodeName, name)),
					new PacketFilePathData((short)fieldType, EncodePath(names, 0, folderLength))
				};
		}

		internal static byte[] EncodePath(string[] names, int index, int length)
		{
			MemoryStream stream = new MemoryStream();
			stream.Write(MyArrayConverter.Int16ToByteArray(length), 0, 2);
			for (int i = index; i < index + length; i++)
			{
				byte[] name = SupportClass.GetEncodedBytes(SettingManager.EncodeName, names[i]);
				// Two zero bytes, then the name's length in a single byte.
				stream.Write(new byte[] {0, 0, (byte)name.Length}, 0, 3);
				stream.Write(name, 0, name.Length);
			}
			return stream.ToArray();
		}
	}
}
