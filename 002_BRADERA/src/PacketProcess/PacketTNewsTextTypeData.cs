/*
 * Builds outgoing field 327, which names an article's text type, by encoding the string into the
 * inherited data buffer with the configured encoding.
 */
using System;
using BRADERA.Helper;
using BRADERA.DOC;

namespace BRADERA.PacketProcess
{
	/// <summary>
	/// スレッドニュースの記事の形式（フィールド327）
	/// </summary>
	public class PacketTNewsTextTypeData : PacketBaseData
	{
		private const short DataType_TNewsTextType = 327;

		public PacketTNewsTextTypeData() : base(DataType_TNewsTextType)
		{
		}

		public void SetData(string textType)
		{
			data = SupportClass.GetEncodedBytes(SettingManager.EncodeName, textType);
		}
	}
}
