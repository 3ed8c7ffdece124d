/*
 * Handles packets of kind 118 announcing that a user left a private chat. It reports the chat ID
 * and the user's socket number through OnPrivateChatUserLeave; anything else goes on down the
 * chain.
 */
using System;

namespace BRADERA.PacketProcess.PacketDecode
{
	public class DecodePrivateChatUserLeave : DecodePacket.ChainOfResponsibility
	{
		public DecodePrivateChatUserLeave(DecodePacket.ChainOfResponsibility successor)
		{
			SetChainOfResponsibility(successor);
		}

		private const int PacketKind_PrivateChatUserLeave = 118;
		private const short DataType_UserSock = 103;
		private const short DataType_PrivateChatID = 114;

		private Packet packet;

		public override void Process(int PacketKind, Packet _packet, NetworkMediator network)
		{
			packet = _packet;

			if(PacketKind == PacketKind_PrivateChatUserLeave)
			{
				int sock = 0;
				int PCID = 0;

				foreach(PacketBaseData dataLayout in packet)
				{
					switch(dataLayout.Type)
					{
						case DataType_UserSock:
							sock = Helper.MyArrayConverter.ByteArrayToInt32(dataLayout.Data);
							break;
						case DataType_PrivateChatID:
							PCID = Helper.MyArrayConverter.ByteArrayToInt32(dataLayout.Data);
							break;
					}
				}

				// Both values default to 0, so the event is raised even when a field is missing
				// from the packet.
				network.Eventchannel.OnPrivateChatUserLeave(PCID,sock);
			}
			else
			{// 次のデコーダーに渡す
				Next(PacketKind, packet, network);
			}
		}
	}
}
