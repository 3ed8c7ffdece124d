/*
 * Logs in to the server and runs the steps that follow a successful login. The constructor
 * subscribes to three EventChannel events and Dispose unsubscribes from them. SendLoginMsg must
 * run before any of those events arrive, because the handlers use the socket, task manager, login
 * packet and user details that it stores. OnLogin and OnAutoLogin both send user info through
 * SendUserInfo and then request the user list. OnLoginFailed closes the stream only when the
 * failed serial is the login packet's.
 */
using System;
using System.Net.Sockets;

using BRADERA.Helper;
using BRADERA.DOC;

namespace BRADERA.PacketProcess
{
	/// <summary>
	/// Login の概略の説明です。
	/// </summary>
	public class Login
	{
		const short DataType_LoginIcon = 0x0068;	//104
		const short DataType_LoginID = 0x0069;		//105
		const short DataType_LoginPass = 0x006a;	//106
		const short DataType_LoginNick = 0x0066;	//102
		const short DataType_LoginClientVersion = 0x00a0;	//160
		const int PacketKind_Login = 0x006b;	//107
		private TaskManager taskmanager;
		private Task task;
		private Packet loginPacket;
		private System.Net.Sockets.TcpClient HLSocket;
		private NetworkMediator network;
		private string login;           //ログイン名
		private string password;        //パスワード
		private string nick;            //表示名
		private int icon;               //アイコン番号
		/// <summary>
		/// Stays 0 until OnLogin stores the reported version, so SendAgree called before login
		/// takes the default branch.
		/// </summary>
		private int ServerVersion = 0;
		/// <summary>
		/// Serial of the most recent login packet; OnLoginFailed compares incoming failure serials
		/// against it.
		/// </summary>
		private int LoingPacketNumber = 0;
		
		public Login(NetworkMediator network)
		{
			this.network = network;
			network.Eventchannel.DecodeLogin += new EventChannel.DecodeLoginEvent   (OnLogin);
			network.Eventchannel.AutoAgreement+= new EventChannel.AutoAgreementEvent(OnAutoLogin);
			network.Eventchannel.TaskFailed   += new EventChannel.TaskEvent(OnLoginFailed);
		}
		private Login(){/*inhibit*/}

		public void SendLoginMsg(string _login, string _password, string _nick, int _icon)
		{
			login    = _login;
			password = _password;
			nick     = _nick;
			icon     = _icon;
			HLSocket = network.HLSocket;
			taskmanager = network.taskMgr;

			//不明なデータ
			byte[]	Message	= new byte[] {0xb9};

			// パケットにする 
			PacketBaseData[] BaseDatas =
					new PacketBaseData[]
					{
                       new PacketBaseData(DataType_LoginID,   SupportClass.Invert(SupportClass.GetEncodedBytes(SettingManager.EncodeName, login))),
                       new PacketBaseData(DataType_LoginPass, SupportClass.Invert(SupportClass.GetEncodedBytes(SettingManager.EncodeName, password))),
                       new PacketBaseData(DataType_LoginClientVersion, Message)
					};
			
			// Loginデータ送信
			loginPacket = new Packet(HLSocket);
			// The serial is stored so that a later failure or success for this packet can be
			// matched to it.
			LoingPacketNumber = taskmanager.GetSerialNumber;
			loginPacket.SetUp(PacketKind_Login, LoingPacketNumber, BaseDatas);
            // The packet is registered as a task before it is sent, so the receive loop can find a
            // Task when the reply for this serial arrives.
            task = taskmanager.AddTask(loginPacket, true);
			// A send error is swallowed, and the task stays registered under its serial.
			try{loginPacket.Send();}
			catch(Exception){/*pass*/}
		}

		private void OnLoginFailed(int PacketSerial, string errMsg, bool showErrMsg)
		{
			if(LoingPacketNumber == PacketSerial)
			{
				// Uses the mediator's current socket rather than the HLSocket field, which can be
				// older.
				System.Net.Sockets.NetworkStream nsLogin = network.HLSocket.GetStream();
				nsLogin.Close();
			}
		}

		public void SendAgree(){
			// Only exactly 150 skips the send; for example, 151 takes the default branch and sends
			// 0x79 here, even though OnLogin already sent 0x79 for it.
			switch(ServerVersion){
				case 150:
					// 150 はログイン直後に同意(121)を送っている
					break;
				default:
					SendUserInfo(0x79);	//send agree
					break;
			}
		}

		//ログイン成功時のディスパッチャ
		protected virtual void OnLogin(int serverVersion, string ServerName)
		{
			ServerVersion = serverVersion;
			// Dropping the login task also closes any file transfer queued under the same serial
			// (see TaskManager.RemoveTask).
			taskmanager.RemoveTask(loginPacket.SerialNumber);
			network.ServerName = ServerName;

			//接続成功時の各サーバー用のシークエンス実行
			if(ServerVersion >= 150){
				SendUserInfo(0x79);	//send setinfo
				BRADERA.PacketProcess.PacketSender.UserSender sender = new PacketSender.UserSender(network);
				sender.RequestUserList();	//request userlist
			}
			else{
				SendUserInfo(0x130);//setinfo 304
				BRADERA.PacketProcess.PacketSender.UserSender sender = new PacketSender.UserSender(network);
				sender.RequestUserList();	//request userlist
				
			}

			//ここでネットワークドメインにservernameとversionを伝える
			network.Eventchannel.OnLoginSucceed(ServerName, serverVersion);
		}
		
		//サーバ再接続時のディスパッチャ
		protected virtual void OnAutoLogin()
		{
			//接続成功時の各サーバー用のシークエンス実行
			SendUserInfo(0x79);	//send setinfo
			BRADERA.PacketProcess.PacketSender.UserSender sender = new PacketSender.UserSender(network);
			sender.RequestUserList();	//request userlist
		}
		
		//ユーザー情報送信パケット(共用)
		private void SendUserInfo(short PaketID)
		{
			// Unlike the login name and password, the nick is sent encoded but not passed through
			// Invert.
			PacketBaseData[] BaseDatas = 
			new PacketBaseData[2]{
									 new PacketBaseData(DataType_LoginNick, SupportClass.GetEncodedBytes(SettingManager.EncodeName, nick)),
									 new PacketBaseData(DataType_LoginIcon, MyArrayConverter.Int16ToByteArray(icon))
								 };

			Packet sendUserInfo = new Packet(HLSocket);
			// This packet takes a serial but is not added to the task manager, so no Task exists
			// for that serial when a reply comes back.
			sendUserInfo.SetUp(PaketID, taskmanager.GetSerialNumber, BaseDatas);
			try{sendUserInfo.Send();}
			catch(Exception){/*pass*/}
		}
		
		// クリーンアップ
		public void Dispose()
		{
			// Removing works with new delegate instances because delegates compare equal when they
			// have the same target and method.
			network.Eventchannel.DecodeLogin  -= new EventChannel.DecodeLoginEvent(OnLogin);
			network.Eventchannel.AutoAgreement-= new EventChannel.AutoAgreementEvent(OnAutoLogin);
			network.Eventchannel.TaskFailed   -= new EventChannel.TaskEvent(OnLoginFailed);
		}
	}
}
