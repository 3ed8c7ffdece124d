/*
 * Turns packets of kind 102 into OnNewsPost events carrying the decoded news text, with \r line
 * breaks widened to \r\n. Other kinds continue down the chain.
 */
using System;

namespace BRADERA.PacketProcess.PacketDecode
{
	public class DecodeNewsPost : DecodePacket.ChainOfResponsibility
	{
		public DecodeNewsPost(DecodePacket.ChainOfResponsibility successor)
		{
			SetChainOfResponsibility(successor);
		}

		private const int PacketKind_NewsPost = 102;
		private const short DataType_NewsPost = 101;

		private Packet packet;

		public override void Process(int PacketKind, Packet _packet, NetworkMediator network)
		{
			packet = _packet;

			if(PacketKind == PacketKind_NewsPost)
			{
				string newsStr = null;

				foreach(PacketBaseData dataLayout in packet)
				{
					switch(dataLayout.Type)
					{
						case DataType_NewsPost:
                            newsStr = Helper.SupportClass.GetEncodedString(DOC.SettingManager.EncodeName,dataLayout.Data);
							break;
					}
				}

				// Nothing is raised when the packet has no field of type 101. If several are
				// present, the text of the last one is used.
				if(newsStr != null)
				{
					string retStr = newsStr.Replace("\r","\r\n");
					network.Eventchannel.OnNewsPost(retStr);
				}
			}
			else
			{// 次のデコーダーに渡す
				Next(PacketKind, packet, network);
			}
		}
	}
}
