/*
 * Bridges the client's packet layer to scripts: it subscribes to the application's EventChannel,
 * hands each incoming event to the main form's thread with BeginInvoke, and re-raises it as a
 * public event, catching each subscriber's exceptions separately. Incoming packet data is turned
 * into script-facing objects (UserData, HLFolderItem, HLFileItem, HLFileInfo), each built with the
 * current scriptObject. A synchronized list of users is kept current from user-list, leave and
 * change events. The blocking Get methods attach a temporary channel handler, send a request,
 * record its ID in the shared Que table and poll it until a reply, a failure marker or the timeout
 * ends the wait. The other send methods pass straight to the chat, user, file and news senders and
 * return their request number.
 */
using System;
using System.Collections;
using System.Threading;
using System.Windows.Forms;
using BRADERA.PacketProcess;
using BRADERA.TrackerProtocol;
using BRADERA.PacketProcess.PacketSender;
using BRADERA.GUI;
 
namespace BRADERA.Script
{
	/// <summary>
	/// サーバーと通信する機能を管理するクラスです。
	/// </summary>
	public sealed class Client : System.IDisposable
	{
		#region ────────コンストラクタ
		/// <summary>
		/// BRADERA.Script.Clientクラスを初期化します。
		/// </summary>
		internal Client(App app)
		{
			// The four senders are read once from the App here, so later replacements of the App's
			// senders are not seen by this instance.
			this.app = app;
			this.chatSender = app.ChatSender;
			this.fileSender = app.FileSender;
			this.newsSender = app.NewsSender;
			this.userSender = app.UserSender;

			// Que maps a request ID to null while the request is pending, to the converted reply
			// once it arrives, or to the boxed ID itself when the task failed. The channel thread
			// and the waiting script thread both touch it, hence the synchronized wrapper; temp is
			// already assigned because field initializers run before the constructor body.
			this.Que = System.Collections.Hashtable.Synchronized(temp);

			// Subscribes to the channel and requests a first user list, so the local user table
			// starts filling as soon as the instance exists.
			this.AddHandler();
		}
		#endregion
		#region ────────プロパティ
		private App app;
		private ChatSender chatSender;
		private FileSender fileSender;
		private NewsSender newsSender;
		private UserSender userSender;
		/// <summary>
		/// Passed into every UserData and file object this class creates; while it is unset, those
		/// objects receive null.
		/// </summary>
		private ScriptObject scriptObject;

		/// <summary>
		/// ユーザー情報やファイル情報に渡すスクリプトオブジェクトを取得、設定します。
		/// </summary>
		internal ScriptObject Scriptobject
		{
			set{this.scriptObject = value;}
			get{return this.scriptObject;}
		}

		/// <summary>
		/// Counted in polling rounds, not seconds: with the default of 25 rounds and 200 ms per
		/// round, a blocking request waits at most 25 × 200 = 5000 ms, or 5 seconds.
		/// </summary>
		private int requestWaitTime = 25;
		/// <summary>
		/// Milliseconds each blocking Get method sleeps between checks of Que.
		/// </summary>
		private int SLEEPTIME = 200;
		/// <summary>
		/// リクエストが処理されるのを待つ時間を取得、設定します。
		/// 単位は秒です。
		/// このプロパティには0以上の値を設定してください。
		/// それより低い値を設定しても、処理は行われません。
		/// </summary>
		public int RequestWaitTime
		{
			set
			{
				// Negative values leave the current wait unchanged; zero is accepted and makes
				// every blocking call give up without polling.
				if(value < 0){return;}
				// Converts seconds into 200 ms rounds: setting 3 stores 15, and 15 × 200 ms gives
				// 3 seconds.
				this.requestWaitTime = value * 5;
			}
			// Returns the stored round count, which is five times the value last set, for example
			// 15 after setting 3.
			get{return this.requestWaitTime;}
		}


		private bool showErr = false;
		/// <summary>
		/// エラーを表示するかどうかを取得、設定します。
		/// trueを設定すると、
		/// サーバー、スクリプトからのリクエストが失敗した場合で
		/// も、エラーダイアログが表示されます。
		/// falseの場合はエラーを無視して実行を続行します。
		/// </summary>
		public bool ShowError
		{
			set{this.showErr = value;}
			get{return this.showErr;}
		}


		/// <summary>
		/// Backing stores for the synchronized wrappers Que and userData; all access goes through
		/// those wrappers.
		/// </summary>
		private Hashtable temp = new Hashtable();
		private ArrayList tempList = new ArrayList();
		private Hashtable Que;
		#endregion

		#region ────────通知イベント
		#region 委譲間宣言
		public delegate void AdminMessageEvent(string message);
		public delegate void AgreementEvent(string message);
		public delegate void ChatEvent(string message);
		public delegate void ConnectionFailed(string address);
		public delegate void ConnectionStateChangedEvent(bool state);
		public delegate void DisconnectedHandler();
		public delegate void FileInfoEvent(int requestID, HLFileInfo fileInfo, string path);
		public delegate void FileListEvent(int requestID, HLObjectEntry[] fileList);
		public delegate void LoginSuccess(string serverName, int serverVersion);
		public delegate void MessageEvent(int userID, string nickName, string message);
		public delegate void NewsEvent(int requestID, string message);
		public delegate void NewsPostEvent(string message);
		public delegate void PrivateChatEvent(int pcID, string message);
		public delegate void PrivateChatInviteEvent(int pcID, int userID, string nickName);
		public delegate void TaskEvent(int requestID, string message);
		public delegate void UserChangeEvent(UserData oldUser, UserData newUser);
		public delegate void UserCountEvent(UserData userData);
		public delegate void UserInfoEvent(int requestID, string userInfo);
		public delegate void UserListEvent(int requestID, UserData[] userData);
		/// <summary>
		/// Private delegate types used only to post user-table updates to the form thread; they
		/// take the raw packet values, not UserData.
		/// </summary>
		private delegate void GetUserListDelegate(int SerialNumber, PacketUserListData[] userList);
		private delegate void UserLeaveDelegate(int sock);
		private delegate void AddChangeUserDelegate(int sock, string nick, int icon, int color);
		#endregion
		#region 変数
		/// <summary>
		/// Created once in AddHandler and reused for every BeginInvoke, so no new delegate object
		/// is allocated per event.
		/// </summary>
		private GetUserListDelegate getUserListDelegate;
		private UserLeaveDelegate userLeaveDelegate;
		private AddChangeUserDelegate addChangeUserDelegate;
		/// <summary>
		/// Local copy of the users on the server, one UserData per user ID; it is rebuilt by
		/// OnGetUserList, edited by OnUserLeave and OnAddChangeUser, and cleared on disconnect.
		/// </summary>
		private ArrayList userData;
		#endregion
		#region 公開イベント
		public event LoginSuccess LoginSucceed;
		public event DisconnectedHandler Disconnected;
		public event ConnectionFailed ConnectFailed;
		public event MessageEvent PrivateMessage;
		public event ChatEvent Chat;
		public event AdminMessageEvent AdminMessage;
		public event NewsPostEvent NewsPost;
		public event PrivateChatEvent PrivateChat;
		public event AgreementEvent Agreement;
		public event NewsEvent News;
		public event NewsEvent ThreadNews;
		public event PrivateChatInviteEvent PrivateChatInvite;
		public event FileListEvent FileList;
		public event FileInfoEvent FileInfo;
		public event TaskEvent TaskSucceeded;
		public event TaskEvent TaskFailed;
		public event UserListEvent UserList;
		public event UserInfoEvent UserInfo;
		public event UserCountEvent UserLeaved;
		public event UserCountEvent UserAdded;
		public event UserChangeEvent UserNameChanged;
		public event UserChangeEvent UserIconChanged;
		public event UserChangeEvent UserStateChanged;
		public event ConnectionStateChangedEvent ConnectChange;
		#endregion
		#region 秘匿メソッド
		/// <summary>
		/// PacketProcess.EventChannelイベントチャネルにイベントを登録する
		/// </summary>
		private void AddHandler()
		{
			// EventChannelへのイベントを登録
			this.app.Eventchannel.LoginSucceed += new EventChannel.LoginSuccess(OnLoginSucceedInvoke);
			// Every handler added here has a matching removal in Dispose; a handler added without
			// one keeps this instance reachable from the channel.
			this.app.Eventchannel.Disconnected += new EventChannel.DisconnectedHandler(OnDisconnectedInvoke);
			this.app.Eventchannel.ConnectionFaile += new EventChannel.ConnectionFailed(OnConnectionFailedInvoke);
			this.app.Eventchannel.Message += new EventChannel.MessageEvent(OnMessageInvoke);
			this.app.Eventchannel.Chat += new EventChannel.ChatEvent(OnChatInvoke);
			this.app.Eventchannel.AdminMessage += new EventChannel.AdminMessageEvent(OnAdminMessageInvoke);
			this.app.Eventchannel.NewsPost += new EventChannel.NewsPostEvent(OnNewsPostInvoke);
			this.app.Eventchannel.PrivateChatInvite += new EventChannel.PrivateChatInviteEvent(OnPrivateChatInviteInvoke);
			this.app.Eventchannel.PrivateChat += new EventChannel.PrivateChatEvent(OnPrivateChatInvoke);
			this.app.Eventchannel.Agreement += new EventChannel.AgreementEvent(OnAgreementInvoke);
			this.app.Eventchannel.News += new EventChannel.NewsEvent(OnNewsInvoke);
			this.app.Eventchannel.TNews += new EventChannel.NewsEvent(OnTNewsInvoke);
			// UserList gets two handlers: this one feeds the public UserList event, and
			// OnGetUserListAsync below rebuilds the local user table from the same reply.
			this.app.Eventchannel.UserList += new EventChannel.UserListEvent(OnUserListInvoke);
			this.app.Eventchannel.UserInfo += new EventChannel.UserInfoEvent(OnUserInfoInvoke);
			this.app.Eventchannel.FileList += new EventChannel.FileListEvent(OnFileListInvoke);
			this.app.Eventchannel.FileInfo += new EventChannel.FileInfoEvent(OnFileInfoInvoke);
			this.app.Eventchannel.TaskSucceeded += new EventChannel.TaskEvent(OnTaskSucceededInvoke);
			this.app.Eventchannel.TaskFailed += new EventChannel.TaskEvent(OnTaskFailedInvoke);
			this.app.Eventchannel.UserList += new EventChannel.UserListEvent(OnGetUserListAsync);
			this.app.Eventchannel.UserLeave += new EventChannel.UserLeaveEvent(OnUserLeaveAsync);
			this.app.Eventchannel.UserChange += new EventChannel.UserChangeEvent(OnAddChangeUserAsync);
			// Unlike the channel events, the connection change is not marshaled, so
			// OnConnectionChanged and its subscribers run on whichever thread the App raises it
			// on.
			this.app.ConnectionStateChange += new App.ConnectionChangeEvent(OnConnectionChanged);

			this.getUserListDelegate = new GetUserListDelegate(OnGetUserList);
			this.userLeaveDelegate = new UserLeaveDelegate(OnUserLeave);
			this.addChangeUserDelegate = new AddChangeUserDelegate(OnAddChangeUser);
			// ユーザーリストをサーバーより取得する
			this.app.UserSender.RequestUserList();

			// The synchronized wrapper over tempList is assigned only here, after the handlers
			// that use it have been attached.
			this.userData = ArrayList.Synchronized(this.tempList);
		}



		#region メインスレッドへの呼び出しメソッド
		private void OnLoginSucceedInvoke(string serverName, int serverVersion)
		{
			try
			{
				// Each Invoke method only posts the matching dispatcher to the form thread and
				// returns at once; if BeginInvoke throws, for example because the form has no
				// window handle, the exception is swallowed and that event is dropped.
				this.app.MainForm.BeginInvoke(new LoginSuccess(OnLoginSucceed), new object[]{serverName, serverVersion});
			}
			catch(Exception){;}
		}
		
		private void OnDisconnectedInvoke()
		{
			try
			{
				this.app.MainForm.BeginInvoke(new DisconnectedHandler(OnDisconnected), null);
			}
			catch(Exception){;}
		}

		private void OnConnectionFailedInvoke(string address)
		{
			try
			{
				this.app.MainForm.BeginInvoke(new ConnectionFailed(OnConnectionFailed), new object[]{address});
			}
			catch(Exception){;}
		}

		private void OnMessageInvoke(int sock, string nick, string ReceivedString)
		{
			try
			{
				this.app.MainForm.BeginInvoke(new MessageEvent(OnMessage), new object[]{sock, nick, ReceivedString});
			}
			catch(Exception){;}
		}

		private void OnChatInvoke(string ReceivedString)
		{
			try
			{
				this.app.MainForm.BeginInvoke(new ChatEvent(OnChat), new object[]{ReceivedString});
			}
			catch(Exception){;}
		}

		private void OnAdminMessageInvoke(string ReceivedString)
		{
			try
			{
				this.app.MainForm.BeginInvoke(new AdminMessageEvent(OnAdminMessage), new object[]{ReceivedString});
			}
			catch(Exception){;}
		}

		private void OnNewsPostInvoke(string ReceivedString)
		{
			try
			{
				this.app.MainForm.BeginInvoke(new NewsPostEvent(OnNewsPost), new object[]{ReceivedString});
			}
			catch(Exception){;}
		}

		private void OnPrivateChatInvoke(int pcID, string ReceivedString)
		{
			try
			{
				this.app.MainForm.BeginInvoke(new PrivateChatEvent(OnPrivateChat), new object[]{pcID, ReceivedString});
			}
			catch(Exception){;}
		}

		private void OnAgreementInvoke(string ReceivedString)
		{
			try
			{
				this.app.MainForm.BeginInvoke(new AgreementEvent(OnAgreement), new object[]{ReceivedString});
			}
			catch(Exception){;}
		}

		private void OnNewsInvoke(int SerialNumber, string ReceivedString)
		{
			try
			{
				this.app.MainForm.BeginInvoke(new NewsEvent(OnNews), new object[]{SerialNumber, ReceivedString});
			}
			catch(Exception){;}
		}

		private void OnTNewsInvoke(int packetSerial, string receivedNews)
		{
			try
			{
				this.app.MainForm.BeginInvoke(new NewsEvent(OnTNews), new object[]{packetSerial, receivedNews});
			}
			catch(Exception){;}
		}

		private void OnUserListInvoke(int SerialNumber, PacketUserListData[] users)
		{
			try
			{
				// The channel's delegate type is posted because the arguments are still packet
				// data; they are converted to UserData on the form thread in OnUserList.
				this.app.MainForm.BeginInvoke(new EventChannel.UserListEvent(OnUserList), new object[]{SerialNumber, users});
			}
			catch(Exception){;}
		}

		private void OnUserInfoInvoke(int SerialNumber, string userinfo)
		{
			try
			{
				this.app.MainForm.BeginInvoke(new UserInfoEvent(OnUserInfo), new object[]{SerialNumber, userinfo});
			}
			catch(Exception){;}
		}

		private void OnPrivateChatInviteInvoke(int pcID, int sock, string nick)
		{
			try
			{
				this.app.MainForm.BeginInvoke(new PrivateChatInviteEvent(OnPrivateChatInvite), new object[]{pcID, sock, nick});
			}
			catch(Exception){;}
		}

		private void OnFileListInvoke(int PacketHeaderTrans, PacketFileListData[] fileList)
		{
			try
			{
				this.app.MainForm.BeginInvoke(new EventChannel.FileListEvent(OnFileList), new object[]{PacketHeaderTrans, fileList});
			}
			catch(Exception){;}
		}

		private void OnFileInfoInvoke(int SerialNumber, FileAttribute fileAttribute, string targetPath, Task task)
		{
			try
			{
				// The Task argument travels to OnFileInfo but is not passed on to script
				// subscribers.
				this.app.MainForm.BeginInvoke(new EventChannel.FileInfoEvent(OnFileInfo), new object[]{SerialNumber, fileAttribute, targetPath, task});
			}
			catch(Exception){;}
		}

		private void OnTaskSucceededInvoke(int packetSerialNumber, string errMsg, bool showMsg)
		{
			try
			{
				this.app.MainForm.BeginInvoke(new EventChannel.TaskEvent(OnTaskSucceeded), new object[]{packetSerialNumber, errMsg, showMsg});
			}
			catch(Exception){;}
		}

		private void OnTaskFailedInvoke(int packetSerialNumber, string errMsg, bool showErrMsg)
		{
			try
			{
				// The failure marker is written on the raising thread, before marshaling, so a
				// blocking Get method polling Que sees it even if the form thread is busy. Only
				// IDs already registered by a blocking call are marked, which keeps unrelated
				// failures out of the table.
				if (Que.Contains(packetSerialNumber))
				{
					Que[packetSerialNumber] = packetSerialNumber;
				}

				// Subscribers are notified of the failure as well, whether or not a blocking call
				// was waiting on it.
				this.app.MainForm.BeginInvoke(new EventChannel.TaskEvent(OnTaskFailed), new object[]{packetSerialNumber, errMsg, showErrMsg});
			}
			catch(Exception){;}
		}
		#endregion

		#region セマフォなしメソッド
		// 呼ばれたスレッドで直接走るメソッド

		private void OnDisconnected()
		{
			try
			{
				// Each dispatcher below follows the same shape: return when there are no
				// subscribers, then call the subscribers one by one from the invocation list, each
				// in its own try, so a subscriber that throws does not stop the rest.
				if(Disconnected == null){return;}

				foreach(DisconnectedHandler d in Disconnected.GetInvocationList())
				{
					try
					{
						d();
					}
					catch(Exception){;}
				}
			}
			catch(Exception){;}
		}

		private void OnLoginSucceed(string serverName, int serverVersion)
		{
			try
			{
				if(LoginSucceed == null){return;}

				foreach(LoginSuccess d in LoginSucceed.GetInvocationList())
				{
					try
					{
						d(serverName, serverVersion);
					}
					catch(Exception){;}
				}
			}
			catch(Exception){;}
		}


		private void OnConnectionFailed(string address)
		{
			try
			{
				if(ConnectFailed == null){return;}

				foreach(ConnectionFailed d in ConnectFailed.GetInvocationList())
				{
					try
					{
						d(address);
					}
					catch(Exception){;}
				}
			}
			catch(Exception){;}
		}

		private void OnPrivateChatInvite(int pcID ,int sock, string nick)
		{
			try
			{
				if(PrivateChatInvite == null){return;}

				foreach(PrivateChatInviteEvent d in PrivateChatInvite.GetInvocationList())
				{
					try
					{
						d(pcID, sock, nick);
					}
					catch(Exception){;}
				}
			}
			catch(Exception){;}
		}

		private void OnNewsPost(string ReceivedString)
		{
			try
			{
				if(NewsPost == null){return;}

				foreach(NewsPostEvent d in NewsPost.GetInvocationList())
				{
					try
					{
						d(ReceivedString);
					}
					catch(Exception){;}
				}
			}
			catch(Exception){;}
		}

		private void OnMessage(int sock, string nick, string ReceivedString)
		{
			try
			{
				if(PrivateMessage == null){return;}

				foreach(MessageEvent d in PrivateMessage.GetInvocationList())
				{
					try
					{
						d(sock, nick, ReceivedString);
					}
					catch(Exception){;}
				}
			}
			catch(Exception){;}
		}

		private void OnAdminMessage(string ReceivedString)
		{
			try
			{
				if(AdminMessage == null){return;}

				foreach(AdminMessageEvent d in AdminMessage.GetInvocationList())
				{
					try
					{
						d(ReceivedString);
					}
					catch(Exception){;}
				}
			}
			catch(Exception){;}
		}

		private void OnChat(string ReceivedString)
		{
			// Here the null check sits outside the try, but the effect is the same as in the other
			// dispatchers.
			if(Chat == null){return;}

			try
			{
				foreach(ChatEvent d in Chat.GetInvocationList())
				{
					try
					{
						d(ReceivedString);
					}
					catch(Exception){;}
				}
			}
			catch(Exception){;}
		}

		private void OnPrivateChat(int pcID, string ReceivedString)
		{
			try
			{
				if(PrivateChat == null){return;}

				foreach(PrivateChatEvent d in PrivateChat.GetInvocationList())
				{
					try
					{
						d(pcID, ReceivedString);
					}
					catch(Exception){;}
				}
			}
			catch(Exception){;}
		}

		private void OnAgreement(string ReceivedString)
		{
			try
			{
				if(Agreement == null){return;}

				foreach(AgreementEvent d in Agreement.GetInvocationList())
				{
					try
					{
						d(ReceivedString);
					}
					catch(Exception){;}
				}
			}
			catch(Exception){;}
		}

		private void OnUserList(int SerialNumber, PacketUserListData[] users)
		{
			try
			{
				if(UserList == null){return;}

				foreach(UserListEvent d in UserList.GetInvocationList())
				{
					try
					{
						// A fresh array of new UserData objects is built for each subscriber, so
						// one script altering its copy does not change what the next one receives.
						UserData[] users2 = new UserData[users.Length];
						for (int i = 0; i < users.Length; i++)
						{
							users2[i] = new UserData(users[i].Sock, users[i].Icon, users[i].Clr, users[i].Nick, this.scriptObject);
						}
						d(SerialNumber, users2);
					}
					catch(Exception){;}
				}
			}
			catch(Exception){;}
		}

		private void OnUserInfo(int SerialNumber, string userinfo)
		{
			try
			{
				if(UserInfo == null){return;}

				foreach(UserInfoEvent d in UserInfo.GetInvocationList())
				{
					try
					{
						d(SerialNumber, userinfo);
					}
					catch(Exception){;}
				}
			}
			catch(Exception){;}
		}

		private void OnNews(int SerialNumber, string ReceivedString)
		{
			try
			{
				if(News == null){return;}

				foreach(NewsEvent d in News.GetInvocationList())
				{
					try
					{
						d(SerialNumber, ReceivedString);
					}
					catch(Exception){;}
				}
			}
			catch(Exception){;}
		}

		private void OnFileList(int PacketHeaderTrans, PacketFileListData[] fileListData)
		{
			try
			{
				if(FileList == null){return;}

				foreach(FileListEvent d in FileList.GetInvocationList())
				{
					try
					{
						// As in OnUserList, each subscriber gets its own freshly built array of
						// entries.
						HLObjectEntry[] res = new HLObjectEntry[fileListData.Length];
						for (int i = 0; i < fileListData.Length; i++)
						{
							// The four-character type code "fldr" marks a folder; any other code
							// becomes a file item. For example, an entry with type "fldr" yields
							// HLFolderItem and one with type "TEXT" yields HLFileItem.
							if (fileListData[i].FileType.Equals("fldr"))
							{
								res[i] = new HLFolderItem(fileListData[i].FileName, fileListData[i].FileSize, fileListData[i].FileType, fileListData[i].FileCreator, this.app, this.scriptObject);
							}
							else
							{
								res[i] = new HLFileItem(fileListData[i].FileName, fileListData[i].FileSize, fileListData[i].FileType, fileListData[i].FileCreator, this.app, this.scriptObject);
							}
						}
						d(PacketHeaderTrans, res);
					}
					catch(Exception){;}
				}
			}
			catch(Exception){;}
		}

		private void OnFileInfo(int SerialNumber, FileAttribute fileI, string targetPath, Task task)
		{
			try
			{
				if(FileInfo == null){return;}

				foreach(FileInfoEvent d in FileInfo.GetInvocationList())
				{
					try
					{
						// A new HLFileInfo is built per subscriber from the attribute fields;
						// targetPath is forwarded unchanged and the task argument is dropped.
						d(SerialNumber, new  HLFileInfo(fileI.FileName, fileI.Creator, fileI.Type, fileI.Comment, fileI.Size, fileI.CreatedTime, fileI.ModifiedTime), targetPath);
					}
					catch(Exception){;}
				}
			}
			catch(Exception){;}
		}

		private void OnTaskSucceeded(int packetSerialNumber, string errMsg, bool showErr)
		{
			try
			{
				if (TaskSucceeded != null)
				{
					foreach (TaskEvent d in TaskSucceeded.GetInvocationList())
					{
						try
						{
							// Subscribers always receive an empty string here; the message and
							// flag from the channel are not forwarded.
							d(packetSerialNumber, "");
						}
						catch(Exception){;}
					}
				}
			}
			catch(Exception){;}
		}

		private void OnTaskFailed(int packetSerialNumber, string errMsg, bool showErrMsg)
		{
			try
			{
				if(TaskFailed == null){return;}

				foreach(TaskEvent d in TaskFailed.GetInvocationList())
				{
					try
					{
						// The error text is forwarded, but the showErrMsg flag is not used by this
						// dispatcher.
						d(packetSerialNumber, errMsg);
					}
					catch(Exception){;}
				}
			}
			catch(Exception){;}
		}

		private void OnTNews(int packetSerial, string receivedNews)
		{
			try
			{
				if(ThreadNews == null){return;}

				foreach(NewsEvent d in ThreadNews.GetInvocationList())
				{
					try
					{
						d(packetSerial, receivedNews);
					}
					catch(Exception){;}
				}
			}
			catch(Exception){;}
		}

		/// <summary>
		/// ユーザーリストを取得する
		/// 非同期で呼ぶ。（UIスレッドで呼ばないため、同期だとデッドロックする）
		/// </summary>
		private void OnGetUserListAsync(int SerialNumber, PacketUserListData[] userList)
		{
			// Posts the raw list to the form thread so that every change to userData happens on
			// that one thread.
			this.app.MainForm.BeginInvoke(this.getUserListDelegate, new object[]{SerialNumber, userList});
		}
		/// <summary>
		/// ユーザーが退室した場合のメソッド
		/// 非同期で呼ぶ。（UIスレッドで呼ばないため、同期だとデッドロックする）
		/// </summary>
		private void OnUserLeaveAsync(int sock)
		{
			try
			{
				this.app.MainForm.BeginInvoke(this.userLeaveDelegate, new object[]{sock});
			}
			catch(Exception){;}
		}

		/// <summary>
		/// ユーザーが追加・変更された場合のメソッド
		/// 非同期で呼ぶ。（UIスレッドで呼ばないため、同期だとデッドロックする）
		/// </summary>
		private void OnAddChangeUserAsync(int sock, string nick, int icon, int color)
		{
			this.app.MainForm.BeginInvoke(this.addChangeUserDelegate, new object[]{sock, nick, icon, color});
		}


		/// <summary>
		/// ユーザーリストを取得する
		/// </summary>
		private void OnGetUserList(int SerialNumber, PacketUserListData[] userList)
		{
			// Replaces the whole table with the server's list and raises no add or leave events.
			// The users2 array only serves as a temporary holder while the table is filled.
			this.userData.Clear();
			UserData[] users2 = new UserData[userList.Length];
			for (int i = 0; i < userList.Length; i++)
			{
				users2[i] = new UserData(userList[i].Sock, userList[i].Icon, userList[i].Clr, userList[i].Nick, this.scriptObject);
				this.userData.Add(users2[i]);
			}

		}

		/// <summary>
		/// ユーザーが退室した場合のメソッド
		/// </summary>
		private void OnUserLeave(int sock)
		{
			try
			{
				// Linear search by user ID; index stays at -1 when the user is not in the table,
				// and then nothing is raised or removed.
				int index = -1;
				for (int i = 0; i < this.userData.Count; i++)
				{
					if (((UserData)this.userData[i]).userID == sock)
					{
						index = i;
						break;
					}
				}
				if (index >= 0)
				{
					// Subscribers receive the stored entry before it is removed, so they still see
					// the leaving user's last known name, icon and color.
					if (UserLeaved != null)
					{
						foreach (UserCountEvent d in UserLeaved.GetInvocationList())
						{
							try
							{
								d((UserData)this.userData[index]);
							}
							catch(Exception){;}
						}
					}
					// If any step outside the per-subscriber try blocks throws, the catch below
					// asks the server for a full list, and its reply rebuilds the table through
					// OnGetUserListAsync.
					this.userData.RemoveAt(index);
				}
			}
			catch
			{
				// エラーが発生した場合は、最新のユーザーリストを取得して整合性を取る
				this.app.UserSender.RequestUserList();
			}
		}

		/// <summary>
		/// ユーザーが追加・変更された場合のメソッド
		/// </summary>
		private void OnAddChangeUser(int sock, string nick, int icon, int color)
		{
			try
			{
				// The same lookup by user ID decides whether this is a new user (index -1) or a
				// change to a known one.
				int index = -1;
				for (int i = 0; i < this.userData.Count; i++)
				{
					if (((UserData)this.userData[i]).userID == sock)
					{
						index = i;
						break;
					}
				}
				if (index < 0)
				{
					// 追加の場合
					if (UserAdded != null)
					{
						foreach (UserCountEvent d in UserAdded.GetInvocationList())
						{
							try
							{
								// Subscribers get a different UserData instance from the one
								// stored in the table on the next line, so keeping a reference to
								// it will not track later changes.
								d(new UserData(sock, icon, (short)color, nick, this.scriptObject));
							}
							catch(Exception){;}
						}
					}
					// Color arrives as an int and is narrowed to short, for example 2 stays 2 and
					// 65537 becomes 1.
					this.userData.Add(new UserData(sock, icon, (short)color, nick, this.scriptObject));
				}
				else
				{
					// 変更の場合
					if (((UserData)this.userData[index]).nickName != nick)
					{
						// Name, icon and color are compared separately, so one packet can raise
						// several events. For example, a packet with the same nick, icon 128 to
						// 129 and color 0 to 2 raises UserIconChanged and then UserStateChanged,
						// but not UserNameChanged.
						if (UserNameChanged != null)
						{
							foreach (UserChangeEvent d in UserNameChanged.GetInvocationList())
							{
								try
								{
									// oldUser is the stored entry itself, which is updated right
									// after the subscribers return; newUser is a snapshot that
									// always carries all three new values.
									d((UserData)this.userData[index], new UserData(sock, icon, (short)color, nick, this.scriptObject));
								}
								catch(Exception){;}
							}
						}
						((UserData)this.userData[index]).SetName(nick);
					}
					// By this point a changed name has already been written into the stored entry,
					// so oldUser passed here holds the new name but the old icon.
					if (((UserData)this.userData[index]).Icon != icon)
					{
						if (UserIconChanged != null)
						{
							foreach (UserChangeEvent d in UserIconChanged.GetInvocationList())
							{
								try
								{
									d((UserData)this.userData[index], new UserData(sock, icon, (short)color, nick, this.scriptObject));
								}
								catch(Exception){;}
							}
						}
						((UserData)this.userData[index]).SetIcon(icon);
					}
					// The comparison uses the same short narrowing as the stored value, so only a
					// change that survives the cast counts.
					if (((UserData)this.userData[index]).UserColor != (short)color)
					{
						if (UserStateChanged != null)
						{
							foreach (UserChangeEvent d in UserStateChanged.GetInvocationList())
							{
								try
								{
									d((UserData)this.userData[index], new UserData(sock, icon, (short)color, nick, this.scriptObject));
								}
								catch(Exception){;}
							}
						}
						((UserData)this.userData[index]).UserColor = (short)color;
					}
				}
			}
			catch
			{
				// エラーが発生した場合は、最新のユーザーリストを取得して整合性を取る
				this.app.UserSender.RequestUserList();
			}

		}


		/// <summary>
		/// サーバーへの接続状態が変化した
		/// </summary>
		private void OnConnectionChanged(bool connection)
		{
			// On disconnect the user table is emptied and the DontShowAgree flag on Belremex is
			// reset to false before subscribers are told.
			if (!connection)
			{
				this.userData.Clear();
				Belremex.DontShowAgree = false;
			}
			try
			{
				// This runs outside the form thread unless the App raises the change there, so
				// subscribers must marshal UI work themselves.
				if(ConnectChange == null){return;}

				foreach(ConnectionStateChangedEvent d in ConnectChange.GetInvocationList())
				{
					try
					{
						d(connection);
					}
					catch(Exception){;}
				}
			}
			catch(Exception){;}
		}
 

		#endregion
		#endregion
		#endregion

		
		#region ────────Sender

		#region ────────チャットSender
		/// <summary>
		/// パブリックチャットを実行します。
		/// </summary>
		/// <param name="message">送信する文章</param>
		public void SendChat(string message)
		{
			// Fire-and-forget; this call returns no request number.
			this.chatSender.SendChat(message);
		}

		/// <summary>
		/// パブリックチャットで、チャット欄に「＊」付きの文章を表示します。
		/// </summary>
		/// <param name="message">送信する文章</param>
		public void SendActionChat(string message)
		{
			this.chatSender.SendChatOption(message);
		}
	
		/// <summary>
		/// プライベートメッセージ（##メッセージ）を送信します。
		/// </summary>
		/// <param name="message">送信する文章</param>
		/// <param name="userID">ユーザーＩＤ</param>
		public int SendPM(string message, int userID)
		{
			// Passes the current ShowError setting to the sender along with the recipient and
			// text.
			return this.chatSender.SendMessage(userID, message, this.ShowError);
		}
		#endregion
		#region ────────ユーザーSender


		/// <summary>
		/// サーバーにユーザーリストをリクエストします
		/// この関数はスクリプトを待たせる関数です。
		/// </summary>
		/// <returns>ユーザー情報のリスト</returns>
		public UserData[] GetUserList()
		{
			// Locking this instance serializes all blocking Get calls, so a second script thread
			// waits for the first call's full reply or timeout before sending its own request.
			Monitor.Enter(this);
			try
			{
				int requestID;
				// The collecting handler is attached straight to the channel rather than through
				// BeginInvoke, so the reply is stored on whichever thread raises the event without
				// going through the form's message loop.
				this.app.Eventchannel.UserList += new EventChannel.UserListEvent(OnUserListGet);
				requestID = this.userSender.RequestUserList();

				// Registering the ID with a null value marks it pending; OnUserListGet and
				// OnTaskFailedInvoke only write IDs already present in Que.
				Que.Add(requestID, null);
				for (int i = 0; i < requestWaitTime; i++)
				{
					// Only this method removes its own key, so this check just guards against the
					// entry disappearing.
					if (!Que.Contains(requestID)) break;

					if (Que[requestID] != null)
					{
						// A boxed int is the failure marker stored by OnTaskFailedInvoke; breaking
						// here leads to the same clean-up and null result as a timeout.
						if (Que[requestID] is int) break;
						this.app.Eventchannel.UserList -= new EventChannel.UserListEvent(OnUserListGet);
						UserData[] res = (UserData[])Que[requestID];
						Que.Remove(requestID);
						return res;
					}
					Thread.Sleep(SLEEPTIME);
				}
				// On timeout the handler is detached and null is returned. Callers have to treat
				// null as "no reply in time" or a failed request.
				this.app.Eventchannel.UserList -= new EventChannel.UserListEvent(OnUserListGet);
				Que.Remove(requestID);
				return null;
			}
			finally
			{
				Monitor.Exit(this);
			}
		}


	
		/// <summary>
		/// サーバーにユーザーリストをリクエストします
		/// </summary>
		/// <returns>リクエストの識別番号</returns>
		public int RequestUserList()
		{
			// Non-blocking variant: the reply later arrives through the public UserList event
			// carrying this same request number.
			return this.userSender.RequestUserList();
		}
	
		/// <summary>
		/// ユーザリストをサーバより取得する
		/// </summary>
		private void OnUserListGet(int serial, PacketUserListData[] users)
		{
			// Replies whose serial was not registered by GetUserList are ignored here, including
			// lists fetched by RequestUserList or by the constructor.
			if (!Que.Contains(serial)) return;

			UserData[] users2 = new UserData[users.Length];
			for (int i = 0; i < users.Length; i++)
			{
				users2[i] = new UserData(users[i].Sock, users[i].Icon, users[i].Clr, users[i].Nick, this.scriptObject);
			}
			// Storing a non-null value is what ends the polling loop in GetUserList.
			Que[serial] = users2;
		}
	
		/// <summary>
		/// サーバーにユーザー情報をリクエストします
		/// この関数はスクリプトを待たせる関数です。
		/// </summary>
		/// <param name="userID">ユーザー情報を取得するユーザーのユーザーＩＤ</param>
		/// <returns>ユーザー情報</returns>
		public string GetUserInfo(int userID)
		{
			// Same polling pattern as GetUserList, but it detects the failure marker differently.
			Monitor.Enter(this);
			try
			{
				int requestID;
				this.app.Eventchannel.UserInfo += new EventChannel.UserInfoEvent(OnUserInfoGet);
				requestID = this.userSender.RequestUserInfo(userID, this.ShowError, true);

				Que.Add(requestID, null);
				for (int i = 0; i < requestWaitTime; i++)
				{
					if (!Que.Contains(requestID)) break;

					if (Que[requestID] != null)
					{
						try
						{
							// A stored string makes the unboxing cast throw InvalidCastException,
							// which is caught so that execution falls through to return the
							// string; only the boxed ID, the failure marker, takes the break.
							if((int)Que[requestID] == requestID){break;}
						}
						catch(Exception){;}

						string res = (string)Que[requestID];
						this.app.Eventchannel.UserInfo -= new EventChannel.UserInfoEvent(OnUserInfoGet);
						Que.Remove(requestID);
						return res;
					}
					Thread.Sleep(SLEEPTIME);
				}
				this.app.Eventchannel.UserInfo -= new EventChannel.UserInfoEvent(OnUserInfoGet);
				Que.Remove(requestID);
				// Timeout and failure both return an empty string, which a caller cannot tell
				// apart from an empty user-info reply.
				return string.Empty;
			}
			finally
			{
				Monitor.Exit(this);
			}
		}

		/// <summary>
		/// サーバーにユーザー情報をリクエストします
		/// </summary>
		/// <param name="userID">ユーザー情報を取得するユーザーのユーザーＩＤ</param>
		/// <returns>リクエストの識別番号</returns>
		public int RequestUserInfo(int userID)
		{
			// Uses the same sender call as GetUserInfo but does not wait; the text arrives through
			// the public UserInfo event.
			return this.userSender.RequestUserInfo(userID, this.ShowError, true);
		}

		/// <summary>
		/// ユーザー情報をサーバより取得する
		/// </summary>
		private void OnUserInfoGet(int serial, string userInfo)
		{
			if (!Que.Contains(serial)) return;

			// The user-info text is stored as is, and its non-null value wakes the waiting
			// GetUserInfo.
			Que[serial] = userInfo;
		}
	
		/// <summary>
		/// サーバー上のオブジェクトを変更します（自分の情報を変更）
		/// </summary>
		/// <param name="nickName">変更後の名前</param>
		/// <param name="iconNumber">変更後のアイコン番号</param>
		/// <returns>リクエストの識別番号</returns>
		public int ChangeUserData(string nickName, int iconNumber)
		{		
			// Returns the sender's request number; success or failure is reported later through
			// TaskSucceeded or TaskFailed with that number.
			return this.userSender.SendUserChange(nickName, iconNumber);
		}
	
		/// <summary>
		/// サーバー上のオブジェクトを変更します（自分の情報を変更）
		/// </summary>
		/// <param name="nickName">変更後の名前</param>
		/// <returns>リクエストの識別番号</returns>
		public int ChangeUserName(string nickName)
		{		
			// The icon sent is the one in the application settings, so only the name changes as
			// far as this call is concerned.
			return this.userSender.SendUserChange(nickName, this.app.Setting.UserIcon);
		}
	
		/// <summary>
		/// サーバー上のオブジェクトを変更します（自分の情報を変更）
		/// </summary>
		/// <param name="iconNumber">変更後のアイコン番号</param>
		/// <returns>リクエストの識別番号</returns>
		public int ChangeUserIcon(int iconNumber)
		{		
			// The nickname sent comes from the application settings and is paired with the new
			// icon number.
			return this.userSender.SendUserChange(this.app.Setting.NickName, iconNumber);
		}
	
		/// <summary>
		/// 指定ユーザーをキックします
		/// </summary>
		/// <param name="userID">ユーザーＩＤ</param>
		/// <returns>リクエストの識別番号</returns>
		public int KickUser(int userID)
		{
			// Passes the ShowError setting so that the sender can decide how to report a failed
			// kick.
			return this.userSender.RequestUserKick(userID, this.ShowError);
		}

		/// <summary>
		/// 指定ユーザーをBANします
		/// </summary>
		/// <param name="userID">ユーザーＩＤ</param>
		/// <returns>リクエストの識別番号</returns>
		public int BANUser(int userID)
		{
			// Uses the same inputs as KickUser but asks the sender for a kick with ban.
			return this.userSender.RequestUserKickBan(userID, this.ShowError);
		}
	
		#endregion
		#region ────────ファイルSender

		/// <summary>
		/// Blocks like GetUserList and returns the converted folder listing for path; on failure or
		/// timeout it returns null.
		/// </summary>
		public HLObjectEntry[] GetFileList(string path)
		{
			Monitor.Enter(this);
			try
			{
				int requestID;
				this.app.Eventchannel.FileList += new EventChannel.FileListEvent(OnFileListGet);
				requestID = this.fileSender.RequestFileList(path, false);

				Que.Add(requestID, null);
				for (int i = 0; i < requestWaitTime; i++)
				{
					if (!Que.Contains(requestID)) break;

					if (Que[requestID] != null)
					{
						try
						{
							// As in GetUserInfo, an HLObjectEntry array fails the int cast, the
							// exception is swallowed, and the array is returned; only the boxed ID
							// breaks out.
							if((int)Que[requestID] == requestID){break;}
						}
						catch(Exception){;}
						
						HLObjectEntry[] res = (HLObjectEntry[])Que[requestID];
						this.app.Eventchannel.FileList -= new EventChannel.FileListEvent(OnFileListGet);
						Que.Remove(requestID);
						return res;
					}
					Thread.Sleep(SLEEPTIME);
				}
				this.app.Eventchannel.FileList -= new EventChannel.FileListEvent(OnFileListGet);
				Que.Remove(requestID);
				return null;
			}
			finally
			{
				Monitor.Exit(this);
			}
		}
		
		/// <summary>
		/// サーバーにファイルリストをリクエストします
		/// </summary>
		/// <param name="path">ファイルリストを取得するパス</param>
		/// <returns>リクエストの識別番号</returns>
		public int RequestFileList(string path)
		{
			// Non-blocking variant; the entries reach scripts through the public FileList event,
			// built on the form thread.
			return this.fileSender.RequestFileList(path, false);
		}
	
		/// <summary>
		/// ファイルリストを取得する
		/// </summary>
		/// <param name="serial">リクエスト固有の番号</param>
		/// <param name="fileListData"></param>
		private void OnFileListGet(int serial, PacketFileListData[] fileListData)
		{
			// Only listings requested by GetFileList are collected; other listings are left to the
			// public FileList event.
			if (!Que.Contains(serial)) return;

			HLObjectEntry[] res = new HLObjectEntry[fileListData.Length];
			for (int i = 0; i < fileListData.Length; i++)
			{
				// The same "fldr" test as in OnFileList decides between folder and file objects.
				if (fileListData[i].FileType.Equals("fldr"))
				{
					res[i] = new HLFolderItem(fileListData[i].FileName, fileListData[i].FileSize, fileListData[i].FileType, fileListData[i].FileCreator, this.app, this.scriptObject);
				}
				else
				{
					res[i] = new HLFileItem(fileListData[i].FileName, fileListData[i].FileSize, fileListData[i].FileType, fileListData[i].FileCreator, this.app, this.scriptObject);
				}
			}
			Que[serial] = res;
		}
	
		/// <summary>
		/// サーバーからインフォメーション情報をリクエストします
		/// この関数はスクリプトを待たせる関数です。
		/// </summary>
		/// <param name="path">ファイルのパス</param>
		/// <returns>ファイルのインフォメーション情報</returns>
		public HLFileInfo GetFileInfo(string path)
		{
			Monitor.Enter(this);
			try
			{
				int requestID;
				// A stored int is the failure marker; it ends the wait and null is returned.
				this.app.Eventchannel.FileInfo += new EventChannel.FileInfoEvent(OnFileInfoGet);
				// The sender receives an extra true argument here that RequestFileInfo below does
				// not pass.
				requestID = this.fileSender.RequestFileInfo(path, false, true);

				Que.Add(requestID, null);
				for (int i = 0; i < requestWaitTime; i++)
				{
					if (!Que.Contains(requestID)) break;

					if (Que[requestID] != null)
					{
						if (Que[requestID] is int) break;
						HLFileInfo res = (HLFileInfo)Que[requestID];
						this.app.Eventchannel.FileInfo -= new EventChannel.FileInfoEvent(OnFileInfoGet);
						Que.Remove(requestID);
						return res;
					}
					Thread.Sleep(SLEEPTIME);
				}
				this.app.Eventchannel.FileInfo -= new EventChannel.FileInfoEvent(OnFileInfoGet);
				Que.Remove(requestID);
				return null;
			}
			finally
			{
				Monitor.Exit(this);
			}
		}
	
		/// <summary>
		/// サーバーからインフォメーション情報をリクエストします
		/// </summary>
		/// <param name="path">ファイルのパス</param>
		/// <returns>リクエストの識別番号</returns>
		public int RequestFileInfo(string path)
		{
			// Calls the two-argument overload, unlike the blocking GetFileInfo; the reply comes
			// through the public FileInfo event.
			return this.fileSender.RequestFileInfo(path, false);
		}
	
		/// <summary>
		/// ファイルの情報を取得する
		/// </summary>
		/// <param name="serial">リクエスト固有の番号</param>
		/// <param name="fileI">ファイルの属性</param>
		private void OnFileInfoGet(int serial, FileAttribute fileI, string targetPath, Task task)
		{
			if (!Que.Contains(serial)) return;

			// Only the attribute fields are kept; targetPath and task are not stored in Que.
			Que[serial] = new HLFileInfo(fileI.FileName, fileI.Creator, fileI.Type, fileI.Comment, fileI.Size, fileI.CreatedTime, fileI.ModifiedTime);
		}
	
		/// <summary>
		/// ファイルの情報を変更します
		/// </summary>
		/// <param name="path">変更するファイルのパス</param>
		/// <param name="newName">変更後の名前</param>
		/// <param name="newComment">変更後の情報文字列</param>
		/// <returns>リクエストの識別番号</returns>
		public int ChangeFileInfo(string path, string newName, string newComment)
		{
			// The trailing false is passed to every file sender call in this class.
			return this.fileSender.RequestFileInfoChange(path, newName, newComment, false);
		}

		/// <summary>
		/// ファイルの情報を変更します
		/// </summary>
		/// <param name="path">変更するファイルのパス</param>
		/// <param name="newName">変更後の名前</param>
		/// <returns>リクエストの識別番号</returns>
		public int ChangeFileName(string path, string newName)
		{
			return this.fileSender.RequestFileNameChange(path, newName, false);
		}
	
		/// <summary>
		/// ファイルのパスを変更します
		/// </summary>
		/// <param name="oldPath">変更するファイルが存在するパス</param>
		/// <param name="newPath">変更後のパス</param>
		/// <returns>リクエストの識別番号</returns>
		public int MoveFile(string oldPath, string newPath)
		{
			return this.fileSender.RequestFileMove(oldPath, newPath, false);
		}
	
		/// <summary>
		/// ファイルのエイリアスを作成します
		/// </summary>
		/// <param name="source">エイリアスをとるファイルのパス</param>
		/// <param name="shortCutPath">エイリアスを作成するパス</param>
		/// <returns>リクエストの識別番号</returns>
		public int MakeShortCut(string source, string shortCutPath)
		{
			return this.fileSender.RequestFileMakeAlias(source, shortCutPath, false);
		}

		/// <summary>
		/// ファイルを削除します
		/// </summary>
		/// <param name="path">削除するファイルのパス</param>
		/// <returns>リクエストの識別番号</returns>
		public int DeleteFile(string path)
		{
			return this.fileSender.Delete(path, false);
		}

		/// <summary>
		/// 指定したパスにフォルダを作成します
		/// </summary>
		/// <param name="path">フォルダを作成するパス</param>
		/// <param name="folderName">作成するフォルダの名前</param>
		/// <returns>リクエストの識別番号</returns>
		public int CreateFolder(string path, string folderName)
		{
			string nPath = "";
			// A single colon denotes the root and also acts as the path separator. For example,
			// path ":" with folder "Logs" gives ":Logs", and path ":Files" gives ":Files:Logs"; a
			// path that already ends with a colon would produce a doubled separator.
			if (path.Equals(":"))
			{
				nPath = ":" + folderName;
			}
			else
			{
				nPath = path + ":" + folderName;
			}
			return this.fileSender.requestDirectoryCreate(nPath, false);
		}
	
		#endregion
		#region ────────ニュースSender

		/// <summary>
		/// フラットニュースを取得します
		/// この関数はスクリプトを待たせる関数です。
		/// </summary>
		/// <returns></returns>
		public string GetFlatNews()
		{
			// Same blocking pattern as GetUserList; timeout or a failed request returns an empty
			// string instead of null.
			Monitor.Enter(this);
			try
			{
				int requestID;
				this.app.Eventchannel.News += new EventChannel.NewsEvent(OnFlatNews);
				requestID = this.newsSender.RequestNews(this.ShowError);

				Que.Add(requestID, null);
				for (int i = 0; i < requestWaitTime; i++)
				{
					if (!Que.Contains(requestID)) break;

					if (Que[requestID] != null)
					{
						// The boxed-int failure marker ends the wait, and the code after the loop
						// returns string.Empty.
						if (Que[requestID] is int) break;
						string res = (string)Que[requestID];
						this.app.Eventchannel.News -= new EventChannel.NewsEvent(OnFlatNews);
						Que.Remove(requestID);
						return res;
					}
					Thread.Sleep(SLEEPTIME);
				}
				this.app.Eventchannel.News -= new EventChannel.NewsEvent(OnFlatNews);
				Que.Remove(requestID);
				return string.Empty;
			}
			finally
			{
				Monitor.Exit(this);
			}
		
		}

		/// <summary>
		/// フラットニュースを書き込む
		/// </summary>
		/// <param name="news">ニュース</param>
		/// <returns></returns>
		public int SendFlatNews(string news)
		{
			// Returns the request number, and the outcome is reported through TaskSucceeded or
			// TaskFailed.
			return this.newsSender.SendNews(news, this.ShowError);
		}

		/// <summary>
		/// フラットニュースを取得する
		/// </summary>
		private void OnFlatNews(int serial, string news)
		{
			if (!Que.Contains(serial)) return;

			// Any news string, even an empty one, counts as a reply because only null means
			// pending.
			Que[serial] = news;
		}

		/// <summary>
		/// サーバーにフラットニュースをリクエストします。
		/// </summary>
		/// <returns>リクエストの識別番号</returns>
		public int RequestNews()
		{
			// Non-blocking; the text arrives through the public News event with this request
			// number.
			return this.newsSender.RequestNews(this.ShowError);
		}

		#endregion
		#region ────────トラッカーSender

		/// <summary>
		/// Hotline形式のトラックサーバーから情報を得て、
		/// 配列で返す。
		/// </summary>
		/// <param name="address">アドレスとポートを:で区切って記入する。</param>
		/// <returns>Hotline形式のトラッカーの情報を配列で返す</returns>
		public TrackerData[] GetTrackerList(string address)
		{
			// A new Tracker is created for each call, and the call blocks for as long as ConnectTo
			// takes; it does not use requestWaitTime or the lock.
			Tracker tracker = new Tracker();
			return tracker.ConnectTo(address);
		}

		#endregion

		#endregion

		#region IDisposable メンバ
		/// <summary>
		/// スクリプトの終了が必要な後始末をする
		/// </summary>
		public void Dispose()
		{
			// すべてのイベントから登録解除する
			// App.Eventchannelにあるデリゲートの参照を消す
			this.app.Eventchannel.LoginSucceed -= new EventChannel.LoginSuccess(this.OnLoginSucceedInvoke);
			// Removal with a new delegate works because delegates built from the same method and
			// target compare equal; it mirrors every subscription made in AddHandler.
			this.app.Eventchannel.Disconnected -= new EventChannel.DisconnectedHandler(this.OnDisconnectedInvoke);
			this.app.Eventchannel.ConnectionFaile -= new EventChannel.ConnectionFailed(this.OnConnectionFailedInvoke);
			this.app.Eventchannel.Message -= new EventChannel.MessageEvent(this.OnMessageInvoke);
			this.app.Eventchannel.Chat -= new EventChannel.ChatEvent(this.OnChatInvoke);
			this.app.Eventchannel.AdminMessage -= new EventChannel.AdminMessageEvent(this.OnAdminMessageInvoke);
			this.app.Eventchannel.NewsPost -= new EventChannel.NewsPostEvent(this.OnNewsPostInvoke);
			this.app.Eventchannel.PrivateChatInvite -= new EventChannel.PrivateChatInviteEvent(this.OnPrivateChatInviteInvoke);
			this.app.Eventchannel.PrivateChat -= new EventChannel.PrivateChatEvent(this.OnPrivateChatInvoke);
			this.app.Eventchannel.Agreement -= new EventChannel.AgreementEvent(this.OnAgreementInvoke);
			this.app.Eventchannel.News -= new EventChannel.NewsEvent(this.OnNewsInvoke);
			this.app.Eventchannel.TNews -= new EventChannel.NewsEvent(this.OnTNewsInvoke);
			this.app.Eventchannel.UserList -= new EventChannel.UserListEvent(this.OnUserListInvoke);
			this.app.Eventchannel.UserInfo -= new EventChannel.UserInfoEvent(this.OnUserInfoInvoke);
			this.app.Eventchannel.FileList -= new EventChannel.FileListEvent(this.OnFileListInvoke);
			this.app.Eventchannel.FileInfo -= new EventChannel.FileInfoEvent(this.OnFileInfoInvoke);
			this.app.Eventchannel.TaskSucceeded -= new EventChannel.TaskEvent(this.OnTaskSucceededInvoke);
			this.app.Eventchannel.TaskFailed -= new EventChannel.TaskEvent(this.OnTaskFailedInvoke);
			this.app.Eventchannel.UserList -= new EventChannel.UserListEvent(this.OnGetUserListAsync);
			this.app.Eventchannel.UserLeave -= new EventChannel.UserLeaveEvent(this.OnUserLeaveAsync);
			this.app.Eventchannel.UserChange -= new EventChannel.UserChangeEvent(this.OnAddChangeUserAsync);
			// Dispose removes only the channel and App handlers; script subscribers to this
			// class's public events stay attached until ResetEvent runs.
			this.app.ConnectionStateChange -= new App.ConnectionChangeEvent(OnConnectionChanged);
		}

		/// <summary>
		/// すべてのイベント参照を消す
		/// </summary>
		internal void ResetEvent()
		{
			// Each public event is emptied in its own try, so one failure leaves the others to be
			// cleared.
			try
			{
				if (UserList != null)
				{
					foreach (UserListEvent d in UserList.GetInvocationList())
					{
						// Removing inside the loop is allowed because GetInvocationList returns a
						// separate array rather than the live list.
						UserList -= d;
					}
				}
			}
			catch(Exception){;}
			try
			{
				if (UserLeaved != null)
				{
					foreach (UserCountEvent d in UserLeaved.GetInvocationList())
					{
						try
						{
							UserLeaved -= d;
						}
						catch(Exception){;}
					}
				}
			}
			catch(Exception){;}
			try
			{
				if (UserInfo != null)
				{
					foreach (UserInfoEvent d in UserInfo.GetInvocationList())
					{
						try
						{
							UserInfo -= d;
						}
						catch(Exception){;}
					}
				}
			}
			catch(Exception){;}
			try
			{
				if (ThreadNews != null)
				{
					foreach (NewsEvent d in ThreadNews.GetInvocationList())
					{
						try
						{
							ThreadNews -= d;
						}
						catch(Exception){;}
					}
				}
			}
			catch(Exception){;}
			try
			{
				if (TaskSucceeded != null)
				{
					foreach (TaskEvent d in TaskSucceeded.GetInvocationList())
					{
						try
						{
							TaskSucceeded -= d;
						}
						catch(Exception){;}
					}
				}
			}
			catch(Exception){;}
			try
			{
				if (TaskFailed != null)
				{
					foreach (TaskEvent d in TaskFailed.GetInvocationList())
					{
						try
						{
							TaskFailed -= d;
						}
						catch(Exception){;}
					}
				}
			}
			catch(Exception){;}
			try
			{
				if (PrivateChatInvite != null)
				{
					foreach (PrivateChatInviteEvent d in PrivateChatInvite.GetInvocationList())
					{
						try
						{
							PrivateChatInvite -= d;
						}
						catch(Exception){;}
					}
				}
			}
			catch(Exception){;}
			try
			{
				if (PrivateChat != null)
				{
					foreach (PrivateChatEvent d in PrivateChat.GetInvocationList())
					{
						try
						{
							PrivateChat -= d;
						}
						catch(Exception){;}
					}
				}
			}
			catch(Exception){;}
			try
			{
				if (NewsPost != null)
				{
					foreach (NewsPostEvent d in NewsPost.GetInvocationList())
					{
						try
						{
							NewsPost -= d;
						}
						catch(Exception){;}
					}
				}
			}
			catch(Exception){;}
			try
			{
				if (News != null)
				{
					foreach (NewsEvent d in News.GetInvocationList())
					{
						try
						{
							News -= d;
						}
						catch(Exception){;}
					}
				}
			}
			catch(Exception){;}
			try
			{
				if (PrivateMessage != null)
				{
					foreach (MessageEvent d in PrivateMessage.GetInvocationList())
					{
						try
						{
							PrivateMessage -= d;
						}
						catch(Exception){;}
					}
				}
			}
			catch(Exception){;}
			try
			{
				if (LoginSucceed != null)
				{
					foreach (LoginSuccess d in LoginSucceed.GetInvocationList())
					{
						try
						{
							LoginSucceed -= d;
						}
						catch(Exception){;}
					}
				}
			}
			catch(Exception){;}
			try
			{
				if (FileList != null)
				{
					foreach (FileListEvent d in FileList.GetInvocationList())
					{
						try
						{
							FileList -= d;
						}
						catch(Exception){;}
					}
				}
			}
			catch(Exception){;}
			try
			{
				if (FileInfo != null)
				{
					foreach (FileInfoEvent d in FileInfo.GetInvocationList())
					{
						try
						{
							FileInfo -= d;
						}
						catch(Exception){;}
					}
				}
			}
			catch(Exception){;}
			try
			{
				if (Disconnected != null)
				{
					foreach (DisconnectedHandler d in Disconnected.GetInvocationList())
					{
						try
						{
							Disconnected -= d;
						}
						catch(Exception){;}
					}
				}
			}
			catch(Exception){;}
			try
			{
				if (ConnectFailed != null)
				{
					foreach (ConnectionFailed d in ConnectFailed.GetInvocationList())
					{
						try
						{
							ConnectFailed -= d;
						}
						catch(Exception){;}
					}
				}
			}
			catch(Exception){;}
			try
			{
				if (ConnectChange != null)
				{
					foreach (ConnectionStateChangedEvent d in ConnectChange.GetInvocationList())
					{
						try
						{
							ConnectChange -= d;
						}
						catch(Exception){;}
					}
				}
			}
			catch(Exception){;}
			try
			{
				if (Chat != null)
				{
					foreach (ChatEvent d in Chat.GetInvocationList())
					{
						try
						{
							Chat -= d;
						}
						catch(Exception){;}
					}
				}
			}
			catch(Exception){;}
			try
			{
				if (Agreement != null)
				{
					foreach (AgreementEvent d in Agreement.GetInvocationList())
					{
						try
						{
							Agreement -= d;
						}
						catch(Exception){;}
					}
				}
			}
			catch(Exception){;}
			try
			{
				if (AdminMessage != null)
				{
					foreach (AdminMessageEvent d in AdminMessage.GetInvocationList())
					{
						try
						{
							AdminMessage -= d;
						}
						catch(Exception){;}
					}
				}
			}
			catch(Exception){;}
			try
			{
				if (UserStateChanged != null)
				{
					foreach (UserChangeEvent d in UserStateChanged.GetInvocationList())
					{
						try
						{
							UserStateChanged -= d;
						}
						catch(Exception){;}
					}
				}
			}
			catch(Exception){;}
			try
			{
				if (UserIconChanged != null)
				{
					foreach (UserChangeEvent d in UserIconChanged.GetInvocationList())
					{
						try
						{
							UserIconChanged -= d;
						}
						catch(Exception){;}
					}
				}
			}
			catch(Exception){;}
			try
			{
				if (UserNameChanged != null)
				{
					foreach (UserChangeEvent d in UserNameChanged.GetInvocationList())
					{
						try
						{
							UserNameChanged -= d;
						}
						catch(Exception){;}
					}
				}
			}
			catch(Exception){;}
			// UserAdded is cleared last; after this method returns, none of the 24 public events
			// has any subscriber left.
			try
			{
				if (UserAdded != null)
				{
					foreach (UserCountEvent d in UserAdded.GetInvocationList())
					{
						try
						{
							UserAdded -= d;
						}
						catch(Exception){;}
					}
				}
			}
			catch(Exception){;}
		}
		#endregion




	}
 
}
