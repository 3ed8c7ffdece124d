/*
 * Decodes private chat invitations of kind 113. It reads the chat ID and the inviting user's
 * socket number and nickname, then passes them to OnPrivateChatInvite; unmatched kinds go to the
 * next decoder.
 */
using System;

namespace BRADERA.PacketProcess.PacketDecode
{
	public class DecodePrivateChatInvite : DecodePacket.ChainOfResponsibility
	{
		public DecodePrivateChatInvite(DecodePacket.ChainOfResponsibility successor)
		{
			SetChainOfResponsibility(successor);
		}

		private const int PacketKind_PrivateChatInvite = 113;
		private const short DataType_UserSock = 103;
		private const short DataType_PrivateChatID = 114;
		private const short DataType_NickName = 102;

		private Packet packet;

		public override void Process(int PacketKind, Packet _packet, NetworkMediator network)
		{
			packet = _packet;

			if(PacketKind == PacketKind_PrivateChatInvite)
			{
			
				// Missing fields are not rejected: the socket and chat ID stay 0, the nickname
				// stays an empty array, and the event is still raised with those values.
				int UserSock = 0;
				int PCID = 0;
				byte[] Nick = new byte[0];

				foreach(PacketBaseData dataLayout in packet)
				{
					switch(dataLayout.Type)
					{
						case DataType_UserSock:
							UserSock = Helper.MyArrayConverter.ByteArrayToInt32(dataLayout.Data);
							break;
						case DataType_PrivateChatID:
							PCID = Helper.MyArrayConverter.ByteArrayToInt32(dataLayout.Data);
							break;
						case DataType_NickName:
							Nick = dataLayout.Data;
							break;
					}
				}

				if(Nick != null)
				{
                    // The argument order is chat ID, then socket number, then nickname, which
                    // differs from the order the fields are declared above.
                    network.Eventchannel.OnPrivateChatInvite(PCID, UserSock, Helper.SupportClass.GetEncodedString(DOC.SettingManager.EncodeName, Nick));
				}
			
			}
			else
			{// 次のデコーダーに渡す
				Next(PacketKind, packet, network);
			}
		}
	}
}
