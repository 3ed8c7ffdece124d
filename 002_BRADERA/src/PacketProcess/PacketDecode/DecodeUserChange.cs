/*
 * Decodes user change packets of kind 301 into a user's socket number, nickname, icon and color
 * and reports them through OnUserChange. Other packet kinds are forwarded.
 */
using System;

namespace BRADERA.PacketProcess.PacketDecode
{
	public class DecodeUserChange : DecodePacket.ChainOfResponsibility
	{
		public DecodeUserChange(DecodePacket.ChainOfResponsibility successor)
		{
			SetChainOfResponsibility(successor);
		}

		private const int PacketKind_UserChange = 301;
		private const short DataType_UserSock = 103;
		private const short DataType_Icon = 104;
		private const short DataType_Nick = 102;
		private const short DataType_PrivateChatID = 114;
		private const short DataType_UserColor = 112;

		private Packet packet;
		public override void Process(int PacketKind, Packet _packet, NetworkMediator network)
		{
			packet = _packet;

			if(PacketKind == PacketKind_UserChange)
			{
				int Icon = 0;
				int sock = 0;
				int color = 0;
				// The defaults are 0 for the integers and an empty array for the nickname. The
				// event below is raised whichever of the fields were found.
				byte[] Nickname = new byte[0];

				// The last field of each handled type wins, and unhandled types are skipped.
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
					}
				}

                network.Eventchannel.OnUserChange(sock, Helper.SupportClass.GetEncodedString(DOC.SettingManager.EncodeName, Nickname), Icon, color);
			}
			else
			{// 次のデコーダーに渡す
				Next(PacketKind, packet, network);
			}
		}
	}
}
