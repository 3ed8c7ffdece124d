/*
 * Decodes a received packet by handing it, with its kind, to the head of a chain of decoders built
 * once per instance. Each decoder either handles its own kind or forwards the packet to its
 * successor. The constructor that takes a packet decodes at once, while the parameterless one
 * leaves decoding to StartDecode.
 */
namespace BRADERA.PacketProcess.PacketDecode
{
	/// <summary>
	/// パケット情報をデコードするクラス
	/// </summary>
	public class PacketDecoder
	{
		public PacketDecoder(Packet packet, NetworkMediator network)
		{
            this.packet = packet;
            this.network = network;
            Decode();
		}

		private Packet packet;					// サーバー処理をするパケット
		private NetworkMediator network;		// データ送受信クラス

		/// <summary>
		/// The nesting order is the order in which kinds are tested, from chat first to file queue
		/// number last; the innermost decoder has no successor.
		/// </summary>
		private DecodePacket.ChainOfResponsibility DecodeChain =
            new PacketDecode.DecodeChat(
                    new PacketDecode.DecodeTask(
                                new PacketDecode.DecodeAgreement(
                                    new PacketDecode.DecodeMessage(
                                        new PacketDecode.DecodeUserLeave(
                                            new PacketDecode.DecodeUserChange(
                                                new PacketDecode.DecodeNewsPost(
                                                    new PacketDecode.DecodePrivateChatSubject(
                                                        new PacketDecode.DecodePrivateChatInvite(
                                                            new PacketDecode.DecodePrivateChatUserChange(
                                                             new PacketDecode.DecodePrivateChatUserLeave(
                                                                new PacketDecode.DecodeFileQueNumber(null)))))))))))); // 遷移の終点

        /// <summary>
        /// After this constructor, packet and network are still null, so StartDecode has to be used
        /// rather than calling Decode directly.
        /// </summary>
        public PacketDecoder()
        {
            
        }

		/// <summary>
		/// デコードスタート
		/// </summary>
		/// <param name="packet"></param>
		public void StartDecode(Packet packet, NetworkMediator network)
		{
            this.packet = packet;
            this.network = network;
            Decode();
		}

		public void Decode()
		{
			// TaskErrException and NullTaskException are caught only to be thrown again, so they
			// and every other exception from the chain reach the caller of Decode.
			try
			{
				DecodeChain.Process(packet.Kind, packet,network);
			}
			catch(TaskErrException e)
			{
				throw e;
			}
			catch(NullTaskException e)
			{
				throw e;
			}
		}
	}
}
