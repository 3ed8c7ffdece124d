namespace BRADERA.GUI
{
	/// <summary>
	/// PrivateChatForm の概要の説明です。
	/// </summary>
	public interface IPrivateChatForm
	{
		/// <summary>
		/// PCID can be reassigned, while PacketSerial is read-only through this interface.
		/// </summary>
		int PCID {get;set;}
		int PacketSerial {get;}
	}
}
