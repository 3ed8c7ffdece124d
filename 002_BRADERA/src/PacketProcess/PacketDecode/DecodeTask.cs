/*
 * Handles replies, the packets whose kind is 0x00010000, and passes everything else down the
 * chain. The reply's serial number finds the Task in TaskManager, and its SentPacketKind picks the
 * decoding. Fields are pulled with Find, turned into text or numbers and passed to one
 * EventChannel event, and the task is then removed. An error code instead fires OnTaskFailed,
 * removes the task and throws TaskErrException. An unknown serial throws NullTaskException.
 */
using System;
using System.Collections;
using BRADERA.Helper;
using BRADERA.DOC;

namespace BRADERA.PacketProcess.PacketDecode
{
	/// <summary>
	/// Decodes the replies to the client's own requests. The reply carries the request's serial
	/// number; the kind it was sent with comes from the task TaskManager keeps for it.
	/// </summary>
	public class DecodeTask : DecodePacket.ChainOfResponsibility
	{
		public DecodeTask(DecodePacket.ChainOfResponsibility successor)
		{
			SetChainOfResponsibility(successor);
		}

		/// <summary>
		/// Flag 0, reply flag 1 and kind 0 in the first four header bytes read as 0x00010000.
		/// </summary>
		private const int PacketKind_Task = 0x00010000;

		private const int PacketKind_News = 101;
		private const int PacketKind_Login = 107;
		private const int PacketKind_PrivateChatCreate = 112;
		private const int PacketKind_PrivateChatJoin = 115;
		private const int PacketKind_FileList = 200;
		private const int PacketKind_FileInfo = 206;
		private const int PacketKind_UserList = 300;
		private const int PacketKind_UserInfo = 303;
		private const int PacketKind_AccountInfo = 352;
		private const int PacketKind_TNewsFolderList = 370;
		private const int PacketKind_ThreadList = 371;
		private const int PacketKind_TNewsContent = 400;

		private const short DataType_Text = 101;
		private const short DataType_Nick = 102;
		private const short DataType_UserSock = 103;
		private const short DataType_Icon = 104;
		private const short DataType_LoginID = 105;
		private const short DataType_LoginPass = 106;
		private const short DataType_Access = 110;
		private const short DataType_UserColor = 112;
		private const short DataType_PrivateChatID = 114;
		private const short DataType_ServerVersion = 160;
		private const short DataType_ServerName = 162;
		private const short DataType_FileListItem = 200;
		private const short DataType_FileName = 201;
		private const short DataType_FileTypeString = 205;
		private const short DataType_FileCreatorString = 206;
		private const short DataType_FileSize = 207;
		private const short DataType_FileCreateDate = 208;
		private const short DataType_FileModifyDate = 209;
		private const short DataType_FileComment = 210;
		private const short DataType_FileType = 213;
		private const short DataType_UserListItem = 300;
		private const short DataType_TNewsThreadList = 321;
		private const short DataType_TNewsFolderItem = 323;
		private const short DataType_TNewsContent = 333;

		public override void Process(int PacketKind, Packet packet, NetworkMediator network)
		{
			if(PacketKind != PacketKind_Task)
			{// 次のデコーダーに渡す
				Next(PacketKind, packet, network);
				return;
			}

			int serial = packet.SerialNumber;
			TaskManager taskMgr = network.taskMgr;
			Task task = taskMgr.GetTask(serial);
			// A reply whose task was already removed, or never added, lands here.
			if(task == null)
				throw new NullTaskException("応答に対するリクエストがありません");

			if(packet.ErrorCode != 0)
			{
				string errMsg = packet.ErrMsg;
				network.Eventchannel.OnTaskFailed(serial, errMsg, task.ShowMsg);
				taskMgr.RemoveTask(serial);
				// Thrown after the event and the removal, so the task is gone whatever catches the
				// exception.
				throw new TaskErrException(errMsg);
			}

			EventChannel channel = network.Eventchannel;
			switch(task.SentPacketKind)
			{
				case PacketKind_Login:
					// Login removes its own task
					channel.OnDecodeLogin(ToInt(Find(packet, DataType_ServerVersion)), ToText(Find(packet, DataType_ServerName)));
					return;
				case PacketKind_UserList:
					channel.OnUserList(serial, UserList(packet));
					break;
				case PacketKind_UserInfo:
					channel.OnUserInfo(serial, ToText(Find(packet, DataType_Text)), taskMgr);
					break;
				case PacketKind_PrivateChatCreate:
					channel.OnPrivateChatCreate(serial, ToInt(Find(packet, DataType_PrivateChatID)), ToInt(Find(packet, DataType_UserSock)),
						ToText(Find(packet, DataType_Nick)), ToInt(Find(packet, DataType_Icon)), ToInt(Find(packet, DataType_UserColor)));
					break;
				case PacketKind_PrivateChatJoin:
					channel.OnPrivateChatJoin(serial, UserList(packet));
					break;
				case PacketKind_News:
					channel.OnNews(serial, ToText(Find(packet, DataType_Text)));
					break;
				case PacketKind_FileList:
					// Only fields 200 become entries, in received order; a folder with no entries
					// gives an empty array.
					ArrayList files = new ArrayList();
					foreach(PacketBaseData dataLayout in packet)
					{
						if(dataLayout.Type == DataType_FileListItem)
							files.Add(new PacketFileListData(dataLayout.Data));
					}
					channel.OnFileList(serial, (PacketFileListData[])files.ToArray(typeof(PacketFileListData)));
					break;
				case PacketKind_FileInfo:
					// The path recorded for this serial goes with the event and is dropped from
					// InfoRequestPath right after.
					channel.OnFileInfo(serial, FileInfo(packet), (string)taskMgr.InfoRequestPath[serial], task);
					taskMgr.InfoRequestPath.Remove(serial);
					break;
				case PacketKind_AccountInfo:
					AccountInfo info = new AccountInfo();
					info.LoginName = ToText(Find(packet, DataType_LoginID));
					info.NickName = ToText(Find(packet, DataType_Nick));
					info.Passwrod = ToText(SupportClass.Invert(Find(packet, DataType_LoginPass)));
					// 各ビットは AccountTableForm の並びと同じ（下位バイトから、各バイトの下位ビットから）
					byte[] access = Find(packet, DataType_Access);
					// Exactly 8 bytes give the 64 access bits; any other length, a missing field
					// included, gives 64 false bits. E.g. a first byte of 0x05 sets bits 0 and 2.
					info.access = new BitArray(access.Length == 8 ? access : new byte[8]);
					channel.OnAccountInfo(serial, info);
					break;
				case PacketKind_TNewsFolderList:
					ArrayList folders = new ArrayList();
					foreach(PacketBaseData dataLayout in packet)
					{
						if(dataLayout.Type == DataType_TNewsFolderItem)
							folders.Add(new PacketTNewsFolderAndGroup(dataLayout.Data));
					}
					channel.OnTNewsFolderListAndGroup(serial, (PacketTNewsFolderAndGroup[])folders.ToArray(typeof(PacketTNewsFolderAndGroup)));
					break;
				case PacketKind_ThreadList:
					byte[] threads = Find(packet, DataType_TNewsThreadList);
					// A missing or empty thread-list field gives an empty PacketTNewsThreadData
					// instead of parsing zero bytes.
					channel.OnTNewsThread(serial, threads.Length == 0 ? new PacketTNewsThreadData() : new PacketTNewsThreadData(threads));
					break;
				case PacketKind_TNewsContent:
					channel.OnTNews(serial, ToText(Find(packet, DataType_TNewsContent)));
					break;
				default:
					// Requests whose reply carries no data to pass on end here with an empty
					// message.
					channel.OnTaskSucceeded(serial, "");
					break;
			}
			// Every case but Login reaches this removal.
			taskMgr.RemoveTask(serial);
		}

		/// <summary>
		/// Shared by user-list and private-chat-join replies: each field 300 becomes one entry, in
		/// received order.
		/// </summary>
		private static PacketUserListData[] UserList(Packet packet)
		{
			ArrayList users = new ArrayList();
			foreach(PacketBaseData dataLayout in packet)
			{
				if(dataLayout.Type == DataType_UserListItem)
					users.Add(new PacketUserListData(dataLayout.Data));
			}
			return (PacketUserListData[])users.ToArray(typeof(PacketUserListData));
		}

		private static FileAttribute FileInfo(Packet packet)
		{
			FileAttribute attribute = new FileAttribute();
			attribute.FileName = ToText(Find(packet, DataType_FileName));
			attribute.Type = ToText(Find(packet, DataType_FileTypeString));
			attribute.Creator = ToText(Find(packet, DataType_FileCreatorString));
			attribute.Icon = ToText(Find(packet, DataType_FileType));
			attribute.Comment = ToText(Find(packet, DataType_FileComment));
			attribute.Size = MyArrayConverter.ByteArrayToInt64(Find(packet, DataType_FileSize));
			byte[] created = Find(packet, DataType_FileCreateDate);
			byte[] modified = Find(packet, DataType_FileModifyDate);
			// Dates are set only from exactly 8 bytes; otherwise FileAttribute keeps its own
			// default.
			if(created.Length == 8)
				attribute.CreatedTime = HLTime.ToLocalTime(created);
			if(modified.Length == 8)
				attribute.ModifiedTime = HLTime.ToLocalTime(modified);
			return attribute;
		}

		/// <summary>
		/// 最初に見つかったフィールドのデータ。無ければ空の配列
		/// </summary>
		private static byte[] Find(Packet packet, short type)
		{
			foreach(PacketBaseData dataLayout in packet)
			{
				// First match wins, so a repeated field id is read only once.
				if(dataLayout.Type == type)
					return dataLayout.Data;
			}
			// An empty array rather than null keeps the Length checks and conversions in the
			// callers free of null handling.
			return new byte[0];
		}

		private static int ToInt(byte[] data)
		{
			return MyArrayConverter.ByteArrayToInt32(data);
		}

		/// <summary>
		/// サーバーの改行 CR を CRLF にする（DecodeChat と同じ）
		/// </summary>
		private static string ToText(byte[] data)
		{
			return SupportClass.GetEncodedString(SettingManager.EncodeName, data).Replace("\r", "\r\n");
		}
	}
}
