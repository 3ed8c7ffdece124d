/*
 * Turns packets of kind 302 into OnUserLeave events for the socket number they carry, and passes
 * other kinds to the next decoder.
 */
using System;

namespace BRADERA.PacketProcess.PacketDecode
{
	public class DecodeUserLeave : DecodePacket.ChainOfResponsibility
	{
		public DecodeUserLeave(DecodePacket.ChainOfResponsibility successor)
		{
			SetChainOfResponsibility(successor);
		}

		private const int PacketKind_UserLeave = 302;
		private const short DataType_UserSock = 103;

		private Packet packet;
		public override void Process(int PacketKind, Packet _packet, NetworkMediator network)
		{
			packet = _packet;
			
			if(PacketKind == PacketKind_UserLeave)
			{
				int sock = 0;

				foreach(PacketBaseData dataLayout in packet)
				{
					switch(dataLayout.Type)
					{
						case DataType_UserSock:
							sock = Helper.MyArrayConverter.ByteArrayToInt32(dataLayout.Data);
							break;
					}
				}

				// If no socket field is present, the event is raised for socket 0.
				network.Eventchannel.OnUserLeave(sock);
			}
			else
			{// 次のデコーダーに渡す
				Next(PacketKind, packet, network);
			}
		}
	}
}
