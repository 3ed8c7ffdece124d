/*
 * Decodes message packets of kind 104. It gathers the sender's socket number, nickname bytes and
 * message text, converts the line breaks, then reports an admin message or a user message
 * depending on whether a nickname was present.
 */
using System;

namespace BRADERA.PacketProcess.PacketDecode
{
	public class DecodeMessage : DecodePacket.ChainOfResponsibility
	{
		public DecodeMessage(DecodePacket.ChainOfResponsibility successor)
		{
			SetChainOfResponsibility(successor);
		}

		private const int PacketKind_Message = 104;
		private const short DataType_UserSock = 103;
		private const short DataType_Message = 101;
		private const short DataType_NickName = 102;

		private Packet packet;

		public override void Process(int PacketKind, Packet _packet, NetworkMediator network)
		{
			packet = _packet;

			if(PacketKind == PacketKind_Message)
			{
				byte[] Msg = new byte[0];
				// This default is null, unlike the others, so a packet without a nickname field
				// can be told apart from one carrying an empty nickname.
				byte[]	NickBytes = null;
				int UserSock = 0;

				foreach(PacketBaseData dataLayout in packet)
				{
					switch(dataLayout.Type)
					{
						case DataType_UserSock:
							UserSock = Helper.MyArrayConverter.ByteArrayToInt32(dataLayout.Data);
							break;
						case DataType_Message:
							Msg = dataLayout.Data;
							break;
						case DataType_NickName:
							NickBytes = dataLayout.Data;
							break;
					}
				}
				string strData = Helper.SupportClass.GetEncodedString(DOC.SettingManager.EncodeName, Msg);
				string retData = strData.Replace("\r", "\r\n");

				// Without a nickname field the text goes to OnAdminMessage and the socket number
				// is unused. Otherwise OnMessage receives the socket (0 if absent), the decoded
				// nickname and the text.
				if(NickBytes == null)
				{
					network.Eventchannel.OnAdminMessage(retData);
				}
				else
					network.Eventchannel.OnMessage(UserSock, Helper.SupportClass.GetEncodedString(DOC.SettingManager.EncodeName, NickBytes), retData);
			}
			else
			{// 次のデコーダーに渡す
				Next(PacketKind, packet, network);
			}
		}
	}
}
