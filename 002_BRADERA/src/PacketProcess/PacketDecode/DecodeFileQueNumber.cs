/*
 * Handles packets of kind 211 by reading a file transfer ID and a queue position and reporting
 * them through OnTransferQueNumber. Any other kind is passed along the chain.
 */
using System;

namespace BRADERA.PacketProcess.PacketDecode
{
	public class DecodeFileQueNumber : DecodePacket.ChainOfResponsibility
	{
		public DecodeFileQueNumber(DecodePacket.ChainOfResponsibility successor)
		{
			SetChainOfResponsibility(successor);
		}

		private const int PacketKind_FileWaiting = 211;
		private const short DataType_FileTransferID = 107;
		private const short DataType_FileWaiting = 116;

		private Packet packet;
		public override void Process(int PacketKind, Packet _packet, NetworkMediator network)
		{
			packet = _packet;
			
			if(PacketKind == PacketKind_FileWaiting)
			{
				int ftID = -1;
				int FileQueue = -1;

				foreach(PacketBaseData dataLayout in packet)
				{
					switch(dataLayout.Type)
					{
						case DataType_FileTransferID:
							ftID = Helper.MyArrayConverter.ByteArrayToInt32(dataLayout.Data);
							break;
						case DataType_FileWaiting:
							FileQueue = Helper.MyArrayConverter.ByteArrayToInt32(dataLayout.Data);
							break;
					}
				}

				// -1 marks a missing field, so the event is raised only when both fields arrived.
				// A value of -1 actually sent is treated the same as an absent field.
				if((ftID != -1) && (FileQueue!=-1))
				{
					network.Eventchannel.OnTransferQueNumber(ftID,FileQueue);
				}	
			}
			else
			{// 次のデコーダーに渡す
				Next(PacketKind, packet, network);
			}
		}
	}
}
