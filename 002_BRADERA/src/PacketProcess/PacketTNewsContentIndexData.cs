/*
 * Thread-news article number field 326; its data is empty until SetData stores the index as 4
 * bytes through Int32ToByteArray.
 */
using System;
using BRADERA.Helper;

namespace BRADERA.PacketProcess
{
	/// <summary>
	/// スレッドニュースの記事番号（フィールド326）
	/// </summary>
	public class PacketTNewsContentIndexData : PacketBaseData
	{
		private const short DataType_TNewsContentIndex = 326;

		public PacketTNewsContentIndexData() : base(DataType_TNewsContentIndex)
		{
		}

		public void SetData(int index)
		{
			data = MyArrayConverter.Int32ToByteArray(index);
		}
	}
}
