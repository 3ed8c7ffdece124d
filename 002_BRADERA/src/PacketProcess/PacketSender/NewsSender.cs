/*
 * Builds and sends news requests: the flat news board (RequestNews, SendNews) and the threaded
 * news tree of folders, groups and threads. Threaded requests locate their target by wrapping a
 * PacketTNewsFolderAndGroup path array in a PacketTNewsThreadData field, adding an index field
 * where a thread is meant. Every method registers its task with the task manager before sending
 * and returns the packet's serial number. RequestNews, SendNews and RequestTNewsFolderListAndGroup
 * swallow every exception from Send; the other methods catch only DisConnectedException, so other
 * send errors reach the caller after the task is already registered.
 */
using System;
using System.Net.Sockets;
using BRADERA.Helper;
using BRADERA.DOC;
using BRADERA.PacketProcess;

namespace BRADERA.PacketProcess.PacketSender
{
	/// <summary>
	/// Summary description for NewsSender.
	/// </summary>
	public class NewsSender
	{

		#region Constant Definition

		private const int PacketKind_NewsPost			= 103;
		private const int PacketKind_News				= 101;

		private const short DataType_NewsPost			= 101;
		private const int PacketKind_TNewsFolderList	= 370;

		private const short DataType_TNewsFolder		= 325;

		private const bool FILE = true;
		private const bool FOLDER = false;

		private const int PacketKind_ThreadList			= 371;
		private const int PacketKind_TNewsContent		= 400;

		private const short DataType_TNewsFolderName		= 201;

		private const int PacketKind_CreateTNewsFolder		= 381;
		private const short DataType_TNewsGroupName			= 322;

		private const int PacketKind_GreateTNewsGroup		= 382;
		private const int PacketKind_DeleteTNewsFolderAndGroup	= 380;
		private const int PacketKind_DeleteTNewsThread		= 411;

		private const short DataType_isAllDelete			= 337;

		private const short DataType_TNewsContentTitle		= 328;
		private const short DataType_TNewsParentNode		= 334;
		private const short DataType_TNewsTextType			= 327;
		private const short DataType_TNewsContent			= 333;

		private const int PacketKind_PostTNews				= 410;

		#endregion

		#region Property

		private NetworkMediator network;
		private TcpClient HLSocket{get{return network.HLSocket;}}
		private TaskManager taskManager{get{return network.taskMgr;}}

		#endregion

		public NewsSender(NetworkMediator network)
		{
			this.network = network;
		}

		#region public method
		/// <summary>
		/// send news request packet
		/// packet section is 21
		/// </summary>
		public int RequestNews(bool showErrMsg)
		{
			Packet packet = new Packet(HLSocket);
			// A null data array sends the request with no fields at all.
			packet.SetUp(PacketKind_News, taskManager.GetSerialNumber, null);
			
			taskManager.AddTask(packet, showErrMsg);
			
			try
			{
				packet.Send();
			}
			catch(Exception ){}
			return packet.SerialNumber;
		}
		/// <summary>
		/// send news send packet
		/// packet section is 21
		/// </summary>
		public int SendNews(string SendMsg, bool showErrMsg)
		{
			// \r\n → \r に　ホットライン Windowsクライアントの仕様上の問題で発生
			string news = SendMsg;
			//ホットライン Windowsクライアントの仕様上の問題
			string tmp = news.Replace("\r\n", "\r");

			PacketBaseData[] data = {
				new PacketBaseData(PacketKind_News, SupportClass.GetEncodedBytes(SettingManager.EncodeName, tmp))
			};

			Packet packet = new Packet(HLSocket);
			packet.SetUp(PacketKind_NewsPost, taskManager.GetSerialNumber, data);

			taskManager.AddTask(packet, showErrMsg);
			
			try
			{
				packet.Send();
			}
			catch(Exception ){}
			return packet.SerialNumber;
		}

		public int RequestTNewsFolderListAndGroup(PacketTNewsFolderAndGroup[] TNewsPath, bool showErrMsg)
		{
			PacketBaseData[] data = null;
			// A null path sends the request with no fields; otherwise the path becomes the only
			// field.
			if (TNewsPath == null)
			{
				data = null;
			}
			else
			{
				PacketTNewsThreadData tntd = new PacketTNewsThreadData();
				tntd.SetData(TNewsPath);
				PacketBaseData[] data0 = { tntd };
				data = data0;
			}

	
			Packet packet = new Packet(HLSocket);
			packet.SetUp(PacketKind_TNewsFolderList, taskManager.GetSerialNumber, data);
			taskManager.AddTask(packet, showErrMsg);
			
			try
			{
				packet.Send();
			}
			catch(Exception ){}
			return packet.SerialNumber;
		}

		// スレッドの一覧取得
		public int RequestThreadList(PacketTNewsFolderAndGroup[] TNewsPath, bool showErrMsg)
		{
			PacketTNewsThreadData tntd = new PacketTNewsThreadData();
			tntd.SetData(TNewsPath);

			PacketBaseData[] data = { tntd };
	
			Packet packet = new Packet(HLSocket);
			packet.SetUp(PacketKind_ThreadList, taskManager.GetSerialNumber, data);

			taskManager.AddTask(packet, showErrMsg);
			
			try
			{
				packet.Send();
			}
			catch(DisConnectedException){}
			return packet.SerialNumber;

		}

		public int RequestTNewsContent(int index, PacketTNewsFolderAndGroup[] TNewsPath, bool showErrMsg)
		{
			PacketTNewsThreadData tntd = new PacketTNewsThreadData();
			tntd.SetData(TNewsPath);
			// The index picks the entry inside the given path, and the text type is always
			// requested as "text/plain".
			PacketTNewsContentIndexData tncid = new PacketTNewsContentIndexData();
			tncid.SetData(index);
			PacketTNewsTextTypeData tntt = new PacketTNewsTextTypeData();
			tntt.SetData("text/plain");


			PacketBaseData[] data = {tntd,tncid,tntt};

			Packet packet = new Packet(HLSocket);
			packet.SetUp(PacketKind_TNewsContent, taskManager.GetSerialNumber, data);

			taskManager.AddTask(packet, showErrMsg);
			
			try
			{
				packet.Send();
			}
			catch(DisConnectedException){}
			return packet.SerialNumber;

		}

		public int CreateTNewsFolder(string name, PacketTNewsFolderAndGroup[] TNewsPath, bool showErrMsg)
		{
			PacketTNewsThreadData tntd = new PacketTNewsThreadData();
			PacketBaseData[] data = null;

			// Without a path only the name field is sent; with one, the name comes first and the
			// path second.
			if(TNewsPath == null)
			{
				tntd = null;
				PacketBaseData[] data0 = {new PacketBaseData(DataType_TNewsFolderName, SupportClass.GetEncodedBytes(SettingManager.EncodeName, name))};
				data = data0;
			}
			else
			{
				tntd.SetData(TNewsPath);
				PacketBaseData[] data0 = {new PacketBaseData(DataType_TNewsFolderName, SupportClass.GetEncodedBytes(SettingManager.EncodeName, name)), tntd};
				data = data0;
			}
			
			Packet packet = new Packet(HLSocket);
			packet.SetUp(PacketKind_CreateTNewsFolder, taskManager.GetSerialNumber, data);

			taskManager.AddTask(packet, showErrMsg);
			
			try
			{
				packet.Send();
			}
			catch(DisConnectedException)
			{
			}
			return packet.SerialNumber;
		}
		
		public int CreateTNewsGroup(string name, PacketTNewsFolderAndGroup[] TNewsPath, bool showErrMsg)
		{
			PacketTNewsThreadData tntd = new PacketTNewsThreadData();
			PacketBaseData[] data = null;

			// Same layout as CreateTNewsFolder, but the name goes under the group-name field type.
			if(TNewsPath == null)
			{
				PacketBaseData[] data0 = {new PacketBaseData(DataType_TNewsGroupName, SupportClass.GetEncodedBytes(SettingManager.EncodeName, name))};
				data = data0;
			}
			else
			{
				tntd.SetData(TNewsPath);
				PacketBaseData[] data0 = {new PacketBaseData(DataType_TNewsGroupName, SupportClass.GetEncodedBytes(SettingManager.EncodeName, name)), tntd};
				data = data0;
			}

			Packet packet = new Packet(HLSocket);
			packet.SetUp(PacketKind_GreateTNewsGroup, taskManager.GetSerialNumber, data);

			taskManager.AddTask(packet, showErrMsg);
			
			try
			{
				packet.Send();
			}
			catch(DisConnectedException)
			{
			}
			return packet.SerialNumber;
		}

		
		public int DeleteTNewsFolderAndGroup(PacketTNewsFolderAndGroup[] TNewsPath, bool showErrMsg)
		{
			PacketTNewsThreadData tntd = new PacketTNewsThreadData();
			tntd.SetData(TNewsPath);
			PacketBaseData[] data = { tntd };

			Packet packet = new Packet(HLSocket);
			packet.SetUp(PacketKind_DeleteTNewsFolderAndGroup, taskManager.GetSerialNumber, data);

			taskManager.AddTask(packet, showErrMsg);
			
			try
			{
				packet.Send();
			}
			catch(DisConnectedException)
			{
			}
			return packet.SerialNumber;
		}

		// スレッド削除
		public int DeleteTNewsThread(int index, PacketTNewsFolderAndGroup[] TNewsPath, short isAllDelete, bool showErrMsg)
		{
			PacketTNewsThreadData tntd = new PacketTNewsThreadData();
			tntd.SetData(TNewsPath);
			PacketTNewsContentIndexData tncid = new PacketTNewsContentIndexData();
			tncid.SetData(index);

			// isAllDelete is sent unchanged as a 16-bit field after the path and the index.
			PacketBaseData[] data = {tntd, tncid, new PacketBaseData(DataType_isAllDelete, MyArrayConverter.Int16ToByteArray(isAllDelete))};

			Packet packet = new Packet(HLSocket);
			packet.SetUp(PacketKind_DeleteTNewsThread, taskManager.GetSerialNumber, data);

			taskManager.AddTask(packet, showErrMsg);
			
			try
			{
				packet.Send();
			}
			catch(DisConnectedException)
			{
			}
			return packet.SerialNumber;
		}

		// ニュースの書き込み
		public int PostTNews(int index, string title, string news, PacketTNewsFolderAndGroup[] TNewsPath, bool showErrMsg)
		{
			PacketTNewsThreadData tntd = new PacketTNewsThreadData();
			tntd.SetData(TNewsPath);
			// スレッドナンバー
			PacketTNewsContentIndexData tncid = new PacketTNewsContentIndexData();
			tncid.SetData(index);

			// Line ends are reduced to bare CR here as in SendNews; the title is encoded without
			// this replacement.
			string tmp = news.Replace("\r\n", "\r");
			// Fields in order: path, index, title, a parent-node field built with no payload, the
			// fixed "text/plain" type and the content.
			PacketBaseData[] data = {
										tntd, 
										tncid, 
										new PacketBaseData(DataType_TNewsContentTitle, SupportClass.GetEncodedBytes(SettingManager.EncodeName, title)), 
										new PacketBaseData(DataType_TNewsParentNode), 
										new PacketBaseData(DataType_TNewsTextType, SupportClass.GetEncodedBytes(SettingManager.EncodeName, "text/plain")), 
										new PacketBaseData(DataType_TNewsContent, SupportClass.GetEncodedBytes(SettingManager.EncodeName, tmp))
									};

			Packet packet = new Packet(HLSocket);
			packet.SetUp(PacketKind_PostTNews, taskManager.GetSerialNumber, data);

			taskManager.AddTask(packet, showErrMsg);
			
			try
			{
				packet.Send();
			}
			catch(DisConnectedException)
			{
			}
			return packet.SerialNumber;
		}

		#endregion
	}
}
