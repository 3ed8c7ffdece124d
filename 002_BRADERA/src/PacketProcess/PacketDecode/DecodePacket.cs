/*
 * Base class of the decoder chain: each Process handles its own kinds and hands the rest to the
 * successor through Next.
 */
using System;

namespace BRADERA.PacketProcess.PacketDecode.DecodePacket
{
	/// <summary>
	/// デコーダーの鎖の1つ。自分の扱わないパケットは Next で次のデコーダーに渡す。
	/// </summary>
	public abstract class ChainOfResponsibility
	{
		private ChainOfResponsibility successor;

		protected void SetChainOfResponsibility(ChainOfResponsibility successor)
		{
			// Set from each subclass constructor; a null successor makes this decoder the end of
			// the chain.
			this.successor = successor;
		}

		/// <summary>
		/// 次のデコーダーに渡す。鎖の終点では何もしない
		/// </summary>
		protected void Next(int PacketKind, Packet packet, NetworkMediator network)
		{
			if (successor != null)
				successor.Process(PacketKind, packet, network);
		}

		public abstract void Process(int PacketKind, Packet packet, NetworkMediator network);
	}
}
