/*
 * Records what was sent under one serial: the packet kind, which the receive loop uses to route
 * replies, whether errors are shown, and a settable IsGet flag.
 */
namespace BRADERA.PacketProcess{
	public class Task
	{		
		public int SentPacketKind
		{
			get{ return sentPacketKind;}
		}

		public bool ShowMsg
		{
			get{ return showErrMsg;}
		}

		public bool IsGet
		{
			get{return isGet;}
			set{isGet = value;}
		}
		int sentPacketKind;
		bool showErrMsg	= true;
		bool isGet = false;

		public Task(int sentPacketKind, bool showErrMsg)
		{
			this.sentPacketKind = sentPacketKind;
			this.showErrMsg	    = showErrMsg;
		}
		private Task(){}
	}
}
