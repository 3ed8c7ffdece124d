/*
 * Reads a private chat ID and a subject from packets of kind 119 and raises OnPrivateChatSubject.
 * Other kinds are forwarded along the chain.
 */
using System;

namespace BRADERA.PacketProcess.PacketDecode
{
	public class DecodePrivateChatSubject : DecodePacket.ChainOfResponsibility
	{
		public DecodePrivateChatSubject(DecodePacket.ChainOfResponsibility successor)
		{
			SetChainOfResponsibility(successor);
		}

		private const int PacketKind_PrivateChatSubject = 119;
		private const short DataType_PrivateChatID = 114;
		private const short DataType_PrivateChatSubject = 115;

		private Packet packet;

		public override void Process(int PacketKind, Packet _packet, NetworkMediator network)
		{
			packet = _packet;

			if(PacketKind == PacketKind_PrivateChatSubject)
			{
				int PCID = 0;
				byte[] subject = new byte[0];

				foreach(PacketBaseData dataLayout in packet)
				{
					switch(dataLayout.Type)
					{
						case DataType_PrivateChatID:
							PCID = Helper.MyArrayConverter.ByteArrayToInt32(dataLayout.Data);
							break;
						case DataType_PrivateChatSubject:
							subject = dataLayout.Data;
							break;
					}
				}

                // The event is raised even when fields are missing, with ID 0 or an empty subject
                // array. Unlike chat and message text, the subject keeps its line breaks
                // unconverted.
                network.Eventchannel.OnPrivateChatSubject(PCID, Helper.SupportClass.GetEncodedString(DOC.SettingManager.EncodeName, subject));
			}
			else
			{// 次のデコーダーに渡す
				Next(PacketKind, packet, network);
			}
		}
	}
}
