/*
 * Serves both directions of thread news. Built with no arguments, it is an outgoing path field
 * that SetData fills by joining the folder and group names through PacketFilePathData.EncodePath.
 * Built from a received article list, it walks the bytes once with a moving offset and fills one
 * ContentData per article. ReadInt and ReadString both advance that offset, so every field must be
 * read or skipped in wire order.
 */
using System;
using BRADERA.Helper;
using BRADERA.DOC;

namespace BRADERA.PacketProcess
{
	/// <summary>
	/// 送信時はスレッドニュースのパス（フィールド325）。
	/// 受信時は記事一覧（フィールド321）: ID(4) 記事数(4) 名前(1+n) 説明(1+n) に続いて各記事
	/// 番号(4) 日時(8) 親番号(4) フラグ(4) 形式数(2) 題名(1+n) 投稿者(1+n) 各形式 名前(1+n) サイズ(2)
	/// </summary>
	public class PacketTNewsThreadData : PacketBaseData
	{
		private const short DataType_TNewsPath = 325;

		public class ContentData
		{
			public int Index;
			public int ReplyIndex;
			public string Title;
			public string Name;
			/// <summary>年（1年からの経過年として使われる）</summary>
			public int RawYear;
			/// <summary>その年の始めからの秒数</summary>
			public long RawTotalSeconds;
		}

		private ContentData[] contentDatas;

		public PacketTNewsThreadData() : base(DataType_TNewsPath)
		{
		}

		public PacketTNewsThreadData(byte[] threadList) : base(DataType_TNewsPath)
		{
			// Starts at 4 to skip the list ID; the article count comes next.
			int offset = 4;
			int count = ReadInt(threadList, ref offset, 4);
			ReadString(threadList, ref offset);
			ReadString(threadList, ref offset);
			contentDatas = new ContentData[count];
			for (int i = 0; i < count; i++)
			{
				ContentData content = new ContentData();
				content.Index = ReadInt(threadList, ref offset, 4);
				// Only the 2-byte year of the 8-byte date is kept; the next 2 bytes are skipped
				// before the seconds are read.
				content.RawYear = ReadInt(threadList, ref offset, 2);
				offset += 2;
				// The uint cast keeps seconds with the top bit set positive in the long, e.g.
				// bytes 80 00 00 00 become 2147483648 instead of a negative number.
				content.RawTotalSeconds = (uint)ReadInt(threadList, ref offset, 4);
				content.ReplyIndex = ReadInt(threadList, ref offset, 4);
				// Skips the 4-byte flags.
				offset += 4;
				int flavors = ReadInt(threadList, ref offset, 2);
				content.Title = ReadString(threadList, ref offset);
				content.Name = ReadString(threadList, ref offset);
				// Each flavor is a length-prefixed name plus a 2-byte size, and both are skipped.
				for (int j = 0; j < flavors; j++)
				{
					ReadString(threadList, ref offset);
					offset += 2;
				}
				contentDatas[i] = content;
			}
		}

		public ContentData[] ContentDatas
		{
			get { return contentDatas; }
		}

		public int ContentLength
		{
			get { return contentDatas == null ? 0 : contentDatas.Length; }
		}

		public void SetData(PacketTNewsFolderAndGroup[] path)
		{
			string[] names = new string[path.Length];
			for (int i = 0; i < path.Length; i++)
				names[i] = path[i].Name;
			data = PacketFilePathData.EncodePath(names, 0, names.Length);
		}

		/// <summary>
		/// Builds a big-endian value from length bytes and moves offset past them, e.g. 01 02 gives
		/// 258; a 4-byte value with the high bit set comes out negative.
		/// </summary>
		private static int ReadInt(byte[] b, ref int offset, int length)
		{
			int value = 0;
			for (int i = 0; i < length; i++)
				value = (value << 8) | b[offset + i];
			offset += length;
			return value;
		}

		private static string ReadString(byte[] b, ref int offset)
		{
			int length = b[offset];
			string s = SupportClass.GetEncodedString(SettingManager.EncodeName, b, offset + 1, length);
			offset += 1 + length;
			return s;
		}
	}
}
