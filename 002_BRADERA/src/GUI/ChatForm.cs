/*
 * Main chat window: it builds the chat view, a user list, the input box, the toolbar and the
 * menus, and it routes the commands on them to the other forms of the program. Connecting runs on
 * a pool thread through connectDelegate and ConnectAsync. Results come back through app and
 * event-channel events, and the handlers marshal them onto the UI thread with BeginInvoke before
 * touching controls. Several paths share LogLastLength to append only the unsaved tail of the chat
 * text to the auto log. Layout is read from an XML file in Load and written back in Closing, which
 * also disconnects, disposes child forms and exits the application.
 */
using System;
using System.Drawing;
using System.Text;
using System.ComponentModel;
using System.Windows.Forms;
using System.IO;
using System.Diagnostics;
using System.Xml;

using BRADERA.PacketProcess;
using BRADERA.Win32API;
using BRADERA.Script;

namespace BRADERA.GUI
{
	/// <summary>
	/// メインチャットフォーム
	/// </summary>
	public class ChatForm : System.Windows.Forms.Form
	{	
		/// <summary>
		/// Same signature as ConnectAsync, so BeginInvoke can run the blocking connect on a
		/// thread-pool thread.
		/// </summary>
		private delegate void ConnectDelegate(string severAddress,string loginName,string password,string nickName,int icon);
		/// <summary>
		/// Parameter order is version then name, the reverse of the LoginSucceed event;
		/// OnLoginAsync swaps them when it builds the argument array.
		/// </summary>
		private delegate void LoginAsyncDelegate(int ServerVersion,string ServerName);

		private App app;
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.MenuItem menuItem2;
		private System.Windows.Forms.MenuItem menuItem3;
		private System.Windows.Forms.MenuItem SettingMenu;
		private System.Windows.Forms.MenuItem menuItem5;

		public System.Windows.Forms.ToolBar toolBar1;
		private System.Windows.Forms.Splitter splitter1;
		private System.Windows.Forms.Splitter UserListSplit;
		private System.Windows.Forms.ToolBarButton VUserListBtn;
		private AbstractUserList userList;
		public MainChatOutput ChatViewBox = null;
		private MainChatInput mainChatInput;
		private System.Windows.Forms.SaveFileDialog saveFileDialog1;
		private System.Windows.Forms.FontDialog fontDialog1;
		private System.Windows.Forms.MainMenu mainMenu1;
		public System.Windows.Forms.MenuItem Command;
		private System.Windows.Forms.ToolBarButton LoginBtn;
		private System.Windows.Forms.ToolBarButton DisConnectBtn;
		private System.Windows.Forms.ToolBarButton Separator1;
		private System.Windows.Forms.ToolBarButton NewsBtn;
		private System.Windows.Forms.ToolBarButton FileBth;
		private System.Windows.Forms.ToolBarButton TaskBtn;
		private System.Windows.Forms.ToolBarButton Separator2;
		private System.Windows.Forms.ImageList ToolImageList1;
		private System.Windows.Forms.ToolBarButton UserInfoBtn;
		private System.Windows.Forms.ToolBarButton KickBtn;
		private System.Windows.Forms.ToolBarButton PrivateChatBtn;
		private System.Windows.Forms.ToolBarButton PMBtn;
		private System.Windows.Forms.ToolBarButton Separator;
		private System.Windows.Forms.ToolBarButton OptionBtn;
		private System.Windows.Forms.MenuItem menuItem7;
		private System.Windows.Forms.MenuItem menuItem8;
		private System.Windows.Forms.MenuItem CopyMenu;
		private System.Windows.Forms.MenuItem SaveChatLogMenu;
		private System.Windows.Forms.MenuItem ChatViewOptionMenu;
		private System.Windows.Forms.MenuItem menuItem1;
		private System.Windows.Forms.MenuItem AccountCreateMenu;
		private System.Windows.Forms.MenuItem AccountOpenMenu;
		private System.Windows.Forms.MenuItem TrackerMenu;
		private System.Windows.Forms.MenuItem menuItem19;
		private System.Windows.Forms.MenuItem menuItem20;
		private System.Windows.Forms.MenuItem menuItem26;
		private System.Windows.Forms.MenuItem LoginMenu;
		private System.Windows.Forms.MenuItem NewsMenu;
		private System.Windows.Forms.MenuItem FileMenu;
		private System.Windows.Forms.MenuItem TaskMenu;
		private System.Windows.Forms.MenuItem UserMenu;
		private System.Windows.Forms.MenuItem MainPCMenu;
		private System.Windows.Forms.MenuItem MainPMMenu;
		private System.Windows.Forms.MenuItem MainUserInfoMenu;
		private System.Windows.Forms.MenuItem MainKickMenu;
		private System.Windows.Forms.MenuItem MainBANMenu;
		private System.Windows.Forms.MenuItem DisConnectMenu;
		private System.Windows.Forms.MenuItem QuitMenu;
		private System.Windows.Forms.MenuItem AboutMenu;
		private System.Windows.Forms.MenuItem BookmarkMenu;
		private System.Windows.Forms.MenuItem AddBookmarkMenu;
		private System.Windows.Forms.MenuItem bookmarkS2Menu;
		private System.Windows.Forms.MenuItem ReloadBookmarkMenu;
		private System.Windows.Forms.MenuItem EditBookmarkMenu;
		private System.Windows.Forms.ToolBarButton TrackerBtn;
		private System.Windows.Forms.MenuItem StartLogViwerMenu;
		private System.Windows.Forms.MenuItem menuItem10;
		private System.Windows.Forms.MenuItem menuItem11;
		private System.Windows.Forms.HelpProvider helpProvider1;
		private System.Windows.Forms.MenuItem HelpMenu;
		private System.Windows.Forms.MenuItem menuItem15;
		private System.Windows.Forms.ToolBarButton Separator3;
		private System.Windows.Forms.ToolBarButton LogBrowserBtn;
		private System.Windows.Forms.ToolBarButton Separator4;
		private System.Windows.Forms.MenuItem NewBelremexCheckMenu;
		private System.Windows.Forms.MenuItem QuickSettingMenu;
		private System.Windows.Forms.MenuItem menuItem9;
		private System.Windows.Forms.MenuItem menuItem18;
		private System.Windows.Forms.MenuItem UserStateCheckMenu;
		private System.Windows.Forms.MenuItem InputTimeCheckMenu;
		private System.Windows.Forms.MenuItem QueCheckMenu;
		private System.Windows.Forms.MenuItem PQueCheckMenu;
		private System.Windows.Forms.MenuItem SoundMenuCheck;
		private System.Windows.Forms.MenuItem FlashTackCheckMenu;
		private System.Windows.Forms.MenuItem KeywordCheckMenu;
		private System.Windows.Forms.ContextMenu KickBtnMenu;
		private System.Windows.Forms.MenuItem BtnBANMenu;
		private System.Windows.Forms.MenuItem ClearChatMenu;
		private System.Windows.Forms.MenuItem CreateScriptMenu;
		private System.Windows.Forms.ContextMenu NewsBtnMenu;
		private System.Windows.Forms.MenuItem FlatNewsMenu;
		private System.Windows.Forms.MenuItem ThreadNewsMenu;
		private System.Windows.Forms.MenuItem menuItem16;
		private System.Windows.Forms.MenuItem CreateVBMenu;
		private System.Windows.Forms.MenuItem CreateJScriptMenu;
		private System.Windows.Forms.MenuItem mnuScriptConfig;
		private System.Windows.Forms.MenuItem mnuScript;
		private System.Windows.Forms.MenuItem menuItem14;
		/// <summary>
		/// Separate user-list window created in the constructor; its visibility is written by
		/// ConfigSave, its bounds by WindowPositionSetting, and it is disposed in Closing.
		/// </summary>
		private TestODUserList SubUserWindow = null;
		private ConnectDelegate connectDelegate = null;
		private LoginAsyncDelegate loginAsync = null;
		private CommandInfo commandInfo = null;
		private GeneralEventHandler generalEventHandler = null;
		private BRADERA.WEB.BELREMEXWebTimer webTimer;
		/// <summary>
		/// Starts at 123, below 150, so until a login reports a version NewsMenu_Click opens only
		/// the flat news form.
		/// </summary>
		private int ServerVersion = 123;

		private NewsForm newsForm = null;
		private TNewsForm tNewsForm = null;
		private FileListForm defalutFileListForm = null;
		private ScriptSettingForm scriptSettingForm = null;

		/// <summary>
		/// True when the last Resize left the form minimized, so the next Resize can tell that it
		/// is a restore.
		/// </summary>
		private bool minimized = false;
		/// <summary>
		/// Character offset in ChatViewBox.Text up to which text has already gone to the auto log.
		/// Example: text of 500 chars with offset 200 saves Substring(200, 300); closing and the
		/// log browser then set it to 500, while disconnect and clear reset it to 0.
		/// </summary>
		private int LogLastLength = 0;
		// 終了処理中 (Application.Exit raises Closing again for this form)
		private bool exiting = false;
		
		/// <summary>
		/// Creates the flat news form on first use or after the user closed (disposed) it; it does
		/// not show it, so callers call Show.
		/// </summary>
		private NewsForm Newsform
		{
			get
			{
				if(newsForm == null || newsForm.IsDisposed)
				{
					newsForm = new NewsForm(app);
					return newsForm;
				}
				else
				{
					return newsForm;
				}
			}
		}

		/// <summary>
		/// Same lazy re-creation as Newsform, for the thread news form.
		/// </summary>
		private TNewsForm TnewsForm
		{
			get
			{
				if(tNewsForm == null || tNewsForm.IsDisposed)
				{
					tNewsForm = new TNewsForm(app);
					return tNewsForm;					
				}
				else
				{
					return tNewsForm;
				}
			}
		}

		/// <summary>
		/// Unlike the news getters, the create path loads config and shows the form at once, keyed
		/// by the same ":" that the handlers look up in FileListForm.OpenForms.
		/// </summary>
		private FileListForm DefaultFileListForm
		{
			get
			{
				if(defalutFileListForm == null || defalutFileListForm.IsDisposed)
				{
					FileListForm fileListForm = new FileListForm(":",app);
					fileListForm.LoadConfig();
					fileListForm.Show();

					defalutFileListForm = fileListForm;
					return fileListForm;
				}
				else
				{
					return defalutFileListForm;
				}
			}
		}

		/// <summary>
		/// Creates and shows the script settings form when none is alive; otherwise returns the
		/// existing one unchanged.
		/// </summary>
		private ScriptSettingForm ScriptSettingForm
		{
			get
			{
				if(scriptSettingForm == null || scriptSettingForm.IsDisposed)
				{
					ScriptSettingForm settingForm = new ScriptSettingForm(app);
					settingForm.Show();
					scriptSettingForm = settingForm;
					return settingForm;
				}
				else
				{
					return scriptSettingForm;
				}
			}
		}

		/// <summary>
		/// MainChatWindowを初期化する
		/// </summary>
		public ChatForm(App app,CommandInfo commandInfo)
		{
			// Must run first: the lines below use toolBar1, UserListSplit, splitter1 and the
			// Command menu items created there.
			InitializeComponent();
			//Appの初期化を行う
			this.app = app;
			// Registers this form on app before any of the components below are constructed with
			// app.
			app.MainForm = this;
			
			this.commandInfo = commandInfo;
			
			//チャットビューボックスの初期化を行う
			ChatViewBox = new MainChatOutput(app);
						
			// Wraps ConnectAsync so ProcessCommandLine and BookmarkMenu_Click can start a
			// connection without blocking the UI thread.
			connectDelegate = new ConnectDelegate(ConnectAsync);

			webTimer = new BRADERA.WEB.BELREMEXWebTimer(app,this);

			// Nickname and icon changes both go to OnNickNameChanged, which sends both current
			// values together.
			this.app.Setting.OnNickNameChange += new BRADERA.DOC.SettingManager.SettingChangeEvent(OnNickNameChanged);
			this.app.Setting.OnIconChange += new BRADERA.DOC.SettingManager.SettingChangeEvent(OnNickNameChanged);
			
			// OnLoginAsync only forwards through BeginInvoke, so OnLogin always updates the title
			// and settings on the UI thread.
			app.Eventchannel.LoginSucceed += new EventChannel.LoginSuccess(OnLoginAsync);
			loginAsync = new LoginAsyncDelegate(OnLogin);

			// Connection up/down toggles the commands and title through ConnectedState.
			app.ConnectionStateChange += new App.ConnectionChangeEvent(OnConnectionState);
			
			// Connection failures print a message in the chat view through OnSocketFailed.
			app.Eventchannel.ConnectionFaile += new BRADERA.PacketProcess.EventChannel.ConnectionFailed(OnSocketFailed);


			generalEventHandler = new GeneralEventHandler(this,this.app);
			// Static system event; OnOSShutDown runs the same closing steps as closing the window.
			Microsoft.Win32.SystemEvents.SessionEnding += new Microsoft.Win32.SessionEndingEventHandler(OnOSShutDown);
			
			//メニューのブックマーク項目を初期化
			CreateBookmarkMenu();

			//ユーザーリストウィンドウを作成
			SubUserWindow = new TestODUserList(this.app);
			
			// Picks one of two user-list implementations by setting; the rest of the form uses it
			// only through AbstractUserList.
			if(app.Setting.ODUserListEnableCheck)
			{
				userList = new UserListBox(ChatViewBox,app,this);
			}
			else
			{
				userList = new UserListView(ChatViewBox,app,this);
			}
			
			//ユーザー入力ボックスの初期化を行う。
			mainChatInput = new MainChatInput(this,app);
			
			// WinForms docks later-added controls first, so the toolbar, input box and its
			// splitter added below claim their edges before the user list and the chat view added
			// earlier take the remaining space.
			mainChatInput.Dock = DockStyle.Bottom;
			
			base.Controls.AddRange(new Control[]{ChatViewBox,UserListSplit});
			// The user list inserts its own controls here, between the chat view group and the
			// bottom controls, so it keeps its place in the docking order.
			userList.AddControl(this);

			base.Controls.AddRange(new Control[]{splitter1,mainChatInput,toolBar1});

			// Starts disconnected: connection-only buttons and menus are disabled, chat input is
			// off and the title shows the not-connected text.
			ConnectedState(false);

			Splasher.Status = "Initializing Application... OK.";
			Splasher.Status = "Loading Scripts...";
			
			// Scripts run last, after every handler above is wired.
			app.ScriptBootMgr.RunScript();
		}

		/// <summary>
		/// Runs on a pool thread. Any exception from app.Connect is discarded, so the caller never
		/// learns of a failure from this method; the visible failure message comes only from the
		/// ConnectionFaile handler.
		/// </summary>
		private void ConnectAsync(string severAddress,string loginName,string password,string nickName,int icon)
		{
			try
			{
				app.Connect(severAddress,loginName,password,nickName,icon);
			}
			catch( Exception ){}
		}

		///<summary>
		///最小化されていなければ所有フォームとして追加する
		///</summary>
		public void AddOwned(Form form)
		{
			// While minimized the form is not made owner of the given form; it is only added when
			// the window is visible.
			if(WindowState == FormWindowState.Minimized)
			{
				return;
			}
			base.AddOwnedForm(form);
		}		

		/// <summary>
		/// LoadConfig runs first so the layout is restored before any connection output appears.
		/// </summary>
		private void ChatForm_Load(object sender, System.EventArgs e)
		{
			LoadConfig();
			// A connection started from the command line suppresses auto-reconnect, so at most one
			// startup connection is attempted.
			bool isAccountConnect = ProcessCommandLine();
			if(!isAccountConnect)
			{
				AutoReconnect();
			}
			// The startup version check is told whether a command-line connection was started.
			if(app.Setting.NewBelremexStartUpCheck)
			{
				//バージョンチェック
				webTimer.Check(isAccountConnect,10);
			}
			if(app.Setting.NewBelremexTimerCheck)
			{
				//定期的にバージョンチェック
				webTimer.Start(app.Setting.KeywordCheckTime);
			}

			app.Eventchannel.OnBelremexLoad();			

			this.Activate();						

			// The splash screen stays up until all of Load has finished.
			Splasher.Close();	
		}

		///<summary>
		///オートリコネクトの処理
		///</summary>
		private void AutoReconnect()
		{
			//オートリコネクトの処理
			if(app.Setting.AutoReConnectCheck)
			{
				// Any failure while loading the saved login or connecting is ignored, so startup
				// continues disconnected.
				try
				{
					AutoReConnect reconnect = new AutoReConnect(app);
					reconnect.LoadAndConnnect(this);
				}
				catch(Exception){}
			}
		}
		
		///<summary>
		///初期化時にパラメータからの指定があれば処理
		///</summary>
		private bool ProcessCommandLine()
		{
			// Returns true only when a connection was started. A bookmark file takes precedence
			// over an address; with neither, or with no commandInfo, it returns false and Load
			// tries auto-reconnect.
			if(commandInfo != null)
			{
				// The encoding override applies even when no connection is requested.
				if(commandInfo.Enc != "")
				{
					BRADERA.DOC.SettingManager.EncodeName = commandInfo.Enc;
				}
				string address = "";
				string loginName = "";
				string password = "";
				string nickName = (string)app.Setting.NickName.Clone();
				int nickIcon = app.Setting.UserIcon;
					
				if(commandInfo.BoolmarkFileName != "")
				{
					//
					//ブックマークの処理
					//
					BRADERA.DOC.BookmarkFile bookMarkFile = new BRADERA.DOC.BookmarkFile(app);
					bookMarkFile.LoadBookMark(commandInfo.BoolmarkFileName,out loginName,out password ,out address);
					
					// Handlers receive every login value by ref and may rewrite them; the message
					// below and the connection use the rewritten values.
					app.Eventchannel.OnBeforLogin(ref address,ref loginName,ref password,ref nickName,ref nickIcon);
					
					ChatViewBox.SelectionColor = Color.FromArgb((int)app.Setting.UserLoginColor);
					ChatViewBox.AppendText("\r\n<<" + address);
					ChatViewBox.AppendText("へ接続しています...>>");

					AsyncCallback callback = new AsyncCallback(CallBack);
					// Returns at once; the connect runs on a pool thread and CallBack does nothing
					// with the result.
					connectDelegate.BeginInvoke(address,loginName,password,nickName,nickIcon,callback,null);
					return true;
				}
				else if(commandInfo.Address != "")
				{
					//
					//コマンドパラメータからの取得
					//
					address = commandInfo.Address;
					loginName = commandInfo.Login;
					password = commandInfo.Pass;

					app.Eventchannel.OnBeforLogin(ref address,ref loginName,ref password,ref nickName,ref nickIcon);
					
					ChatViewBox.SelectionColor = Color.FromArgb((int)app.Setting.UserLoginColor);
					ChatViewBox.AppendText("\r\n<<" + address);
					ChatViewBox.AppendText("へ接続しています...>>");

					AsyncCallback callback = new AsyncCallback(CallBack);
					connectDelegate.BeginInvoke(address,loginName,password,nickName,nickIcon,callback,null);
					return true;
				}
			}
			return false;
		}

		///<summary>
		///アクティブになったときにタスクバーの点滅を止める
		///</summary>
		private void ChatForm_Activated(object sender, System.EventArgs e)
		{
			// Stops the taskbar flash as soon as the user brings the window forward.
			FLASHWINDOWEX.StopFlash(this.Handle);
		}

		///<summary>
		///Chat Window サイズ変更時のイベント
		///</summary>
		private void ChatForm_Resize(object sender, System.EventArgs e)
		{
			// On the first Resize after a minimize, shows the selection and moves the caret to the
			// end so the view is at the newest text again.
			if(minimized == true)
			{
				//最小化状態から通常に戻ったら常にカレット位置を再調整する
				ChatViewBox.HideSelection = false;
				ChatViewBox.Select(ChatViewBox.Text.Length,0);
			}
			
			if(this.WindowState == FormWindowState.Minimized)
			{
				minimized = true;
			}
			else
			{
				minimized = false;
			}		
		}

		/// <summary>
		/// 終了時にログを出力する
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void ChatForm_Closing(object sender, System.ComponentModel.CancelEventArgs e)
		{
			// Application.Exit at the end raises Closing again for this form. Mono's Exit does not
			// guard against that, so without this the handler recursed until the stack ran out.
			if(exiting)
			{
				return;
			}
			// Set before the closing event is raised so the nested Closing from Application.Exit
			// returns at once.
			exiting = true;
			bool closeFlag = false;

			// Handlers can set closeFlag to true to cancel closing.
			app.Eventchannel.OnBelremexClosing(ref closeFlag);
			e.Cancel = closeFlag;
			if(closeFlag)
			{
				// Cleared on cancel so a later close attempt runs the whole sequence again.
				exiting = false;
				return;
			}
			// A minimized window reports an off-screen location, so it is restored to Normal
			// before ConfigSave records Location and Size; a maximized one keeps its state.
			if(this.WindowState != FormWindowState.Maximized)
			{
				//最大化されていない場合は通常サイズに戻して保存
				this.WindowState = FormWindowState.Normal;
			}
			this.ConfigSave();
			
			// Saves only if auto log is on, the view has text and the title is not the
			// disconnected one, so text already saved by ConnectedState(false) is not written
			// twice.
			if(app.Setting.SaveChatLogCheck == true && ChatViewBox.Text.Equals("") == false && this.Text.Equals("接続してません - BELREMEX") == false)
			{
				//ログの保存処理を実行する(Setting.SaveChatLogCheckがtrueの場合のみ)
				BRADERA.DOC.AutoLogSave logSave = new BRADERA.DOC.AutoLogSave(app);
				logSave.SaveChatLog(ChatViewBox.Text.Substring(LogLastLength,ChatViewBox.Text.Length - LogLastLength),app.loginInfo.ServerName);
				LogLastLength = ChatViewBox.Text.Length;
			}

			// The transfer form is told the connection is gone before the actual disconnect.
			app.FiletransferForm.OnConnectionChanged(false);
			app.Disconnect();
			
			// Child form disposal errors are swallowed so the exit steps below still run.
			try
			{
				//子要素(サブフォーム)の開放
				SubUserWindow.Dispose();
				app.FiletransferForm.Dispose();
				if(tNewsForm != null && !tNewsForm.IsDisposed)
				{
					tNewsForm.Dispose();
				}
				if(newsForm != null && !newsForm.IsDisposed)
				{
					newsForm.Dispose();
				}				
			}
			catch(Exception){}
			
			App.KillAllThread();
			Application.Exit();
		}
		
		private void ChatForm_Closed(object sender, System.EventArgs e)
		{			
		}
		
		/// <summary>
		/// Packs the event arguments in the order LoginAsyncDelegate expects and queues OnLogin on
		/// the UI thread; errors such as a missing window handle are ignored.
		/// </summary>
		private void OnLoginAsync(string ServerName,int serverVersion)
		{
			try
			{
				base.BeginInvoke(loginAsync,new object[]{serverVersion,ServerName});
			}
			catch(Exception){}
		}

		private void OnLogin(int serverVersion,string ServerName)
		{
			// An empty server name puts the address in the title and leaves loginInfo.ServerName
			// unchanged.
			if(ServerName.Equals(""))
			{
				this.Text = app.loginInfo.Address + " - BELREMEX";
			}
			else
			{
				this.Text = ServerName + " - BELREMEX";
				app.loginInfo.ServerName = ServerName;
			}

			// Stored both here, for NewsMenu_Click, and in loginInfo.
			ServerVersion = serverVersion;
			app.loginInfo.ServerVersion = serverVersion;

			if(app.Setting.PlayLoginSound)
			{
				//WAVファイルを非同期で再生する
				PLAYSOUND.PlayAsync(Application.StartupPath + "\\Sound\\MyLogin.wav");
			}

			if(app.Setting.FileListSaveCheck)
			{
				app.FiletransferForm.LoadFTList();
			}

			// Saves the login only after success, so auto-reconnect replays a login that is known
			// to work.
			if(app.Setting.AutoReConnectCheck)
			{
				AutoReConnect reconnect = new AutoReConnect(app);
				reconnect.Save(app.loginInfo);
			}
		}
		
		private void toolBar1_ButtonClick(object sender, System.Windows.Forms.ToolBarButtonClickEventArgs e)
		{
			// Dispatch by button position, which must match the AddRange order in
			// InitializeComponent; the separators at 2, 6, 12, 14 and 16 have no case.
			switch(toolBar1.Buttons.IndexOf(e.Button))
			{
				case 0: // Login button.
					LoginForm loginForm = new LoginForm(app);
					loginForm.ShowDialog();
					break;
				
				case 1: // Disconnect button.
					DisConnectMenu_Click(this,EventArgs.Empty);
					break;
				
				case 3: // News button.
					NewsMenu_Click(this,EventArgs.Empty);
					break;
				
				case 4: // File list button.
					// Same flow as FileMenu_Click, except that a new non-singleton form here is
					// shown without LoadConfig.
					if(FileListForm.OpenForms.Contains(":") == false )
					{
						if(app.Setting.FileListSingletonCheck == false)
						{
							FileListForm form = new FileListForm(":",app);
							form.Show();
						}
						else
						{
							FileListForm form = DefaultFileListForm;
							form.Show();
							form.Activate();
						}
					}
					else
					{
						// Activation of an existing list form is best effort; errors are ignored.
						try
						{
							((FileListForm)FileListForm.OpenForms[":"]).Activate();
						}
						catch( Exception){}
					}
					break;		

				case 5: // File task button.
					app.FiletransferForm.Show();
					app.FiletransferForm.Activate();
					break;		

				case 7:	 // User List On/Off button.
					// The toggle button's pushed state decides visibility; ConfigSave stores the
					// same state as UserList.
					if(toolBar1.Buttons[7].Pushed)
					{
						UserListSplit.Visible = true;
						userList.Visible = true;
					}
					else
					{
						UserListSplit.Visible = false;
						userList.Visible = false;
					}
					break;
				
				case 8: // Private chat button.
					userList.StartPrivateChat();
					break;

				case 9: // PM button.
					userList.PMSend();
					break;

				case 10: // User info button.
					userList.RequestUserInfo();
					break;

				case 11: // kick button.
					userList.KickUser();
					break;

				case 13: // Tracker button.
					TrackerMenu_Click(this,EventArgs.Empty);
					break;

				case 15: // Log browser button.
					menuItem10_Click(this,EventArgs.Empty);
					break;

				case 17: // Option button.
					SettingForm settingForm = new SettingForm(app);
					settingForm.ShowDialog();

					break;
			}
		}

		/// <summary>
		/// 各ボタンやメニューの有効化/無効化
		/// </summary>
		/// <param name="state"></param>
		private void ConnectedState(bool state)
		{
			// Toolbar 1, 3, 4 are disconnect, news and file list; the Command items 3, 4, 7, 9 are
			// news, file, the account submenu and logout.
			toolBar1.Buttons[1].Enabled = state;
			toolBar1.Buttons[3].Enabled = state;
			toolBar1.Buttons[4].Enabled = state;
			
			Command.MenuItems[9].Enabled = state;
			Command.MenuItems[7].Enabled = state;
			Command.MenuItems[3].Enabled = state;
			Command.MenuItems[4].Enabled = state;

			// Disconnect only: the per-user buttons 8–11 and UserMenu (Command index 6) are only
			// turned off by this method, never on.
			if(!state)
			{
				toolBar1.Buttons[8].Enabled = state;	// Private chat buttons
				toolBar1.Buttons[9].Enabled = state;	// PM buttons
				toolBar1.Buttons[10].Enabled = state;	// User Infomation buttons
				toolBar1.Buttons[11].Enabled = state;	// Kick buttons
				
				// On disconnect, the unsaved tail is logged and the offset reset to 0, because the
				// next connect clears the view.
				if(app.Setting.SaveChatLogCheck == true && ChatViewBox.Text.Equals("") == false && this.Text.Equals("接続してません - BELREMEX") == false)
				{
					//ログの保存処理を実行する(Setting.SaveChatLogCheckがtrueの場合のみ)
					BRADERA.DOC.AutoLogSave logSave = new BRADERA.DOC.AutoLogSave(app);
					logSave.SaveChatLog(ChatViewBox.Text.Substring(LogLastLength,ChatViewBox.Text.Length - LogLastLength),app.loginInfo.ServerName);				
					LogLastLength = 0;
				}
				Command.MenuItems[6].Enabled = state;
				// Set after the save check so the check still sees the connected title.
				this.Text = "接続してません - BELREMEX";				
			}
			else
			{
				// Each new connection starts with an empty view, which matches LogLastLength being
				// 0 after a disconnect.
				ChatViewBox.Text = "";
			}

			mainChatInput.ChatInputBox.Enabled = state;
		}

		private void OnConnectionState(bool isConnection)
		{
			// Errors while updating controls are swallowed so the event source is not affected.
			try
			{
				ConnectedState(isConnection);
			}
			catch(Exception){}
		}

		//接続失敗時
		private void OnSocketFailed(string address)
		{
			try
			{
				// Raised on the connecting thread: the chat view is written on the UI thread (Mono
				// crashed when the two threads drew the view at once).
				if(InvokeRequired)
				{
					BeginInvoke(new EventChannel.ConnectionFailed(OnSocketFailed),new object[]{address});
					return;
				}
				ChatViewBox.SelectionColor = Color.FromArgb((int)app.Setting.UserLogOutColor);
				ChatViewBox.AppendText("\r\n<<" + address);
				ChatViewBox.AppendText(" への接続は失敗しました。>>");
			}
			catch(Exception){}
		}

		/// <summary>
		/// Sends both the nickname and the icon, whichever of the two changed.
		/// </summary>
		private void OnNickNameChanged()
		{
			app.UserSender.SendUserChange(app.Setting.NickName,app.Setting.UserIcon);
		}
		
		/// <summary>
		/// Runs the closing handler directly with a fresh CancelEventArgs; its Cancel value is not
		/// checked, and Application.Exit follows either way.
		/// </summary>
		public void OnOSShutDown(Object Sender,Microsoft.Win32.SessionEndingEventArgs args)
		{
			ChatForm_Closing(this,new CancelEventArgs());
			Application.Exit();
		}


		private void AccountOpenMenu_Click(object sender, System.EventArgs e)
		{
			OpenAccountForm openAccount = new OpenAccountForm(app);
			openAccount.Show();
		}

		public void AccountCreateMenu_Click(object sender, System.EventArgs e)
		{
			// Public entry point; returns without effect while the menu item is disabled.
			if(AccountCreateMenu.Enabled == false)
			{
				return;
			}
			AccountTableForm accountTable = new AccountTableForm(app);
			accountTable.Show();
		}

		/// <summary>
		/// トラッカシート起動
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void TrackerMenu_Click(object sender, System.EventArgs e)
		{
			TrackerFormParent form = new TrackerFormParent(app);
			form.Show();
		}
		
		/// <summary>
		/// ログインダイアログを表示
		/// </summary>
		public void LoginMenu_Click(object sender, System.EventArgs e)
		{
			LoginForm loginForm = new LoginForm(app);
			loginForm.ShowDialog();
		}
		
		/// <summary>
		/// ニュースを表示
		/// </summary>
		public void NewsMenu_Click(object sender, System.EventArgs e)
		{
			// Public entry point; returns without effect while the menu item is disabled, which
			// ConnectedState controls.
			if(NewsMenu.Enabled == false)
			{
				return;
			}
			
			// Below 150 flat news, 150–185 thread news, above 185 per NewsBtnOpe. Example: version
			// 190 with NewsBtnOpe 2 opens flat news first, then thread news.
			if(ServerVersion < 150)
			{
				ShowFlatNews();
			}
			else if(ServerVersion <= 185)
			{
				ShowTNews();
			}
			else if(ServerVersion > 185)
			{
				// 0 = TNEWS 1 = FLATNEWS 2  = ALL
				if(app.Setting.NewsBtnOpe == 0)
				{
					ShowTNews();
				}
				else if(app.Setting.NewsBtnOpe == 1)
				{
					ShowFlatNews();
				}
				else
				{
					ShowFlatNews();
					ShowTNews();
				}
			}
		}

		/// <summary>
		/// Shows the form before requesting news, the reverse of FlatNewsMenu_Click.
		/// </summary>
		private void ShowFlatNews()
		{
			NewsForm form = Newsform;
			form.Show();	
			form.RequestNews();
			form.Activate();
		}

		private void ShowTNews()
		{
			TNewsForm form = TnewsForm;
			form.Show();	
			form.LoadNews();
			form.Activate();
		}

		/// <summary>
		/// ファイルリストを開く
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		public void FileMenu_Click(object sender, System.EventArgs e)
		{
			// Public entry point; returns without effect while the menu item is disabled.
			if(FileMenu.Enabled == false)
			{
				return;
			}
			// A list keyed ":" already open is only activated; otherwise the singleton setting
			// decides between a new form and the reused DefaultFileListForm.
			if(FileListForm.OpenForms.Contains(":") == false )
			{
				if(app.Setting.FileListSingletonCheck == false)
				{
					FileListForm form = new FileListForm(":",app);
					form.LoadConfig();
					form.Show();
				}
				else
				{
					FileListForm form = DefaultFileListForm;
					form.Show();
					form.Activate();
				}
			}
			else
			{
				try
				{
					((FileListForm)FileListForm.OpenForms[":"]).Activate();
				}
				catch( Exception){}
			}
		}

		private void DisConnectMenu_Click(object sender, System.EventArgs e)
		{
			// With the confirmation setting on, Cancel leaves the connection as it is.
			if(app.Setting.LogOutDialogCheck)
			{
				DialogResult result = MessageBox.Show("サーバーから切断しますか？","確認",MessageBoxButtons.OKCancel,MessageBoxIcon.Question);
			
				if(result == DialogResult.OK)
				{
					app.Disconnect();
				}
			}
			else
			{
				app.Disconnect();
				return;
			}
		}

		/// <summary>
		/// ウィンドウを閉じる(無条件)
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		public void QuitMenu_Click(object sender, System.EventArgs e)
		{
			// Triggers ChatForm_Closing, where a closing handler can still cancel.
			Close();
		}
		
		private void MainPCMenu_Click(object sender, System.EventArgs e)
		{
			userList.StartPrivateChat();
		}

		private void MainPMMenu_Click(object sender, System.EventArgs e)
		{
			userList.PMSend();
		}	
		private void MainUserInfoMenu_Click(object sender, System.EventArgs e)
		{
			userList.RequestUserInfo();
		}
	
		private void MainKickMenu_Click(object sender, System.EventArgs e)
		{
			userList.KickUser();
		}
	
		private void MainBANMenu_Click(object sender, System.EventArgs e)
		{
			userList.BANUser();
		}
		/// <summary>
		/// Appends one item per bookmark name after the fixed items; each item's Text is the name
		/// BookmarkMenu_Click loads. A null name list adds nothing.
		/// </summary>
		private void CreateBookmarkMenu()
		{
			BRADERA.DOC.BookmarkFile bookMarkFile = new BRADERA.DOC.BookmarkFile(app);
			
			string[] bookmarkNames = bookMarkFile.LoadAllBookMarkNames();
			
			if(bookmarkNames != null)
			{
				MenuItem[] bookmarkItems = new MenuItem[bookmarkNames.Length];
				
				for(int count = 0;count < bookmarkNames.Length;count++)
				{
					bookmarkItems[count] = new MenuItem(bookmarkNames[count],new EventHandler(BookmarkMenu_Click));
				}

				BookmarkMenu.MenuItems.AddRange(bookmarkItems);			
			}
		}

		private void BookmarkMenu_Click(object sender, System.EventArgs e)
		{
			string address;
			string loginName;
			string password;
			string nickName = (string)app.Setting.NickName.Clone();
			int nickIcon = app.Setting.UserIcon;

			BRADERA.DOC.BookmarkFile bookMarkFile = new BRADERA.DOC.BookmarkFile(app);
			// The clicked item's Text is the bookmark name, as set in CreateBookmarkMenu.
			bookMarkFile.LoadBookMark(((MenuItem)sender).Text,out loginName,out password,out address);
			
			//イベントチャネルにて各パラメータチェック
			//ログインイベント発生
			app.Disconnect();
			
			app.Eventchannel.OnBeforLogin(ref address,ref loginName,ref password,ref nickName,ref nickIcon);
			AsyncCallback callback = new AsyncCallback(CallBack);
			
			connectDelegate.BeginInvoke(address,loginName,password,nickName,nickIcon,callback,null);
		}

		private void CallBack(IAsyncResult ar)
		{
		}

		/// <summary>
		/// ブックマークを追加
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void AddBookmarkMenu_Click(object sender, System.EventArgs e)
		{
			// The dialog is prefilled with the current login and the server name as file name; the
			// menu is reloaded after it closes.
			SaveBookmarkForm form = new SaveBookmarkForm(app.loginInfo.Address,app.loginInfo.LoginName,app.loginInfo.Password,app);
			
			form.FileNameBox.Text = app.loginInfo.ServerName;
			form.ShowDialog();

			//ブックマークをリロード
			ReloadBookmarkMenu_Click(this,EventArgs.Empty);
		}

		/// <summary>
		/// ブックマークを再読み込み
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		public void ReloadBookmarkMenu_Click(object sender, System.EventArgs e)
		{
			//お気に入りのメニューが選択された場合、まずその子をクリア
			BookmarkMenu.Enabled = false;

			// Rebuilds from scratch: the four fixed items are re-added in their original order,
			// then the bookmarks, with the menu disabled during the rebuild.
			BookmarkMenu.MenuItems.Clear();

			BookmarkMenu.MenuItems.Add(AddBookmarkMenu);			
			BookmarkMenu.MenuItems.Add(EditBookmarkMenu);
			BookmarkMenu.MenuItems.Add(ReloadBookmarkMenu);
			BookmarkMenu.MenuItems.Add(bookmarkS2Menu);	

			CreateBookmarkMenu();			
			BookmarkMenu.Enabled = true;
		}

		/// <summary>
		/// ブックマークを編集
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void EditBookmarkMenu_Click(object sender, System.EventArgs e)
		{
			EditBookmarkForm form = new EditBookmarkForm(app);
			form.Show();
		}

		/// <summary>
		/// ファイルタスクを表示
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		public void TaskMenu_Click(object  sender, System.EventArgs e)
		{
			// Public entry point; returns without effect while the menu item is disabled.
			if(TaskMenu.Enabled == false)
			{
				return;
			}
			app.FiletransferForm.Show();	
			app.FiletransferForm.Activate();
		}	

		/// <summary>
		/// バージョン情報表示
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void AboutMenu_Click(object sender, System.EventArgs e)
		{
			VersionForm version = new VersionForm(app);
			version.ShowDialog();
		}	

		/// <summary>
		/// ユーザーリストを表示
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		public void menuItem2_Click(object sender, System.EventArgs e)
		{
			SubUserWindow.Show();
			SubUserWindow.Activate();
		}
		
		/// <summary>
		/// ログブラウザーの起動
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		public void menuItem10_Click(object sender, System.EventArgs e)
		{
			// Saves the unsaved tail first and advances the offset to the full length, so the log
			// browser sees current text and a later save does not repeat it.
			if(app.Setting.SaveChatLogCheck == true && ChatViewBox.Text.Equals("") == false && this.Text.Equals("接続してません - BELREMEX") == false)
			{
				//ログの保存処理を実行する(Setting.SaveChatLogCheckがtrueの場合のみ)
				BRADERA.DOC.AutoLogSave logSave = new BRADERA.DOC.AutoLogSave(app);
				logSave.SaveChatLog(ChatViewBox.Text.Substring(LogLastLength,ChatViewBox.Text.Length - LogLastLength),app.loginInfo.ServerName);				
				LogLastLength = ChatViewBox.Text.Length;
			}
			try
			{
				// The browser executable is looked up in the application's startup folder; a
				// launch failure is ignored.
				Process.Start(System.IO.Path.Combine(Application.StartupPath, "BelremexLogBrowser.exe"));
			}
			catch( Exception){}
		}

		/// <summary>
		/// ヘルプを起動
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void HelpMenu_Click(object sender, System.EventArgs e)
		{
			try
			{
				// Opens the help file through the shell; failures are ignored.
				Process.Start(Application.StartupPath+"\\Document\\BELREMEX-HELP.chm");
			}
			catch( Exception){}
		}

		public void menuItem14_Click(object sender, System.EventArgs e)
		{
			//ダウンロードフォルダを開く
			try
			{
				// Opens the download folder through the shell; failures are ignored.
				Process.Start( app.Setting.DownloadFolder );
			}
			catch( Exception){}
		}
		
		/// <summary>
		/// 設定を表示
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		public void SettingMenu_Click(object sender, System.EventArgs e)
		{
			// Public entry point; returns without effect while the menu item is disabled.
			if(SettingMenu.Enabled == false)
			{
				return;
			}

			SettingForm form = new SettingForm(app);
			form.ShowDialog();
		}

		/// <summary>
		/// 設定を保存する
		/// </summary>
		private void ConfigSave()
		{
			try
			{
				// FileMode.Create replaces the whole file each time. The element names written
				// here must match the cases in LoadConfig.
				using ( FileStream fileStream = new FileStream( Application.StartupPath + "\\Option\\MainChatWindowConfig.xml",FileMode.Create,FileAccess.Write))
				{
					XmlTextWriter xmlWriter = new XmlTextWriter(fileStream,System.Text.Encoding.UTF8);
				
					xmlWriter.WriteStartElement("Config");

					xmlWriter.WriteElementString("UserList",XmlConvert.ToString(toolBar1.Buttons[7].Pushed));
					xmlWriter.WriteElementString("UserListWidth",XmlConvert.ToString(userList.Width));
					xmlWriter.WriteElementString("ChatInputHeight",XmlConvert.ToString(mainChatInput.Height));				
					
					xmlWriter.WriteElementString("SubUserFormVisible",XmlConvert.ToString(SubUserWindow.Visible));

					xmlWriter.WriteEndElement();
					xmlWriter.Close();
				}
			}
			catch(Exception){}
			finally
			{
				//MainChatWindow以下のWindowの位置とサイズをファイルに保存
				BRADERA.DOC.WindowPositionSetting.Save(this.Location,this.Size,"MainChatWindow");
				BRADERA.DOC.WindowPositionSetting.Save(SubUserWindow.Location,SubUserWindow.Size,"SubUserWindow");
			}
		}
		/// <summary>
		/// 設定を読み込む
		/// </summary>
		private void LoadConfig()
		{
			// A missing or bad file stops reading at the first error, leaving the remaining
			// controls as they were; finally still restores the bounds.
			try
			{
				using ( StreamReader streamReader = new StreamReader( Application.StartupPath + "\\Option\\MainChatWindowConfig.xml") )
				{
					XmlTextReader xmlReader = new XmlTextReader(streamReader);
					while(xmlReader.Read())
					{			
						switch(xmlReader.Name)
						{
							case "UserList":
								// Each case reads forward to the text node, parses its value, then
								// reads once more to consume the end element. Without that second
								// read, the loop would meet the end element, which has the same
								// Name, and run the case again.
								xmlReader.Read();
								toolBar1.Buttons[7].Pushed = Boolean.Parse(xmlReader.Value);
								xmlReader.Read();
								break;

							case "UserListWidth":							
								xmlReader.Read();
								
								int width =  Convert.ToInt32(xmlReader.Value);

								// Negative sizes are ignored and the designer value is kept.
								if(width >= 0)
								{
									userList.Width = width;
								}
								xmlReader.Read();
								break;

							case "ChatInputHeight":							
								xmlReader.Read();

								int chatInputHeight = Convert.ToInt32(xmlReader.Value);

								if( chatInputHeight >= 0)
								{
									mainChatInput.Height = chatInputHeight;
								}													
								xmlReader.Read();
								break;

							case "SubUserFormVisible":
								xmlReader.Read();
								SubUserWindow.Visible = Boolean.Parse(xmlReader.Value);								
								xmlReader.Read();
								break;
						}
					}

					// Applied after the loop, so visibility follows the loaded pushed state just
					// as a toolbar click would set it.
					if(toolBar1.Buttons[7].Pushed)
					{
						UserListSplit.Visible = true;
						userList.Visible = true;
					}
					else
					{
						UserListSplit.Visible = false;
						userList.Visible = false;
					}
				}
			}
			catch(Exception){}
			finally
			{
				//MainChatWindowの位置とサイズをファイルから読み出す
				this.Bounds = BRADERA.DOC.WindowPositionSetting.Load("MainChatWindow");
			}
		}

		protected override void Dispose(bool disposing)
		{
			if(disposing && components != null)
			{
				components.Dispose();
			}
			// Detaches from app events so app does not call into a disposed form.
			this.app.Setting.OnNickNameChange -= new BRADERA.DOC.SettingManager.SettingChangeEvent(OnNickNameChanged);
			app.ConnectionStateChange -= new App.ConnectionChangeEvent(OnConnectionState);

			try
			{
				base.Dispose(disposing);
			}
			catch(Exception){}			
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Windows Form Designer generated code.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(ChatForm));
			this.toolBar1 = new System.Windows.Forms.ToolBar();
			this.LoginBtn = new System.Windows.Forms.ToolBarButton();
			this.DisConnectBtn = new System.Windows.Forms.ToolBarButton();
			this.Separator1 = new System.Windows.Forms.ToolBarButton();
			this.NewsBtn = new System.Windows.Forms.ToolBarButton();
			this.NewsBtnMenu = new System.Windows.Forms.ContextMenu();
			this.FlatNewsMenu = new System.Windows.Forms.MenuItem();
			this.ThreadNewsMenu = new System.Windows.Forms.MenuItem();
			this.FileBth = new System.Windows.Forms.ToolBarButton();
			this.TaskBtn = new System.Windows.Forms.ToolBarButton();
			this.Separator2 = new System.Windows.Forms.ToolBarButton();
			this.VUserListBtn = new System.Windows.Forms.ToolBarButton();
			this.PrivateChatBtn = new System.Windows.Forms.ToolBarButton();
			this.PMBtn = new System.Windows.Forms.ToolBarButton();
			this.UserInfoBtn = new System.Windows.Forms.ToolBarButton();
			this.KickBtn = new System.Windows.Forms.ToolBarButton();
			this.KickBtnMenu = new System.Windows.Forms.ContextMenu();
			this.BtnBANMenu = new System.Windows.Forms.MenuItem();
			this.Separator = new System.Windows.Forms.ToolBarButton();
			this.TrackerBtn = new System.Windows.Forms.ToolBarButton();
			this.Separator3 = new System.Windows.Forms.ToolBarButton();
			this.LogBrowserBtn = new System.Windows.Forms.ToolBarButton();
			this.Separator4 = new System.Windows.Forms.ToolBarButton();
			this.OptionBtn = new System.Windows.Forms.ToolBarButton();
			this.ToolImageList1 = new System.Windows.Forms.ImageList(this.components);
			this.splitter1 = new System.Windows.Forms.Splitter();
			this.UserListSplit = new System.Windows.Forms.Splitter();
			this.CopyMenu = new System.Windows.Forms.MenuItem();
			this.menuItem7 = new System.Windows.Forms.MenuItem();
			this.SaveChatLogMenu = new System.Windows.Forms.MenuItem();
			this.menuItem8 = new System.Windows.Forms.MenuItem();
			this.ChatViewOptionMenu = new System.Windows.Forms.MenuItem();
			this.saveFileDialog1 = new System.Windows.Forms.SaveFileDialog();
			this.fontDialog1 = new System.Windows.Forms.FontDialog();
			this.mainMenu1 = new System.Windows.Forms.MainMenu();
			this.Command = new System.Windows.Forms.MenuItem();
			this.LoginMenu = new System.Windows.Forms.MenuItem();
			this.TrackerMenu = new System.Windows.Forms.MenuItem();
			this.menuItem19 = new System.Windows.Forms.MenuItem();
			this.NewsMenu = new System.Windows.Forms.MenuItem();
			this.FileMenu = new System.Windows.Forms.MenuItem();
			this.TaskMenu = new System.Windows.Forms.MenuItem();
			this.UserMenu = new System.Windows.Forms.MenuItem();
			this.MainPCMenu = new System.Windows.Forms.MenuItem();
			this.MainPMMenu = new System.Windows.Forms.MenuItem();
			this.MainUserInfoMenu = new System.Windows.Forms.MenuItem();
			this.MainKickMenu = new System.Windows.Forms.MenuItem();
			this.MainBANMenu = new System.Windows.Forms.MenuItem();
			this.menuItem1 = new System.Windows.Forms.MenuItem();
			this.AccountCreateMenu = new System.Windows.Forms.MenuItem();
			this.AccountOpenMenu = new System.Windows.Forms.MenuItem();
			this.menuItem20 = new System.Windows.Forms.MenuItem();
			this.DisConnectMenu = new System.Windows.Forms.MenuItem();
			this.BookmarkMenu = new System.Windows.Forms.MenuItem();
			this.AddBookmarkMenu = new System.Windows.Forms.MenuItem();
			this.EditBookmarkMenu = new System.Windows.Forms.MenuItem();
			this.ReloadBookmarkMenu = new System.Windows.Forms.MenuItem();
			this.bookmarkS2Menu = new System.Windows.Forms.MenuItem();
			this.mnuScript = new System.Windows.Forms.MenuItem();
			this.CreateScriptMenu = new System.Windows.Forms.MenuItem();
			this.CreateVBMenu = new System.Windows.Forms.MenuItem();
			this.CreateJScriptMenu = new System.Windows.Forms.MenuItem();
			this.mnuScriptConfig = new System.Windows.Forms.MenuItem();
			this.menuItem16 = new System.Windows.Forms.MenuItem();
			this.StartLogViwerMenu = new System.Windows.Forms.MenuItem();
			this.QuickSettingMenu = new System.Windows.Forms.MenuItem();
			this.SoundMenuCheck = new System.Windows.Forms.MenuItem();
			this.FlashTackCheckMenu = new System.Windows.Forms.MenuItem();
			this.KeywordCheckMenu = new System.Windows.Forms.MenuItem();
			this.menuItem9 = new System.Windows.Forms.MenuItem();
			this.InputTimeCheckMenu = new System.Windows.Forms.MenuItem();
			this.UserStateCheckMenu = new System.Windows.Forms.MenuItem();
			this.menuItem18 = new System.Windows.Forms.MenuItem();
			this.QueCheckMenu = new System.Windows.Forms.MenuItem();
			this.PQueCheckMenu = new System.Windows.Forms.MenuItem();
			this.SettingMenu = new System.Windows.Forms.MenuItem();
			this.menuItem15 = new System.Windows.Forms.MenuItem();
			this.menuItem2 = new System.Windows.Forms.MenuItem();
			this.menuItem3 = new System.Windows.Forms.MenuItem();
			this.menuItem14 = new System.Windows.Forms.MenuItem();
			this.menuItem10 = new System.Windows.Forms.MenuItem();
			this.ClearChatMenu = new System.Windows.Forms.MenuItem();
			this.menuItem11 = new System.Windows.Forms.MenuItem();
			this.HelpMenu = new System.Windows.Forms.MenuItem();
			this.menuItem5 = new System.Windows.Forms.MenuItem();
			this.NewBelremexCheckMenu = new System.Windows.Forms.MenuItem();
			this.AboutMenu = new System.Windows.Forms.MenuItem();
			this.menuItem26 = new System.Windows.Forms.MenuItem();
			this.QuitMenu = new System.Windows.Forms.MenuItem();
			this.helpProvider1 = new System.Windows.Forms.HelpProvider();
			this.toolBar1.Appearance = System.Windows.Forms.ToolBarAppearance.Flat;
			this.toolBar1.Buttons.AddRange(new System.Windows.Forms.ToolBarButton[] {
																						this.LoginBtn,
																						this.DisConnectBtn,
																						this.Separator1,
																						this.NewsBtn,
																						this.FileBth,
																						this.TaskBtn,
																						this.Separator2,
																						this.VUserListBtn,
																						this.PrivateChatBtn,
																						this.PMBtn,
																						this.UserInfoBtn,
																						this.KickBtn,
																						this.Separator,
																						this.TrackerBtn,
																						this.Separator3,
																						this.LogBrowserBtn,
																						this.Separator4,
																						this.OptionBtn});
			this.toolBar1.DropDownArrows = true;
			this.toolBar1.ImageList = this.ToolImageList1;
			this.toolBar1.Name = "toolBar1";
			this.toolBar1.ShowToolTips = true;
			this.toolBar1.Size = new System.Drawing.Size(400, 39);
			this.toolBar1.TabIndex = 5;
			this.toolBar1.ButtonClick += new System.Windows.Forms.ToolBarButtonClickEventHandler(this.toolBar1_ButtonClick);
			// 
			// LoginBtn
			// 
			this.LoginBtn.ImageIndex = 0;
			this.LoginBtn.ToolTipText = "ログイン";
			// 
			// DisConnectBtn
			// 
			this.DisConnectBtn.ImageIndex = 1;
			this.DisConnectBtn.ToolTipText = "ログアウト";
			// 
			// Separator1
			// 
			this.Separator1.Style = System.Windows.Forms.ToolBarButtonStyle.Separator;
			// 
			// NewsBtn
			// 
			this.NewsBtn.DropDownMenu = this.NewsBtnMenu;
			this.NewsBtn.ImageIndex = 2;
			this.NewsBtn.Style = System.Windows.Forms.ToolBarButtonStyle.DropDownButton;
			this.NewsBtn.ToolTipText = "ニュース";
			// 
			// NewsBtnMenu
			// 
			this.NewsBtnMenu.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																						this.FlatNewsMenu,
																						this.ThreadNewsMenu});
			// 
			// FlatNewsMenu
			// 
			this.FlatNewsMenu.Index = 0;
			this.FlatNewsMenu.Text = "フラットニュース(&F)";
			this.FlatNewsMenu.Click += new System.EventHandler(this.FlatNewsMenu_Click);
			// 
			// ThreadNewsMenu
			// 
			this.ThreadNewsMenu.Index = 1;
			this.ThreadNewsMenu.Text = "スレッドニュース(&T)";
			this.ThreadNewsMenu.Click += new System.EventHandler(this.ThreadNewsMenu_Click);
			// 
			// FileBth
			// 
			this.FileBth.ImageIndex = 11;
			this.FileBth.ToolTipText = "ファイル";
			// 
			// TaskBtn
			// 
			this.TaskBtn.ImageIndex = 5;
			this.TaskBtn.ToolTipText = "ファイルタスク";
			// 
			// Separator2
			// 
			this.Separator2.Style = System.Windows.Forms.ToolBarButtonStyle.Separator;
			// 
			// VUserListBtn
			// 
			this.VUserListBtn.ImageIndex = 10;
			this.VUserListBtn.Style = System.Windows.Forms.ToolBarButtonStyle.ToggleButton;
			this.VUserListBtn.ToolTipText = "ユーザー表示";
			// 
			// PrivateChatBtn
			// 
			this.PrivateChatBtn.Enabled = false;
			this.PrivateChatBtn.ImageIndex = 6;
			this.PrivateChatBtn.ToolTipText = "プライベートチャット";
			// 
			// PMBtn
			// 
			this.PMBtn.Enabled = false;
			this.PMBtn.ImageIndex = 3;
			this.PMBtn.ToolTipText = "プライベートメッセージ";
			// 
			// UserInfoBtn
			// 
			this.UserInfoBtn.Enabled = false;
			this.UserInfoBtn.ImageIndex = 4;
			this.UserInfoBtn.ToolTipText = "ユーザー情報";
			// 
			// KickBtn
			// 
			this.KickBtn.DropDownMenu = this.KickBtnMenu;
			this.KickBtn.Enabled = false;
			this.KickBtn.ImageIndex = 8;
			this.KickBtn.Style = System.Windows.Forms.ToolBarButtonStyle.DropDownButton;
			this.KickBtn.ToolTipText = "ユーザーをキック";
			// 
			// KickBtnMenu
			// 
			this.KickBtnMenu.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																						this.BtnBANMenu});
			// 
			// BtnBANMenu
			// 
			this.BtnBANMenu.Index = 0;
			this.BtnBANMenu.Text = "BAN(&B)";
			this.BtnBANMenu.Click += new System.EventHandler(this.BtnBANMenu_Click);
			// 
			// Separator
			// 
			this.Separator.Style = System.Windows.Forms.ToolBarButtonStyle.Separator;
			// 
			// TrackerBtn
			// 
			this.TrackerBtn.ImageIndex = 12;
			this.TrackerBtn.ToolTipText = "トラッカー";
			// 
			// Separator3
			// 
			this.Separator3.Style = System.Windows.Forms.ToolBarButtonStyle.Separator;
			// 
			// LogBrowserBtn
			// 
			this.LogBrowserBtn.ImageIndex = 13;
			this.LogBrowserBtn.ToolTipText = "ログブラウザー起動";
			// 
			// Separator4
			// 
			this.Separator4.Style = System.Windows.Forms.ToolBarButtonStyle.Separator;
			// 
			// OptionBtn
			// 
			this.OptionBtn.ImageIndex = 9;
			this.OptionBtn.ToolTipText = "設定";
			// 
			// ToolImageList1
			// 
			this.ToolImageList1.ColorDepth = System.Windows.Forms.ColorDepth.Depth8Bit;
			this.ToolImageList1.ImageSize = new System.Drawing.Size(16, 16);
			this.ToolImageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("ToolImageList1.ImageStream")));
			this.ToolImageList1.TransparentColor = System.Drawing.Color.Transparent;
			// 
			// splitter1
			// 
			this.splitter1.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.splitter1.Location = new System.Drawing.Point(0, 215);
			this.splitter1.Name = "splitter1";
			this.splitter1.Size = new System.Drawing.Size(400, 3);
			this.splitter1.TabIndex = 6;
			this.splitter1.TabStop = false;
			// 
			// UserListSplit
			// 
			this.UserListSplit.Dock = System.Windows.Forms.DockStyle.Right;
			this.UserListSplit.Location = new System.Drawing.Point(397, 25);
			this.UserListSplit.Name = "UserListSplit";
			this.UserListSplit.Size = new System.Drawing.Size(3, 190);
			this.UserListSplit.TabIndex = 7;
			this.UserListSplit.TabStop = false;
			this.UserListSplit.Visible = false;
			// 
			// CopyMenu
			// 
			this.CopyMenu.Index = -1;
			this.CopyMenu.Text = "";
			// 
			// menuItem7
			// 
			this.menuItem7.Index = -1;
			this.menuItem7.Text = "";
			// 
			// SaveChatLogMenu
			// 
			this.SaveChatLogMenu.Index = -1;
			this.SaveChatLogMenu.Text = "";
			// 
			// menuItem8
			// 
			this.menuItem8.Index = -1;
			this.menuItem8.Text = "";
			// 
			// ChatViewOptionMenu
			// 
			this.ChatViewOptionMenu.Index = -1;
			this.ChatViewOptionMenu.Text = "";
			// 
			// mainMenu1
			// 
			this.mainMenu1.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																					  this.Command,
																					  this.BookmarkMenu,
																					  this.mnuScript,
																					  this.StartLogViwerMenu});
			// 
			// Command
			// 
			this.Command.Index = 0;
			this.Command.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																					this.LoginMenu,
																					this.TrackerMenu,
																					this.menuItem19,
																					this.NewsMenu,
																					this.FileMenu,
																					this.TaskMenu,
																					this.UserMenu,
																					this.menuItem1,
																					this.menuItem20,
																					this.DisConnectMenu});
			this.Command.Text = "操作(&O)";
			// 
			// LoginMenu
			// 
			this.LoginMenu.Index = 0;
			this.LoginMenu.Shortcut = System.Windows.Forms.Shortcut.CtrlO;
			this.LoginMenu.Text = "ログイン(&L)...";
			this.LoginMenu.Click += new System.EventHandler(this.LoginMenu_Click);
			// 
			// TrackerMenu
			// 
			this.TrackerMenu.Index = 1;
			this.TrackerMenu.Shortcut = System.Windows.Forms.Shortcut.CtrlR;
			this.TrackerMenu.Text = "トラッカー(&T)...";
			this.TrackerMenu.Click += new System.EventHandler(this.TrackerMenu_Click);
			// 
			// menuItem19
			// 
			this.menuItem19.Index = 2;
			this.menuItem19.Text = "-";
			// 
			// NewsMenu
			// 
			this.NewsMenu.Index = 3;
			this.NewsMenu.Shortcut = System.Windows.Forms.Shortcut.CtrlN;
			this.NewsMenu.Text = "ニュース(&N)...";
			this.NewsMenu.Click += new System.EventHandler(this.NewsMenu_Click);
			// 
			// FileMenu
			// 
			this.FileMenu.Index = 4;
			this.FileMenu.Shortcut = System.Windows.Forms.Shortcut.CtrlF;
			this.FileMenu.Text = "ファイル(&F)...";
			this.FileMenu.Click += new System.EventHandler(this.FileMenu_Click);
			// 
			// TaskMenu
			// 
			this.TaskMenu.Index = 5;
			this.TaskMenu.Shortcut = System.Windows.Forms.Shortcut.CtrlT;
			this.TaskMenu.Text = "タスク(&S)...";
			this.TaskMenu.Click += new System.EventHandler(this.TaskMenu_Click);
			// 
			// UserMenu
			// 
			this.UserMenu.Index = 6;
			this.UserMenu.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																					 this.MainPCMenu,
																					 this.MainPMMenu,
																					 this.MainUserInfoMenu,
																					 this.MainKickMenu,
																					 this.MainBANMenu});
			this.UserMenu.Text = "ユーザー(&U)";
			// 
			// MainPCMenu
			// 
			this.MainPCMenu.Index = 0;
			this.MainPCMenu.Shortcut = System.Windows.Forms.Shortcut.CtrlP;
			this.MainPCMenu.Text = "プライベートチャット(&P)";
			this.MainPCMenu.Click += new System.EventHandler(this.MainPCMenu_Click);
			// 
			// MainPMMenu
			// 
			this.MainPMMenu.Index = 1;
			this.MainPMMenu.Shortcut = System.Windows.Forms.Shortcut.CtrlM;
			this.MainPMMenu.Text = "プライベートメッセージ(&M)";
			this.MainPMMenu.Click += new System.EventHandler(this.MainPMMenu_Click);
			// 
			// MainUserInfoMenu
			// 
			this.MainUserInfoMenu.Index = 2;
			this.MainUserInfoMenu.Shortcut = System.Windows.Forms.Shortcut.CtrlI;
			this.MainUserInfoMenu.Text = "ユーザー情報(&I)";
			this.MainUserInfoMenu.Click += new System.EventHandler(this.MainUserInfoMenu_Click);
			// 
			// MainKickMenu
			// 
			this.MainKickMenu.Index = 3;
			this.MainKickMenu.Text = "キック(&K)";
			this.MainKickMenu.Click += new System.EventHandler(this.MainKickMenu_Click);
			// 
			// MainBANMenu
			// 
			this.MainBANMenu.Index = 4;
			this.MainBANMenu.Text = "BAN(&B)";
			this.MainBANMenu.Click += new System.EventHandler(this.MainBANMenu_Click);
			// 
			// menuItem1
			// 
			this.menuItem1.Index = 7;
			this.menuItem1.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																					  this.AccountCreateMenu,
																					  this.AccountOpenMenu});
			this.menuItem1.Text = "アカウント(&A)";
			// 
			// AccountCreateMenu
			// 
			this.AccountCreateMenu.Index = 0;
			this.AccountCreateMenu.Shortcut = System.Windows.Forms.Shortcut.CtrlD;
			this.AccountCreateMenu.Text = "新規作成(&N)...";
			this.AccountCreateMenu.Click += new System.EventHandler(this.AccountCreateMenu_Click);
			// 
			// AccountOpenMenu
			// 
			this.AccountOpenMenu.Index = 1;
			this.AccountOpenMenu.Shortcut = System.Windows.Forms.Shortcut.CtrlE;
			this.AccountOpenMenu.Text = "開く(&E)...";
			this.AccountOpenMenu.Click += new System.EventHandler(this.AccountOpenMenu_Click);
			// 
			// menuItem20
			// 
			this.menuItem20.Index = 8;
			this.menuItem20.Text = "-";
			// 
			// DisConnectMenu
			// 
			this.DisConnectMenu.Index = 9;
			this.DisConnectMenu.Text = "ログアウト(&D)";
			this.DisConnectMenu.Click += new System.EventHandler(this.DisConnectMenu_Click);
			// 
			// BookmarkMenu
			// 
			this.BookmarkMenu.Index = 1;
			this.BookmarkMenu.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																						 this.AddBookmarkMenu,
																						 this.EditBookmarkMenu,
																						 this.ReloadBookmarkMenu,
																						 this.bookmarkS2Menu});
			this.BookmarkMenu.Text = "お気に入り(&A)";
			// 
			// AddBookmarkMenu
			// 
			this.AddBookmarkMenu.Index = 0;
			this.AddBookmarkMenu.ShowShortcut = false;
			this.AddBookmarkMenu.Shortcut = System.Windows.Forms.Shortcut.CtrlJ;
			this.AddBookmarkMenu.Text = "追加(&A)...";
			this.AddBookmarkMenu.Click += new System.EventHandler(this.AddBookmarkMenu_Click);
			// 
			// EditBookmarkMenu
			// 
			this.EditBookmarkMenu.Index = 1;
			this.EditBookmarkMenu.Text = "編集(&E)...";
			this.EditBookmarkMenu.Click += new System.EventHandler(this.EditBookmarkMenu_Click);
			// 
			// ReloadBookmarkMenu
			// 
			this.ReloadBookmarkMenu.Index = 2;
			this.ReloadBookmarkMenu.Text = "再読み込み(&R)";
			this.ReloadBookmarkMenu.Click += new System.EventHandler(this.ReloadBookmarkMenu_Click);
			// 
			// bookmarkS2Menu
			// 
			this.bookmarkS2Menu.Index = 3;
			this.bookmarkS2Menu.Text = "-";
			// 
			// mnuScript
			// 
			this.mnuScript.Index = 2;
			this.mnuScript.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																					  this.CreateScriptMenu,
																					  this.mnuScriptConfig,
																					  this.menuItem16});
			this.mnuScript.Text = "スクリプト(&W)";
			this.mnuScript.Popup += new System.EventHandler(this.mnuScript_Popup);
			// 
			// CreateScriptMenu
			// 
			this.CreateScriptMenu.Index = 0;
			this.CreateScriptMenu.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																							 this.CreateVBMenu,
																							 this.CreateJScriptMenu});
			this.CreateScriptMenu.Text = "スクリプト作成(&C)";
			// 
			// CreateVBMenu
			// 
			this.CreateVBMenu.Index = 0;
			this.CreateVBMenu.Text = "Visual Basic .NETで作成(&V)...";
			this.CreateVBMenu.Click += new System.EventHandler(this.CreateVBMenu_Click);
			// 
			// CreateJScriptMenu
			// 
			this.CreateJScriptMenu.Index = 1;
			this.CreateJScriptMenu.Text = "JScript .NETで作成(&J)...";
			this.CreateJScriptMenu.Click += new System.EventHandler(this.CreateJScriptMenu_Click);
			// 
			// mnuScriptConfig
			// 
			this.mnuScriptConfig.Index = 1;
			this.mnuScriptConfig.Text = "スクリプト設定(&O)...";
			this.mnuScriptConfig.Click += new System.EventHandler(this.mnuScriptConfig_Click);
			// 
			// menuItem16
			// 
			this.menuItem16.Index = 2;
			this.menuItem16.Text = "-";
			// 
			// StartLogViwerMenu
			// 
			this.StartLogViwerMenu.Index = 3;
			this.StartLogViwerMenu.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																							  this.QuickSettingMenu,
																							  this.SettingMenu,
																							  this.menuItem15,
																							  this.menuItem2,
																							  this.menuItem3,
																							  this.menuItem14,
																							  this.menuItem10,
																							  this.ClearChatMenu,
																							  this.menuItem11,
																							  this.HelpMenu,
																							  this.menuItem5,
																							  this.NewBelremexCheckMenu,
																							  this.AboutMenu,
																							  this.menuItem26,
																							  this.QuitMenu});
			this.StartLogViwerMenu.Text = "特別(&S)";
			// 
			// QuickSettingMenu
			// 
			this.QuickSettingMenu.Index = 0;
			this.QuickSettingMenu.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																							 this.SoundMenuCheck,
																							 this.FlashTackCheckMenu,
																							 this.KeywordCheckMenu,
																							 this.menuItem9,
																							 this.InputTimeCheckMenu,
																							 this.UserStateCheckMenu,
																							 this.menuItem18,
																							 this.QueCheckMenu,
																							 this.PQueCheckMenu});
			this.QuickSettingMenu.Text = "クイック設定(&R)";
			this.QuickSettingMenu.Popup += new System.EventHandler(this.QuickSettingMenu_Popup);
			// 
			// SoundMenuCheck
			// 
			this.SoundMenuCheck.Index = 0;
			this.SoundMenuCheck.Shortcut = System.Windows.Forms.Shortcut.ShiftF1;
			this.SoundMenuCheck.Text = "音を鳴らす(&S)";
			this.SoundMenuCheck.Click += new System.EventHandler(this.SoundMenuCheck_Click);
			// 
			// FlashTackCheckMenu
			// 
			this.FlashTackCheckMenu.Index = 1;
			this.FlashTackCheckMenu.Shortcut = System.Windows.Forms.Shortcut.ShiftF2;
			this.FlashTackCheckMenu.Text = "タスクバー点滅(&F)";
			this.FlashTackCheckMenu.Click += new System.EventHandler(this.FlashTackCheckMenu_Click);
			// 
			// KeywordCheckMenu
			// 
			this.KeywordCheckMenu.Index = 2;
			this.KeywordCheckMenu.Shortcut = System.Windows.Forms.Shortcut.ShiftF3;
			this.KeywordCheckMenu.Text = "キーワードチェック(&K)";
			this.KeywordCheckMenu.Click += new System.EventHandler(this.KeywordCheckMenu_Click);
			// 
			// menuItem9
			// 
			this.menuItem9.Index = 3;
			this.menuItem9.Text = "-";
			// 
			// InputTimeCheckMenu
			// 
			this.InputTimeCheckMenu.Index = 4;
			this.InputTimeCheckMenu.Shortcut = System.Windows.Forms.Shortcut.ShiftF4;
			this.InputTimeCheckMenu.Text = "チャットの発言時間を表示(&T)";
			this.InputTimeCheckMenu.Click += new System.EventHandler(this.InputTimeCheckMenu_Click);
			// 
			// UserStateCheckMenu
			// 
			this.UserStateCheckMenu.Index = 5;
			this.UserStateCheckMenu.Shortcut = System.Windows.Forms.Shortcut.ShiftF5;
			this.UserStateCheckMenu.Text = "ユーザーの状況をチャットに表示(&U)";
			this.UserStateCheckMenu.Click += new System.EventHandler(this.UserStateCheckMenu_Click);
			// 
			// menuItem18
			// 
			this.menuItem18.Index = 6;
			this.menuItem18.Text = "-";
			// 
			// QueCheckMenu
			// 
			this.QueCheckMenu.Index = 7;
			this.QueCheckMenu.Shortcut = System.Windows.Forms.Shortcut.ShiftF6;
			this.QueCheckMenu.Text = "キュー(&Q)";
			this.QueCheckMenu.Click += new System.EventHandler(this.QueCheckMenu_Click);
			// 
			// PQueCheckMenu
			// 
			this.PQueCheckMenu.Index = 8;
			this.PQueCheckMenu.Shortcut = System.Windows.Forms.Shortcut.ShiftF7;
			this.PQueCheckMenu.Text = "パラレルキュー(&P)";
			this.PQueCheckMenu.Click += new System.EventHandler(this.PQueCheckMenu_Click);
			// 
			// SettingMenu
			// 
			this.SettingMenu.Index = 1;
			this.SettingMenu.Shortcut = System.Windows.Forms.Shortcut.Ctrl1;
			this.SettingMenu.Text = "設定(&O)...";
			this.SettingMenu.Click += new System.EventHandler(this.SettingMenu_Click);
			// 
			// menuItem15
			// 
			this.menuItem15.Index = 2;
			this.menuItem15.Text = "-";
			// 
			// menuItem2
			// 
			this.menuItem2.Index = 3;
			this.menuItem2.Shortcut = System.Windows.Forms.Shortcut.CtrlU;
			this.menuItem2.Text = "ユーザーウィンドウ(&U)...";
			this.menuItem2.Click += new System.EventHandler(this.menuItem2_Click);
			// 
			// menuItem3
			// 
			this.menuItem3.Index = 4;
			this.menuItem3.Text = "-";
			// 
			// menuItem14
			// 
			this.menuItem14.Index = 5;
			this.menuItem14.Shortcut = System.Windows.Forms.Shortcut.CtrlW;
			this.menuItem14.Text = "ダウンロードフォルダ開く(&F)";
			this.menuItem14.Click += new System.EventHandler(this.menuItem14_Click);
			// 
			// menuItem10
			// 
			this.menuItem10.Index = 6;
			this.menuItem10.Shortcut = System.Windows.Forms.Shortcut.CtrlL;
			this.menuItem10.Text = "ログブラウザー起動(&V)";
			this.menuItem10.Click += new System.EventHandler(this.menuItem10_Click);
			// 
			// ClearChatMenu
			// 
			this.ClearChatMenu.Index = 7;
			this.ClearChatMenu.Text = "チャットビューをクリア(&R)";
			this.ClearChatMenu.Click += new System.EventHandler(this.ClearChatMenu_Click);
			// 
			// menuItem11
			// 
			this.menuItem11.Index = 8;
			this.menuItem11.Text = "-";
			// 
			// HelpMenu
			// 
			this.HelpMenu.Index = 9;
			this.HelpMenu.Shortcut = System.Windows.Forms.Shortcut.F1;
			this.HelpMenu.Text = "ヘルプ(&H)...";
			this.HelpMenu.Click += new System.EventHandler(this.HelpMenu_Click);
			// 
			// menuItem5
			// 
			this.menuItem5.Index = 10;
			this.menuItem5.Text = "-";
			// 
			// NewBelremexCheckMenu
			// 
			this.NewBelremexCheckMenu.Index = 11;
			this.NewBelremexCheckMenu.Text = "ORTAの更新をチェック(&N)";
			this.NewBelremexCheckMenu.Click += new System.EventHandler(this.NewBelremexCheckMenu_Click);
			// 
			// AboutMenu
			// 
			this.AboutMenu.Index = 12;
			this.AboutMenu.Text = "バージョン情報(&H)...";
			this.AboutMenu.Click += new System.EventHandler(this.AboutMenu_Click);
			// 
			// menuItem26
			// 
			this.menuItem26.Index = 13;
			this.menuItem26.Text = "-";
			// 
			// QuitMenu
			// 
			this.QuitMenu.Index = 14;
			this.QuitMenu.Shortcut = System.Windows.Forms.Shortcut.CtrlQ;
			this.QuitMenu.Text = "終了(&Q)";
			this.QuitMenu.Click += new System.EventHandler(this.QuitMenu_Click);
			// 
			// ChatForm
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 12);
			this.ClientSize = new System.Drawing.Size(507, 196);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.Menu = this.mainMenu1;
			this.Name = "ChatForm";
			this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
			this.Text = "BELREMEX ";
			this.Resize += new System.EventHandler(this.ChatForm_Resize);
			this.Closing += new System.ComponentModel.CancelEventHandler(this.ChatForm_Closing);
			this.Load += new System.EventHandler(this.ChatForm_Load);
			this.Closed += new System.EventHandler(this.ChatForm_Closed);
			this.Activated += new System.EventHandler(this.ChatForm_Activated);

		}
		#endregion

		public void NewBelremexCheckMenu_Click(object sender, System.EventArgs e)
		{
			//最新バージョンチェック
			BRADERA.WEB.BELREMEXWebChecker web = new BRADERA.WEB.BELREMEXWebChecker(app,this);
			// Manual version check, started with false for the argument that Load fills with
			// isAccountConnect.
			web.Check(false,10);
		}

		private void SoundMenuCheck_Click(object sender, System.EventArgs e)
		{
			// Each quick-setting toggle flips its check mark, copies it to the setting and saves
			// settings at once.
			SoundMenuCheck.Checked = !SoundMenuCheck.Checked;
			
			app.Setting.PlaySoundCheck = SoundMenuCheck.Checked;
			app.Setting.Save();
		}

		private void FlashTackCheckMenu_Click(object sender, System.EventArgs e)
		{
			FlashTackCheckMenu.Checked = !FlashTackCheckMenu.Checked;
			
			app.Setting.FlashBarCheck = FlashTackCheckMenu.Checked;
			app.Setting.Save();

		}

		private void KeywordCheckMenu_Click(object sender, System.EventArgs e)
		{
			KeywordCheckMenu.Checked = !KeywordCheckMenu.Checked;
			
			app.Setting.KeywordCheck = KeywordCheckMenu.Checked;
			app.Setting.Save();
		}

		private void InputTimeCheckMenu_Click(object sender, System.EventArgs e)
		{
			InputTimeCheckMenu.Checked = !InputTimeCheckMenu.Checked;
			
			app.Setting.ChatTimeCheck = InputTimeCheckMenu.Checked;
			app.Setting.Save();
		}

		private void UserStateCheckMenu_Click(object sender, System.EventArgs e)
		{
			UserStateCheckMenu.Checked = !UserStateCheckMenu.Checked;
			
			app.Setting.WriteUserStateCheck = UserStateCheckMenu.Checked;
			app.Setting.Save();
		}

		private void QueCheckMenu_Click(object sender, System.EventArgs e)
		{
			// Queue and parallel queue are exclusive: turning one on clears the other, both may be
			// off, and both flags are saved together.
			QueCheckMenu.Checked = !QueCheckMenu.Checked;
			if(QueCheckMenu.Checked)
			{
				PQueCheckMenu.Checked = false;
			}
			
			app.Setting.QueCheck = QueCheckMenu.Checked;
			app.Setting.ParallelQueCheck = PQueCheckMenu.Checked;
			app.Setting.Save();
		}

		private void PQueCheckMenu_Click(object sender, System.EventArgs e)
		{
			// Mirror of QueCheckMenu_Click with the roles swapped.
			PQueCheckMenu.Checked = !PQueCheckMenu.Checked;
			if(PQueCheckMenu.Checked)
			{
				QueCheckMenu.Checked = false;
			}
			
			app.Setting.QueCheck = QueCheckMenu.Checked;
			app.Setting.ParallelQueCheck = PQueCheckMenu.Checked;
			app.Setting.Save();
		}

		private void QuickSettingMenu_Popup(object sender, System.EventArgs e)
		{
			// Refreshes the check marks from the settings each time the submenu opens, so changes
			// made in the settings form show up here.
			SoundMenuCheck.Checked = app.Setting.PlaySoundCheck;
			FlashTackCheckMenu.Checked = app.Setting.FlashBarCheck;
			KeywordCheckMenu.Checked = app.Setting.KeywordCheck;
			UserStateCheckMenu.Checked = app.Setting.WriteUserStateCheck;
			InputTimeCheckMenu.Checked = app.Setting.ChatTimeCheck;
			QueCheckMenu.Checked = app.Setting.QueCheck;
			PQueCheckMenu.Checked = app.Setting.ParallelQueCheck;
		}

		private void BtnBANMenu_Click(object sender, System.EventArgs e)
		{
			// The kick button's drop-down BAN item routes to the same BAN action as the User menu.
			MainBANMenu_Click(sender,e);
		}

		private void ClearChatMenu_Click(object sender, System.EventArgs e)
		{
			DialogResult result = MessageBox.Show("チャット内容をすべて消去しますか？","確認",MessageBoxButtons.OKCancel,MessageBoxIcon.Question);
			
			if(result == DialogResult.OK)
			{
				ClearChatLog();
			}
		}

		/// <summary>
		/// Public entry point. Saves the unsaved tail first, then resets the offset to 0 because
		/// the view is emptied right after.
		/// </summary>
		public void ClearChatLog()
		{
			try
			{
				if(app.Setting.SaveChatLogCheck == true && ChatViewBox.Text.Equals("") == false && this.Text.Equals("接続してません - BELREMEX") == false)
				{
					//ログの保存処理を実行する(Setting.SaveChatLogCheckがtrueの場合のみ)
					BRADERA.DOC.AutoLogSave logSave = new BRADERA.DOC.AutoLogSave(app);
					logSave.SaveChatLog(ChatViewBox.Text.Substring(LogLastLength,ChatViewBox.Text.Length - LogLastLength),app.loginInfo.ServerName);				
					LogLastLength = 0;
				}
				ChatViewBox.Text = String.Empty;
			
			}
			catch(Exception){}
		}

		public void FlatNewsMenu_Click(object sender, System.EventArgs e)
		{
			// Requests news before showing the form, the reverse of ShowFlatNews.
			NewsForm form = Newsform;
			form.RequestNews();
			form.Show();
			form.Activate();
		}

		public void ThreadNewsMenu_Click(object sender, System.EventArgs e)
		{
			TNewsForm form = TnewsForm;
			form.Show();
			form.LoadNews();
			form.Activate();
		}

		private void CreateVBMenu_Click(object sender, System.EventArgs e)
		{
			// The bool picks the script language: false for the Visual Basic item, true for the
			// JScript item.
			ScriptConsolForm form = new ScriptConsolForm(app,false);
			form.Show();
		}

		private void CreateJScriptMenu_Click(object sender, System.EventArgs e)
		{
			ScriptConsolForm form = new ScriptConsolForm(app,true);
			form.Show();
		}

		private void mnuScriptConfig_Click(object sender, System.EventArgs e)
		{
			// The property getter creates and shows the form when needed, so Show matters only for
			// an existing one.
			ScriptSettingForm.Show();
			ScriptSettingForm.Activate();
		}

		private void mnuScript_Popup(object sender, System.EventArgs e)
		{
			// Rebuilt on every open: the three fixed items first, then one ScriptMenuItem per
			// loaded script. An error keeps the fixed items plus any script items added before it.
			mnuScript.MenuItems.Clear();

			mnuScript.MenuItems.AddRange(new MenuItem[]{CreateScriptMenu,mnuScriptConfig,menuItem16});
			
			try
			{
				ScriptLoader scripts = new ScriptLoader(app);

				ScriptItem[] items = scripts.Load();

				if(items != null)
				{
					for(int count = 0;count < items.Length;count++)
					{
						mnuScript.MenuItems.Add((MenuItem)new ScriptMenuItem(items[count],app));
					}
				}
			}
			catch(Exception){}
			
		}
	}
}
