using System;

namespace BRADERA.PacketProcess
{
	/// <summary>
	/// パケットの1フィールド（ID と データ）
	/// 送信時は ID(2) サイズ(2) データ の順に書き込まれる。
	/// </summary>
	public class PacketBaseData
	{
		protected short type;
		protected byte[] data;

		public PacketBaseData(short type, byte[] data)
		{
			this.type = type;
			this.data = data;
		}

		/// <summary>
		/// データを持たないフィールド（サイズ 0）
		/// </summary>
		public PacketBaseData(short type) : this(type, new byte[0])
		{
		}

		public short Type
		{
			get { return type; }
		}

		public byte[] Data
		{
			get { return data; }
		}
	}
}
