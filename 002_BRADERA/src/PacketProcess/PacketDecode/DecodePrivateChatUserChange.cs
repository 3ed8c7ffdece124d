/*
 * Decodes packets of kind 117 that describe a user in a private chat. It reads socket number,
 * icon, nickname, color and chat ID into locals and hands them to OnPrivateChatUserChange; other
 * kinds are passed on. The field types match those DecodeUserChange reads, with the chat ID added.
 */
using System;

namespace BRADERA.PacketProcess.PacketDecode
{
	public class DecodePrivateChatUserChange : DecodePacket.ChainOfResponsibility
	{
		public DecodePrivateChatUserChange(DecodePacket.ChainOfResponsibility successor)
		{
			SetChainOfResponsibility(successor);
		}

		private const int PacketKind_PrivateChatUserChange = 117;
		private const short DataType_UserSock = 103;
		private const short DataType_Icon = 104;
		private const short DataType_Nick = 102;
		private const short DataType_PrivateChatID = 114;
		private const short DataType_UserColor = 112;

		private Packet packet;

		public override void Process(int PacketKind, Packet _packet, NetworkMediator network)
		{
			packet = _packet;

			if(PacketKind == PacketKind_PrivateChatUserChange)
			{
				// Each value defaults to 0, or to an empty array for the nickname, so a packet
				// missing some fields still raises the event with these defaults.
				int Icon = 0;
				int sock = 0;
				int color = 0;
				int PCID = 0;
				
				byte[] Nickname = new byte[0];

				foreach(PacketBaseData dataLayout in packet)
				{
					switch(dataLayout.Type)
					{
						case DataType_UserSock:
							sock = Helper.MyArrayConverter.ByteArrayToInt32(dataLayout.Data);
							break;
						case DataType_Icon:
							Icon = Helper.MyArrayConverter.ByteArrayToInt32(dataLayout.Data);
							break;
						case DataType_Nick:
							Nickname = dataLayout.Data;
							break;
						case DataType_UserColor:
							color = Helper.MyArrayConverter.ByteArrayToInt32(dataLayout.Data);
							break;
						case DataType_PrivateChatID:
							PCID = Helper.MyArrayConverter.ByteArrayToInt32(dataLayout.Data);
							break;
					}
				}

                // The argument order is chat ID, socket, nickname, icon, color, which is not the
                // order in which the cases above read them.
                network.Eventchannel.OnPrivateChatUserChange(PCID, sock, Helper.SupportClass.GetEncodedString(DOC.SettingManager.EncodeName, Nickname), Icon, color);
			}
			else
			{// 次のデコーダーに渡す
				Next(PacketKind, packet, network);
			}
		}
	}
}
