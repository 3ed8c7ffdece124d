/*
 * Lists pending, running and finished downloads and uploads in a ListView and drives them one row
 * at a time. Each row keeps its ListState in ImageIndex and its details in the SubItemIndex
 * columns. Worker-thread events from app.Eventchannel are passed to the UI thread with
 * BeginInvoke, then routed by packet serial to the TransferState waiting in RqTransfer.
 * NextTransfer and TransferQueCheck turn waiting rows into requests within the queue settings, and
 * RequestDownLoad/RequestUPLoad register the new state under the serial that later events carry.
 * On disconnect OnConnectionChanged interrupts every transfer, clears the tables, can save the
 * list, and closes the form, which Closing only hides unless App.ShutDown is set.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Net.Sockets;
using System.Windows.Forms;
using System.Xml;
using System.IO;
using System.Text;

using BRADERA.DOC;
using BRADERA.Helper;
using BRADERA.PacketProcess;

namespace BRADERA.GUI
{
    /// <summary>
    /// ファイル転送状況を表示するフォーム
    /// </summary>
    public partial class FileTransferForm : System.Windows.Forms.Form
	{
        /// <summary>
        /// ファイル転送状態
        /// </summary>
        public enum ListState
        {
            /// <summary>
            /// Each value is also used as the row's ImageIndex, so the order matters. The six
            /// download states come first (0 to 5) and the six upload states follow (6 to 11). The
            /// code tells a download row from an upload row with `ImageIndex &lt;=
            /// DownLoadComplete`.
            /// </summary>
            DownLoadWaiting,
            DownLoadNone,
            DownLoadFailed,
            /// <summary>
            /// Value 3. InitialStartTransfer treats anything below this (waiting, none, failed) as
            /// a download it may put back to waiting.
            /// </summary>
            DownLoading,
            DownLoadQue,
            DownLoadComplete,
            /// <summary>
            /// Value 6, the first upload state. InitialStartTransfer resets 6 to 8 (waiting, none,
            /// failed) back to UPLoadWaiting.
            /// </summary>
            UPLoadWaiting,
            UPLoadNone,
            UPLoadFailed,
            UPLoading,
            UPLoadQue,
            UPLoadComplete
        }

        /// <summary>
        ///  ListViewの項目
        /// </summary>
        public enum SubItemIndex
        {
            /// <summary>
            /// Starts at 1 because sub item 0 is the row text (the file name). The rest follow the
            /// column order added in InitializeComponent, so WriteMode is 9, the tenth column.
            /// </summary>
            Size = 1,
            State,
            Speed,
            TotalTime,
            Remain,
            RestartCount,
            Path,
            SaveFolder,
            WriteMode
        }
        
        private ToolBar toolBar1;
		private System.Windows.Forms.ColumnHeader columnHeader1;
		private System.Windows.Forms.ColumnHeader columnHeader2;
		private System.Windows.Forms.ColumnHeader columnHeader3;
		private System.Windows.Forms.ColumnHeader columnHeader5;
		private System.Windows.Forms.ColumnHeader columnHeader6;
		private System.Windows.Forms.ColumnHeader columnHeader7;
		private System.Windows.Forms.ColumnHeader columnHeader8;
		private System.Windows.Forms.ColumnHeader columnHeader9;
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.ColumnHeader columnHeader4;
		private System.Windows.Forms.ImageList ListViewImageList;
		private System.Windows.Forms.ListView TransferView;
		private System.Windows.Forms.ToolBarButton AllStartTBtn;
		private System.Windows.Forms.ToolBarButton AllWaitTBtn;
		private System.Windows.Forms.ToolBarButton StartTBtn;
		private System.Windows.Forms.ToolBarButton WaitTBtn;        
		private System.Windows.Forms.ToolBarButton TimerTBtn;
		private System.Windows.Forms.ToolBarButton SettingTBtn;
		private System.Windows.Forms.ToolBarButton Sparator1;
		private System.Windows.Forms.ToolBarButton Separator;
		private System.Windows.Forms.ToolBarButton Separator2;
		private System.Windows.Forms.ToolBarButton LoadTBtn;
		private System.Windows.Forms.ToolBarButton SaveTBtn;
		private System.Windows.Forms.ToolBarButton DeletaTBtn;
		private System.Windows.Forms.ColumnHeader columnHeader10;
		private System.Windows.Forms.ContextMenu contextMenu1;
		private System.Windows.Forms.MenuItem DeleteListMenu;
		private System.Windows.Forms.MenuItem FileOpenMenu;
		private System.Windows.Forms.MenuItem FolderOpenMenu;
		private System.Windows.Forms.MenuItem menuItem4;
		private System.Windows.Forms.MenuItem StartMenu;
		private System.Windows.Forms.MenuItem CompulsoryStartMenu;
		private System.Windows.Forms.MenuItem menuItem7;
		private System.Windows.Forms.MenuItem StopMenu;
		private System.Windows.Forms.MenuItem AllSelectMenu;
		private System.Windows.Forms.MenuItem menuItem2;
		/// <summary>
		/// Row under the cursor at the last mouse-down, or null over empty space. Read by the
		/// context menu's Popup and select-toggle handlers.
		/// </summary>
		private System.Windows.Forms.ListViewItem AtMouseItem;
		private System.Windows.Forms.MenuItem SelectItemMenu;
		private System.Windows.Forms.ToolBarButton AllCompDeLBtn;
		private System.Windows.Forms.ToolBarButton SelectedCompDeLbtn;
		private System.Windows.Forms.MenuItem SelCompMenu;
		private System.Windows.Forms.ImageList imageList2;
        
        /// <summary>
        /// トランスファーを送信するためのデリゲート
        /// </summary>
        private delegate void RequestTransfer(System.Windows.Forms.ListViewItem item);
        /// <summary>
        /// Passed to TransferQueCheck as the action to run when a waiting row fits the queue
        /// limits. One delegate is for download rows and one for upload rows.
        /// </summary>
        private RequestTransfer RequestDownLoadDelegate;
        private RequestTransfer RequestUPLoadDelegate;

        /// <summary>
        /// HashTableを同期化する
        /// http://support.microsoft.com/default.aspx?scid=kb;en-us;309385
        /// </summary>
        private Hashtable DownLoadTemp = new Hashtable();
        /// <summary>
        /// Synchronized wrapper over DownLoadTemp, keyed by packet serial, holding TransferState
        /// objects. It stays null until the constructor runs, and the wrapper and DownLoadTemp
        /// share the same storage.
        /// </summary>
        public  Hashtable DownLoading = null;
        private Hashtable UPLoadingTemp = new Hashtable();
        public  Hashtable UPLoading = null;
        /// <summary>
        /// Pending requests keyed by the value RequestTransfer returned. An entry lives until
        /// OnAddTransfer or OnTaskFailed removes it, or a disconnect clears the table. Events whose
        /// serial is not here are ignored.
        /// </summary>
        private Hashtable RqTransfer = new Hashtable();

        /// <summary>
        /// This class only resets these counters, to zero on disconnect.
        /// </summary>
        public int DownLoadingCount = 0;
        public int UPLoadingCount = 0;

        private System.Windows.Forms.ImageList imageList1;
        private System.Windows.Forms.MenuItem CopyMenu;
        private System.Windows.Forms.MenuItem cngFileNameMenu;

        /// <summary>
        /// Shared application object that supplies the event channel, settings, main form, server
        /// name and login info.
        /// </summary>
        private App app;
        
		public FileTransferForm(App app)
		{
			//
			// Windows フォーム デザイナ サポートに必要です。
			//
			InitializeComponent();

            this.app = app;
            
            // The wrappers must exist before any event handler or
            // AddDownLoadingList/AddUPLoadingList touches DownLoading or UPLoading.
            DownLoading = Hashtable.Synchronized(DownLoadTemp);
            UPLoading = Hashtable.Synchronized(UPLoadingTemp);

            RequestDownLoadDelegate = new RequestTransfer(RequestDownLoad);
            RequestUPLoadDelegate = new RequestTransfer(RequestUPLoad);
                       
            // イベントチャネルの設定
            app.Eventchannel.TransferTaskFailed        += new EventChannel.TransferTaskFailedEvent(OnTaskFailedAync);
            // These handlers only forward to BeginInvoke, because the channel raises them off the
            // UI thread. Each pairs with a UI-thread method assigned below.
            app.Eventchannel.TransferQueNumber         += new EventChannel.TransferQueNumberEvent(OnTransferQueAsync);
            app.Eventchannel.InitTransferQueNumber     += new EventChannel.InitTransferQueNumberEvent(OnInitTransferQueAsync);
            app.Eventchannel.AddTransfer               += new EventChannel.AddedTransferEvent(OnAddTransferAsync);
            app.Eventchannel.StartTransferThread       += new EventChannel.StartTransferThreadEvent(OnAddTransferThreadAsync);
            
            // All four setting changes re-run OnOptionChanged, which reapplies the font, colours
            // and taskbar/ownership together.
            app.Setting.OnMsgFont               += new SettingManager.SettingChangeEvent(OnOptionChanged);
            app.Setting.OnPMFontColor           += new SettingManager.SettingChangeEvent(OnOptionChanged);
            app.Setting.OnPMBackColor           += new SettingManager.SettingChangeEvent(OnOptionChanged);
            app.Setting.OnShowInTasBarCheck     += new SettingManager.SettingChangeEvent(OnOptionChanged);
            
            // Passing false here triggers the full shutdown of all transfers in
            // OnConnectionChanged.
            app.ConnectionStateChange += new App.ConnectionChangeEvent(OnConnectionChanged);

            // These fields are the BeginInvoke targets of the *Async handlers. Each points at the
            // method that does the real work on the UI thread.
            initTransferQueAsync    = new InitTransferQueAsync(OnInitTransferQue);
            addedTransferAysnc      = new AddedTransferAsync(OnAddTransfer);
            transferQueAsync        = new TransferQueAsync(OnTransferQue);
            taskFailedAync          = new TaskFailedAync(OnTaskFailed);
            addTransferThreadDelegate = new AddTransferThreadDelegate(OnAddTransferThread);

            showMsgBoxDelegate = new ShowMsgBoxDelegate(ShowMsgBox);
            
            // The setting is applied inversely: when it is checked, the form stays off the
            // taskbar. OnOptionChanged and FileTransferForm_VisibleChanged repeat the same mapping
            // later.
            if (app.Setting.ShowInTaskBarCheck)
            {
                this.ShowInTaskbar = false;
            }
            else
            {
                this.ShowInTaskbar = true;
            }
        }

        #region Windows フォーム デザイナで生成されたコード
        /// <summary>
        /// The toolbar gets 14 buttons, and their positions 0 to 13 are what toolBar1_ButtonClick
        /// switches on and what UIStateChange enables at 4 to 7. Several buttons start hidden
        /// (save, timer, the last separator, settings). The ListView gets 10 columns in the order
        /// SubItemIndex assumes. Icons come from resource image streams, and imageList1 supplies
        /// the row images picked by ListState.
        /// </summary>
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(FileTransferForm));
            toolBar1 = new System.Windows.Forms.ToolBar();
            AllStartTBtn = new System.Windows.Forms.ToolBarButton();
            AllWaitTBtn = new System.Windows.Forms.ToolBarButton();
            AllCompDeLBtn = new System.Windows.Forms.ToolBarButton();
            Sparator1 = new System.Windows.Forms.ToolBarButton();
            StartTBtn = new System.Windows.Forms.ToolBarButton();
            WaitTBtn = new System.Windows.Forms.ToolBarButton();
            SelectedCompDeLbtn = new System.Windows.Forms.ToolBarButton();
            DeletaTBtn = new System.Windows.Forms.ToolBarButton();
            Separator = new System.Windows.Forms.ToolBarButton();
            SaveTBtn = new System.Windows.Forms.ToolBarButton();
            LoadTBtn = new System.Windows.Forms.ToolBarButton();
            TimerTBtn = new System.Windows.Forms.ToolBarButton();
            Separator2 = new System.Windows.Forms.ToolBarButton();
            SettingTBtn = new System.Windows.Forms.ToolBarButton();
            imageList2 = new System.Windows.Forms.ImageList(components);
            contextMenu1 = new System.Windows.Forms.ContextMenu();
            FileOpenMenu = new System.Windows.Forms.MenuItem();
            FolderOpenMenu = new System.Windows.Forms.MenuItem();
            menuItem7 = new System.Windows.Forms.MenuItem();
            StartMenu = new System.Windows.Forms.MenuItem();
            CompulsoryStartMenu = new System.Windows.Forms.MenuItem();
            StopMenu = new System.Windows.Forms.MenuItem();
            menuItem4 = new System.Windows.Forms.MenuItem();
            SelCompMenu = new System.Windows.Forms.MenuItem();
            DeleteListMenu = new System.Windows.Forms.MenuItem();
            menuItem2 = new System.Windows.Forms.MenuItem();
            AllSelectMenu = new System.Windows.Forms.MenuItem();
            SelectItemMenu = new System.Windows.Forms.MenuItem();
            CopyMenu = new System.Windows.Forms.MenuItem();
            imageList1 = new System.Windows.Forms.ImageList(components);
            ListViewImageList = new System.Windows.Forms.ImageList(components);
            TransferView = new System.Windows.Forms.ListView();
            columnHeader1 = new System.Windows.Forms.ColumnHeader();
            columnHeader2 = new System.Windows.Forms.ColumnHeader();
            columnHeader3 = new System.Windows.Forms.ColumnHeader();
            columnHeader6 = new System.Windows.Forms.ColumnHeader();
            columnHeader8 = new System.Windows.Forms.ColumnHeader();
            columnHeader9 = new System.Windows.Forms.ColumnHeader();
            columnHeader7 = new System.Windows.Forms.ColumnHeader();
            columnHeader5 = new System.Windows.Forms.ColumnHeader();
            columnHeader4 = new System.Windows.Forms.ColumnHeader();
            columnHeader10 = new System.Windows.Forms.ColumnHeader();
            cngFileNameMenu = new System.Windows.Forms.MenuItem();
            SuspendLayout();

            toolBar1.Appearance = System.Windows.Forms.ToolBarAppearance.Flat;
            toolBar1.Buttons.AddRange(new System.Windows.Forms.ToolBarButton[] {
                AllStartTBtn,
                AllWaitTBtn,
                AllCompDeLBtn,
                Sparator1,
                StartTBtn,
                WaitTBtn,
                SelectedCompDeLbtn,
                DeletaTBtn,
                Separator,
                SaveTBtn,
                LoadTBtn,
                TimerTBtn,
                Separator2,
                SettingTBtn});
            toolBar1.DropDownArrows = true;
            toolBar1.ImageList = imageList2;
            toolBar1.Name = "toolBar1";
            toolBar1.ShowToolTips = true;
            toolBar1.Size = new System.Drawing.Size(760, 25);
            toolBar1.TabIndex = 0;
            toolBar1.ButtonClick += new System.Windows.Forms.ToolBarButtonClickEventHandler(toolBar1_ButtonClick);

            AllStartTBtn.ImageIndex = 0;
            AllStartTBtn.ToolTipText = "全て開始";

            AllWaitTBtn.ImageIndex = 1;
            AllWaitTBtn.ToolTipText = "全て停止";

            AllCompDeLBtn.ImageIndex = 4;
            AllCompDeLBtn.ToolTipText = "完了分を全て削除";

            Sparator1.Style = System.Windows.Forms.ToolBarButtonStyle.Separator;

            StartTBtn.Enabled = false;
            StartTBtn.ImageIndex = 2;
            StartTBtn.ToolTipText = "選択項目を開始";

            WaitTBtn.Enabled = false;
            WaitTBtn.ImageIndex = 3;
            WaitTBtn.ToolTipText = "選択項目を停止";

            SelectedCompDeLbtn.Enabled = false;
            SelectedCompDeLbtn.ImageIndex = 5;
            SelectedCompDeLbtn.ToolTipText = "選択項目の完了分を削除";

            DeletaTBtn.Enabled = false;
            DeletaTBtn.ImageIndex = 6;
            DeletaTBtn.ToolTipText = "選択項目を削除";

            Separator.Style = System.Windows.Forms.ToolBarButtonStyle.Separator;

            SaveTBtn.ImageIndex = 9;
            SaveTBtn.Visible = false;

            LoadTBtn.ImageIndex = 7;
            LoadTBtn.ToolTipText = "ダウンロードフォルダを開く";

            TimerTBtn.ImageIndex = 8;
            TimerTBtn.Visible = false;

            Separator2.Style = System.Windows.Forms.ToolBarButtonStyle.Separator;
            Separator2.Visible = false;

            SettingTBtn.ImageIndex = 8;
            SettingTBtn.ToolTipText = "設定";
            SettingTBtn.Visible = false;

            imageList2.ColorDepth = System.Windows.Forms.ColorDepth.Depth8Bit;
            imageList2.ImageSize = new System.Drawing.Size(16, 16);
            imageList2.ImageStream = (System.Windows.Forms.ImageListStreamer)resources.GetObject("imageList2.ImageStream");
            imageList2.TransparentColor = System.Drawing.Color.Transparent;

            contextMenu1.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
                FileOpenMenu,
                FolderOpenMenu,
                menuItem7,
                StartMenu,
                CompulsoryStartMenu,
                StopMenu,
                menuItem4,
                SelCompMenu,
                DeleteListMenu,
                menuItem2,
                AllSelectMenu,
                SelectItemMenu,
                CopyMenu,
                cngFileNameMenu});
            contextMenu1.Popup += new System.EventHandler(contextMenu1_Popup);

            FileOpenMenu.Enabled = false;
            FileOpenMenu.Index = 0;
            FileOpenMenu.Text = "ファイル開く(&O)";
            FileOpenMenu.Click += new System.EventHandler(FileOpenMenu_Click);

            FolderOpenMenu.Enabled = false;
            FolderOpenMenu.Index = 1;
            FolderOpenMenu.Text = "フォルダ開く(&F)";
            FolderOpenMenu.Click += new System.EventHandler(FolderOpenMenu_Click);

            menuItem7.Index = 2;
            menuItem7.Text = "-";

            StartMenu.Enabled = false;
            StartMenu.Index = 3;
            StartMenu.Shortcut = System.Windows.Forms.Shortcut.CtrlS;
            StartMenu.Text = "開始(&S)";
            StartMenu.Click += new System.EventHandler(StartMenu_Click);

            CompulsoryStartMenu.Enabled = false;
            CompulsoryStartMenu.Index = 4;
            CompulsoryStartMenu.Shortcut = System.Windows.Forms.Shortcut.CtrlE;
            CompulsoryStartMenu.Text = "すぐに開始(&J)";
            CompulsoryStartMenu.Click += new System.EventHandler(CompulsoryStartMenu_Click);

            StopMenu.Enabled = false;
            StopMenu.Index = 5;
            StopMenu.Shortcut = System.Windows.Forms.Shortcut.CtrlT;
            StopMenu.Text = "停止(&T)";
            StopMenu.Click += new System.EventHandler(StopMenu_Click);

            menuItem4.Index = 6;
            menuItem4.Text = "-";

            SelCompMenu.Enabled = false;
            SelCompMenu.Index = 7;
            SelCompMenu.Shortcut = System.Windows.Forms.Shortcut.CtrlR;
            SelCompMenu.Text = "完了済みを削除(&R)";
            SelCompMenu.Click += new System.EventHandler(SelCompMenu_Click);

            DeleteListMenu.Enabled = false;
            DeleteListMenu.Index = 8;
            DeleteListMenu.Shortcut = System.Windows.Forms.Shortcut.CtrlD;
            DeleteListMenu.Text = "選択項目削除(&D)";
            DeleteListMenu.Click += new System.EventHandler(DeleteListMenu_Click);

            menuItem2.Index = 9;
            menuItem2.Text = "-";

            AllSelectMenu.Index = 10;
            AllSelectMenu.Shortcut = System.Windows.Forms.Shortcut.CtrlA;
            AllSelectMenu.Text = "すぺて選択(&A)";
            AllSelectMenu.Click += new System.EventHandler(AllSelectMenu_Click);

            SelectItemMenu.Index = 11;
            SelectItemMenu.Shortcut = System.Windows.Forms.Shortcut.CtrlI;
            SelectItemMenu.Text = "選択切り替え(&I)";
            SelectItemMenu.Click += new System.EventHandler(SelectItemMenu_Click);

            CopyMenu.Enabled = false;
            CopyMenu.Index = 12;
            CopyMenu.Shortcut = System.Windows.Forms.Shortcut.CtrlC;
            CopyMenu.Text = "ファイル名と速度をコピー(&C)";
            CopyMenu.Click += new System.EventHandler(CopyMenu_Click);

            imageList1.ColorDepth = System.Windows.Forms.ColorDepth.Depth8Bit;
            imageList1.ImageSize = new System.Drawing.Size(16, 16);
            imageList1.ImageStream = (System.Windows.Forms.ImageListStreamer)resources.GetObject("imageList1.ImageStream");
            imageList1.TransparentColor = System.Drawing.Color.Transparent;

            ListViewImageList.ColorDepth = System.Windows.Forms.ColorDepth.Depth8Bit;
            ListViewImageList.ImageSize = new System.Drawing.Size(16, 16);
            ListViewImageList.ImageStream = (System.Windows.Forms.ImageListStreamer)resources.GetObject("ListViewImageList.ImageStream");
            ListViewImageList.TransparentColor = System.Drawing.Color.Transparent;

            TransferView.CausesValidation = false;
            TransferView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
                columnHeader1,
                columnHeader2,
                columnHeader3,
                columnHeader6,
                columnHeader8,
                columnHeader9,
                columnHeader7,
                columnHeader5,
                columnHeader4,
                columnHeader10});
            TransferView.ContextMenu = contextMenu1;
            TransferView.Dock = System.Windows.Forms.DockStyle.Fill;
            TransferView.FullRowSelect = true;
            TransferView.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
            TransferView.Location = new System.Drawing.Point(0, 25);
            TransferView.Name = "TransferView";
            TransferView.Size = new System.Drawing.Size(760, 180);
            TransferView.SmallImageList = imageList1;
            TransferView.TabIndex = 1;
            TransferView.View = System.Windows.Forms.View.Details;
            TransferView.MouseDown += new System.Windows.Forms.MouseEventHandler(TransferView_MouseDown);
            TransferView.DoubleClick += new System.EventHandler(TransferView_DoubleClick);
            TransferView.SelectedIndexChanged += new System.EventHandler(TransferView_SelectedIndexChanged);

            columnHeader1.Text = "ファイル名";
            columnHeader1.Width = 96;

            columnHeader2.Text = "サイズ";
            columnHeader2.Width = 81;

            columnHeader3.Text = "状況(%)";
            columnHeader3.Width = 100;

            columnHeader6.Text = "速度";

            columnHeader8.Text = "経過";

            columnHeader9.Text = "残り";

            columnHeader7.Text = "再試行回数";

            columnHeader5.Text = "パス";
            columnHeader5.Width = 93;

            columnHeader4.Text = "保存先";

            columnHeader10.Text = "WriteMode";
            columnHeader10.Width = 80;

            cngFileNameMenu.Enabled = false;
            cngFileNameMenu.Index = 13;
            cngFileNameMenu.Shortcut = System.Windows.Forms.Shortcut.CtrlE;
            cngFileNameMenu.Text = "アップロードファイル名を変更(&E)";
            cngFileNameMenu.Visible = false;
            cngFileNameMenu.Click += new System.EventHandler(cngFileNameMenu_Click);

            AutoScaleBaseSize = new System.Drawing.Size(5, 12);
            ClientSize = new System.Drawing.Size(760, 205);
            Controls.AddRange(new System.Windows.Forms.Control[] {
                TransferView,
                toolBar1});
            Icon = (System.Drawing.Icon)resources.GetObject("$this.Icon");
            Name = "FileTransferForm";
            StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            Text = "ファイル転送状況";
            Closing += new System.ComponentModel.CancelEventHandler(FileTransferForm_Closing);
            Load += new System.EventHandler(FileTransferForm_Load);
            VisibleChanged += new System.EventHandler(FileTransferForm_VisibleChanged);
            Activated += new System.EventHandler(FileTransferForm_Activated);
            ResumeLayout(false);
        }
        #endregion

        /// <summary>
        /// 使用されているリソースの後処理と、イベントの解除
        /// </summary>
        /// <param name="disposing"></param>
        protected override void Dispose(bool disposing)
        {
            // The designer container owns the three image lists, so disposing it releases them.
            if (disposing && components != null)
            {
                components.Dispose();
            }

            // Removing with a new delegate instance works because delegates compare equal on
            // target and method. This detaches exactly the handlers the constructor added and
            // stops the channel from calling into a disposed form.
            app.Eventchannel.TransferTaskFailed        -= new EventChannel.TransferTaskFailedEvent(OnTaskFailedAync);
            app.Eventchannel.TransferQueNumber         -= new EventChannel.TransferQueNumberEvent(OnTransferQueAsync);
            app.Eventchannel.InitTransferQueNumber     -= new EventChannel.InitTransferQueNumberEvent(OnInitTransferQueAsync);
            app.Eventchannel.AddTransfer               -= new EventChannel.AddedTransferEvent(OnAddTransferAsync);
            app.Eventchannel.StartTransferThread       -= new EventChannel.StartTransferThreadEvent(OnAddTransferThreadAsync);

            app.Setting.OnMsgFont               -= new SettingManager.SettingChangeEvent(OnOptionChanged);
            app.Setting.OnPMFontColor           -= new SettingManager.SettingChangeEvent(OnOptionChanged);
            app.Setting.OnPMBackColor           -= new SettingManager.SettingChangeEvent(OnOptionChanged);
            app.Setting.OnShowInTasBarCheck     -= new SettingManager.SettingChangeEvent(OnOptionChanged);

            app.ConnectionStateChange -= new App.ConnectionChangeEvent(OnConnectionChanged);

            base.Dispose(disposing);
        }

        private void FileTransferForm_Load(object sender, EventArgs e)
        {
            // Column widths and window bounds are restored before the options are applied.
            LoadConfig();
            // Applies the current font, colours and taskbar ownership. BeginInvoke in the event
            // handlers needs a window handle, which the existing comment's step below makes sure
            // of.
            OnOptionChanged();

            // ウィンドウハンドルを作成しておく
            IntPtr handle = Handle;
        }

        #region スレッド関連の処理

        private delegate void AddTransferThreadDelegate(int packetSerial, FileTransferThread ftThread);
        private AddTransferThreadDelegate addTransferThreadDelegate;

        /// <summary>
        ///  転送スレッドの追加
        /// </summary>
        /// <param name="packetSerial"></param>
        /// <param name="ftThread"></param>
        private void OnAddTransferThreadAsync(int packetSerial,FileTransferThread ftThread)
        {
            try
            {
                // Queues the work without waiting. BeginInvoke throws if the form has no handle or
                // is disposed, and the catch drops the event in that case.
                BeginInvoke(addTransferThreadDelegate, new object[2] { packetSerial, ftThread });
            }
            catch(Exception)
            { }
        }

        /// <summary>
        /// 転送スレッドの追加
        /// </summary>
        /// <param name="packetSerial"></param>
        /// <param name="ftThread"></param>
        private void OnAddTransferThread(int packetSerial, FileTransferThread ftThread)
        {
            try
            {
                // A thread is attached only while its serial is still pending. After OnAddTransfer
                // has removed the key, thread events for that serial do nothing here.
                if (RqTransfer[packetSerial] != null)
                {
                    ((TransferState)RqTransfer[packetSerial]).AddFTThead(ftThread);
                }
            }
            catch (Exception)
            { }
        }
        #endregion

        #region 転送の失敗速度の処理
        
        /// <summary>
        /// Signature shared by OnTaskFailedAync and OnTaskFailed so the failure can be re-posted to
        /// the UI thread.
        /// </summary>
        private delegate void TaskFailedAync(int packetSerial, string Msg);

        /// <summary>
        /// 転送に失敗したイベントが起こったとき呼ばれる
        /// メインスレッド以外から呼ばれるので、デリゲート使用
        /// </summary>
        /// <param name="packetSerial"></param>
        /// <param name="errMsg"></param>
        private TaskFailedAync taskFailedAync;
        private void OnTaskFailedAync(int packetSerial,string errMsg)
        {
            try
            {
                // The message text travels with the serial so the error can be shown after the row
                // has been cleaned up.
                BeginInvoke(taskFailedAync, new object[2] { packetSerial, errMsg });
            }
            catch (Exception)
            {}
        }
        
        /// <summary>
        ///  転送に失敗したときの処理
        /// </summary>
        /// <param name="packetSerial"></param>
        /// <param name="errMsg"></param>
        protected void OnTaskFailed(int packetSerial,string errMsg)
        {
            // Unknown serials are ignored, for example a failure that arrives after OnAddTransfer
            // or a disconnect removed the entry.
            if (RqTransfer[packetSerial] != null)
            {
                try
                {
                    // もし、アップロード再開で失敗した場合、最初からアップロードを選択したものとみなす
                    if ((RqTransfer[packetSerial] is UPLoadState)&& (((TransferState)RqTransfer[packetSerial]).OperationItem.SubItems[(int)SubItemIndex.WriteMode].Text == " "))
                    {
                        ((TransferState)RqTransfer[packetSerial]).OperationItem.SubItems[(int)SubItemIndex.WriteMode].Text = "レジューム";
                         ((TransferState)RqTransfer[packetSerial]).OperationItem.ImageIndex = (int)ListState.UPLoadWaiting;
                        ((TransferState)RqTransfer[packetSerial]).Dispose();
                              
                        // In this branch the row stays in the list, now marked resume and back at
                        // UPLoadWaiting, and no error is shown. NextTransfer can then request it
                        // again at once if the queue limits allow.
                        RqTransfer.Remove(packetSerial);

                        NextTransfer();
                    }
                    else
                    {

                        ((TransferState)RqTransfer[packetSerial]).FileDelete();
                        ((TransferState)RqTransfer[packetSerial]).OperationItem.Remove();
                        ((TransferState)RqTransfer[packetSerial]).Dispose();

                        // In every other case the state's file is deleted, the row is removed and
                        // the state disposed before the next waiting row is started.
                        RqTransfer.Remove(packetSerial);
                        NextTransfer();

                        try
                        {
                            // Posting the box instead of showing it inline lets this handler
                            // finish its cleanup and the next request first. The modal box then
                            // runs as a separate UI-thread message.
                            BeginInvoke(showMsgBoxDelegate, new object[] { errMsg });
                        }
                        catch (Exception )
                        {
                        }
                    }

                }
                catch
                { }
            }
        }

        private delegate void ShowMsgBoxDelegate(string msg);
        private ShowMsgBoxDelegate showMsgBoxDelegate;

        /// <summary>
        /// Modal error box used for failure messages that come from transfer events.
        /// </summary>
        private void ShowMsgBox(string msg)
        {
            MessageBox.Show(msg, "エラー", MessageBoxButtons.OK, MessageBoxIcon.Error);
        }
        #endregion

        #region トランスファーが転送しているときのとき呼ばれる関数
        
        private delegate void TransferQueAsync(int packetSerial, int waitingNumber);
        private TransferQueAsync transferQueAsync;

        /// <summary>
        /// Runs off the UI thread. If BeginInvoke fails (no handle or disposed form), the update is
        /// dropped.
        /// </summary>
        private void OnTransferQueAsync(int transferID, int waitingNamber)
        {
            try
            {
                BeginInvoke(transferQueAsync, new object[2] { transferID, waitingNamber });
            }
            catch (Exception)
            {}
        }

        private void OnTransferQue(int TransferID, int waitingNumber)
        {
            // Broadcast to every registered download state with the transfer ID. Each state
            // decides whether the queue position is its own. Upload states in UPLoading are not
            // told.
            foreach (DictionaryEntry de in DownLoading)
            {
                ((TransferState) de.Value).OnTransferQue(TransferID, waitingNumber);
            }
        }
        #endregion

        #region 転送を初期化
        private delegate void InitTransferQueAsync(int packetSerial, int waitingNumber, TcpClient TransferSocket, int transferID);
        private InitTransferQueAsync initTransferQueAsync;
        private void OnInitTransferQueAsync(int packetSerial, int waitingNamber, TcpClient transferSocket, int transferID)
        {
            // Queues the call to the UI thread, where the serial is looked up in RqTransfer.
            BeginInvoke(initTransferQueAsync, new Object[] { packetSerial, waitingNamber, transferSocket, transferID });
        }
        
        private void OnInitTransferQue(int packetSerial, int waitingNumber, TcpClient transferSocket, int transferID)
        {
            // Hands the socket, queue position and transfer ID to the pending state. The entry
            // stays in RqTransfer, so a later OnAddTransfer can still find it.
            if (RqTransfer[packetSerial] != null)   // 転送準備中のタスクが存在しているか?
            {
                ((TransferState)RqTransfer[packetSerial]).OnInitTransferQue(packetSerial, waitingNumber, transferSocket, transferID);
            }
        }
        #endregion

        #region 転送が追加できたとき、ダウンロード開始要求を出す
        private delegate void AddedTransferAsync(int packetSerial, TransferFile transferFile, TcpClient transferSocket);
        private AddedTransferAsync addedTransferAysnc;

        private void OnAddTransferAsync(int packetSerial,TransferFile transferFile, TcpClient transferSocket)
        {
            try
            {
                // BeginInvoke followed at once by EndInvoke blocks the calling thread until
                // OnAddTransfer has run on the UI thread. The socket hand-off is therefore
                // finished before the caller goes on. EndInvoke rethrows anything OnAddTransfer
                // threw, and the catch swallows it.
                System.IAsyncResult r = BeginInvoke(addedTransferAysnc, new object[3]{packetSerial , transferFile, transferSocket});
                EndInvoke(r);
            }
            catch (Exception )
            {
            }
        }
        
        /// <summary>
        ///  転送が取得できたとき呼ばれる
        /// </summary>
        /// <param name="packetSerial"></param>
        /// <param name="transfer"></param>
        private void OnAddTransfer(int packetSerial,TransferFile transferFile, TcpClient transferSocket)
        {
            if (RqTransfer[packetSerial] != null)// 転送準備中のタスクが存在しているか?
            {
                ((TransferState)RqTransfer[packetSerial]).OnAddTransfer(packetSerial,transferFile, transferSocket);
                // After the state takes the transfer, the serial leaves RqTransfer. Later failure,
                // queue-init or thread events with this serial find nothing here.
                RqTransfer.Remove(packetSerial);
            }
        }
        #endregion

        /// <summary>
        /// ダウンロードリストへ追加
        /// </summary>
        /// <param name="requestPath">トランスファーリクエストパス</param>
        /// <param name="targetPath">ターゲットパス</param>
        public void AddDownList(string[] requestPath, string targetPath,long size)
        {          			            
			// BeginUpdate/EndUpdate keep the list from repainting once per row while several
			// requests are added.
			TransferView.BeginUpdate();

            // ディレクトリ名を分割する。Splitメソッドの引数が、デリミタ
            string[]    nameSplit;

            foreach (string Request in requestPath)
            {
                // Remote paths are ':'-separated, and the last part becomes the row text. For
                // example "dir:sub:file.txt" shows as "file.txt".
                nameSplit = Request.Split(':');

                ListViewItem lvgItem = new ListViewItem(nameSplit[nameSplit.Length - 1], (int)ListState.DownLoadWaiting);

                // One " " sub item per column gives 11 sub items (text plus 10), so every
                // SubItemIndex up to WriteMode (9) exists before it is written.
                for(int i=0;i<TransferView.Columns.Count;i++)
                {
                    lvgItem.SubItems.Add(" ");
                }

                string name = SupportClass.StringToFileName(nameSplit[nameSplit.Length - 1]);
                           
                // The partial download is looked for as the converted name with ".hpf" appended in
                // the target folder. For example, name "file.txt" with target "C:\dl" gives
                // "C:\dl\file.txt.hpf".
                string downoladName = targetPath + @"\" + name + ".hpf";
                bool cancel = false;
                
                // 合致する場合は、ダウンロードを可否をメッセージなしで決定する   
                // 上書きされたものが、前にあると動きがスムーズにならない
                if (app.Setting.FileOverrideCheck)
                {
                    try
                    {
                        // This checks the finished file name without the ".hpf" suffix. Only
                        // Cancel on the prompt sets the cancel flag. The partial-file check below
                        // still runs either way, and the flag only decides at the end whether the
                        // row is added.
                        string AllreadyExists = targetPath + @"\" + name;
                        FileInfo overRiteFileInfo = new FileInfo(AllreadyExists);

                        // ファイルが存在している
                        if (overRiteFileInfo.Exists)
                        {
                            DialogResult diallogResult = MessageBox.Show(
                                name + "　はすでに存在します。続行しますか？",
                                "確認",
                                MessageBoxButtons.OKCancel,
                                MessageBoxIcon.Question);

                            if (diallogResult == DialogResult.Cancel)
                            {
                                cancel = true;
                            }
                        }
                        // ファイルが存在していなければ実行
                    }
                    catch (Exception )
                    {
                    }
                }
                
                try
                {
                    FileInfo fileInfo = new FileInfo(downoladName);
                
                    // When a partial file exists, the row resumes (asked, or automatic when
                    // AutoResumeCheck is on) or overwrites. Declining both questions drops the
                    // row.
                    if (fileInfo.Exists)
                    {
                        // もしもレジュームの自動設定がオーンだったら、メッセージボックスは表示しない
                        DialogResult diallogResult;
                        if(!app.Setting.AutoResumeCheck)
                        {
                            diallogResult = MessageBox.Show(
                                "レジュームしますか？", 
                                "確認",
                                MessageBoxButtons.OKCancel,
                                MessageBoxIcon.Question);
                        }else
                        {
                            diallogResult = DialogResult.OK;
                        }

                        if (diallogResult == DialogResult.OK)
                        {
                            // すでに存在する
                            lvgItem.SubItems[(int)SubItemIndex.WriteMode].Text = "レジューム";
                        }
                        else
                        {
                            DialogResult diallogResult2 = MessageBox.Show(
                                "上書きしますか？",
                                "メッセージ",
                                MessageBoxButtons.OKCancel,
                                MessageBoxIcon.Question);

                            if( diallogResult2==DialogResult.OK )
                            {
                                // すでに存在する
                                lvgItem.SubItems[(int)SubItemIndex.WriteMode].Text = "上書き";
                            }
                            else
                            {
                                cancel = true;
                            }
                        }
                    }
                    else
                    {
                        // With no partial file the mode is still "レジューム", so "上書き" is set only
                        // when the user chose to overwrite an existing partial file.
                        lvgItem.SubItems[(int)SubItemIndex.WriteMode].Text = "レジューム";   
                    }
                }
                catch
                {
                    // FileInfo throws on an invalid path, and such a request is dropped with a
                    // message instead of being added.
                    MessageBox.Show(
                        "ファイルを開くことができませんでした。",
                        "メッセージ",
                        MessageBoxButtons.OK,
                        MessageBoxIcon.Error);
                    cancel = true;
                }
                if(!cancel)
                {
                    lvgItem.SubItems[(int)SubItemIndex.Path].Text = Request;
                    lvgItem.SubItems[(int)SubItemIndex.SaveFolder].Text = targetPath;
                    // Every row added in one call gets the same size argument.
                    lvgItem.SubItems[(int)SubItemIndex.Size].Text = size.ToString();
                    lvgItem.SubItems[(int)SubItemIndex.RestartCount].Text = "0";

                    TransferView.Items.Add(lvgItem);

                    lvgItem.ImageIndex = (int)ListState.DownLoadWaiting;
                }
            }
            // Unlike AddUPList, this method never calls NextTransfer. New download rows wait until
            // a start command or a finishing transfer calls it.
            TransferView.EndUpdate();
        }
        
        /// <summary>
        /// DownLoadingリストへ追加
        /// </summary>
        /// <param name="Item"></param>
        /// <param name="i"></param>
        /// <param name="transState"></param>
        /// <param name="requestPath"></param>
        public void AddDownLoadingList(int packetSerial,TransferState transState)
        {
            // マルチスレッドで使うので同期化する。
            Object myLock;
            
            // Enter/try/finally on SyncRoot works like a lock block. It keeps this write apart
            // from any other code that locks the same root, and an existing entry for the same
            // serial is overwritten.
            System.Threading.Monitor.Enter(myLock = DownLoading.SyncRoot);
            
            try
            {
                DownLoading[packetSerial] = transState;
            }
            finally
            {
                System.Threading.Monitor.Exit(myLock);
            }
        }

        /// <summary>
        /// デリゲートで呼ばれる関数
        /// ダウンロード要求をソケットに書き込む
        /// </summary>
        /// <param name="Item"></param>
        public void RequestDownLoad(System.Windows.Forms.ListViewItem item)
        {
            // The row is marked DownLoading before the request. TransferQueCheck counts rows by
            // ImageIndex, so later rows in the same NextTransfer pass already see this slot as
            // used.
            item.ImageIndex = (int)ListState.DownLoading;

            DownloadState downState = new DownloadState(item, app);
            // The value RequestTransfer returns becomes the key that later channel events carry as
            // packetSerial.
            RqTransfer[downState.RequestTransfer()] = downState;
           
            // DisConnectTransfer and OnConnectionChanged compare against this exact text to
            // recognise a transfer that is still preparing.
            item.SubItems[(int)SubItemIndex.State].Text = "転送準備中...";
        }

        /// <summary>
        /// アップロードをリストへ追加
        /// </summary>
        /// <param name="requestPath">トランスファーリクエストパス</param>
        /// <param name="targetPath">トランスファーターゲットパス</param>
        public void AddUPList(string[] requestPath, string targetPath,PacketFileListData[] fileListData)
        {
            TransferView.BeginUpdate();

            // ディレクトリ名を分割する。Splitメソッドの引数が、デリミタ
            foreach (string Request in requestPath)
            {
                // The row text is the local file name, which is also what the server listing is
                // compared against below.
                string Name = Path.GetFileName(Request);

                ListViewItem lvgItem = new ListViewItem(Name, (int)ListState.UPLoadWaiting);

                for (int i = 0; i < TransferView.Columns.Count; i++)
                {
                    lvgItem.SubItems.Add(" ");
                }

                bool cancel = false;
                // A blank " " mode means a fresh upload. OnTaskFailed turns a failed upload with
                // this blank mode back into a waiting resume.
                lvgItem.SubItems[(int)SubItemIndex.WriteMode].Text = " ";
        
                if (fileListData != null)
                {
                    
                    foreach (PacketFileListData data in fileListData)
                    {
                        // A server entry matches on the plain name or the name plus ".hpf". The
                        // first match decides, and the break ends the search.
                        if (data.FileName.Equals(Name) || data.FileName.Equals(Name+".hpf"))
                        {
                            // レジュームタイプ（フラグメント）かどうか
                            if (data.FileType.Equals("HTft") == true)
                            {
                                // もしもレジュームの自動設定がオーンだったら、メッセージボックスは表示しない
                                DialogResult diallogResult;
                                if(!app.Setting.AutoResumeCheck)
                                {
                                    diallogResult = MessageBox.Show(
                                        "レジュームしますか？", 
                                        "確認",
                                        MessageBoxButtons.OKCancel,
                                        MessageBoxIcon.Question);
                                }else
                                {
                                    diallogResult = DialogResult.OK;
                                }

                                if (diallogResult == DialogResult.OK)
                                {
                                    lvgItem.SubItems[(int)SubItemIndex.WriteMode].Text = "レジューム";
                                    break;
                                }
                                else
                                {
                                    cancel = true;
                                    break;
                                }
                            }
                            else
                            {
                                // A same-named server file whose type is not the literal "HTft"
                                // blocks the upload, and that row is dropped.
                                MessageBox.Show(
                                    "サーバーに同名のファイルが存在します。 アップロードできません。",
                                    "メッセージ",
                                    MessageBoxButtons.OK,
                                    MessageBoxIcon.Error);

                                cancel = true;
                                break;
                            }
                        }     
                    }
                }

                try
                {
                    FileInfo fileInfo = new FileInfo(Request);
                    // FileInfo.Length throws when the local file does not exist, so a missing file
                    // drops the row in the catch below.
                    lvgItem.SubItems[(int)SubItemIndex.Size].Text = fileInfo.Length.ToString();
                }
                catch
                {
                    MessageBox.Show(
                        "ファイルが開けません。アップロードは中断されました。",
                        "エラー",
                        MessageBoxButtons.OKCancel,
                        MessageBoxIcon.Error);
                    cancel = true;
                }
                if(!cancel)
                {
                    lvgItem.SubItems[(int)SubItemIndex.Path].Text = Request;
                    // The stored target uses '/' instead of ':'. For example "dir:sub" is stored
                    // as "dir/sub".
                    lvgItem.SubItems[(int)SubItemIndex.SaveFolder].Text = targetPath.Replace(":", "/");
                    lvgItem.SubItems[(int)SubItemIndex.RestartCount].Text = "0";
        
                    TransferView.Items.Add(lvgItem);
                    lvgItem.ImageIndex = (int)ListState.UPLoadWaiting;
                }
            }
            // リレーしたファイルは自動で開始設定がオンだったら
            // メッセージボックスは表示しない
            if (app.Setting.AutoStartTransferCheck)
            {
                // NextTransfer runs once after all rows are added, so the queue limits see the
                // whole batch in list order.
                NextTransfer();
            }
            TransferView.EndUpdate();         
        }
        
        /// <summary>
        /// アップロードリストへ追加
        /// </summary>
        /// <param name="pItem"></param>
        /// <param name="i"></param>
        /// <param name="Up"></param>
        /// <param name="requestPath"></param>
        public void AddUPLoadingList(int packetSerial,TransferState transState)
        {
            // マルチスレッドで使うので同期化する。
            Object myLock;
            
            // Same locking pattern as AddDownLoadingList, here on the upload table.
            System.Threading.Monitor.Enter(myLock = UPLoading.SyncRoot);
            
            try
            {
                UPLoading[packetSerial] = transState;
            }
            finally
            {
                System.Threading.Monitor.Exit(myLock);
            }
        }

        /// <summary>
        /// デリゲートで呼ばれる関数
        /// アップロード要求をサーバーに送る
        /// </summary>
        /// <param name="item"></param>
        public void RequestUPLoad(System.Windows.Forms.ListViewItem item)
        {
            // Set before the request for the same counting reason as in RequestDownLoad.
            item.ImageIndex = (int)ListState.UPLoading;

            UPLoadState upState = new UPLoadState(item, app);
            RqTransfer[upState.RequestTransfer()] = upState;
            // The same preparing marker that DisConnectTransfer looks for on upload rows.
            item.SubItems[(int)SubItemIndex.State].Text = "転送準備中...";
        }
       
        /// <summary>
        /// 次の転送を実行する関数
        /// </summary>
        public void NextTransfer()
        {
            // アトミックにする
            lock(this)
            {
                // lock(this) makes overlapping NextTransfer calls run one after another. Rows are
                // scanned in list order, so earlier waiting rows get free slots first.
                foreach (ListViewItem item in TransferView.Items)
                {
                    // Waitingの状態か                                  
                    if (item.ImageIndex == (int)ListState.DownLoadWaiting)
                    {
                        TransferQueCheck(item, RequestDownLoadDelegate);
                    }
                    
                    // Uploadの待機中か
                    if (item.ImageIndex == (int)ListState.UPLoadWaiting)
                    {
                        TransferQueCheck(item, RequestUPLoadDelegate);
                    }
                }
            }
        }

        /// <summary>
        /// キューの設定に収まる時だけ転送を要求する
        /// 要求済みと順番待ち、転送中の項目を数える（要求した項目はすぐに DownLoading / UPLoading になる）
        /// </summary>
        private void TransferQueCheck(ListViewItem item, RequestTransfer request)
        {
            // Counts are rebuilt from ImageIndex on every call instead of being kept. Both running
            // and server-queued rows use up a slot.
            int downCount = 0;
            int upCount = 0;
            foreach (ListViewItem transferItem in TransferView.Items)
            {
                if (transferItem.ImageIndex == (int)ListState.DownLoading || transferItem.ImageIndex == (int)ListState.DownLoadQue)
                    downCount++;
                if (transferItem.ImageIndex == (int)ListState.UPLoading || transferItem.ImageIndex == (int)ListState.UPLoadQue)
                    upCount++;
            }
            // Any download state (0 to 5) counts as a download row, and anything above counts as
            // an upload.
            bool download = item.ImageIndex <= (int)ListState.DownLoadComplete;

            // キュー（ファイル転送を１つずつ）
            if (app.Setting.QueCheck && downCount + upCount > 0)
                return;
            // パラレルキュー（アップ、ダウンを別々にキュー）
            if (app.Setting.ParallelQueCheck && (download ? downCount : upCount) > 0)
                return;
            // 同時にダウンロード、アップロードするファイル数
            if (download && app.Setting.DownQuantityCheck && downCount >= app.Setting.DownQuantity)
                return;
            if (!download && app.Setting.UPQuantityCheck && upCount >= app.Setting.UPQuantity)
                return;

            // Runs RequestDownLoad or RequestUPLoad, which marks the row as running at once.
            request(item);
        }

        /// <summary>
        /// 全ての転送を開始
        /// </summary>
        public void StartAllTransfer()
        {
            foreach (ListViewItem item in TransferView.Items)
            {
                // Waiting, stopped and failed rows go back to waiting. Running, queued and
                // finished rows keep their state.
                InitialStartTransfer(item);
            }
            NextTransfer();
        }

        /// <summary>
        /// 全ての転送を停止
        /// </summary>
        public void StopAllTransfer()
        {
            foreach (ListViewItem item in TransferView.Items)
            {
                // Each row is handled on its own according to its state.
                DisConnectTransfer(item);
            }    
        }
        
        /// <summary>
        /// 転送画面での、ボタンクリックイベント
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public void toolBar1_ButtonClick(object sender,ToolBarButtonClickEventArgs e)
        {
            // どのボタンが押されたかを取得
	        int buttonIndex = toolBar1.Buttons.IndexOf(e.Button);
            	        
            // The index is the button's position in toolBar1.Buttons, as built in
            // InitializeComponent. Separators (3, 8, 12) and any unlisted index fall through to
            // default.
            switch (buttonIndex)
            {   
                case 0:     //すべて開始
                    StartAllTransfer();
                    break;
               
                case 1:     //すべて停止
                    StopAllTransfer();
                    break;
                
                case 2:     //完了したファイルを消す
                    // Over a copy: items are removed as the loop goes.
                    foreach (ListViewItem item in new ArrayList(TransferView.Items))
                    {
                        if (item.ImageIndex == (int)ListState.DownLoadComplete
                            || item.ImageIndex == (int)ListState.UPLoadComplete)
                        {
                            item.Remove();
                        }
                    }
                    break;
                
                case 4:     //選択項目を開始
                    StartMenu_Click(this, EventArgs.Empty);
                    break;
                
                case 5:     //選択項目を停止
                    StopMenu_Click(this, EventArgs.Empty);
                    break;

                case 6:     //選択された完了項目を削除
                    // Same result as SelCompMenu_Click: only finished rows among the selection are
                    // removed, over a copy of the selection.
                    foreach (ListViewItem item in new ArrayList(TransferView.SelectedItems))
                    {
                        if (item.ImageIndex == (int)ListState.DownLoadComplete
                            || item.ImageIndex == (int)ListState.UPLoadComplete)
                        {
                            item.Remove();
                        }
                    }
                    break;

                case 7:     //選択項目を削除
                    DeleteListMenu_Click(this, EventArgs.Empty);
                    break;

                case 10:    //ダウンロードフォルダを開く
                    try
                    {
                        // Process.Start on a folder path opens it in the shell. A missing folder
                        // or an empty setting throws, and the exception is ignored.
                        System.Diagnostics.Process.Start(app.Setting.DownloadFolder);
                    }
                    catch (Exception)
                    { }
                    break;

                case 13:     //設定ボタン
                    SettingForm settingForm = new SettingForm(app);
                    // Opens settings with the fifth tab page selected. ShowDialog blocks until
                    // that dialog closes.
                    settingForm.tabControl1.SelectedTab = settingForm.tabControl1.TabPages[4];
                    settingForm.ShowDialog();
                    break;

                default:    //セパレータ、非表示のボタン
                    break;
            }
        }
        
        /// <summary>
        /// 終了を実行したらフォームを最小化
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void FileTransferForm_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // サイズをレストアしておく
            if (this.WindowState != FormWindowState.Maximized)
            {
                // The window is restored first, so the Location and Size saved next are the normal
                // bounds and not those of a minimized window.
                this.WindowState = FormWindowState.Normal;
            }
            // 終了時にファイルに書き出し
            SaveConfig();

            // 窓を消す
            Hide();
          
            // Outside a system shutdown, closing only hides the form so it and its rows can be
            // shown again. This also applies to the Close calls in OnConnectionChanged.
            if (App.ShutDown == false)
            {
                e.Cancel = true;
            }
        }

        /// <summary>
        /// ダウンロードを初期化して開始
        /// </summary>
        /// <param name="item"></param>
        public void InitialStartTransfer(ListViewItem item)
        {
            // 転送中でないダウンロードと、アップロードを待機状態に戻す
            if (item.ImageIndex < (int)ListState.DownLoading)
            {
                // The retry count is reset so a restarted transfer starts counting again from
                // zero.
                item.ImageIndex = (int)ListState.DownLoadWaiting;
                item.SubItems[(int)SubItemIndex.RestartCount].Text = "0";
            }

            // Matches upload waiting, none and failed (6 to 8). The blank write mode means the
            // upload is requested as a fresh one, not a resume.
            if (item.ImageIndex > (int)ListState.DownLoadComplete && item.ImageIndex < (int)ListState.UPLoading)
            {
                item.ImageIndex = (int)ListState.UPLoadWaiting;
                item.SubItems[(int)SubItemIndex.RestartCount].Text = "0";
                item.SubItems[(int)SubItemIndex.WriteMode].Text = " ";
            }
        }
        
        /// <summary>
        /// ダウンロードを停止
        /// </summary>
        /// <param name="Item"></param>
        public void DisConnectTransfer(ListViewItem item)
        {
            // ダウンローディング？ 接続できたかできなかったか
            if ((item.ImageIndex == (int)ListState.DownLoading) || 
                (item.ImageIndex == (int)ListState.DownLoadQue))
            {
                // Only states registered in DownLoading are searched, and a row is matched by the
                // reference of the ListViewItem it owns.
                foreach (DictionaryEntry de in DownLoading)
                {   // 中断処理
                    if (item == ((TransferState)de.Value).OperationItem)
                    {
                        // A preparing row is interrupted and marked stopped at once. A running row
                        // is interrupted, and its image is left for the state to change. A queued
                        // row is disconnected from the server queue instead.
                        if (item.ImageIndex == (int)ListState.DownLoading && 
                            item.SubItems[(int)SubItemIndex.State].Text.Equals("転送準備中..."))
                        {
                            ((TransferState)de.Value).Interrupt();
                           
                            item.SubItems[(int)SubItemIndex.State].Text = " ";
                            item.ImageIndex = (int)ListState.DownLoadNone;
                            break;
                        }
                        else if (item.ImageIndex == (int)ListState.DownLoading)
                        {
                            ((TransferState)de.Value).Interrupt();
                            break;
                        }
                        else if (item.ImageIndex == (int)ListState.DownLoadQue)
                        {
                            ((TransferState)de.Value).DisConnnectTranser();
                            break;
                        }
                    }
                }
            }
            // Upload rows in UPLoadQue are not handled by this branch.
            if (item.ImageIndex == (int)ListState.UPLoading )
            {
                foreach (DictionaryEntry de in UPLoading)
                {   // 中断処理
                    if (item == ((TransferState)de.Value).OperationItem)
                    {
                        // A preparing upload also gets its text and image reset. Interrupt is then
                        // called for every matching upload row.
                        if (item.ImageIndex == (int)ListState.UPLoading && 
                            item.SubItems[(int)SubItemIndex.State].Text.Equals("転送準備中..."))
                        {
                            ((TransferState)de.Value).Interrupt();

                            item.SubItems[(int)SubItemIndex.State].Text = " ";
                            item.ImageIndex = (int)ListState.UPLoadNone; 
                        }
                        ((TransferState)de.Value).Interrupt();
                        break;
                    }
                }
            }

            // 待機中の場合
            if( item.ImageIndex == (int)ListState.DownLoadWaiting )
            {
                item.ImageIndex = (int)ListState.DownLoadNone;   // 未接続
            }
            else if( item.ImageIndex == (int)ListState.UPLoadWaiting )
            {
                item.ImageIndex = (int)ListState.UPLoadNone;   // 未接続
            }
        }

        /// <summary>
        /// 終了時にカラム幅と位置、サイズを書き出し
        /// </summary>
        private void SaveConfig()
        {
            try
            {
                // FileMode.Create truncates any earlier file. If the Option folder is missing, the
                // exception is swallowed and nothing is saved, window bounds included.
                using (FileStream fs = new FileStream(Application.StartupPath + "\\Option\\FileTransferFormConfig.xml", FileMode.Create, FileAccess.Write))
                {
                    // No XML declaration and no indentation are written. LoadConfig's fixed
                    // three-reads-per-column stepping relies on that layout.
                    XmlTextWriter writer = new XmlTextWriter(fs, Encoding.Default);
                    writer.WriteStartElement("FileTransferFormConfig");

                    for (int i = 0; i < TransferView.Columns.Count; i++)
                    {
                        // One element per column, named Columns0 to Columns9, each holding the
                        // width as text.
                        writer.WriteElementString("Columns" + i, XmlConvert.ToString(TransferView.Columns[i].Width));
                    }
                    writer.WriteEndElement();
                    writer.Close();
                    // 位置と、サイズの保存
                    WindowPositionSetting.Save(this.Location, this.Size, "FileTransferForm");
                }
            }
            catch (Exception)
            { }
        }

        /// <summary>
        /// カラム幅の読み込み
        /// </summary>
        public void LoadConfig()
        {
            try
            {
                // Any missing file or parse error drops into the empty catch, leaving the designer
                // widths and default bounds.
                using (StreamReader sr = new StreamReader(Application.StartupPath + "\\Option\\FileTransferFormConfig.xml"))
                {
                    XmlTextReader xmlReader = new XmlTextReader(sr);
                    // A null resolver stops the reader from fetching external resources named in
                    // the document.
                    xmlReader.XmlResolver = null;
                    int i = 0;
                    // 項目を見つけたら上書きする
                    while (xmlReader.Read())
                    {
                        // Stops after 10 columns. Each pass consumes three nodes: the previous end
                        // tag (or the root on the first pass), the next start tag, and its text.
                        // For example, pass 0 reads the root, then Columns0, then "96".
                        if (i > 9)
                        {
                            break;
                        }
                        xmlReader.Read();
                        xmlReader.Read();
                        // The text node's Value is the saved width. A value that does not parse
                        // throws, and the remaining columns and the bounds are then left
                        // unchanged.
                        TransferView.Columns[i].Width = Convert.ToInt32(xmlReader.Value);
                        ++i;
                    }
                    // 位置と、サイズの取得                
                    Bounds = WindowPositionSetting.Load("FileTransferForm");
                }
            }
            catch (Exception )
            {}
        }

        /// <summary>
        /// 接続状態が変わったとき呼ばれる
        /// 切断されたら全ての転送を止めて、リストを保存する
        /// </summary>
        /// <param name="state"></param>
        public void OnConnectionChanged(bool state)
        {
            try
            {
                // Only a disconnect is handled, and a true state does nothing.
                if (!state)
                {
                    foreach (ListViewItem item in TransferView.Items)
                    {
                        DisConnectTransfer(item);
                    }

                    try
                    {
                        // Every registered state is interrupted and disconnected, including any
                        // the per-row pass above did not match.
                        foreach (DictionaryEntry de in DownLoading)
                        {
                            ((TransferState)de.Value).Interrupt();
                            ((TransferState)de.Value).DisConnnectTranser();
                        }
                        foreach (DictionaryEntry de in UPLoading)
                        {
                            ((TransferState)de.Value).Interrupt();
                            ((TransferState)de.Value).DisConnnectTranser();
                        }
                    }
                    catch (Exception)
                    { }

                    // DownLoading and UPLoading wrap DownLoadTemp and UPLoadingTemp, so all four
                    // views are empty after this.
                    DownLoading.Clear();
                    UPLoading.Clear();
                    DownLoadTemp.Clear();
                    UPLoadingTemp.Clear();
                    DownLoadingCount = 0;
                    UPLoadingCount = 0;

                    // 転送準備中のファイルを削除
                    try
                    {
                        // Pending requests never reached OnAddTransfer, so their files are deleted
                        // before the table is cleared.
                        foreach (DictionaryEntry de in RqTransfer)
                        {
                            ((TransferState)de.Value).FileDelete();
                        }
                    }
                    catch (Exception)
                    { }
                    RqTransfer.Clear();

                    // 転送リストを保存する
                    if (app.Setting.FileListSaveCheck)
                    {
                        foreach (ListViewItem item in TransferView.Items)
                        {
                            // Finished rows are dropped from the saved list. Failed or running
                            // rows are saved as stopped so they need an explicit start after
                            // loading, and server-queued rows keep their state.
                            if (item.ImageIndex == (int)ListState.DownLoadComplete
                                || item.ImageIndex == (int)ListState.UPLoadComplete)
                            {
                                item.Remove();
                            }
                            else if (item.ImageIndex == (int)ListState.DownLoadFailed
                                || item.ImageIndex == (int)ListState.DownLoading)
                            {
                                item.ImageIndex = (int)ListState.DownLoadNone;
                            }
                            else
                            {
                                if (item.ImageIndex == (int)ListState.UPLoadFailed
                                    || item.ImageIndex == (int)ListState.UPLoading)
                                {
                                    item.ImageIndex = (int)ListState.UPLoadNone;
                                }
                                // The preparing marker is cleared only on non-download rows.
                                if (item.SubItems[(int)SubItemIndex.State].Text.Equals("転送準備中..."))
                                {
                                    item.SubItems[(int)SubItemIndex.State].Text = "";
                                }
                            }
                        }

                        if (TransferView.Items.Count > 0)
                        {
                            ArrayList ftList = new ArrayList(TransferView.Items);
                            FTListSerializer ftListSerializer = new FTListSerializer(app);
                            // The serializer gets the ListViewItems themselves. LoadFTList reads
                            // them back as a list of ListViewItems.
                            ftListSerializer.Save(ftList);
                        }
                    }
                    // The rows are cleared before Close, which goes through
                    // FileTransferForm_Closing and normally just hides the form.
                    TransferView.Items.Clear();
                    Close();
                }
            }
            catch
            {
                // Any failure still ends in Close, so the form is hidden even if the cleanup
                // stopped partway.
                Close();
            }
        }

        /// <summary>
        /// 保存されたListViewItemのArrayListを読み込んでリストに追加
        /// </summary>
        public void LoadFTList()
        {
            FTListSerializer ftListSerializer = new FTListSerializer(app);

            // The list is loaded under the current login's server name, so each server keeps its
            // own saved transfers.
            ArrayList ftList = ftListSerializer.Load(app.loginInfo.ServerName);
            
            TransferView.BeginUpdate();
	
            if (ftList.Count > 0)
            {
                // リストに書き込み                
                for (int i=0;i<ftList.Count;i++)
                {
                    TransferView.Items.Add((ListViewItem)ftList[i]);
                }
                // The form is shown only when there is something to resume.
                Visible = true;
            }
            TransferView.EndUpdate();
        }

        #region メニュー、と右クリックメニュー関数
        /// <summary>
        /// Double-clicking a row does the same as the open-file menu item.
        /// </summary>
        private void TransferView_DoubleClick(object sender, EventArgs e)
        {
            FileOpenMenu_Click(this, EventArgs.Empty);
        }

        private void FileOpenMenu_Click(object sender, EventArgs e)
        {
            // アイテムが一つでも選択されていたら
            if (TransferView.SelectedItems.Count > 0)
            {
                foreach (ListViewItem item in TransferView.SelectedItems)
                {
                    try
                    {
                        // For downloads the path is SaveFolder plus the row text. Uploads open the
                        // local source path. A failure on one row is ignored and the loop moves on
                        // to the next.
                        if (item.ImageIndex <= (int)ListState.DownLoadComplete)
                        {
                            string filePath = item.SubItems[(int)SubItemIndex.SaveFolder].Text + @"\" + item.Text;
                            System.Diagnostics.Process.Start(filePath);
                        }
                        else
                        {
                            System.Diagnostics.Process.Start(item.SubItems[(int)SubItemIndex.Path].Text);
                        }
                    }
                    catch (Exception)
                    {}
                }
            }
        }

        private void FolderOpenMenu_Click(object sender, EventArgs e)
        {
            if (TransferView.SelectedItems.Count > 0)
            {
                try
                {
                    foreach (ListViewItem item in TransferView.SelectedItems)
                    {
                        // For downloads the save folder is opened. For uploads the folder holding
                        // the local source file is opened.
                        if (item.ImageIndex <= (int)ListState.DownLoadComplete)
                        {
                            System.Diagnostics.Process.Start(item.SubItems[(int)SubItemIndex.SaveFolder].Text);
                        }
                        else
                        {
                            // アップロード側だったら
                            try
                            {
                                string dir = Path.GetDirectoryName(item.SubItems[(int)SubItemIndex.Path].Text);
                                System.Diagnostics.Process.Start(dir);
                            }
                            catch (Exception)
                            {}
                        }                      
                    }
                }
                catch (Exception )
                { }
            }
        }

        /// <summary>
        /// Selected rows go through the same reset and queue check as "start all", so the queue
        /// settings still apply.
        /// </summary>
        private void StartMenu_Click(object sender, EventArgs e)
        {
            foreach (ListViewItem item in TransferView.SelectedItems)
            {
                InitialStartTransfer(item);
            }
            NextTransfer();
        }

        /// <summary>
        /// This bypasses TransferQueCheck and requests every selected row at once, whatever its
        /// state, after resetting the retry count. Uploads also get the blank write mode of a fresh
        /// upload.
        /// </summary>
        private void CompulsoryStartMenu_Click(object sender, EventArgs e)
        {
            foreach (ListViewItem item in TransferView.SelectedItems)
            {
                // ダウンロード
                if (item.ImageIndex <= (int)ListState.DownLoadComplete)
                {
                    item.SubItems[(int)SubItemIndex.RestartCount].Text = "0";
                    RequestDownLoad(item);
                }
                    // アップロード
                else
                {
                    item.SubItems[(int)SubItemIndex.RestartCount].Text = "0";
                    item.SubItems[(int)SubItemIndex.WriteMode].Text = " ";
                    RequestUPLoad(item);
                }
            }
        }

        private void DeleteListMenu_Click(object sender, EventArgs e)
        {
            foreach (ListViewItem item in TransferView.SelectedItems)
            {
                // Any running transfer is stopped before its row leaves the list.
                DisConnectTransfer(item);
                item.Remove();               
            }
        }
        private void StopMenu_Click(object sender, EventArgs e)
        {
            foreach (ListViewItem item in TransferView.SelectedItems)
            {
                DisConnectTransfer(item);
            } 
        }

        /// <summary>
        /// 選択項目が変わったときのルーチン
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void TransferView_SelectedIndexChanged(object sender, EventArgs e)
        {
            // メニューコントロール
            if (TransferView.SelectedItems.Count > 0)
            {
                // The selection-based toolbar buttons and menu items are on only while at least
                // one row is selected.
                UIStateChange(true);
            }
            else
            {
                UIStateChange(false);
            }

            if (TransferView.SelectedItems.Count == 1)
            {
                // Renaming is offered only when exactly one row is selected and it is an upload
                // row (state above DownLoadComplete).
                if (TransferView.SelectedItems[0].ImageIndex > (int)ListState.DownLoadComplete)
                {
                    cngFileNameMenu.Visible = true;
                    cngFileNameMenu.Enabled = true;
                }
                else
                {
                    cngFileNameMenu.Visible = false;
                    cngFileNameMenu.Enabled = false;
                }
            }
            else
            {
                cngFileNameMenu.Enabled = false;
                cngFileNameMenu.Visible = false;
            }
        }

        private void UIStateChange(bool state)
        {
            // Toolbar positions 4 to 7 are start, stop, delete-finished and delete for the
            // selection.
            toolBar1.Buttons[4].Enabled = state;
            toolBar1.Buttons[5].Enabled = state;
            toolBar1.Buttons[6].Enabled = state;
            toolBar1.Buttons[7].Enabled = state;

            SelCompMenu.Enabled = state;
            FileOpenMenu.Enabled = state;
            FolderOpenMenu.Enabled = state;
            StartMenu.Enabled = state;
            CompulsoryStartMenu.Enabled = state;
            StopMenu.Enabled = state;
            DeleteListMenu.Enabled = state;
            CopyMenu.Enabled = state;
        }
        #endregion


        #region オプション関連
        /// <summary>
        /// オプションが変更されたか?
        /// </summary>
        private void OnOptionChanged()
        {
            // The colour settings hold ARGB integers, which Color.FromArgb turns back into
            // colours.
            TransferView.Font     = app.Setting.PMFont;
            TransferView.ForeColor = Color.FromArgb(app.Setting.PMFontColor);
            TransferView.BackColor = Color.FromArgb(app.Setting.PMBackColor);
         
            // タスクバーに表示するにしないに関しては、面倒なので変えてしまう
            if (app.Setting.ShowInTaskBarCheck)
            {
                this.ShowInTaskbar = false;
                // With the setting on, the form leaves the taskbar and is added to the main form's
                // owned forms.
                app.MainForm.AddOwned(this);
            }
            else
            {
                // The visibility is captured first and, if the form was hidden, hidden again. This
                // keeps the taskbar change from leaving a hidden form on screen.
                bool visivleState = this.Visible;
                app.MainForm.RemoveOwnedForm(this);
                this.ShowInTaskbar = true;
                
                if (visivleState == false)
                {
                    this.Visible = false;
                }
            }
        }

        private void AllSelectMenu_Click(object sender, EventArgs e)
        {
            // Selects every row. SelectedIndexChanged then updates the buttons and menus.
            foreach (ListViewItem LVI in TransferView.Items)
            {
                LVI.Selected = true;
            }
        }

        private void TransferView_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            if (TransferView.GetItemAt(e.X, e.Y) != null)
            {
                // Recorded on any mouse button, so a right-click sets the row the context menu
                // will act on.
                AtMouseItem = TransferView.GetItemAt(e.X, e.Y);
            }
            else
            {
                AtMouseItem = null;
            }
        }

        private void SelectItemMenu_Click(object sender, EventArgs e)
        {
            if (AtMouseItem != null)
            {
                // Flips the selection of only the row under the cursor.
                if (AtMouseItem.Selected == true)
                {
                    AtMouseItem.Selected = false;
                }
                else
                {
                    AtMouseItem.Selected = true;
                }
            }
        }

        private void contextMenu1_Popup(object sender, EventArgs e)
        {
            // The toggle item is enabled only when the right-click landed on a row.
            if (AtMouseItem != null)
            {
                SelectItemMenu.Enabled = true;
            }
            else
            {
                SelectItemMenu.Enabled = false;
            }
        }
        #endregion

        #region イベントチャンネル関数
        private void FileTransferForm_VisibleChanged(object sender, EventArgs e)
        {
            // The title shows the connected server name, or a fixed title when there is no server
            // name.
            if (Visible == true)
            {
                if (app.ServerName == null)
                {
                    Text = "ファイル転送状況 - BELREMEX";
                }
                else 
                { 
                    Text = app.ServerName + " - " + "ファイル転送状況"; 
                }

                // The taskbar and ownership mapping is reapplied each time the form becomes
                // visible.
                if (app.Setting.ShowInTaskBarCheck)
                {                    
                    this.ShowInTaskbar = false;
                    app.MainForm.AddOwned(this);
                }
                else
                {
                    this.ShowInTaskbar = true;
                    app.MainForm.RemoveOwnedForm(this);
                }
            }
        }

        private void FileTransferForm_Activated(object sender, EventArgs e)
        {
        }
        #endregion

        private void SelCompMenu_Click(object sender, EventArgs e)
        {
            // Iterates over a copy because Remove changes SelectedItems during the loop.
            foreach (ListViewItem item in new ArrayList(TransferView.SelectedItems))
            {
                if (item.ImageIndex == (int)ListState.DownLoadComplete
                    || item.ImageIndex == (int)ListState.UPLoadComplete)
                {
                    item.Remove();
                }
            }
        }

        private void CopyMenu_Click(object sender, EventArgs e)
        {
            string name = "";
            foreach (ListViewItem item in TransferView.SelectedItems)
            {
                // Each selected row adds "name speed" plus an arrow, down for downloads and up for
                // uploads, ending in CRLF. For example, two rows give "a.txt 10KB ↓\r\nb.txt 5KB
                // ↑\r\n" before trimming.
                name += item.Text + " " + item.SubItems[(int)SubItemIndex.Speed].Text;
                if (item.ImageIndex <= (int)ListState.DownLoadComplete)
                {
                    name += " ↓" + "\r\n";
                }
                else
                {
                    name += " ↑" + "\r\n";
                }
            }            
            // Drops the last CRLF. UIStateChange enables this menu only while the selection is not
            // empty.
            name = name.Remove(name.Length-2, 2);
            
            // false means the clipboard data is not kept after the application exits.
            Clipboard.SetDataObject(name, false);
        }

        /// <summary>
        /// Returns the live collection, so callers see and change the form's actual rows.
        /// </summary>
        public ListView.ListViewItemCollection GetTransferItem()
        {
            return TransferView.Items;
        }

        protected override void WndProc(ref System.Windows.Forms.Message m)
        {
            // WM_QUERYENDSESSION is the Windows message sent when the session is ending.
            const int WM_QUERYENDSESSION = 0x11;
            switch (m.Msg)
            {
                case WM_QUERYENDSESSION:
                    // Setting ShutDown before default processing lets FileTransferForm_Closing let
                    // the close go ahead instead of cancelling it during logoff or shutdown.
                    App.ShutDown = true;
                    base.WndProc(ref m);
                    break;
                default:
                    base.WndProc(ref m);
                    break;
            }
        }

        private void cngFileNameMenu_Click(object sender, System.EventArgs e)
        {
            // The menu is visible only when exactly one upload row is selected, so
            // SelectedItems[0] is that row.
            UploadNameChangeForm form = new UploadNameChangeForm(app, TransferView.SelectedItems[0]);
            form.ShowDialog();
        }
	}
}
