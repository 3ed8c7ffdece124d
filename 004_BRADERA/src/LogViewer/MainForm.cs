/*
 * A log-browsing window that shows chat, message and private-chat logs in one rich text view. The
 * kind combo box picks one of three handler objects, and all of them were built around the same
 * view, combo boxes, list boxes, settings and status bar. Selection changes in the server, date
 * and user lists are passed to whichever handler is current, which fills the next list or the
 * view. The form also handles editing, saving text, font and colour, searching, and opening or
 * deleting log files from the list context menus. On load it restores font, window bounds and
 * layout from files under the Option folder, and on close it writes them back.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

using System.IO;
using System.Text;

using System.Xml;


namespace LogViewer
{
	public class MainForm : System.Windows.Forms.Form
	{
		private System.Windows.Forms.ToolBar toolBar1;
		private System.Windows.Forms.StatusBar statusBar1;
		
		private System.Windows.Forms.ImageList imageList1;
		private System.Windows.Forms.ToolBarButton toolBarButton1;
		private System.Windows.Forms.ToolBarButton toolBarButton2;
		private System.Windows.Forms.ToolBarButton toolBarButton3;
		private System.Windows.Forms.MainMenu mainMenu1;
		private System.Windows.Forms.MenuItem menuItem1;
		private System.Windows.Forms.MenuItem menuItem6;
		private System.Windows.Forms.ContextMenu contextMenu1;
		private System.Windows.Forms.MenuItem MSaveMenu;
		private System.Windows.Forms.MenuItem MSettingMenu;
		private System.Windows.Forms.MenuItem MQuiteMenu;
		private System.Windows.Forms.MenuItem MCutMenu;
		private System.Windows.Forms.MenuItem MCopyMenu;
		private System.Windows.Forms.MenuItem MPasteMenu;
		private System.Windows.Forms.MenuItem menuItem5;
		private System.Windows.Forms.MenuItem CCutMenu;
		private System.Windows.Forms.MenuItem CCopyMenu;
		private System.Windows.Forms.MenuItem CPasteMenu;
		private System.Windows.Forms.MenuItem MEditMenu;

		private System.Windows.Forms.MenuItem CSaveMenu;

		private System.Windows.Forms.Panel panel1;
		private System.Windows.Forms.Splitter splitter1;

		private System.Windows.Forms.ComboBox KindBox;
		private System.Windows.Forms.ComboBox ServerNameBox;
	
		private System.Windows.Forms.Splitter splitter2;
		private System.Windows.Forms.ListBox UserListBox;
		private System.Windows.Forms.ListBox DateListBox;

	
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.RichTextBox TextViewBox;
		private System.Windows.Forms.MenuItem menuItem2;
		private System.Windows.Forms.MenuItem menuItem4;

		private System.Windows.Forms.MenuItem VersionMenu;

		/// <summary>
		/// Current handler, assigned only in KindBox_SelectedIndexChanged; every list event calls
		/// through it, so it is null until the constructor sets KindBox.SelectedIndex.
		/// </summary>
		Process process;
		ProcessChat processChat;
		ProcessMsg  processMsg;
        ProcessPC   processPC;

		/// <summary>
		/// One settings object is shared by all three handlers and the form; ColorMenu_Click and
		/// LoadWindowConfig write EnableColor into it, and the colour view reads ChatBackColor from
		/// it.
		/// </summary>
		SettingMgr setting=new SettingMgr();


		private System.Windows.Forms.MenuItem ColorMenu;
		private System.Windows.Forms.MenuItem FindMenu;
		private System.Windows.Forms.MenuItem menuItem3;
		private System.Windows.Forms.MenuItem NextFindMenu;

        private System.Windows.Forms.ContextMenu DContextMenu;
        private MenuItem DFileOpenMenu;
        private MenuItem DFileDeleteMenu;
        private ContextMenu UContextMenu;
        private MenuItem UFileOpenMenu;
        private MenuItem UFileDeleteMenu;
        /// <summary>
        /// findClass works on TextViewBox for the whole form lifetime, while findForm is created on
        /// demand by the Findform property.
        /// </summary>
        FindClass findClass;
        FindForm findForm;
		public MainForm()
		{
			InitializeComponent();
			// Each handler gets the same controls, so whichever is active writes into the shared
			// view and lists.
			processChat=new ProcessChat(TextViewBox,KindBox,ServerNameBox,UserListBox,DateListBox,setting,statusBar1);
			//処理オブジェクトの作成
            processMsg = new ProcessMsg(TextViewBox, KindBox, ServerNameBox, UserListBox, DateListBox,setting,statusBar1);
            processPC = new ProcessPC(TextViewBox, KindBox, ServerNameBox, UserListBox, DateListBox, setting, statusBar1);
            findClass = new FindClass(TextViewBox);
			// Moving the index from -1 to 0 raises SelectedIndexChanged, which picks processChat
			// and fills ServerNameBox; this must follow the handler construction above, since the
			// event handler uses them.
			KindBox.SelectedIndex=0;
		}

		/// <summary>
		/// Index 0 selects the chat handler, 1 the message handler, and any other index (2 in the
		/// item list) processPC; the view and all lists are emptied before the new handler refills
		/// server names, so no entries of the previous kind remain.
		/// </summary>
		private void KindBox_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if(KindBox.SelectedIndex==0){
				process=processChat;
			}
			else if(KindBox.SelectedIndex==1){
				process=processMsg;
			}
            else
            {
                process = processPC;
            }
			TextViewBox.Text="";
			UserListBox.Items.Clear();
			DateListBox.Items.Clear();
			ServerNameBox.Items.Clear();			
			process.SetServerNameBox();
		}

		/// <summary>
		/// Users belong to the previously chosen date, so they are cleared before the handler
		/// refills the date list for the new server.
		/// </summary>
		private void ServerNameBox_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			UserListBox.Items.Clear();
			process.SetDateListBox();
		
		}

		/// <summary>
		/// Each later list selection is forwarded unchanged to the current handler, which decides
		/// what to load.
		/// </summary>
		private void DateListBox_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			process.SetUserListBox();

		}

		private void UserListBox_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			process.SelectedUserListBox();
		}

		/// <summary>
		/// 使われているリソースに後処理を実行します
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Only managed components are released when called from Dispose; the base class is
			// always called last.
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows フォーム デザイナでフォームによって生成されたコード
		/// <summary>
		/// デザイナに必要なメソッドです。このメソッドの内容を
		/// コード エディタで変更しないでください。
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(MainForm));
			this.toolBar1 = new System.Windows.Forms.ToolBar();
			this.toolBarButton1 = new System.Windows.Forms.ToolBarButton();
			this.toolBarButton2 = new System.Windows.Forms.ToolBarButton();
			this.toolBarButton3 = new System.Windows.Forms.ToolBarButton();
			this.imageList1 = new System.Windows.Forms.ImageList(this.components);
			this.statusBar1 = new System.Windows.Forms.StatusBar();
			this.contextMenu1 = new System.Windows.Forms.ContextMenu();
			this.CCutMenu = new System.Windows.Forms.MenuItem();
			this.CCopyMenu = new System.Windows.Forms.MenuItem();
			this.CPasteMenu = new System.Windows.Forms.MenuItem();
			this.CSaveMenu = new System.Windows.Forms.MenuItem();
			this.mainMenu1 = new System.Windows.Forms.MainMenu();
			this.menuItem1 = new System.Windows.Forms.MenuItem();
			this.MSaveMenu = new System.Windows.Forms.MenuItem();
			this.menuItem6 = new System.Windows.Forms.MenuItem();
			this.MQuiteMenu = new System.Windows.Forms.MenuItem();
			this.MEditMenu = new System.Windows.Forms.MenuItem();
			this.MCutMenu = new System.Windows.Forms.MenuItem();
			this.MCopyMenu = new System.Windows.Forms.MenuItem();
			this.MPasteMenu = new System.Windows.Forms.MenuItem();
			this.menuItem3 = new System.Windows.Forms.MenuItem();
			this.FindMenu = new System.Windows.Forms.MenuItem();
			this.NextFindMenu = new System.Windows.Forms.MenuItem();
			this.menuItem2 = new System.Windows.Forms.MenuItem();
			this.MSettingMenu = new System.Windows.Forms.MenuItem();
			this.ColorMenu = new System.Windows.Forms.MenuItem();
			this.menuItem4 = new System.Windows.Forms.MenuItem();
			this.VersionMenu = new System.Windows.Forms.MenuItem();
			this.menuItem5 = new System.Windows.Forms.MenuItem();
			this.UserListBox = new System.Windows.Forms.ListBox();
			this.UContextMenu = new System.Windows.Forms.ContextMenu();
			this.UFileOpenMenu = new System.Windows.Forms.MenuItem();
			this.UFileDeleteMenu = new System.Windows.Forms.MenuItem();
			this.panel1 = new System.Windows.Forms.Panel();
			this.splitter2 = new System.Windows.Forms.Splitter();
			this.DateListBox = new System.Windows.Forms.ListBox();
			this.DContextMenu = new System.Windows.Forms.ContextMenu();
			this.DFileOpenMenu = new System.Windows.Forms.MenuItem();
			this.DFileDeleteMenu = new System.Windows.Forms.MenuItem();
			this.ServerNameBox = new System.Windows.Forms.ComboBox();
			this.KindBox = new System.Windows.Forms.ComboBox();
			this.splitter1 = new System.Windows.Forms.Splitter();
			this.TextViewBox = new System.Windows.Forms.RichTextBox();
			this.panel1.SuspendLayout();
			this.SuspendLayout();
			// 
			// toolBar1
			// 
			this.toolBar1.Appearance = System.Windows.Forms.ToolBarAppearance.Flat;
			this.toolBar1.Buttons.AddRange(new System.Windows.Forms.ToolBarButton[] {
																						this.toolBarButton1,
																						this.toolBarButton2,
																						this.toolBarButton3});
			this.toolBar1.DropDownArrows = true;
			this.toolBar1.ImageList = this.imageList1;
			this.toolBar1.Name = "toolBar1";
			this.toolBar1.ShowToolTips = true;
			this.toolBar1.Size = new System.Drawing.Size(449, 25);
			this.toolBar1.TabIndex = 1;
			this.toolBar1.ButtonClick += new System.Windows.Forms.ToolBarButtonClickEventHandler(this.toolBar1_ButtonClick);
			// 
			// toolBarButton1
			// 
			this.toolBarButton1.ImageIndex = 0;
			this.toolBarButton1.ToolTipText = "開く";
			this.toolBarButton1.Visible = false;
			// 
			// toolBarButton2
			// 
			this.toolBarButton2.ImageIndex = 1;
			this.toolBarButton2.ToolTipText = "保存";
			// 
			// toolBarButton3
			// 
			this.toolBarButton3.ImageIndex = 2;
			this.toolBarButton3.ToolTipText = "フォント設定";
			// 
			// imageList1
			// 
			this.imageList1.ColorDepth = System.Windows.Forms.ColorDepth.Depth8Bit;
			this.imageList1.ImageSize = new System.Drawing.Size(16, 16);
			this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
			this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
			// 
			// statusBar1
			// 
			this.statusBar1.Location = new System.Drawing.Point(0, 310);
			this.statusBar1.Name = "statusBar1";
			this.statusBar1.Size = new System.Drawing.Size(449, 22);
			this.statusBar1.TabIndex = 2;
			this.statusBar1.Text = "レディ";
			// 
			// contextMenu1
			// 
			this.contextMenu1.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																						 this.CCutMenu,
																						 this.CCopyMenu,
																						 this.CPasteMenu,
																						 this.CSaveMenu});
			this.contextMenu1.Popup += new System.EventHandler(this.contextMenu1_Popup);
			// 
			// CCutMenu
			// 
			this.CCutMenu.Index = 0;
			this.CCutMenu.Shortcut = System.Windows.Forms.Shortcut.CtrlX;
			this.CCutMenu.ShowShortcut = false;
			this.CCutMenu.Text = "カット(&T)";
			this.CCutMenu.Click += new System.EventHandler(this.CCutMenu_Click);
			// 
			// CCopyMenu
			// 
			this.CCopyMenu.Index = 1;
			this.CCopyMenu.Shortcut = System.Windows.Forms.Shortcut.CtrlC;
			this.CCopyMenu.ShowShortcut = false;
			this.CCopyMenu.Text = "コピー(&C)";
			this.CCopyMenu.Click += new System.EventHandler(this.CCopyMenu_Click);
			// 
			// CPasteMenu
			// 
			this.CPasteMenu.Index = 2;
			this.CPasteMenu.Shortcut = System.Windows.Forms.Shortcut.CtrlV;
			this.CPasteMenu.ShowShortcut = false;
			this.CPasteMenu.Text = "ペースト(&P)";
			this.CPasteMenu.Click += new System.EventHandler(this.CPasteMenu_Click);
			// 
			// CSaveMenu
			// 
			this.CSaveMenu.Index = 3;
			this.CSaveMenu.Text = "選択範囲を保存(&S)";
			this.CSaveMenu.Click += new System.EventHandler(this.CSaveMenu_Click);
			// 
			// mainMenu1
			// 
			this.mainMenu1.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																					  this.menuItem1,
																					  this.MEditMenu,
																					  this.menuItem2});
			// 
			// menuItem1
			// 
			this.menuItem1.Index = 0;
			this.menuItem1.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																					  this.MSaveMenu,
																					  this.menuItem6,
																					  this.MQuiteMenu});
			this.menuItem1.Text = "ファイル(&F)";
			// 
			// MSaveMenu
			// 
			this.MSaveMenu.Index = 0;
			this.MSaveMenu.Shortcut = System.Windows.Forms.Shortcut.CtrlS;
			this.MSaveMenu.Text = "保存...(&S)";
			this.MSaveMenu.Click += new System.EventHandler(this.MSaveMenu_Click);
			// 
			// menuItem6
			// 
			this.menuItem6.Index = 1;
			this.menuItem6.Text = "-";
			// 
			// MQuiteMenu
			// 
			this.MQuiteMenu.Index = 2;
			this.MQuiteMenu.Text = "終了(&X)";
			this.MQuiteMenu.Click += new System.EventHandler(this.MQuiteMenu_Click);
			// 
			// MEditMenu
			// 
			this.MEditMenu.Index = 1;
			this.MEditMenu.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																					  this.MCutMenu,
																					  this.MCopyMenu,
																					  this.MPasteMenu,
																					  this.menuItem3,
																					  this.FindMenu,
																					  this.NextFindMenu});
			this.MEditMenu.Text = "編集(&E)";
			this.MEditMenu.Popup += new System.EventHandler(this.MEditMenu_Popup);
			// 
			// MCutMenu
			// 
			this.MCutMenu.Index = 0;
			this.MCutMenu.Shortcut = System.Windows.Forms.Shortcut.CtrlX;
			this.MCutMenu.Text = "カット(&T)";
			this.MCutMenu.Click += new System.EventHandler(this.MCutMenu_Click);
			// 
			// MCopyMenu
			// 
			this.MCopyMenu.Index = 1;
			this.MCopyMenu.Shortcut = System.Windows.Forms.Shortcut.CtrlC;
			this.MCopyMenu.Text = "コピー(&C)";
			this.MCopyMenu.Click += new System.EventHandler(this.MCopyMenu_Click);
			// 
			// MPasteMenu
			// 
			this.MPasteMenu.Index = 2;
			this.MPasteMenu.Shortcut = System.Windows.Forms.Shortcut.CtrlV;
			this.MPasteMenu.Text = "ペースト(&P)";
			this.MPasteMenu.Click += new System.EventHandler(this.MPasteMenu_Click);
			// 
			// menuItem3
			// 
			this.menuItem3.Index = 3;
			this.menuItem3.Text = "-";
			// 
			// FindMenu
			// 
			this.FindMenu.Index = 4;
			this.FindMenu.Shortcut = System.Windows.Forms.Shortcut.CtrlF;
			this.FindMenu.Text = "検索(&F)...";
			this.FindMenu.Click += new System.EventHandler(this.FindMenu_Click);
			// 
			// NextFindMenu
			// 
			this.NextFindMenu.Index = 5;
			this.NextFindMenu.Shortcut = System.Windows.Forms.Shortcut.F3;
			this.NextFindMenu.Text = "次を検索(&N)";
			this.NextFindMenu.Click += new System.EventHandler(this.NextFindMenu_Click);
			// 
			// menuItem2
			// 
			this.menuItem2.Index = 2;
			this.menuItem2.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																					  this.MSettingMenu,
																					  this.ColorMenu,
																					  this.menuItem4,
																					  this.VersionMenu});
			this.menuItem2.Text = "特別(&S)";
			// 
			// MSettingMenu
			// 
			this.MSettingMenu.Index = 0;
			this.MSettingMenu.Text = "フォント設定(&A)";
			this.MSettingMenu.Click += new System.EventHandler(this.MSettingMenu_Click);
			// 
			// ColorMenu
			// 
			this.ColorMenu.Index = 1;
			this.ColorMenu.Text = "色をつけて表示する(&C)";
			this.ColorMenu.Click += new System.EventHandler(this.ColorMenu_Click);
			// 
			// menuItem4
			// 
			this.menuItem4.Index = 2;
			this.menuItem4.Text = "-";
			// 
			// VersionMenu
			// 
			this.VersionMenu.Index = 3;
			this.VersionMenu.Text = "バージョン情報(&V)";
			this.VersionMenu.Click += new System.EventHandler(this.VersionMenu_Click);
			// 
			// menuItem5
			// 
			this.menuItem5.Index = -1;
			this.menuItem5.Text = "";
			// 
			// UserListBox
			// 
			this.UserListBox.ContextMenu = this.UContextMenu;
			this.UserListBox.Dock = System.Windows.Forms.DockStyle.Fill;
			this.UserListBox.ItemHeight = 12;
			this.UserListBox.Location = new System.Drawing.Point(0, 131);
			this.UserListBox.Name = "UserListBox";
			this.UserListBox.Size = new System.Drawing.Size(128, 148);
			this.UserListBox.TabIndex = 6;
			this.UserListBox.SelectedIndexChanged += new System.EventHandler(this.UserListBox_SelectedIndexChanged);
			// 
			// UContextMenu
			// 
			this.UContextMenu.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																						 this.UFileOpenMenu,
																						 this.UFileDeleteMenu});
			this.UContextMenu.Popup += new System.EventHandler(this.UContextMenu_Popup);
			// 
			// UFileOpenMenu
			// 
			this.UFileOpenMenu.Index = 0;
			this.UFileOpenMenu.Text = "ファイル開く(&O)";
			this.UFileOpenMenu.Click += new System.EventHandler(this.UFileOpenMenu_Click);
			// 
			// UFileDeleteMenu
			// 
			this.UFileDeleteMenu.Index = 1;
			this.UFileDeleteMenu.Text = "ファイル削除(&D)";
			this.UFileDeleteMenu.Click += new System.EventHandler(this.UFileDeleteMenu_Click);
			// 
			// panel1
			// 
			this.panel1.Controls.AddRange(new System.Windows.Forms.Control[] {
																				 this.UserListBox,
																				 this.splitter2,
																				 this.DateListBox,
																				 this.ServerNameBox,
																				 this.KindBox});
			this.panel1.Dock = System.Windows.Forms.DockStyle.Right;
			this.panel1.Location = new System.Drawing.Point(321, 25);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(128, 285);
			this.panel1.TabIndex = 7;
			// 
			// splitter2
			// 
			this.splitter2.Dock = System.Windows.Forms.DockStyle.Top;
			this.splitter2.Location = new System.Drawing.Point(0, 128);
			this.splitter2.Name = "splitter2";
			this.splitter2.Size = new System.Drawing.Size(128, 3);
			this.splitter2.TabIndex = 8;
			this.splitter2.TabStop = false;
			// 
			// DateListBox
			// 
			this.DateListBox.ContextMenu = this.DContextMenu;
			this.DateListBox.Dock = System.Windows.Forms.DockStyle.Top;
			this.DateListBox.ItemHeight = 12;
			this.DateListBox.Location = new System.Drawing.Point(0, 40);
			this.DateListBox.Name = "DateListBox";
			this.DateListBox.Size = new System.Drawing.Size(128, 88);
			this.DateListBox.TabIndex = 7;
			this.DateListBox.SelectedIndexChanged += new System.EventHandler(this.DateListBox_SelectedIndexChanged);
			// 
			// DContextMenu
			// 
			this.DContextMenu.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																						 this.DFileOpenMenu,
																						 this.DFileDeleteMenu});
			this.DContextMenu.Popup += new System.EventHandler(this.DContextMenu_Popup);
			// 
			// DFileOpenMenu
			// 
			this.DFileOpenMenu.Index = 0;
			this.DFileOpenMenu.Text = "ファイルを開く(&O)";
			this.DFileOpenMenu.Click += new System.EventHandler(this.DFileOpenMenu_Click);
			// 
			// DFileDeleteMenu
			// 
			this.DFileDeleteMenu.Index = 1;
			this.DFileDeleteMenu.Text = "ファイルを削除する(&D)";
			this.DFileDeleteMenu.Click += new System.EventHandler(this.DFileDeleteMenu_Click);
			// 
			// ServerNameBox
			// 
			this.ServerNameBox.Dock = System.Windows.Forms.DockStyle.Top;
			this.ServerNameBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.ServerNameBox.Location = new System.Drawing.Point(0, 20);
			this.ServerNameBox.Name = "ServerNameBox";
			this.ServerNameBox.Size = new System.Drawing.Size(128, 20);
			this.ServerNameBox.TabIndex = 1;
			this.ServerNameBox.SelectedIndexChanged += new System.EventHandler(this.ServerNameBox_SelectedIndexChanged);
			// 
			// KindBox
			// 
			this.KindBox.Dock = System.Windows.Forms.DockStyle.Top;
			this.KindBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.KindBox.Items.AddRange(new object[] {
														 "チャット",
														 "メッセージ",
                                                         "プライベートチャット"});
			this.KindBox.Name = "KindBox";
			this.KindBox.Size = new System.Drawing.Size(128, 20);
			this.KindBox.TabIndex = 0;
			this.KindBox.SelectedIndexChanged += new System.EventHandler(this.KindBox_SelectedIndexChanged);
			// 
			// splitter1
			// 
			this.splitter1.Dock = System.Windows.Forms.DockStyle.Right;
			this.splitter1.Location = new System.Drawing.Point(318, 25);
			this.splitter1.Name = "splitter1";
			this.splitter1.Size = new System.Drawing.Size(3, 285);
			this.splitter1.TabIndex = 8;
			this.splitter1.TabStop = false;
			// 
			// TextViewBox
			// 
			this.TextViewBox.ContextMenu = this.contextMenu1;
			this.TextViewBox.Dock = System.Windows.Forms.DockStyle.Fill;
			this.TextViewBox.HideSelection = false;
			this.TextViewBox.Location = new System.Drawing.Point(0, 25);
			this.TextViewBox.Name = "TextViewBox";
			this.TextViewBox.Size = new System.Drawing.Size(318, 285);
			this.TextViewBox.TabIndex = 9;
			this.TextViewBox.Text = "richTextBox1";
			this.TextViewBox.TextChanged += new System.EventHandler(this.TextViewBox_TextChanged);
			this.TextViewBox.LinkClicked += new System.Windows.Forms.LinkClickedEventHandler(this.TextViewBox_LinkClicked);
			// 
			// MainForm
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 12);
			this.ClientSize = new System.Drawing.Size(449, 332);
			this.Controls.AddRange(new System.Windows.Forms.Control[] {
																		  this.TextViewBox,
																		  this.splitter1,
																		  this.panel1,
																		  this.statusBar1,
																		  this.toolBar1});
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.Menu = this.mainMenu1;
			this.Name = "MainForm";
			this.Text = "BELREMEX - ログブラウザー";
			this.Load += new System.EventHandler(this.MainForm_Load);
			this.Closed += new System.EventHandler(this.MainForm_Closed);
			this.panel1.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion


		/// <summary>
		/// アプリケーションのメイン エントリ ポイントです。
		/// </summary>
		[STAThread]
		static void Main() 
		{
			// Runs the message loop on this form; closing it ends the program.
			Application.Run(new MainForm());
		}


		/// <summary>
		/// Buttons are matched by position; button 0 is hidden, so only 1 (save) and 2 (font) have
		/// actions, and reordering the buttons changes what they do.
		/// </summary>
		private void toolBar1_ButtonClick(object sender, System.Windows.Forms.ToolBarButtonClickEventArgs e)
		{
			switch(toolBar1.Buttons.IndexOf(e.Button)){
					
					
				case 1:
					//名前をつけて保存
					MSaveMenu_Click(this,EventArgs.Empty);
					break;
				case 2:
					//フォント設定の表示
					MSettingMenu_Click(this,EventArgs.Empty);
					break;
			}
		}
		///<summary>
		///Name  :MSaveMenu_Click
		///機能  :カレントのデータを指定したファイルに保存する
		///引数  :なし
		///注記  :なし
		///</summary>
		private void MSaveMenu_Click(object sender, System.EventArgs e)
		{
			//名前をつけて保存ダイアログの生成
			SaveFileDialog F2=new SaveFileDialog();
			// The dialog offers only .txt files, adds the extension when none is typed, and puts
			// the working directory back after closing.
			F2.Filter="txt files (*.txt)|*.txt";
			F2.FilterIndex=1;
			F2.DefaultExt="txt";
			F2.RestoreDirectory=true;
			if (F2.ShowDialog()==DialogResult.OK) {
				if (F2.FileName.Length>0) {
					//ファイル名が指定された場合の処理
					StreamWriter writer=null;
					try {
						// The whole view text replaces any existing file content, written with the
						// encoding for code page 932.
						writer= new StreamWriter(F2.FileName,false,Encoding.GetEncoding(932));
						writer.Write(TextViewBox.Text);
						writer.Flush();
					}catch(Exception x) {
						MessageBox.Show(x.Message, "エラー", MessageBoxButtons.OK, MessageBoxIcon.Error);
						
						try {
							writer.Close();
						}catch {
						}
					}	
					finally{
						if(writer!=null){
							writer.Close();
						}
					
					}
				} //指定されたファイル名でテキストボックスをファイルに書き出し
			} //ファイル名が指定されない場合は何もしない
		}		
		///<summary>
		///Name  :MSettingMenu_Click
		///機能  :フォント設定を行う
		///引数  :なし
		///注記  :なし
		///</summary>
		private void MSettingMenu_Click(object sender, System.EventArgs e)
		{
			// The dialog starts from the current view font; any result except Cancel applies the
			// chosen font to the view and all four side controls, matching what DeserializeFont
			// restores.
			FontDialog fd=new FontDialog();
			fd.ShowColor=true;
			fd.Font=TextViewBox.Font;
			if(fd.ShowDialog()!=DialogResult.Cancel){
				TextViewBox.Font=fd.Font;
				KindBox.Font=fd.Font;
				ServerNameBox.Font=fd.Font;
				DateListBox.Font=fd.Font;
				UserListBox.Font=fd.Font;
				

			}
		
		}

		private void MQuiteMenu_Click(object sender, System.EventArgs e)
		{
			// ウィンドウを削除。
			this.Close();
		}

		private void MCutMenu_Click(object sender, System.EventArgs e)
		{
	
			TextViewBox.Cut();
		}

		private void MCopyMenu_Click(object sender, System.EventArgs e)
		{
			TextViewBox.Copy();
		}

		private void MPasteMenu_Click(object sender, System.EventArgs e)
		{
			TextViewBox.Paste();
		}

		/// <summary>
		/// Cut and copy are offered only when text is selected; paste is left as it is.
		/// </summary>
		private void MEditMenu_Popup(object sender, System.EventArgs e)
		{
			if(TextViewBox.SelectedText.Length>0){

				MCopyMenu.Enabled=true;
				MCutMenu.Enabled=true;
				
			}else{
				MCopyMenu.Enabled=false;
				MCutMenu.Enabled=false;
			}
		}

		///<summary>
		///Name  :CSaveMenu_Click
		///機能  :ポップアップメニューに存在する選択したテキストのみを
		///　　　 名前をつけて保存するイベント
		///引数  :なし
		///注記  :なし
		///</summary>
		private void CSaveMenu_Click(object sender, System.EventArgs e)
		{
			//名前をつけて保存ダイアログの生成
			SaveFileDialog F1=new SaveFileDialog();
			// Same steps as MSaveMenu_Click, but only the selected text is written;
			// contextMenu1_Popup disables this item when nothing is selected.
			F1.Filter="txt files (*.txt)|*.txt";
			F1.FilterIndex=1;
			F1.DefaultExt="txt";
			F1.RestoreDirectory=true;
			if (F1.ShowDialog()==DialogResult.OK) {
				if (F1.FileName.Length>0) {
					//ファイル名が指定された場合の処理
					StreamWriter writer=null;
					try{
						writer= new StreamWriter(F1.FileName,false,Encoding.GetEncoding(932));
						writer.Write(TextViewBox.SelectedText);
						writer.Flush();
					}catch (Exception x) {
						MessageBox.Show(x.Message, "エラー", MessageBoxButtons.OK, MessageBoxIcon.Error);

						try{
							writer.Close();
						}catch {
						}		
					}			
					finally{
                        // Close is wrapped so that a writer that was never created or is already
                        // closed raises nothing here.
                        try
                        {
                            writer.Close(); ;
                        }
                        catch
                        {
                        }
					}
				} //指定されたファイル名でテキストボックスをファイルに書き出し
 			} //ファイル名が指定されない場合は何もしない
		}

		///<summary>
		///Name  :contextMenu1_Popup
		///機能  :ポップアップメニューに存在する選択したテキストにおいて
		///　　　 なにもコピーされていないときコピー等を使用不能にする
		///引数  :なし
		///注記  :なし
		///</summary>		
		private void contextMenu1_Popup(object sender, System.EventArgs e)
		{
			// The context menu follows the same rule as the Edit menu, and also gates saving of
			// the selection.
			if(TextViewBox.SelectedText.Length>0){
				CCopyMenu.Enabled=true;
				CCutMenu.Enabled=true;
				CSaveMenu.Enabled=true;
			}else{
				CCopyMenu.Enabled=false;
				CCutMenu.Enabled=false;
				CSaveMenu.Enabled=false;
			}
		}

		private void CCutMenu_Click(object sender, System.EventArgs e)
		{
			TextViewBox.Cut();
		}

		private void CCopyMenu_Click(object sender, System.EventArgs e)
		{
			TextViewBox.Copy();
		}

		private void CPasteMenu_Click(object sender, System.EventArgs e)
		{
			TextViewBox.Paste();
		}



		/// <summary>
		/// Font, window bounds under the key "LogBrowser" and the panel layout are saved here and
		/// read back by MainForm_Load.
		/// </summary>
		private void MainForm_Closed(object sender, System.EventArgs e)
		{
			FontSerialize("LogBrowserFont.bin",TextViewBox.Font);
			BRADERA.DOC.WindowPositionSetting.Save( this.Location, this.Size, "LogBrowser" );
			
			SaveWindowConfig();
		}

		private void MainForm_Load(object sender, System.EventArgs e)
		{
			// Font comes first, then bounds, then layout; the background colour check must follow
			// LoadWindowConfig because that call sets ColorMenu.Checked.
			DeserializeFont();
			this.Bounds=BRADERA.DOC.WindowPositionSetting.Load("LogBrowser");
			
			LoadWindowConfig();
			if(ColorMenu.Checked){
				TextViewBox.BackColor=Color.FromArgb(setting.ChatBackColor);
			}
		}

		private void VersionMenu_Click(object sender, System.EventArgs e)
		{
			VersionDialog vd=new VersionDialog();
			vd.ShowDialog();
		}

		///<summary>
		///Name  :SaveWindowConfig
		///機能  :ウィンドウの状態を保存する
		///引数  :なし
		///機能説明 ウィンドウの状態をLogBrowserConfig.xmlに保存
		///</summary>
		public void SaveWindowConfig(){
			// Writes configuration/Size with PanelWidth, DateListBoxHeight and EnableColor; for a
			// 128 pixel panel and 88 pixel date list this gives PanelWidth 128 and
			// DateListBoxHeight 88. The names must match the case labels in LoadWindowConfig, and
			// any exception is swallowed so closing continues.
			XmlTextWriter writer=null;
			FileStream fs=null;
			try
			{
				fs=new FileStream(Application.StartupPath+"\\Option\\LogBrowserConfig.xml",FileMode.Create,FileAccess.Write);
				writer=new XmlTextWriter(fs,Encoding.UTF8);
				writer.Formatting = Formatting.Indented ;
				writer.Indentation = 2 ;
				writer.WriteStartElement( "configuration" );
				try{
					writer.WriteStartElement("Size");

					writer.WriteStartElement("PanelWidth");
					writer.WriteString(panel1.Width.ToString());
					writer.WriteEndElement();

					writer.WriteStartElement("DateListBoxHeight");
					writer.WriteString(DateListBox.Height.ToString());
					writer.WriteEndElement();
					writer.WriteElementString("EnableColor",XmlConvert.ToString(ColorMenu.Checked));

					writer.WriteEndElement();
				

				}catch(Exception e){
				}
			}catch {
			}
			finally{
				if(writer!=null){
					writer.Close();
				}
			}
		}

		public void LoadWindowConfig(){
			XmlTextReader reader=null;
			FileStream fs=null;
			try
			{
				fs=new FileStream(Application.StartupPath+"\\Option\\LogBrowserConfig.xml",FileMode.OpenOrCreate,FileAccess.Read);
				reader=new XmlTextReader(fs);

				// Every node is visited; when an element name matches, one Read moves to its text
				// node, the value is converted, and a second Read moves to the end element.
				while (reader.Read()){ 
					switch (reader.Name){
							
						case "PanelWidth":
							reader.Read(); //Move to text node.
							// A stored "128" becomes a width of 128; a non-numeric value throws,
							// is caught below, and stops reading any later elements.
							panel1.Width = Convert.ToInt32(reader.Value) ; 
							reader.Read();//Move to end element.
							break;
						case "DateListBoxHeight":
							reader.Read();
							DateListBox.Height = Convert.ToInt32(reader.Value);
							reader.Read();
							break;
						case "EnableColor":
							reader.Read();
							// bool.Parse accepts the "true" or "false" that XmlConvert.ToString
							// writes on save.
							setting.EnableColor=bool.Parse(reader.Value);
							ColorMenu.Checked=setting.EnableColor;
							reader.Read();
							break;
					}
				}

				
			}catch (Exception x){
			}
			finally{
				if(reader!=null){
					reader.Close();
				}
			}
		}
		//フォントを文字列にして保存する
		private void FontSerialize(string fileName,Font font) {
			// The font is turned into an invariant-culture string by its type converter, so it
			// reads back the same under any locale; errors are ignored so closing is not blocked.
			try {
				string text = TypeDescriptor.GetConverter(typeof(Font)).ConvertToInvariantString(font);
				StreamWriter writer = new StreamWriter(Application.StartupPath+"\\Option\\"+fileName,false,Encoding.UTF8) ;
				writer.Write(text) ;
				writer.Close() ;
			} catch(Exception x) {
				
			}
		}
		//保存したフォントを復元する
		private void DeserializeFont() {
			Stream stream=null;
			try {
				stream = new FileStream(Application.StartupPath+"\\Option\\LogBrowserFont.bin",FileMode.Open,FileAccess.Read,FileShare.Read) ;
				StreamReader reader = new StreamReader(stream,Encoding.UTF8) ;
				// The chained assignment hands the one restored Font object to all five controls;
				// a missing or unreadable file leaves the designer fonts.
				TextViewBox.Font=KindBox.Font=ServerNameBox.Font=DateListBox.Font=UserListBox.Font= (Font)TypeDescriptor.GetConverter(typeof(Font)).ConvertFromInvariantString(reader.ReadToEnd()) ;
			} catch(Exception x) {
			}
			finally{
				// The stream is null when opening failed, so Close is guarded.
				try{
					stream.Close();
				}catch{

				}
			}
		}

		private void TextViewBox_LinkClicked(object sender, System.Windows.Forms.LinkClickedEventArgs e)
		{
			// Starts the program named IEXPLORE with the clicked link text as its argument.
			System.Diagnostics.Process.Start("IEXPLORE",e.LinkText);
		}

		private void ColorMenu_Click(object sender, System.EventArgs e)
		{
			// Checking shows the view on setting.ChatBackColor as an ARGB value, unchecking puts
			// back white; the new state is copied to setting.EnableColor.
			if(ColorMenu.Checked==false){
				//チェックされていなかったらチェックをつけて
				//色のついたバックカラーに変更する
				ColorMenu.Checked=true;
				TextViewBox.BackColor=Color.FromArgb(setting.ChatBackColor);
				
				
			}else{
				//チェックされていたらチェックをを外して
				//色のついたバックカラーを元に戻す
				ColorMenu.Checked=false;
				TextViewBox.BackColor=Color.White;
			}
			
			setting.EnableColor=ColorMenu.Checked;
		}

		// 検索用のウィンドウがないなら、作る。
		public FindForm Findform
		{
			get
			{
				// A closed search window is disposed, so a new one is built then; otherwise the
				// same open window is reused.
				if( findForm == null || findForm.IsDisposed || findForm.Disposing )
					findForm = new FindForm(findClass,this);
				return findForm;
			}
		}

		// [検索]メニュー
		private void FindMenu_Click(object sender, System.EventArgs e)
		{
			
			Findform.Show();
			Findform.Activate();
		}

		private void NextFindMenu_Click(object sender, System.EventArgs e)
		{
			// F3 continues with whatever state findClass holds.
			findClass.NextFind();
		}

		private void TextViewBox_TextChanged(object sender, System.EventArgs e)
		{
			// Any change to the view text, whether typed, pasted or set by code, calls Initialize
			// on findClass.
			this.findClass.Initialize();
		}

        private void DContextMenu_Popup(object sender, EventArgs e)
        {
            // With no date selected, open and delete are disabled, so their handlers normally see
            // a non-negative SelectedIndex.
            if (this.DateListBox.SelectedIndex < 0)
            {
                this.DFileDeleteMenu.Enabled = false;
                this.DFileOpenMenu.Enabled = false;
            }else{
                this.DFileDeleteMenu.Enabled = true;
                this.DFileOpenMenu.Enabled = true;
            }
                
        }

        private void DFileOpenMenu_Click(object sender, EventArgs e)
        {
            // Chat and private-chat date items are cast to ProcessChat.DateFileInfo and open one
            // file; message items are ProcessMsg.MsgData whose DateFile entries are each opened.
            // Failures such as a bad cast or missing file are swallowed.
            if (this.process is ProcessChat || this.process is ProcessPC)
            {
                try
                {
                    ProcessChat.DateFileInfo file = (ProcessChat.DateFileInfo)this.DateListBox.Items[this.DateListBox.SelectedIndex];
                    System.Diagnostics.Process.Start(file.File.FullName);
                }
                catch
                {
                }
                return;
            }
            try
            {
                foreach (ProcessMsg.DateAndFile file in ((ProcessMsg.MsgData)this.DateListBox.Items[this.DateListBox.SelectedIndex]).DateFile)
                {
                    System.Diagnostics.Process.Start(file.File.FullName);
                }
            }
            catch
            {
            }
        }

        private void DFileDeleteMenu_Click(object sender, EventArgs e)
        {
            DialogResult res;
            string msg = "ファイルを削除しますか？";
            // For messages the prompt names the selected item, since every file listed under it is
            // deleted.
            if (this.process is ProcessMsg) {
                msg = this.DateListBox.Items[this.DateListBox.SelectedIndex].ToString() + " さん関係のログを全て削除しますか？";
            }
            res=MessageBox.Show(msg, "確認", MessageBoxButtons.OKCancel, MessageBoxIcon.Question);
            //メッセージボックスを表示する

            if (res == DialogResult.OK)
            {
                // One file is deleted and its item removed, then users are cleared and server
                // names refilled; the message branch deletes each file in DateFile and refreshes
                // the same way.
                if (this.process is ProcessChat || this.process is ProcessPC) {
                    ProcessChat.DateFileInfo file = (ProcessChat.DateFileInfo)this.DateListBox.Items[this.DateListBox.SelectedIndex];
                    file.File.Delete();
                    this.DateListBox.Items.RemoveAt(this.DateListBox.SelectedIndex);
                    this.UserListBox.Items.Clear();
                    this.process.SetServerNameBox();
                }
                else
                {
                    foreach (ProcessMsg.DateAndFile file in ((ProcessMsg.MsgData)this.DateListBox.Items[this.DateListBox.SelectedIndex]).DateFile)
                    {
                        file.File.Delete();
                    }
                    this.UserListBox.Items.Clear();
                    this.process.SetServerNameBox();
                }
            }
        }

        /// <summary>
        /// Only the message kind fills the user list with ProcessMsg.DateAndFile items, which the
        /// open and delete handlers cast to.
        /// </summary>
        private void UContextMenu_Popup(object sender, EventArgs e)
        {
            if (this.process is ProcessMsg)
            {
                this.UFileDeleteMenu.Enabled = true;
                this.UFileOpenMenu.Enabled = true;
            }
            else
            {
                this.UFileDeleteMenu.Enabled = false;
                this.UFileOpenMenu.Enabled = false;
            }

        }

        private void UFileOpenMenu_Click(object sender, EventArgs e)
        {
            try
            {
                // With no user selected the index is -1, and the resulting exception is swallowed.
                string path = ((ProcessMsg.DateAndFile)this.UserListBox.Items[this.UserListBox.SelectedIndex]).File.FullName;
                System.Diagnostics.Process.Start(path);
            }
            catch
            {
            }
        }

        private void UFileDeleteMenu_Click(object sender, EventArgs e)
        {
            try
            {
                DialogResult res=MessageBox.Show("ファイルを削除しますか？","確認",MessageBoxButtons.OKCancel, MessageBoxIcon.Question);
                //メッセージボックスを表示する

                if (res == DialogResult.OK)
                {
                    // After deleting, users are cleared and server names refilled by the current
                    // handler.
                    ProcessMsg.DateAndFile file = (ProcessMsg.DateAndFile)UserListBox.Items[UserListBox.SelectedIndex];
                    file.File.Delete();
                    UserListBox.Items.Clear();
                    process.SetServerNameBox();
                }
            }
            catch
            {
            }

        }
    }



}
