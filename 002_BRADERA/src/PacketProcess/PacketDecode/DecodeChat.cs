/*
 * Decodes incoming chat packets of kind 106 as one link in the decoder chain. It collects the chat
 * text and an optional private chat ID, then raises OnChat or OnPrivateChat on the mediator's
 * event channel; any other kind goes to the next decoder.
 */
using System;

namespace BRADERA.PacketProcess.PacketDecode
{
	public class DecodeChat : DecodePacket.ChainOfResponsibility
	{
		public DecodeChat(DecodePacket.ChainOfResponsibility successor)
		{
			SetChainOfResponsibility(successor);
		}

		private const int PacketKind_Chat = 106;
		private const short DataType_PrivateChatID = 114;
		private const short DataType_Chat = 101;

		private Packet packet;

		public override void Process(int PacketKind, Packet _packet, NetworkMediator network)
		{
			packet = _packet;

			if(PacketKind == PacketKind_Chat)
			{
				byte[] ChatByte = new byte[0];
				int PrivateChatID = -1;

                string strData;
                string retData;

				// If a field type appears more than once, the last one wins; fields of other types
				// are skipped.
				foreach(PacketBaseData dataLayout in packet)
				{
					switch(dataLayout.Type)
					{
						case DataType_Chat:
							ChatByte = dataLayout.Data;
							break;
						case DataType_PrivateChatID:
							PrivateChatID = Helper.MyArrayConverter.ByteArrayToInt32(dataLayout.Data);
							break;
					}
				}

				if( ChatByte != null)
				{
					// An ID of -1 (field absent) or 0 counts as public chat, while an ID field of
					// 7 raises OnPrivateChat(7, text).
					if((PrivateChatID == -1) || (PrivateChatID == 0))
					{
                        strData = Helper.SupportClass.GetEncodedString(DOC.SettingManager.EncodeName, ChatByte);
                        // Bare \r line breaks from the wire become \r\n, the reverse of the
                        // conversion ChatSender applies before sending.
                        retData = strData.Replace("\r", "\r\n");
                        network.Eventchannel.OnChat(retData);
					}
					else
                        network.Eventchannel.OnPrivateChat(PrivateChatID, Helper.SupportClass.GetEncodedString(DOC.SettingManager.EncodeName, ChatByte).Replace("\r", "\r\n"));
				}
			}
			else
			{// 次のデコーダーに渡す
				Next(PacketKind, packet, network);
			}
		}
	}
}
