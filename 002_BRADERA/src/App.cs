/*
 * Builds the application core: the constructor creates the network mediator, the file transfer
 * window and the script boot manager, handing each this App, and then subscribes to the mediator's
 * connection-change event. Connection changes are passed on to ConnectionStateChange subscribers
 * one at a time, and the private chat window table is cleared on disconnect. Connect records the
 * login details before handing off to the mediator. A static list collects worker threads so
 * KillAllThread can stop them together.
 */
using System;
using System.Runtime.CompilerServices;
using System.Collections;
using System.Windows.Forms;
using System.Net.Sockets;
using System.Reflection;

using BRADERA.GUI;
using BRADERA.DOC;
using BRADERA.PacketProcess;
using BRADERA.Script;
using BRADERA.Helper;

namespace BRADERA
{
	/// <summary>
	/// アプリケーションの起動直後に実行されるAppクラスです。
	/// </summary>
	public sealed class App
	{
		static public SplashForm sForm = new SplashForm();
		static internal bool ShutDown = false;
		/// <summary>
		/// Holds IWorkerThread entries; the shown code only adds to it, and KillAllThread stops
		/// each thread but leaves it in the list.
		/// </summary>
		static private ArrayList runningThread = new ArrayList ();

		#region 接続通知デリゲート

		public delegate void ConnectionChangeEvent(bool connnection);

		public event ConnectionChangeEvent ConnectionStateChange;

		#endregion

		#region Member

		// アプリケーションの初期化を行うもの
		private PacketProcess.NetworkMediator network;
		private FileTransferForm fileTransferForm;

		internal String ServerName { get { return network.ServerName; } }

		private SettingManager settingManager = new SettingManager();
		//SettingManagerクラスへのアクセス用
		public BRADERA.DOC.SettingManager Setting { get { return settingManager; } }

		internal class LoginInfo
		{
			public String Address;
			public String LoginName;
			public String Password;
			public int ServerVersion = 0;
			private String serverName = "";

			public String ServerName
			{
				set
				{
					serverName = value;
				}

				get
				{
					// An empty stored name falls back to the address, so "" with Address "host"
					// returns "host".
					if (serverName.Equals(""))
						return Address;
					else
						return serverName;

				}
			}
		}

		internal LoginInfo loginInfo = new LoginInfo ();

		//パケットを送るためのクラスへのアクセス用
		internal BRADERA.PacketProcess.PacketSender.ChatSender ChatSender { get { return network.Chatsender; } }
		internal BRADERA.PacketProcess.PacketSender.FileSender FileSender { get { return network.Filesender; } }
		internal BRADERA.PacketProcess.PacketSender.NewsSender NewsSender { get { return network.Newssender; } }
		internal BRADERA.PacketProcess.PacketSender.UserSender UserSender { get { return network.Usersender; } }
		internal BRADERA.PacketProcess.EventChannel Eventchannel { get {return network.Eventchannel;} }

		// メインView
		internal ChatForm MainForm;
		// プライベートチャットウインドウ一覧
		public System.Collections.Hashtable PMChatForms = new System.Collections.Hashtable ();

		// ファイル転送ウインドウ
		public FileTransferForm FiletransferForm { get { return fileTransferForm; } }

		// Scriptに関するもの
		private ScriptBootManager scriptBootManager;

		#endregion

		// コンストラクタ

		#region コンストラクタ

		public App()
		{
			BRADERA.Helper.SupportClass.CheckBELREMEX(Assembly.GetCallingAssembly().FullName);

			// InitializeComponent must run first, because AddEventHandler subscribes on network,
			// which is null until then.
			InitializeComponent();
			AddEventHandler();

		}
		#endregion

		#region 初期化関数

		private void InitializeComponent()
		{
			this.network = new BRADERA.PacketProcess.NetworkMediator(this);
			this.fileTransferForm = new BRADERA.GUI.FileTransferForm (this);
			this.scriptBootManager = new BRADERA.Script.ScriptBootManager (this);
		}

		private void AddEventHandler()
		{
			this.network.OnChangeConnection += new BRADERA.PacketProcess.NetworkMediator.ConnectionChangedEvent(this.OnConnectionChange);
		}
		#endregion

		static internal void AddRunnningThread (IWorkerThread thread)
		{
			runningThread.Add (thread);
		}

		static internal void KillAllThread ()
		{
			IWorkerThread thread = null;
			// Calls KillThread on every registered thread in the order they were added.
			for (int i = 0; i < runningThread.Count ; i++) {
				thread = (IWorkerThread) runningThread[i];
				thread.KillThread();
			}
		}

		//Script関連
		internal ScriptBootManager ScriptBootMgr
		{
			set
			{
				this.scriptBootManager = value;
			}

			get
			{
				return this.scriptBootManager;
			}
		}

		internal void SendAgree()
		{
			try
			{
				// Any failure while sending is swallowed, so the caller gets no sign that the
				// agreement was not sent.
				network.LoginSend.SendAgree();
			}
			catch (Exception)
			{
			}
		}

		internal void Disconnect()
		{
			network.Disconnect();
		}

		internal void Connect(String Address, String LoginName, String Password, String NickName, Int32 icon)
		{
			//ログイン情報記憶
			loginInfo.Address = Address;
			loginInfo.LoginName = LoginName;
			loginInfo.Password = Password;

			network.ConnectToServer(Address, LoginName, Password, NickName, icon);
		}

		private void OnConnectionChange(bool isConnection)
		{
			try
			{
				// With no subscribers, GetInvocationList on the null event throws and the outer
				// catch absorbs it. The inner catch keeps one failing handler from stopping the
				// rest.
				foreach (ConnectionChangeEvent e in ConnectionStateChange.GetInvocationList())
				{
					try
					{
						e(isConnection);
					}
					catch {}
				}
			}
			catch{}

			// Runs after the subscribers have been notified, so handlers still see the old private
			// chat entries.
			if (isConnection == false)
			{
				// プライベートチャットフォームをクリア
				PMChatForms.Clear();
			}
		}
	}
}
