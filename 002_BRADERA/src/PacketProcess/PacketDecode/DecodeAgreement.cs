using System;

namespace BRADERA.PacketProcess.PacketDecode
{
	/// <summary>
	/// Decodes the server agreement sent after login. A server without an agreement (field 154)
	/// needs nothing more than Login already sent; when a script asks not to show the window, the
	/// client agrees at once; otherwise the text is shown.
	/// </summary>
	public class DecodeAgreement : DecodePacket.ChainOfResponsibility
	{
		public DecodeAgreement(DecodePacket.ChainOfResponsibility successor)
		{
			SetChainOfResponsibility(successor);
		}

		private const int PacketKind_Agreement = 109;
		private const short DataType_Agreement = 101;
		private const short DataType_NoAgreement = 154;

		public override void Process(int PacketKind, Packet packet, NetworkMediator network)
		{
			if(PacketKind == PacketKind_Agreement)
			{
				byte[] agreement = null;
				foreach(PacketBaseData dataLayout in packet)
				{
					switch(dataLayout.Type)
					{
						case DataType_Agreement:
							agreement = dataLayout.Data;
							break;
						case DataType_NoAgreement:
							agreement = null;
							break;
					}
				}

				if(agreement == null)
					return;
				if(network.Eventchannel.OnAgreementOpening())
					network.Eventchannel.OnAutoAgreement();
				else
					network.Eventchannel.OnAgreement(Helper.SupportClass.GetEncodedString(DOC.SettingManager.EncodeName, agreement).Replace("\r", "\r\n"));
			}
			else
			{// 次のデコーダーに渡す
				Next(PacketKind, packet, network);
			}
		}
	}
}
