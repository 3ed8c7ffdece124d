/*
 * Builds and sends user and account requests over the mediator's current socket. Each method packs
 * 16- or 32-bit numbers with MyArrayConverter and text with the configured encoding or ASCII, sets
 * up a Packet with the next serial number and sends it, swallowing any exception from Send. All
 * methods except SendUserChange register a task before sending, so the returned serial number can
 * be matched to a tracked request. Account login and password bytes go through SupportClass.Invert
 * for deletion, creation and editing, but not for RequestAccountInfo.
 */
using System;
using System.Text;
using System.Net.Sockets;
using BRADERA.Helper;
using BRADERA.DOC;
using BRADERA.PacketProcess;

namespace BRADERA.PacketProcess.PacketSender
{
	/// <summary>
	/// Summary description for UserSender.
	/// </summary>
	public class UserSender
	{
		#region Constant Definition
		private const int PacketKind_UserInfo		= 303;
		private const int PacketKind_UserList		= 300;

		private const int PacketKind_UserChange		= 304;
		private const int PacketKind_UserKick		= 110;

		private const int PacketKind_UserAccount	= 352;

		private const int PacketKind_AccountDelete	= 351;

		private const short DataType_UserSock		= 103;
		private const short DataType_Icon			= 104;
		private const short DataType_Nick			= 102;
		private const short DataType_PrivateChatID	= 114;

		private const short DataType_UserColor		= 112;
		private const short DataType_UserBAN		= 113;

		private const short DataType_LoginID		= 105;
		private const short DataType_LoginPass		= 106;
		private const short DataType_AccountRestriction	= 110;
		#endregion

		#region property
		NetworkMediator network;
		private TcpClient HLSocket{get{return network.HLSocket;}}
		private TaskManager taskManager{get{return network.taskMgr;}}
		#endregion

		public UserSender(NetworkMediator network)
		{
			this.network = network;
		}
		private UserSender(){}

		#region public method

		/// <summary>
		/// send user list request packet
		/// packet section is 1f,20,21 or 22 maybe.
		/// </summary>
		public int RequestUserList()
		{
			Packet packet = new Packet(HLSocket);
			packet.SetUp(PacketKind_UserList, taskManager.GetSerialNumber, null);

			// Errors for this request are always shown, since showErrMsg is fixed to true.
			taskManager.AddTask(packet, true);
			
			try
			{
				packet.Send();
			}
			catch(Exception ){}
			return packet.SerialNumber;
		}
		/// <summary>
		/// send user info request packet
		/// packet section is 21 or 22
		/// </summary>
		public int RequestUserInfo(int sock, bool showErrMsg, bool isGet)
		{
			// The user is identified by a 32-bit sock value, also used by the kick requests.
			PacketBaseData[] data = 
				{new PacketBaseData(DataType_UserSock, 
				MyArrayConverter.Int32ToByteArray(sock))};

			Packet packet = new Packet(HLSocket);
			packet.SetUp(PacketKind_UserInfo, taskManager.GetSerialNumber, data);

			// IsGet is set on the task that AddTask returns, before the packet is sent.
			taskManager.AddTask(packet, showErrMsg).IsGet = isGet;
			try
			{
				packet.Send();
			}
			catch(Exception ){}
			return packet.SerialNumber;
		}

		/// <summary>
		/// send UserChange packet
		/// </summary>
		public int SendUserChange(string nick, int icon)
		{
			string newNick = nick;
			int newIcon = icon;
			// Icon is truncated to 16 bits; the nick uses SettingManager.EncodeName.
			PacketBaseData[] data = 
				{
					new PacketBaseData(DataType_Icon,MyArrayConverter.Int16ToByteArray((short)newIcon)),
					new PacketBaseData(DataType_Nick,SupportClass.GetEncodedBytes(SettingManager.EncodeName, newNick))
				};
			// No task is added for this packet, so unlike the other requests its serial number has
			// no registered task.
			Packet packet = new Packet(HLSocket);
			packet.SetUp(PacketKind_UserChange, taskManager.GetSerialNumber, data);

			try
			{
				packet.Send();
			}
			catch(Exception ){}
			return packet.SerialNumber;
		}

		/// <summary>
		/// send user kick packet
		/// packet section is 23
		/// </summary>
		public int RequestUserKick(int sock, bool showErrMsg)
		{
			PacketBaseData[] data = 
				{new PacketBaseData(DataType_UserSock, 
				MyArrayConverter.Int32ToByteArray(sock))};

			Packet packet = new Packet(HLSocket);
			packet.SetUp(PacketKind_UserKick, taskManager.GetSerialNumber, data);

			taskManager.AddTask(packet, showErrMsg);
			try
			{
				packet.Send();
			}
			catch(Exception ){}
			return packet.SerialNumber;
		}
		/// <summary>
		/// send user kick/ban packet
		/// packet section is 23
		/// </summary>
		public int RequestUserKickBan(int sock, bool showErrMsg)
		{
			// Same kind as a plain kick, with a leading 16-bit ban field of value 1 ahead of the
			// sock field.
			PacketBaseData[] packData = 
				{
					new PacketBaseData(DataType_UserBAN, MyArrayConverter.Int16ToByteArray((short)1)),
					new PacketBaseData(DataType_UserSock,MyArrayConverter.Int32ToByteArray(sock))
				};

			Packet packet = new Packet(HLSocket);
			packet.SetUp(PacketKind_UserKick, taskManager.GetSerialNumber, packData);
			
			taskManager.AddTask(packet, showErrMsg);
			try
			{
				packet.Send();
			}
			catch(Exception ){}
			return packet.SerialNumber;
		}

		public int RequestAccountInfo(string loginName, bool showErrMsg)
		{
			PacketBaseData[] PacketData =
				{
					new PacketBaseData(DataType_LoginID, System.Text.ASCIIEncoding.ASCII.GetBytes(loginName))
				};
			//p_account_get
			Packet packet = new Packet(HLSocket);
			packet.SetUp(PacketKind_UserAccount, taskManager.GetSerialNumber, PacketData);

			taskManager.AddTask(packet, showErrMsg);
			try
			{
				packet.Send();
			}
			catch(Exception ){}
			return packet.SerialNumber;
		}

		public int RequestAccountDelete(string login, bool showErrMsg)
		{
			PacketBaseData[] packData =
				{
					new PacketBaseData(DataType_LoginID,
					SupportClass.Invert(System.Text.ASCIIEncoding.ASCII.GetBytes(login)))
				};
			//p_account_delete
			Packet packet = new Packet(HLSocket);
			packet.SetUp(PacketKind_AccountDelete, taskManager.GetSerialNumber, packData);

			taskManager.AddTask(packet, showErrMsg);
			try
			{
				packet.Send();
			}
			catch{}
			return packet.SerialNumber;
		}

		public int RequestAccountCreateOrEdit(string login, string password, string nick, long restriction, bool Create, bool showErrMsg)
		{
			int packetKind;
			// Create selects 350 and edit 353; every other part of the packet is the same for
			// both.
			if(Create)
				packetKind = 350;		//p_account_create
			else
				packetKind = 353;		//p_account_edit

			byte[] pass;
			// A null password is sent as one zero byte; otherwise its ASCII bytes pass through
			// SupportClass.Invert.
			if(password == null)
				pass = new byte[] {0};
			else
				pass = SupportClass.Invert(System.Text.ASCIIEncoding.ASCII.GetBytes(password));

			byte[] restrictions = MyArrayConverter.Int64ToByteArray(restriction);
			// Flips the byte order of the 8 bytes that the converter produced before they are
			// sent.
			Array.Reverse(restrictions);

			PacketBaseData[] packData =
				{
					new PacketBaseData(DataType_LoginID, SupportClass.Invert(System.Text.ASCIIEncoding.ASCII.GetBytes(login))),
					new PacketBaseData(DataType_LoginPass, pass),
					new PacketBaseData(DataType_Nick, SupportClass.GetEncodedBytes(SettingManager.EncodeName, nick)),
					new PacketBaseData(DataType_AccountRestriction, restrictions)
				};

			Packet packet = new Packet(HLSocket);
			packet.SetUp(packetKind, taskManager.GetSerialNumber, packData);

			taskManager.AddTask(packet, showErrMsg);
			try
			{
				packet.Send();
			}
			catch(Exception ){}
			return packet.SerialNumber;
		}
		#endregion
	}
}
