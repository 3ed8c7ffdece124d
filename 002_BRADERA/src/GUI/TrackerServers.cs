/*
 * Fetches a server list from a tracker on a worker thread and shows it in a list view, then lets
 * the user connect to a chosen entry. ConnectToTrackerAsync stores the address and starts the
 * worker thread. Run calls Tracker.ConnectTo and marshals the result with BeginInvoke to
 * ShowServerList, or marshals ShowErr on failure. ShowServerList caches every row in serverItems,
 * and Sort2byteOut and SearchText rebuild the view from that cache. TrackerTabPage hosts one
 * TrackerServers, passes itself as owner and forwards calls, while the control writes status text
 * and icons back through that owner.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using BRADERA.DOC;
using BRADERA.PacketProcess;
using BRADERA.TrackerProtocol;
using System.Resources;

namespace BRADERA.GUI{
	/// <summary>
	/// TrackerServers の概要の説明です。
	/// </summary>
	public class TrackerServers : System.Windows.Forms.UserControl
	{
		#region コントロール定義
		private System.Windows.Forms.ListView ServerListView;
		private System.Windows.Forms.ColumnHeader columnHeader1;
		private System.Windows.Forms.ColumnHeader columnHeader2;
		private System.Windows.Forms.ColumnHeader columnHeader3;
		private System.Windows.Forms.ColumnHeader columnHeader4;
		private System.Windows.Forms.ContextMenu ServerMenu;
		private System.Windows.Forms.MenuItem ConnectMenu;
		private System.Windows.Forms.MenuItem IConnnectMenu;
		private System.ComponentModel.IContainer components;
		#endregion
		
		/// <summary>
		/// Appインスタンス
		/// </summary>
		private App app;

		/// <summary>
		/// サーバ接続用デリゲート
		/// </summary>
		private ConnectDelegate loginDelegate;

		/// <summary>
		/// データ取得用スレッド
		/// </summary>
		private Thread GetDataThread=null;

		/// <summary>
		/// データ表示用デリゲート
		/// </summary>
		private ShowServerDelegate showServer;

		/// <summary>
		/// エラー表示用デリゲート
		/// </summary>
		private MethodInvoker showErr;

		/// <summary>
		/// 接続する予定のサーバ
		/// </summary>
		private String targetAddress;

		/// <summary>
		/// サーバリスト検索文字
		/// </summary>
		private String searchText;

		/// <summary>
		/// 状態マークを返す
		/// </summary>
		public String StateText{
			get{
				return stateText;
			}
			// Stores the text first, so SetStateView can read it later. It is copied to the
			// owner's shared StateView only while this tab is the selected one. Any exception,
			// such as one from Selected when no tab is selected, is swallowed and the stored text
			// is kept.
			set{
				stateText=value;
				try{
					if(this.ownerPage.StateView==null){
						return;
					}
					if(this.ownerPage.Selected){
						this.ownerPage.StateView.Text=stateText;
					}
				}catch(Exception){
				}
			}
		}

		/// <summary>
		/// 自分のタブページの指定アイコンインデックス
		/// </summary>
		public int ImageIndex{
			// The tab icon is 1 after a list loads and 2 after a failed fetch.
			set{this.ownerPage.ImageIndex=value;}
		}

		/// <summary>
		/// サーバリストのアイテム
		/// </summary>
		private System.Windows.Forms.ListViewItem[] serverItems=null;

		/// <summary>
		/// 状態の文章
		/// </summary>
		private String stateText="レディ";

		/// <summary>
		/// 通信クラス
		/// </summary>
		private Tracker tracker=new Tracker();

		/// <summary>
		/// トラッカーページ
		/// </summary>
		private TrackerTabPage ownerPage;

		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.ToolBar toolBar1;
		private System.Windows.Forms.ToolBarButton toolBarButton4;
		private System.Windows.Forms.ImageList imageList3;
		private System.Windows.Forms.ToolBarButton ConnectBtn;
		private System.Windows.Forms.ToolBarButton InputConnectBtn;
		private System.Windows.Forms.ToolBarButton DeleteTabBtn;
		private System.Windows.Forms.ImageList imageList4;
		private System.Windows.Forms.ToolBarButton NewConnectionBtn;
		private System.Windows.Forms.MenuItem NewCntMenu;
		public String SearchWord{set{this.searchText=value;}}

		/// <summary>
		/// ソートアウトチェックフラグ
		/// </summary>
		private bool sortOutCheck=false;

		/// <summary>
		/// 設定ファイルに登録するサーバ表示データ
		/// </summary>
		private ServerViewConfing config;


		/// <summary>
		/// コンストラクタ
		/// </summary>
		public TrackerServers(App app,TrackerTabPage ownerPage)
		{
			// Controls must exist before the setting handlers are subscribed, because
			// OnOptionChange writes straight to ServerListView.
			InitializeComponent();

			this.app=app;
			this.ownerPage=ownerPage;

			// The same handler serves all three setting events, and Dispose removes each one.
			app.Setting.OnTrackerFont+=new BRADERA.DOC.SettingManager.SettingChangeEvent(OnOptionChange);
			app.Setting.OnTrackerFontColor+=new BRADERA.DOC.SettingManager.SettingChangeEvent(OnOptionChange);
			app.Setting.OnTrackerBackColor+=new BRADERA.DOC.SettingManager.SettingChangeEvent(OnOptionChange);

			this.loginDelegate=new ConnectDelegate(ConnectToServerAsync);
			// The thread is built once here and is not started. A Thread object can only be
			// started once, so ConnectToTrackerAsync works once per instance. IsBackground is
			// false, so a running fetch keeps the process alive until it returns.
			this.GetDataThread=new Thread(new ThreadStart(Run));
			this.GetDataThread.IsBackground=false;
			this.GetDataThread.Name="トラッカースレッド";
			this.showServer=new ShowServerDelegate(this.ShowServerList);
			this.showErr=new MethodInvoker(this.ShowErr);
		}
		/// <summary>
		/// サーバに接続する
		/// </summary>
		/// <param name="severAddress"></param>
		/// <param name="loginName"></param>
		/// <param name="password"></param>
		private void ConnectToServer(string severAddress,string loginName,string password,string nickName,int icon){		
			// Drops the application's current connection before the new one is attempted.
			this.app.Disconnect();
			//コールバック関数を作成する
			AsyncCallback asyncConnect=new AsyncCallback(CallBack);
			// BeginInvoke runs ConnectToServerAsync on a thread-pool thread, so the UI does not
			// block while connecting. The state argument is null.
			this.loginDelegate.BeginInvoke(severAddress,loginName,password,nickName,icon,asyncConnect,null);
		}

		/// <summary>
		/// サーバ接続を非同期で行う
		/// </summary>
		private void ConnectToServerAsync(string severAddress,string loginName,string password,string nickName,int icon){
			try{
				// Any failure from app.Connect is swallowed here, so nothing is reported back to
				// this control.
				this.app.Connect(severAddress,loginName,password,nickName,icon);
			}catch(Exception){
			}
		}
		private void CallBack(IAsyncResult ar){
		}

		/// <summary>
		/// 日本語の入った文字列であるかどうかを返す
		/// </summary>
		private bool JapaneseServer(String text){
			// Code page 932 encodes ASCII in one byte per char and double-byte characters in two.
			// A byte count larger than the char count therefore means the text holds multibyte
			// characters. For example, "abc" gives 3 chars and 3 bytes, so the result is false.
			// "あa" gives 2 chars and 3 bytes, so the result is true.
			int byteText=System.Text.Encoding.GetEncoding(932).GetByteCount(text);
			if(text.Length<byteText){
				return true;
			}
			return false;
		}
		/// <summary>
		/// トラッカーに接続する
		/// </summary>
		public void ConnectToTrackerAsync(String trackerAddress){
			// Run reads targetAddress on the worker thread, so it must be set before Start.
			this.targetAddress=trackerAddress;
			this.GetDataThread.Start();
		}
		/// <summary>
		/// 非同期に通信を行う
		/// </summary>
		private void Run(){
			try{
				this.StateText="サーバーリストをダウンロードしています・・・";
				// Blocks the worker thread until the tracker answers. A null result is turned into
				// an exception so that it takes the same error path as a failed download.
				TrackerData[] trackerData=this.tracker.ConnectTo(this.targetAddress);
				//サーバリストセットを表示
				ShowServerDelegate servDel=this.showServer;
				if(trackerData==null){
					throw new Exception("trackerDataがnull@Run()");
				}
				// BeginInvoke queues ShowServerList on the thread that owns the control's handle.
				// TrackerServers_Load forces that handle to exist.
				this.BeginInvoke(servDel,new object[]{trackerData});
			}catch(Exception){
				try{
					// This call sits in its own try because BeginInvoke itself throws if the
					// handle is gone, for example after Dispose.
					this.BeginInvoke(this.showErr,null);
				}catch(Exception){
				}
			}
		}
		/// <summary>
		/// サーバリストを表示する
		/// </summary>
		/// <param name="serverList"></param>
		private void ShowServerList(TrackerData[] trackerData){
			try{
				// The icon picks the image from imageList4. Icon 1 means plain text. Icon 3 means
				// the name, or failing that the comment, has multibyte characters. Sort2byteOut
				// later filters on icon 3.
				int icon=1;
				int i=0;
				ListViewItem[] list=new ListViewItem[trackerData.Length];
				foreach (TrackerData item in trackerData)
				{
					icon=1;
					if(JapaneseServer(item.Name)){
						icon=3;
					}
					if(icon==1){
						if(JapaneseServer(item.Comment)){
							icon=3;
						}
					}
					ListViewItem lv=new ListViewItem(item.Name,icon);
					
					lv.SubItems.Add(item.UsersNumber.ToString());
					lv.SubItems.Add(item.Comment);
					lv.SubItems.Add(item.Address+":"+item.Port);
					list[i]=lv;
					i++;
				}
				this.ServerListView.BeginUpdate();
				this.ServerListView.Items.Clear();
				this.ServerListView.Items.AddRange(list);
				// The full unfiltered array is kept so that later filters can restore or narrow
				// the view without a new download.
				this.serverItems=list;
				int count=this.ServerListView.Items.Count;
				this.StateText=count.ToString()+" 個のサーバー";
				this.ImageIndex=1;
				//サーバのみアウト
				this.Sort2byteOut();
				this.ServerListView.EndUpdate();

			}catch(Exception){
				// Errors are reported through the parent's BeginInvoke rather than by calling
				// ShowErr directly.
				this.ServerListView.Parent.BeginInvoke(this.showErr,null);
			}
		}

		/// <summary>
		/// サーバのみアウトするか
		/// </summary>
		public void Sort2byteOut(){
			this.Sort2byteOut(this.SortOutCheck);
		}
		/// <summary>
		/// 2byteのみアウトチェック
		/// </summary>
		public void Sort2byteOut(bool check){
			// The flag is saved before anything else, so the parameterless overload reuses it
			// later.
			this.SortOutCheck=check;
			try{
				// Turning the filter off restores the whole cached list. Any current SearchText
				// filter is dropped too, because the filters do not combine and each one rebuilds
				// the view from serverItems.
				if(!check){
					this.ServerListView.BeginUpdate();
					this.ServerListView.Items.Clear();
					this.ServerListView.Items.AddRange(this.serverItems);
					this.ServerListView.EndUpdate();
					return;
				}
				if(this.serverItems==null){
					return;
				}
				if(this.serverItems.Length<=0){
					return;
				}
				this.ServerListView.BeginUpdate();
				this.ServerListView.Items.Clear();
				foreach (ListViewItem item in serverItems)
				{
					// Only rows that ShowServerList flagged with icon 3 are kept.
					if(item.ImageIndex==3){
						this.ServerListView.Items.Add(item);
					}
				}
				this.ServerListView.EndUpdate();
			}catch{
				this.ServerListView.EndUpdate();
			}
		}
		/// <summary>
		/// 2byteのみアウトチェック
		/// </summary>
		public bool SortOutCheck{
			get{return sortOutCheck;}
			set{sortOutCheck=value;}
		}

		/// <summary>
		/// Runs on the UI thread through BeginInvoke from Run or ShowServerList.
		/// </summary>
		private void ShowErr(){
			this.StateText="サーバーリスト取得に失敗しました。";
			this.ImageIndex=2;
		}
		/// <summary>
		/// トラッカーへの接続を切る
		/// </summary>
		public void DisConnect(){
			this.tracker.DisConnect();
		}

		/// <summary>
		/// トラッカーオプション変更
		/// </summary>
		private void OnOptionChange(){
			this.ServerListView.Font=app.Setting.TrackerFont;
			// The colour settings are stored as ARGB integers.
			this.ServerListView.ForeColor=Color.FromArgb(app.Setting.TrackerFontColor);
			this.ServerListView.BackColor=Color.FromArgb(app.Setting.TrackerBackColor);
		}
		private void TrackerServers_Load(object sender, System.EventArgs e){
			// Reading Handle forces the window handle to be created. This lets BeginInvoke from
			// the worker thread succeed even before the control is shown.
			IntPtr handle=this.Handle;
		}

		private void ServerListView_DoubleClick(object sender, System.EventArgs e)
		{
			String addr="";
			try{
				// With no selection, SelectedItems[0] throws and the catch makes the action do
				// nothing. The connection is made with an empty login name and password, and with
				// the nickname and icon from the settings.
				addr=this.ServerListView.SelectedItems[0].SubItems[3].Text;
				//接続
				this.ConnectToServer(addr,"","",this.app.Setting.NickName,this.app.Setting.UserIcon);
			}catch(Exception){
			}
		}

		/// <summary>
		/// 接続メニュー
		/// </summary>
		private void ConnectMenu_Click(object sender, System.EventArgs e)
		{
			// The menu item, the toolbar button and Ctrl+O all share the double-click path.
			this.ServerListView_DoubleClick(this,EventArgs.Empty);
		}
		/// <summary>
		/// 指定接続
		/// </summary>
		private void IConnnectMenu_Click(object sender, System.EventArgs e)
		{
			try{
				LoginForm form=new LoginForm(app);
				// The login form is pre-filled with the selected row's "address:port" and shown
				// modally.
				form.AddressBox.Text=this.ServerListView.SelectedItems[0].SubItems[3].Text;
				form.ShowDialog();
			}catch(Exception){
			}
		}

		/// <summary>
		/// サーバリストの選択状態に変更があった場合
		/// </summary>
		private void ServerListView_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			//選択状態が変更された
			if(this.ServerListView.SelectedItems.Count>0){
				// The owner's shared StateControl button is enabled and disabled in step with this
				// control's own toolbar buttons.
				if(this.ownerPage.StateControl!=null){
					this.ownerPage.StateControl.Enabled=true;
				}
				this.ConnectBtn.Enabled=true;
				this.InputConnectBtn.Enabled=true;
				this.NewConnectionBtn.Enabled=true;
			}else{
				this.ConnectBtn.Enabled=false;
				this.InputConnectBtn.Enabled=false;
				this.NewConnectionBtn.Enabled=false;
				if(this.ownerPage.StateControl!=null){
					this.ownerPage.StateControl.Enabled=false;
				}
			}
		}
		/// <summary>
		/// サーバリストに与えられた文字列を検索しフィルタをかける
		/// </summary>
		/// <param name="searchText">検索文字</param>
		public void SearchText(String searchText) {
			try{
				if(this.serverItems==null){
					return;
				}
				if(this.serverItems.Length<=0){
					return;
				}
				this.ServerListView.BeginUpdate();
				this.ServerListView.Items.Clear();
				// An empty search restores the whole cached list.
				if(searchText.Equals("")){
					this.ServerListView.Items.AddRange(this.serverItems);
					this.ServerListView.EndUpdate();
					return;
				}
				// The search text is used as a case-insensitive regular expression, not as a
				// literal. An invalid pattern throws, and the catch ends the update with the list
				// already cleared, so nothing is shown.
				Regex rx=new Regex(searchText,RegexOptions.IgnoreCase|RegexOptions.Compiled);
				foreach (ListViewItem item in serverItems)
				{
					// Only column 2, the server comment, is matched. The name and address are not
					// searched.
					if(rx.IsMatch(item.SubItems[2].Text)){
						this.ServerListView.Items.Add(item);
					}
				}
				this.ServerListView.EndUpdate();
			}catch{
				this.ServerListView.EndUpdate();
			}
		}

		private void toolBar1_ButtonClick(object sender, System.Windows.Forms.ToolBarButtonClickEventArgs e)
		{
			// The case numbers are positions in toolBar1.Buttons: 0 is new process, 1 is connect,
			// 2 is connect with input, 3 is the separator, and 4 is close. Reordering the AddRange
			// in InitializeComponent changes this mapping.
			switch(this.toolBar1.Buttons.IndexOf(e.Button)){
				case 0:
					NewCntMenu_Click(this,EventArgs.Empty);
					break;
				case 1:
					this.ConnectMenu_Click(this,EventArgs.Empty);
					break;
				case 2:
					this.IConnnectMenu_Click(this,EventArgs.Empty);
					break;
				case 3:
					break;
				case 4:
					// Disposing the owning tab page also disposes this control through
					// TrackerTabPage.Dispose.
					this.ownerPage.Dispose();
					break;
			}
		}

		/// <summary>
		/// サーバメニューポップアップ
		/// </summary>
		private void ServerMenu_Popup(object sender, System.EventArgs e)
		{
			if(this.ServerListView.SelectedItems.Count>0){
				this.ConnectMenu.Enabled=true;
				this.IConnnectMenu.Enabled=true;
				this.NewCntMenu.Enabled=true;
			}else{
				this.ConnectMenu.Enabled=false;
				this.IConnnectMenu.Enabled=false;
				this.NewCntMenu.Enabled=false;
			}
		}
		/// <summary>
		/// 設定ファイルのサーバコンフィグを読み込む
		/// </summary>
		public void SetServerListConfig(ServerViewConfing config){
			// The config must hold widths for all four columns. The object is kept so that
			// LoadServerListConfig can write widths back into it.
			this.ServerListView.Columns[0].Width=config.ServerColumn0;
			this.ServerListView.Columns[1].Width=config.ServerColumn1;
			this.ServerListView.Columns[2].Width=config.ServerColumn2;
			this.ServerListView.Columns[3].Width=config.ServerColumn3;
			this.config=config;
		}
		/// <summary>
		/// 設定ファイルに渡されるサーバコンフィグを返す
		/// </summary>
		public ServerViewConfing LoadServerListConfig(){
			// Copies the current column widths into the object given to SetServerListConfig and
			// returns it.
			this.config.ServerColumn0=this.ServerListView.Columns[0].Width;
			this.config.ServerColumn1=this.ServerListView.Columns[1].Width;
			this.config.ServerColumn2=this.ServerListView.Columns[2].Width;
			this.config.ServerColumn3=this.ServerListView.Columns[3].Width;
			return config;
		}


		#region Component デザイナで生成されたコード 
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
				// The handlers are removed, the tracker is disconnected and the worker is aborted,
				// in that order. Because one try covers all of them, a failure skips the steps
				// after it.
				try{
					this.app.Setting.OnTrackerFont-=new BRADERA.DOC.SettingManager.SettingChangeEvent(OnOptionChange);
					this.app.Setting.OnTrackerFontColor-=new BRADERA.DOC.SettingManager.SettingChangeEvent(OnOptionChange);
					this.app.Setting.OnTrackerBackColor-=new BRADERA.DOC.SettingManager.SettingChangeEvent(OnOptionChange);
					this.DisConnect();
					this.GetDataThread.Abort();
				}catch(Exception){
				}
			}
			base.Dispose( disposing );
		}

		/// <summary>
		/// Sorting is set to Ascending, so rows appear ordered by the server-name column, not in
		/// tracker order.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(TrackerServers));
			this.ServerListView = new System.Windows.Forms.ListView();
			this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader2 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader3 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader4 = new System.Windows.Forms.ColumnHeader();
			this.ServerMenu = new System.Windows.Forms.ContextMenu();
			this.ConnectMenu = new System.Windows.Forms.MenuItem();
			this.IConnnectMenu = new System.Windows.Forms.MenuItem();
			this.imageList4 = new System.Windows.Forms.ImageList(this.components);
			this.label1 = new System.Windows.Forms.Label();
			this.toolBar1 = new System.Windows.Forms.ToolBar();
			this.ConnectBtn = new System.Windows.Forms.ToolBarButton();
			this.InputConnectBtn = new System.Windows.Forms.ToolBarButton();
			this.toolBarButton4 = new System.Windows.Forms.ToolBarButton();
			this.DeleteTabBtn = new System.Windows.Forms.ToolBarButton();
			this.imageList3 = new System.Windows.Forms.ImageList(this.components);
			this.NewConnectionBtn = new System.Windows.Forms.ToolBarButton();
			this.NewCntMenu = new System.Windows.Forms.MenuItem();
			this.SuspendLayout();
			// 
			// ServerListView
			// 
			this.ServerListView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
																							  this.columnHeader1,
																							  this.columnHeader2,
																							  this.columnHeader3,
																							  this.columnHeader4});
			this.ServerListView.ContextMenu = this.ServerMenu;
			this.ServerListView.Dock = System.Windows.Forms.DockStyle.Fill;
			this.ServerListView.FullRowSelect = true;
			this.ServerListView.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
			this.ServerListView.HideSelection = false;
			this.ServerListView.LargeImageList = this.imageList4;
			this.ServerListView.Location = new System.Drawing.Point(0, 23);
			this.ServerListView.MultiSelect = false;
			this.ServerListView.Name = "ServerListView";
			this.ServerListView.Size = new System.Drawing.Size(481, 180);
			this.ServerListView.SmallImageList = this.imageList4;
			this.ServerListView.Sorting = System.Windows.Forms.SortOrder.Ascending;
			this.ServerListView.TabIndex = 3;
			this.ServerListView.View = System.Windows.Forms.View.Details;
			this.ServerListView.DoubleClick += new System.EventHandler(this.ServerListView_DoubleClick);
			this.ServerListView.SelectedIndexChanged += new System.EventHandler(this.ServerListView_SelectedIndexChanged);
			// 
			// columnHeader1
			// 
			this.columnHeader1.Text = "サーバー名";
			// 
			// columnHeader2
			// 
			this.columnHeader2.Text = "ユーザー";
			// 
			// columnHeader3
			// 
			this.columnHeader3.Text = "サーバについて";
			// 
			// columnHeader4
			// 
			this.columnHeader4.Text = "アドレス";
			// 
			// ServerMenu
			// 
			this.ServerMenu.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																					   this.NewCntMenu,
																					   this.ConnectMenu,
																					   this.IConnnectMenu});
			this.ServerMenu.Popup += new System.EventHandler(this.ServerMenu_Popup);
			// 
			// ConnectMenu
			// 
			this.ConnectMenu.Index = 1;
			this.ConnectMenu.Shortcut = System.Windows.Forms.Shortcut.CtrlO;
			this.ConnectMenu.Text = "接続(&C)";
			this.ConnectMenu.Click += new System.EventHandler(this.ConnectMenu_Click);
			// 
			// IConnnectMenu
			// 
			this.IConnnectMenu.Index = 2;
			this.IConnnectMenu.Shortcut = System.Windows.Forms.Shortcut.CtrlI;
			this.IConnnectMenu.Text = "入力して接続(&I)";
			this.IConnnectMenu.Click += new System.EventHandler(this.IConnnectMenu_Click);
			// 
			// imageList4
			// 
			this.imageList4.ColorDepth = System.Windows.Forms.ColorDepth.Depth8Bit;
			this.imageList4.ImageSize = new System.Drawing.Size(16, 16);
			this.imageList4.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList4.ImageStream")));
			this.imageList4.TransparentColor = System.Drawing.Color.Transparent;
			// 
			// label1
			// 
			this.label1.Dock = System.Windows.Forms.DockStyle.Top;
			this.label1.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(481, 23);
			this.label1.TabIndex = 4;
			// 
			// toolBar1
			// 
			this.toolBar1.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right);
			this.toolBar1.Appearance = System.Windows.Forms.ToolBarAppearance.Flat;
			this.toolBar1.Buttons.AddRange(new System.Windows.Forms.ToolBarButton[] {
																						this.NewConnectionBtn,
																						this.ConnectBtn,
																						this.InputConnectBtn,
																						this.toolBarButton4,
																						this.DeleteTabBtn});
			this.toolBar1.Divider = false;
			this.toolBar1.Dock = System.Windows.Forms.DockStyle.None;
			this.toolBar1.DropDownArrows = true;
			this.toolBar1.ImageList = this.imageList3;
			this.toolBar1.Location = new System.Drawing.Point(376, 0);
			this.toolBar1.Name = "toolBar1";
			this.toolBar1.ShowToolTips = true;
			this.toolBar1.Size = new System.Drawing.Size(101, 23);
			this.toolBar1.TabIndex = 5;
			this.toolBar1.ButtonClick += new System.Windows.Forms.ToolBarButtonClickEventHandler(this.toolBar1_ButtonClick);
			// 
			// ConnectBtn
			// 
			this.ConnectBtn.Enabled = false;
			this.ConnectBtn.ImageIndex = 2;
			this.ConnectBtn.ToolTipText = "接続";
			// 
			// InputConnectBtn
			// 
			this.InputConnectBtn.Enabled = false;
			this.InputConnectBtn.ImageIndex = 0;
			this.InputConnectBtn.ToolTipText = "入力して接続";
			// 
			// toolBarButton4
			// 
			this.toolBarButton4.Style = System.Windows.Forms.ToolBarButtonStyle.Separator;
			// 
			// DeleteTabBtn
			// 
			this.DeleteTabBtn.ImageIndex = 1;
			this.DeleteTabBtn.ToolTipText = "閉じる";
			// 
			// imageList3
			// 
			this.imageList3.ColorDepth = System.Windows.Forms.ColorDepth.Depth8Bit;
			this.imageList3.ImageSize = new System.Drawing.Size(16, 16);
			this.imageList3.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList3.ImageStream")));
			this.imageList3.TransparentColor = System.Drawing.Color.Transparent;
			// 
			// NewConnectionBtn
			// 
			this.NewConnectionBtn.Enabled = false;
			this.NewConnectionBtn.ImageIndex = 3;
			this.NewConnectionBtn.ToolTipText = "新しいORTAで接続";
			// 
			// NewCntMenu
			// 
			this.NewCntMenu.Index = 0;
			this.NewCntMenu.Text = "新しいORTAで接続(&N)";
			this.NewCntMenu.Click += new System.EventHandler(this.NewCntMenu_Click);
			// 
			// TrackerServers
			// 
			this.Controls.AddRange(new System.Windows.Forms.Control[] {
																		  this.toolBar1,
																		  this.ServerListView,
																		  this.label1});
			this.Name = "TrackerServers";
			this.Size = new System.Drawing.Size(481, 203);
			this.Load += new System.EventHandler(this.TrackerServers_Load);
			this.ResumeLayout(false);

		}
		#endregion
		private void NewCntMenu_Click(object sender, System.EventArgs e)
		{
			try{
				System.Diagnostics.Process.Start(System.Windows.Forms.Application.StartupPath+"\\BELREMEX.exe","-a \""+this.ServerListView.SelectedItems[0].SubItems[3].Text.Replace("\"","")+"\"");
			}catch(Exception){
			}
		}

		/// <summary>
		/// サーバ接続用デリゲート型
		/// </summary>
		private delegate void ConnectDelegate(string severAddress,string loginName,string password,string nickName,int icon);

		/// <summary>
		/// データ表示用デリゲート型
		/// </summary>
		private delegate void ShowServerDelegate(TrackerData[] trackerData);
	}
	/// <summary>
	/// タブページへのページの代入
	/// </summary>
	public class TrackerTabPage : TabPage,System.IDisposable{
		private App app;
		private Control stateView;
		private System.Windows.Forms.ToolBarButton stateControl;
		private TrackerServers trackerServers;
		private TabControl ownerControl;
		public Control StateView{
			get{return stateView;}
			set{stateView=value;}
		}
		public System.Windows.Forms.ToolBarButton StateControl{
			get{return stateControl;}
			set{stateControl=value;}
		}

		/// <summary>
		/// コンストラクラ
		/// </summary>
		public TrackerTabPage(App app,TabControl ownerControl):base()
		{
			this.app=app;
			this.ownerControl=ownerControl;
			// Each constructor builds one TrackerServers and passes this page as its owner. That
			// lets the child reach StateView, StateControl, ImageIndex and Selected.
			trackerServers=new TrackerServers(app,this);
			trackerServers.Dock=DockStyle.Fill;
			this.Controls.Add(trackerServers);
		}
		/// <summary>
		/// コンストラクラ
		/// </summary>
		public TrackerTabPage(App app,String title,TabControl ownerControl) : base(title)
		{
			this.app=app;
			this.ownerControl=ownerControl;
			trackerServers=new TrackerServers(app,this);
			trackerServers.Dock=DockStyle.Fill;
			this.Controls.Add(trackerServers);
		}

		/// <summary>
		/// トラッカーに接続
		/// </summary>
		public void ConnectToTrackerAsync(String trackerAddress){
			this.trackerServers.ConnectToTrackerAsync(trackerAddress);
		}
		/// <summary>
		/// 切断
		/// </summary>
		public void DisConnect(){
			this.trackerServers.DisConnect();
		}

		/// <summary>
		/// 状態コントロールにデフォルトを詰める
		/// </summary>
		public void SetStateView(){
			if(this.StateView!=null){
				// Copies the child's last status text into the shared state view, for example when
				// this tab becomes active.
				this.StateView.Text=trackerServers.StateText;
			}
		}

		protected override void Dispose(bool disposing){
			try{
				// The child is disposed first, which aborts its worker thread and disconnects it.
				// Any exception, including one from base.Dispose, is swallowed.
				this.trackerServers.Dispose();
				base.Dispose(disposing);
			}catch(Exception){
			}
		}
		/// <summary>
		/// サーバリストに与えられた文字列を検索しフィルタをかける
		/// </summary>
		/// <param name="searchText">検索文字</param>
		public void SearchText(String searchText) {
			try{
				this.trackerServers.SearchText(searchText);
			}catch(Exception){
			}
		}
		/// <summary>
		/// 2BYTEのみアウトするもの
		/// </summary>
		public void Sort2byteOut(bool check){
			try{
				// Applies the filter immediately, unlike the SortOutCheck setter, which only
				// stores the flag until the next list or filter call.
				this.trackerServers.Sort2byteOut(check);
			}catch(Exception){
			}
		}
		/// <summary>
		/// 2byteのみアウトチェック
		/// </summary>
		public bool SortOutCheck{
			set{trackerServers.SortOutCheck=value;}
		}
		/// <summary>
		/// アクティブかどうか
		/// </summary>
		public bool Selected{
			get{
				// This compares the owner's selected tab with this page. When no tab is selected,
				// SelectedTab is null and the call throws, which the StateText setter catches.
				return ownerControl.SelectedTab.Equals(this);
			}
		}

		public void SetServerListConfig(ServerViewConfing config){
			this.trackerServers.SetServerListConfig(config);
		}
		public ServerViewConfing LoadServerListConfig(){
			return this.trackerServers.LoadServerListConfig();
		}
		/// <summary>
		/// サーチ・ワード
		/// </summary>
		public String SearchWord{set{this.trackerServers.SearchWord=value;}}
	}
}
