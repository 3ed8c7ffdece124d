using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace BRADERA.GUI
{
	public partial class SettingForm : System.Windows.Forms.Form
	{
		/// <summary>
		/// Designer layout: many color boxes share ChatBackColorBox_Click, and panel2 starts
		/// hidden.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(SettingForm));
			this.tabControl1 = new System.Windows.Forms.TabControl();
			this.tabPage1 = new System.Windows.Forms.TabPage();
			this.panel2 = new System.Windows.Forms.Panel();
			this.label10 = new System.Windows.Forms.Label();
			this.ViewCountBox = new System.Windows.Forms.NumericUpDown();
			this.toolBar1 = new System.Windows.Forms.ToolBar();
			this.BackBtn = new System.Windows.Forms.ToolBarButton();
			this.NextBtn = new System.Windows.Forms.ToolBarButton();
			this.toolBarButton1 = new System.Windows.Forms.ToolBarButton();
			this.toolBarButton2 = new System.Windows.Forms.ToolBarButton();
			this.toolBarButton3 = new System.Windows.Forms.ToolBarButton();
			this.imageList1 = new System.Windows.Forms.ImageList(this.components);
			this.IconViewList = new System.Windows.Forms.ListBox();
			this.AlwaysActiveCheck = new System.Windows.Forms.CheckBox();
			this.NickNameBox = new System.Windows.Forms.TextBox();
			this.ニックネーム = new System.Windows.Forms.Label();
			this.label3 = new System.Windows.Forms.Label();
			this.IconScrollBar = new System.Windows.Forms.HScrollBar();
			this.IconViewBox = new System.Windows.Forms.PictureBox();
			this.IconNumberBox = new System.Windows.Forms.NumericUpDown();
			this.IconViewBtn = new System.Windows.Forms.Button();
			this.tabPage2 = new System.Windows.Forms.TabPage();
			this.groupBox2 = new System.Windows.Forms.GroupBox();
			this.PMNoActiveWindowCheck = new System.Windows.Forms.CheckBox();
			this.SavePMLogCheck = new System.Windows.Forms.CheckBox();
			this.PMChatCheck = new System.Windows.Forms.CheckBox();
			this.AutoReplyMsgBox = new System.Windows.Forms.TextBox();
			this.AutoReplyPMCheck = new System.Windows.Forms.CheckBox();
			this.RefusePMCheck = new System.Windows.Forms.CheckBox();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.SaveChatLogCheck = new System.Windows.Forms.CheckBox();
			this.RefusePCCheck = new System.Windows.Forms.CheckBox();
			this.UserLoginOutCheck = new System.Windows.Forms.CheckBox();
			this.ChatTimeCheck = new System.Windows.Forms.CheckBox();
			this.tabPage3 = new System.Windows.Forms.TabPage();
			this.panel1 = new System.Windows.Forms.Panel();
			this.groupBox13 = new System.Windows.Forms.GroupBox();
			this.ChatUserColorBox = new System.Windows.Forms.PictureBox();
			this.label27 = new System.Windows.Forms.Label();
			this.UserNameChangeColor = new System.Windows.Forms.PictureBox();
			this.UserLogOutColor = new System.Windows.Forms.PictureBox();
			this.label26 = new System.Windows.Forms.Label();
			this.label25 = new System.Windows.Forms.Label();
			this.UserLoginColor = new System.Windows.Forms.PictureBox();
			this.label18 = new System.Windows.Forms.Label();
			this.label1 = new System.Windows.Forms.Label();
			this.label16 = new System.Windows.Forms.Label();
			this.ChatTimeColor = new System.Windows.Forms.PictureBox();
			this.ChatOptionColor = new System.Windows.Forms.PictureBox();
			this.groupBox4 = new System.Windows.Forms.GroupBox();
			this.label24 = new System.Windows.Forms.Label();
			this.label20 = new System.Windows.Forms.Label();
			this.PMFontColorBox = new System.Windows.Forms.PictureBox();
			this.PMBackColorBox = new System.Windows.Forms.PictureBox();
			this.PMFontBtn = new System.Windows.Forms.Button();
			this.MsgFontLabel = new System.Windows.Forms.Label();
			this.groupBox11 = new System.Windows.Forms.GroupBox();
			this.label23 = new System.Windows.Forms.Label();
			this.label19 = new System.Windows.Forms.Label();
			this.TrackerFontBtn = new System.Windows.Forms.Button();
			this.TrackerFontColorBox = new System.Windows.Forms.PictureBox();
			this.TrackerBackColorBox = new System.Windows.Forms.PictureBox();
			this.TrackerFontLabel = new System.Windows.Forms.Label();
			this.groupBox6 = new System.Windows.Forms.GroupBox();
			this.label22 = new System.Windows.Forms.Label();
			this.label17 = new System.Windows.Forms.Label();
			this.FileFontBtn = new System.Windows.Forms.Button();
			this.FileFontColorBox = new System.Windows.Forms.PictureBox();
			this.FileBackColorBox = new System.Windows.Forms.PictureBox();
			this.FileFontLabel = new System.Windows.Forms.Label();
			this.groupBox8 = new System.Windows.Forms.GroupBox();
			this.label11 = new System.Windows.Forms.Label();
			this.label5 = new System.Windows.Forms.Label();
			this.label34 = new System.Windows.Forms.Label();
			this.label33 = new System.Windows.Forms.Label();
			this.label32 = new System.Windows.Forms.Label();
			this.GuestIdleColorBox = new System.Windows.Forms.PictureBox();
			this.GuestActiveColorBox = new System.Windows.Forms.PictureBox();
			this.CanKickIdleBox = new System.Windows.Forms.PictureBox();
			this.CanKickActiveColorBox = new System.Windows.Forms.PictureBox();
			this.AdminIdleColorBox = new System.Windows.Forms.PictureBox();
			this.AdminActiveColorBox = new System.Windows.Forms.PictureBox();
			this.label2 = new System.Windows.Forms.Label();
			this.UserListBackColorBox = new System.Windows.Forms.PictureBox();
			this.UserListFontBtn = new System.Windows.Forms.Button();
			this.UserListFontLabel = new System.Windows.Forms.Label();
			this.groupBox12 = new System.Windows.Forms.GroupBox();
			this.label30 = new System.Windows.Forms.Label();
			this.TNewsQouteColorBox = new System.Windows.Forms.PictureBox();
			this.label21 = new System.Windows.Forms.Label();
			this.label4 = new System.Windows.Forms.Label();
			this.NewsFontBtn = new System.Windows.Forms.Button();
			this.NewsFontColorBox = new System.Windows.Forms.PictureBox();
			this.NewsBackColorBox = new System.Windows.Forms.PictureBox();
			this.NewsFontLabel = new System.Windows.Forms.Label();
			this.groupBox7 = new System.Windows.Forms.GroupBox();
			this.label7 = new System.Windows.Forms.Label();
			this.label6 = new System.Windows.Forms.Label();
			this.ChatFontColorBox = new System.Windows.Forms.PictureBox();
			this.ChatBackColorBox = new System.Windows.Forms.PictureBox();
			this.ChatFontBtn = new System.Windows.Forms.Button();
			this.ChatFontLabel = new System.Windows.Forms.Label();
			this.tabPage4 = new System.Windows.Forms.TabPage();
			this.LogFolderBox = new System.Windows.Forms.TextBox();
			this.label36 = new System.Windows.Forms.Label();
			this.LogFolderBtn = new System.Windows.Forms.Button();
			this.DownFolderBtn = new System.Windows.Forms.Button();
			this.FavoriteFolderBox = new System.Windows.Forms.TextBox();
			this.DownFolderBox = new System.Windows.Forms.TextBox();
			this.label9 = new System.Windows.Forms.Label();
			this.BookmarkFolderBtn = new System.Windows.Forms.Button();
			this.label8 = new System.Windows.Forms.Label();
			this.tabPage5 = new System.Windows.Forms.TabPage();
			this.groupBox10 = new System.Windows.Forms.GroupBox();
			this.AutoResumeCheck = new System.Windows.Forms.CheckBox();
			this.FileListSaveCheck = new System.Windows.Forms.CheckBox();
			this.FileListDeleteCheck = new System.Windows.Forms.CheckBox();
			this.AutoStartCheck = new System.Windows.Forms.CheckBox();
			this.LoginRetryBox = new System.Windows.Forms.TextBox();
			this.LoginRetryCheck = new System.Windows.Forms.CheckBox();
			this.RetrySpeedCheck = new System.Windows.Forms.CheckBox();
			this.label14 = new System.Windows.Forms.Label();
			this.RetrySpeedBox = new System.Windows.Forms.TextBox();
			this.label15 = new System.Windows.Forms.Label();
			this.groupBox9 = new System.Windows.Forms.GroupBox();
			this.label12 = new System.Windows.Forms.Label();
			this.DownSpeedCheck = new System.Windows.Forms.CheckBox();
			this.UPSpeedBox = new System.Windows.Forms.TextBox();
			this.UpSpeedCheck = new System.Windows.Forms.CheckBox();
			this.DownSpeedBox = new System.Windows.Forms.TextBox();
			this.label13 = new System.Windows.Forms.Label();
			this.groupBox5 = new System.Windows.Forms.GroupBox();
			this.DownQuantityCheck = new System.Windows.Forms.CheckBox();
			this.QueCheckBox = new System.Windows.Forms.CheckBox();
			this.UPQuantityCheck = new System.Windows.Forms.CheckBox();
			this.ParallelQueCheck = new System.Windows.Forms.CheckBox();
			this.DownQuantityBox = new System.Windows.Forms.TextBox();
			this.UPQuantityBox = new System.Windows.Forms.TextBox();
			this.tabPage6 = new System.Windows.Forms.TabPage();
			this.tabControl3 = new System.Windows.Forms.TabControl();
			this.tabPage12 = new System.Windows.Forms.TabPage();
			this.NewsPostSoundCheck = new System.Windows.Forms.CheckBox();
			this.PMSoundCheck = new System.Windows.Forms.CheckBox();
			this.LoginSoundCheck = new System.Windows.Forms.CheckBox();
			this.ChatSoundCheck = new System.Windows.Forms.CheckBox();
			this.OnLoginSoundCheck = new System.Windows.Forms.CheckBox();
			this.TransferCompSoundCheck = new System.Windows.Forms.CheckBox();
			this.PlaySoundCheck = new System.Windows.Forms.CheckBox();
			this.LogOutSoundCheck = new System.Windows.Forms.CheckBox();
			this.PCInviteSoundCheck = new System.Windows.Forms.CheckBox();
			this.tabPage9 = new System.Windows.Forms.TabPage();
			this.tabPage13 = new System.Windows.Forms.TabPage();
			this.groupBox14 = new System.Windows.Forms.GroupBox();
			this.FlashTaskTimerCheck = new System.Windows.Forms.CheckBox();
			this.OnChatFlashCheck = new System.Windows.Forms.CheckBox();
			this.OnUserLogOutCheck = new System.Windows.Forms.CheckBox();
			this.PCInviteFlashCheck = new System.Windows.Forms.CheckBox();
			this.OnMsgFlashCheck = new System.Windows.Forms.CheckBox();
			this.FlashBarCheck = new System.Windows.Forms.CheckBox();
			this.OnUserLoginFlashCheck = new System.Windows.Forms.CheckBox();
			this.OnNewsPostFlashCheck = new System.Windows.Forms.CheckBox();
			this.OnFileFlashCheck = new System.Windows.Forms.CheckBox();
			this.tabPage8 = new System.Windows.Forms.TabPage();
			this.label31 = new System.Windows.Forms.Label();
			this.checkTimeBox = new System.Windows.Forms.NumericUpDown();
			this.newBelremexTimerCheck = new System.Windows.Forms.CheckBox();
			this.newBelremexStartUpCheck = new System.Windows.Forms.CheckBox();
			this.tabPage10 = new System.Windows.Forms.TabPage();
			this.tabControl2 = new System.Windows.Forms.TabControl();
			this.tabPage20 = new System.Windows.Forms.TabPage();
			this.LogOutDialogCheck = new System.Windows.Forms.CheckBox();
			this.FileOverrideCheck = new System.Windows.Forms.CheckBox();
			this.KickBANDialogCheck = new System.Windows.Forms.CheckBox();
			this.tabPage21 = new System.Windows.Forms.TabPage();
			this.groupBox15 = new System.Windows.Forms.GroupBox();
			this.rbFlatNewsOpen = new System.Windows.Forms.RadioButton();
			this.rbBothOpen = new System.Windows.Forms.RadioButton();
			this.rbTnewsOpen = new System.Windows.Forms.RadioButton();
			this.AutoReloadCheck = new System.Windows.Forms.CheckBox();
			this.AutoReConnectCheck = new System.Windows.Forms.CheckBox();
			this.ThreadExpandAllCheck = new System.Windows.Forms.CheckBox();
			this.FileListSingletonCheck = new System.Windows.Forms.CheckBox();
			this.IENewWindowCheck = new System.Windows.Forms.CheckBox();
			this.ODUserListEnableCheck = new System.Windows.Forms.CheckBox();
			this.ShowInTaskBarCheck = new System.Windows.Forms.CheckBox();
			this.FroatThreadNewsCheck = new System.Windows.Forms.CheckBox();
			this.tabPage22 = new System.Windows.Forms.TabPage();
			this.EncDefBtn = new System.Windows.Forms.Button();
			this.label35 = new System.Windows.Forms.Label();
			this.encListBox = new System.Windows.Forms.ListBox();
			this.groupBox17 = new System.Windows.Forms.GroupBox();
			this.label29 = new System.Windows.Forms.Label();
			this.UploadBufferBox = new System.Windows.Forms.TextBox();
			this.label28 = new System.Windows.Forms.Label();
			this.CanncelBtn = new System.Windows.Forms.Button();
			this.OKBtn = new System.Windows.Forms.Button();
			this.ApplyBtn = new System.Windows.Forms.Button();
			this.tabControl1.SuspendLayout();
			this.tabPage1.SuspendLayout();
			this.panel2.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.ViewCountBox)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.IconNumberBox)).BeginInit();
			this.tabPage2.SuspendLayout();
			this.groupBox2.SuspendLayout();
			this.groupBox1.SuspendLayout();
			this.tabPage3.SuspendLayout();
			this.panel1.SuspendLayout();
			this.groupBox13.SuspendLayout();
			this.groupBox4.SuspendLayout();
			this.groupBox11.SuspendLayout();
			this.groupBox6.SuspendLayout();
			this.groupBox8.SuspendLayout();
			this.groupBox12.SuspendLayout();
			this.groupBox7.SuspendLayout();
			this.tabPage4.SuspendLayout();
			this.tabPage5.SuspendLayout();
			this.groupBox10.SuspendLayout();
			this.groupBox9.SuspendLayout();
			this.groupBox5.SuspendLayout();
			this.tabPage6.SuspendLayout();
			this.tabControl3.SuspendLayout();
			this.tabPage12.SuspendLayout();
			this.tabPage13.SuspendLayout();
			this.groupBox14.SuspendLayout();
			this.tabPage8.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.checkTimeBox)).BeginInit();
			this.tabPage10.SuspendLayout();
			this.tabControl2.SuspendLayout();
			this.tabPage20.SuspendLayout();
			this.tabPage21.SuspendLayout();
			this.groupBox15.SuspendLayout();
			this.tabPage22.SuspendLayout();
			this.groupBox17.SuspendLayout();
			this.SuspendLayout();
			// 
			// tabControl1
			// 
			this.tabControl1.Controls.AddRange(new System.Windows.Forms.Control[] {
																					  this.tabPage1,
																					  this.tabPage2,
																					  this.tabPage3,
																					  this.tabPage4,
																					  this.tabPage5,
																					  this.tabPage6,
																					  this.tabPage10});
			this.tabControl1.Location = new System.Drawing.Point(3, 3);
			this.tabControl1.Name = "tabControl1";
			this.tabControl1.SelectedIndex = 0;
			this.tabControl1.Size = new System.Drawing.Size(453, 352);
			this.tabControl1.TabIndex = 0;
			// 
			// tabPage1
			// 
			this.tabPage1.Controls.AddRange(new System.Windows.Forms.Control[] {
																				   this.panel2,
																				   this.AlwaysActiveCheck,
																				   this.NickNameBox,
																				   this.ニックネーム,
																				   this.label3,
																				   this.IconScrollBar,
																				   this.IconViewBox,
																				   this.IconNumberBox,
																				   this.IconViewBtn});
			this.tabPage1.Location = new System.Drawing.Point(4, 21);
			this.tabPage1.Name = "tabPage1";
			this.tabPage1.Size = new System.Drawing.Size(445, 327);
			this.tabPage1.TabIndex = 0;
			this.tabPage1.Text = "ユーザー設定";
			// 
			// panel2
			// 
			this.panel2.Controls.AddRange(new System.Windows.Forms.Control[] {
																				 this.label10,
																				 this.ViewCountBox,
																				 this.toolBar1,
																				 this.IconViewList});
			this.panel2.Location = new System.Drawing.Point(6, 103);
			this.panel2.Name = "panel2";
			this.panel2.Size = new System.Drawing.Size(442, 225);
			this.panel2.TabIndex = 12;
			this.panel2.Visible = false;
			// 
			// label10
			// 
			this.label10.Location = new System.Drawing.Point(319, 40);
			this.label10.Name = "label10";
			this.label10.Size = new System.Drawing.Size(53, 18);
			this.label10.TabIndex = 16;
			this.label10.Text = "表示数 ：";
			// 
			// ViewCountBox
			// 
			this.ViewCountBox.Location = new System.Drawing.Point(371, 37);
			this.ViewCountBox.Maximum = new System.Decimal(new int[] {
																		 600,
																		 0,
																		 0,
																		 0});
			this.ViewCountBox.Minimum = new System.Decimal(new int[] {
																		 1,
																		 0,
																		 0,
																		 0});
			this.ViewCountBox.Name = "ViewCountBox";
			this.ViewCountBox.Size = new System.Drawing.Size(48, 19);
			this.ViewCountBox.TabIndex = 15;
			this.ViewCountBox.Value = new System.Decimal(new int[] {
																	   1,
																	   0,
																	   0,
																	   0});
			// 
			// toolBar1
			// 
			this.toolBar1.Appearance = System.Windows.Forms.ToolBarAppearance.Flat;
			this.toolBar1.Buttons.AddRange(new System.Windows.Forms.ToolBarButton[] {
																						this.BackBtn,
																						this.NextBtn,
																						this.toolBarButton1,
																						this.toolBarButton2,
																						this.toolBarButton3});
			this.toolBar1.ButtonSize = new System.Drawing.Size(23, 22);
			this.toolBar1.Divider = false;
			this.toolBar1.Dock = System.Windows.Forms.DockStyle.None;
			this.toolBar1.DropDownArrows = true;
			this.toolBar1.ImageList = this.imageList1;
			this.toolBar1.Location = new System.Drawing.Point(319, 2);
			this.toolBar1.Name = "toolBar1";
			this.toolBar1.ShowToolTips = true;
			this.toolBar1.Size = new System.Drawing.Size(118, 23);
			this.toolBar1.TabIndex = 14;
			this.toolBar1.ButtonClick += new System.Windows.Forms.ToolBarButtonClickEventHandler(this.toolBar1_ButtonClick);
			// 
			// BackBtn
			// 
			this.BackBtn.ImageIndex = 0;
			this.BackBtn.ToolTipText = "前へ";
			// 
			// NextBtn
			// 
			this.NextBtn.ImageIndex = 1;
			this.NextBtn.ToolTipText = "次へ";
			// 
			// toolBarButton1
			// 
			this.toolBarButton1.Style = System.Windows.Forms.ToolBarButtonStyle.Separator;
			// 
			// toolBarButton2
			// 
			this.toolBarButton2.ImageIndex = 3;
			this.toolBarButton2.ToolTipText = "先頭へ";
			// 
			// toolBarButton3
			// 
			this.toolBarButton3.ImageIndex = 4;
			this.toolBarButton3.ToolTipText = "最後尾へ";
			// 
			// imageList1
			// 
			this.imageList1.ColorDepth = System.Windows.Forms.ColorDepth.Depth8Bit;
			this.imageList1.ImageSize = new System.Drawing.Size(16, 16);
			this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
			this.imageList1.TransparentColor = System.Drawing.Color.White;
			// 
			// IconViewList
			// 
			this.IconViewList.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.IconViewList.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawVariable;
			this.IconViewList.ItemHeight = 12;
			this.IconViewList.Location = new System.Drawing.Point(8, 1);
			this.IconViewList.Name = "IconViewList";
			this.IconViewList.Size = new System.Drawing.Size(306, 223);
			this.IconViewList.TabIndex = 12;
			this.IconViewList.MeasureItem += new System.Windows.Forms.MeasureItemEventHandler(this.IconViewList_MeasureItem);
			this.IconViewList.DrawItem += new System.Windows.Forms.DrawItemEventHandler(this.IconViewList_DrawItem);
			this.IconViewList.SelectedIndexChanged += new System.EventHandler(this.IconViewList_SelectedIndexChanged);
			// 
			// AlwaysActiveCheck
			// 
			this.AlwaysActiveCheck.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.AlwaysActiveCheck.Location = new System.Drawing.Point(246, 9);
			this.AlwaysActiveCheck.Name = "AlwaysActiveCheck";
			this.AlwaysActiveCheck.Size = new System.Drawing.Size(142, 18);
			this.AlwaysActiveCheck.TabIndex = 2;
			this.AlwaysActiveCheck.Text = "常にアクティブ（接続維持)";
			// 
			// NickNameBox
			// 
			this.NickNameBox.Location = new System.Drawing.Point(82, 8);
			this.NickNameBox.Name = "NickNameBox";
			this.NickNameBox.Size = new System.Drawing.Size(158, 19);
			this.NickNameBox.TabIndex = 1;
			this.NickNameBox.Text = "";
			this.NickNameBox.TextChanged += new System.EventHandler(this.OnPropertyChanged);
			// 
			// ニックネーム
			// 
			this.ニックネーム.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.ニックネーム.Location = new System.Drawing.Point(14, 10);
			this.ニックネーム.Name = "ニックネーム";
			this.ニックネーム.Size = new System.Drawing.Size(64, 16);
			this.ニックネーム.TabIndex = 0;
			this.ニックネーム.Text = "ニックネーム";
			// 
			// label3
			// 
			this.label3.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.label3.Location = new System.Drawing.Point(14, 36);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(66, 15);
			this.label3.TabIndex = 11;
			this.label3.Text = "アイコン番号";
			// 
			// IconScrollBar
			// 
			this.IconScrollBar.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
			this.IconScrollBar.LargeChange = 1;
			this.IconScrollBar.Location = new System.Drawing.Point(153, 35);
			this.IconScrollBar.Name = "IconScrollBar";
			this.IconScrollBar.Size = new System.Drawing.Size(153, 16);
			this.IconScrollBar.TabIndex = 5;
			this.IconScrollBar.ValueChanged += new System.EventHandler(this.IconScrollBar_ValueChanged);
			// 
			// IconViewBox
			// 
			this.IconViewBox.BackColor = System.Drawing.Color.White;
			this.IconViewBox.Location = new System.Drawing.Point(14, 58);
			this.IconViewBox.Name = "IconViewBox";
			this.IconViewBox.Size = new System.Drawing.Size(289, 25);
			this.IconViewBox.TabIndex = 8;
			this.IconViewBox.TabStop = false;
			// 
			// IconNumberBox
			// 
			this.IconNumberBox.Location = new System.Drawing.Point(82, 34);
			this.IconNumberBox.Maximum = new System.Decimal(new int[] {
																		  1000000,
																		  0,
																		  0,
																		  0});
			this.IconNumberBox.Name = "IconNumberBox";
			this.IconNumberBox.Size = new System.Drawing.Size(66, 19);
			this.IconNumberBox.TabIndex = 4;
			this.IconNumberBox.ValueChanged += new System.EventHandler(this.IconNumberBox_ValueChanged);
			// 
			// IconViewBtn
			// 
			this.IconViewBtn.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.IconViewBtn.Location = new System.Drawing.Point(312, 33);
			this.IconViewBtn.Name = "IconViewBtn";
			this.IconViewBtn.Size = new System.Drawing.Size(129, 19);
			this.IconViewBtn.TabIndex = 13;
			this.IconViewBtn.Text = "アイコンビューアに表示";
			this.IconViewBtn.Click += new System.EventHandler(this.IconViewBtn_Click);
			// 
			// tabPage2
			// 
			this.tabPage2.Controls.AddRange(new System.Windows.Forms.Control[] {
																				   this.groupBox2,
																				   this.groupBox1});
			this.tabPage2.Location = new System.Drawing.Point(4, 21);
			this.tabPage2.Name = "tabPage2";
			this.tabPage2.Size = new System.Drawing.Size(445, 327);
			this.tabPage2.TabIndex = 1;
			this.tabPage2.Text = "チャット、PM";
			// 
			// groupBox2
			// 
			this.groupBox2.Controls.AddRange(new System.Windows.Forms.Control[] {
																					this.PMNoActiveWindowCheck,
																					this.SavePMLogCheck,
																					this.PMChatCheck,
																					this.AutoReplyMsgBox,
																					this.AutoReplyPMCheck,
																					this.RefusePMCheck});
			this.groupBox2.Location = new System.Drawing.Point(8, 141);
			this.groupBox2.Name = "groupBox2";
			this.groupBox2.Size = new System.Drawing.Size(432, 179);
			this.groupBox2.TabIndex = 5;
			this.groupBox2.TabStop = false;
			this.groupBox2.Text = "プライベートメッセージ";
			// 
			// PMNoActiveWindowCheck
			// 
			this.PMNoActiveWindowCheck.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.PMNoActiveWindowCheck.Location = new System.Drawing.Point(13, 87);
			this.PMNoActiveWindowCheck.Name = "PMNoActiveWindowCheck";
			this.PMNoActiveWindowCheck.Size = new System.Drawing.Size(248, 24);
			this.PMNoActiveWindowCheck.TabIndex = 20;
			this.PMNoActiveWindowCheck.Text = "ウィンドウをアクティブにせずに開く";
			// 
			// SavePMLogCheck
			// 
			this.SavePMLogCheck.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.SavePMLogCheck.Location = new System.Drawing.Point(12, 64);
			this.SavePMLogCheck.Name = "SavePMLogCheck";
			this.SavePMLogCheck.Size = new System.Drawing.Size(248, 24);
			this.SavePMLogCheck.TabIndex = 16;
			this.SavePMLogCheck.Text = "プライベートメッセージのログを自動的に保存する";
			// 
			// PMChatCheck
			// 
			this.PMChatCheck.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.PMChatCheck.Location = new System.Drawing.Point(12, 16);
			this.PMChatCheck.Name = "PMChatCheck";
			this.PMChatCheck.Size = new System.Drawing.Size(320, 24);
			this.PMChatCheck.TabIndex = 14;
			this.PMChatCheck.Text = "プライベートメッセージをチャットスタイルで使用する";
			// 
			// AutoReplyMsgBox
			// 
			this.AutoReplyMsgBox.Location = new System.Drawing.Point(12, 134);
			this.AutoReplyMsgBox.Name = "AutoReplyMsgBox";
			this.AutoReplyMsgBox.Size = new System.Drawing.Size(336, 19);
			this.AutoReplyMsgBox.TabIndex = 18;
			this.AutoReplyMsgBox.Text = "";
			this.AutoReplyMsgBox.TextChanged += new System.EventHandler(this.OnPropertyChanged);
			// 
			// AutoReplyPMCheck
			// 
			this.AutoReplyPMCheck.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.AutoReplyPMCheck.Location = new System.Drawing.Point(12, 110);
			this.AutoReplyPMCheck.Name = "AutoReplyPMCheck";
			this.AutoReplyPMCheck.TabIndex = 17;
			this.AutoReplyPMCheck.Text = "自動応答する";
			this.AutoReplyPMCheck.CheckedChanged += new System.EventHandler(this.OnPropertyChanged);
			// 
			// RefusePMCheck
			// 
			this.RefusePMCheck.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.RefusePMCheck.Location = new System.Drawing.Point(12, 40);
			this.RefusePMCheck.Name = "RefusePMCheck";
			this.RefusePMCheck.Size = new System.Drawing.Size(184, 24);
			this.RefusePMCheck.TabIndex = 15;
			this.RefusePMCheck.Text = "プライベートメッセージを拒否する";
			this.RefusePMCheck.CheckedChanged += new System.EventHandler(this.OnPropertyChanged);
			// 
			// groupBox1
			// 
			this.groupBox1.Controls.AddRange(new System.Windows.Forms.Control[] {
																					this.SaveChatLogCheck,
																					this.RefusePCCheck,
																					this.UserLoginOutCheck,
																					this.ChatTimeCheck});
			this.groupBox1.Location = new System.Drawing.Point(8, 8);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(432, 127);
			this.groupBox1.TabIndex = 4;
			this.groupBox1.TabStop = false;
			this.groupBox1.Text = "チャット";
			// 
			// SaveChatLogCheck
			// 
			this.SaveChatLogCheck.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.SaveChatLogCheck.Location = new System.Drawing.Point(12, 95);
			this.SaveChatLogCheck.Name = "SaveChatLogCheck";
			this.SaveChatLogCheck.Size = new System.Drawing.Size(171, 24);
			this.SaveChatLogCheck.TabIndex = 13;
			this.SaveChatLogCheck.Text = "チャットログを自動的に保存する";
			this.SaveChatLogCheck.CheckedChanged += new System.EventHandler(this.OnPropertyChanged);
			// 
			// RefusePCCheck
			// 
			this.RefusePCCheck.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.RefusePCCheck.Location = new System.Drawing.Point(12, 71);
			this.RefusePCCheck.Name = "RefusePCCheck";
			this.RefusePCCheck.Size = new System.Drawing.Size(174, 24);
			this.RefusePCCheck.TabIndex = 12;
			this.RefusePCCheck.Text = "プライベートチャットを拒否する";
			this.RefusePCCheck.CheckedChanged += new System.EventHandler(this.OnPropertyChanged);
			// 
			// UserLoginOutCheck
			// 
			this.UserLoginOutCheck.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.UserLoginOutCheck.Location = new System.Drawing.Point(12, 19);
			this.UserLoginOutCheck.Name = "UserLoginOutCheck";
			this.UserLoginOutCheck.Size = new System.Drawing.Size(308, 24);
			this.UserLoginOutCheck.TabIndex = 10;
			this.UserLoginOutCheck.Text = "ユーザーのログイン、名前変更、退室をチャットに表示する";
			this.UserLoginOutCheck.CheckedChanged += new System.EventHandler(this.OnPropertyChanged);
			// 
			// ChatTimeCheck
			// 
			this.ChatTimeCheck.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.ChatTimeCheck.Location = new System.Drawing.Point(12, 45);
			this.ChatTimeCheck.Name = "ChatTimeCheck";
			this.ChatTimeCheck.Size = new System.Drawing.Size(178, 24);
			this.ChatTimeCheck.TabIndex = 11;
			this.ChatTimeCheck.Text = "チャットの発言時間を表示する";
			this.ChatTimeCheck.CheckedChanged += new System.EventHandler(this.OnPropertyChanged);
			// 
			// tabPage3
			// 
			this.tabPage3.Controls.AddRange(new System.Windows.Forms.Control[] {
																				   this.panel1});
			this.tabPage3.Location = new System.Drawing.Point(4, 21);
			this.tabPage3.Name = "tabPage3";
			this.tabPage3.Size = new System.Drawing.Size(445, 327);
			this.tabPage3.TabIndex = 2;
			this.tabPage3.Text = "フォント、色";
			// 
			// panel1
			// 
			this.panel1.AutoScroll = true;
			this.panel1.Controls.AddRange(new System.Windows.Forms.Control[] {
																				 this.groupBox13,
																				 this.groupBox4,
																				 this.groupBox11,
																				 this.groupBox6,
																				 this.groupBox8,
																				 this.groupBox12,
																				 this.groupBox7});
			this.panel1.Location = new System.Drawing.Point(7, 9);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(436, 314);
			this.panel1.TabIndex = 26;
			// 
			// groupBox13
			// 
			this.groupBox13.Controls.AddRange(new System.Windows.Forms.Control[] {
																					 this.ChatUserColorBox,
																					 this.label27,
																					 this.UserNameChangeColor,
																					 this.UserLogOutColor,
																					 this.label26,
																					 this.label25,
																					 this.UserLoginColor,
																					 this.label18,
																					 this.label1,
																					 this.label16,
																					 this.ChatTimeColor,
																					 this.ChatOptionColor});
			this.groupBox13.Location = new System.Drawing.Point(13, 108);
			this.groupBox13.Name = "groupBox13";
			this.groupBox13.Size = new System.Drawing.Size(370, 100);
			this.groupBox13.TabIndex = 43;
			this.groupBox13.TabStop = false;
			this.groupBox13.Text = "チャットオプション色";
			// 
			// ChatUserColorBox
			// 
			this.ChatUserColorBox.BackColor = System.Drawing.SystemColors.ActiveCaptionText;
			this.ChatUserColorBox.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.ChatUserColorBox.Location = new System.Drawing.Point(95, 16);
			this.ChatUserColorBox.Name = "ChatUserColorBox";
			this.ChatUserColorBox.Size = new System.Drawing.Size(64, 23);
			this.ChatUserColorBox.TabIndex = 35;
			this.ChatUserColorBox.TabStop = false;
			this.ChatUserColorBox.Click += new System.EventHandler(this.ChatBackColorBox_Click);
			// 
			// label27
			// 
			this.label27.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.label27.Location = new System.Drawing.Point(10, 25);
			this.label27.Name = "label27";
			this.label27.Size = new System.Drawing.Size(71, 14);
			this.label27.TabIndex = 34;
			this.label27.Text = "ユーザー名";
			// 
			// UserNameChangeColor
			// 
			this.UserNameChangeColor.BackColor = System.Drawing.SystemColors.ActiveCaptionText;
			this.UserNameChangeColor.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.UserNameChangeColor.Location = new System.Drawing.Point(95, 67);
			this.UserNameChangeColor.Name = "UserNameChangeColor";
			this.UserNameChangeColor.Size = new System.Drawing.Size(64, 23);
			this.UserNameChangeColor.TabIndex = 33;
			this.UserNameChangeColor.TabStop = false;
			this.UserNameChangeColor.Click += new System.EventHandler(this.ChatBackColorBox_Click);
			// 
			// UserLogOutColor
			// 
			this.UserLogOutColor.BackColor = System.Drawing.SystemColors.ActiveCaptionText;
			this.UserLogOutColor.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.UserLogOutColor.Location = new System.Drawing.Point(296, 41);
			this.UserLogOutColor.Name = "UserLogOutColor";
			this.UserLogOutColor.Size = new System.Drawing.Size(64, 23);
			this.UserLogOutColor.TabIndex = 31;
			this.UserLogOutColor.TabStop = false;
			this.UserLogOutColor.Click += new System.EventHandler(this.ChatBackColorBox_Click);
			// 
			// label26
			// 
			this.label26.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.label26.Location = new System.Drawing.Point(10, 76);
			this.label26.Name = "label26";
			this.label26.Size = new System.Drawing.Size(85, 14);
			this.label26.TabIndex = 32;
			this.label26.Text = "ユーザー名変更";
			// 
			// label25
			// 
			this.label25.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.label25.Location = new System.Drawing.Point(168, 50);
			this.label25.Name = "label25";
			this.label25.Size = new System.Drawing.Size(110, 14);
			this.label25.TabIndex = 30;
			this.label25.Text = "ユーザーログアウト";
			// 
			// UserLoginColor
			// 
			this.UserLoginColor.BackColor = System.Drawing.SystemColors.ActiveCaptionText;
			this.UserLoginColor.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.UserLoginColor.Location = new System.Drawing.Point(95, 41);
			this.UserLoginColor.Name = "UserLoginColor";
			this.UserLoginColor.Size = new System.Drawing.Size(64, 23);
			this.UserLoginColor.TabIndex = 29;
			this.UserLoginColor.TabStop = false;
			this.UserLoginColor.Click += new System.EventHandler(this.ChatBackColorBox_Click);
			// 
			// label18
			// 
			this.label18.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.label18.Location = new System.Drawing.Point(10, 50);
			this.label18.Name = "label18";
			this.label18.Size = new System.Drawing.Size(85, 14);
			this.label18.TabIndex = 28;
			this.label18.Text = "ユーザーログイン";
			// 
			// label1
			// 
			this.label1.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.label1.Location = new System.Drawing.Point(168, 25);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(110, 14);
			this.label1.TabIndex = 27;
			this.label1.Text = "チャットオプション発言";
			// 
			// label16
			// 
			this.label16.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.label16.Location = new System.Drawing.Point(170, 72);
			this.label16.Name = "label16";
			this.label16.Size = new System.Drawing.Size(74, 18);
			this.label16.TabIndex = 26;
			this.label16.Text = "チャット時間";
			// 
			// ChatTimeColor
			// 
			this.ChatTimeColor.BackColor = System.Drawing.SystemColors.ActiveCaptionText;
			this.ChatTimeColor.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.ChatTimeColor.Location = new System.Drawing.Point(296, 67);
			this.ChatTimeColor.Name = "ChatTimeColor";
			this.ChatTimeColor.Size = new System.Drawing.Size(64, 23);
			this.ChatTimeColor.TabIndex = 10;
			this.ChatTimeColor.TabStop = false;
			this.ChatTimeColor.Click += new System.EventHandler(this.ChatBackColorBox_Click);
			// 
			// ChatOptionColor
			// 
			this.ChatOptionColor.BackColor = System.Drawing.SystemColors.ActiveCaptionText;
			this.ChatOptionColor.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.ChatOptionColor.Location = new System.Drawing.Point(296, 16);
			this.ChatOptionColor.Name = "ChatOptionColor";
			this.ChatOptionColor.Size = new System.Drawing.Size(64, 23);
			this.ChatOptionColor.TabIndex = 14;
			this.ChatOptionColor.TabStop = false;
			this.ChatOptionColor.Click += new System.EventHandler(this.ChatBackColorBox_Click);
			// 
			// groupBox4
			// 
			this.groupBox4.Controls.AddRange(new System.Windows.Forms.Control[] {
																					this.label24,
																					this.label20,
																					this.PMFontColorBox,
																					this.PMBackColorBox,
																					this.PMFontBtn,
																					this.MsgFontLabel});
			this.groupBox4.Location = new System.Drawing.Point(12, 728);
			this.groupBox4.Name = "groupBox4";
			this.groupBox4.Size = new System.Drawing.Size(370, 100);
			this.groupBox4.TabIndex = 41;
			this.groupBox4.TabStop = false;
			this.groupBox4.Text = "PM,その他";
			// 
			// label24
			// 
			this.label24.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.label24.Location = new System.Drawing.Point(164, 67);
			this.label24.Name = "label24";
			this.label24.Size = new System.Drawing.Size(48, 14);
			this.label24.TabIndex = 27;
			this.label24.Text = "背景色";
			// 
			// label20
			// 
			this.label20.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.label20.Location = new System.Drawing.Point(9, 67);
			this.label20.Name = "label20";
			this.label20.Size = new System.Drawing.Size(47, 14);
			this.label20.TabIndex = 26;
			this.label20.Text = "文字色";
			// 
			// PMFontColorBox
			// 
			this.PMFontColorBox.BackColor = System.Drawing.SystemColors.ActiveCaptionText;
			this.PMFontColorBox.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.PMFontColorBox.Location = new System.Drawing.Point(67, 63);
			this.PMFontColorBox.Name = "PMFontColorBox";
			this.PMFontColorBox.Size = new System.Drawing.Size(64, 23);
			this.PMFontColorBox.TabIndex = 10;
			this.PMFontColorBox.TabStop = false;
			this.PMFontColorBox.Click += new System.EventHandler(this.ChatBackColorBox_Click);
			this.PMFontColorBox.BackColorChanged += new System.EventHandler(this.OnPropertyChanged);
			// 
			// PMBackColorBox
			// 
			this.PMBackColorBox.BackColor = System.Drawing.SystemColors.ActiveCaptionText;
			this.PMBackColorBox.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.PMBackColorBox.Location = new System.Drawing.Point(219, 63);
			this.PMBackColorBox.Name = "PMBackColorBox";
			this.PMBackColorBox.Size = new System.Drawing.Size(64, 23);
			this.PMBackColorBox.TabIndex = 14;
			this.PMBackColorBox.TabStop = false;
			this.PMBackColorBox.Click += new System.EventHandler(this.ChatBackColorBox_Click);
			this.PMBackColorBox.BackColorChanged += new System.EventHandler(this.OnPropertyChanged);
			// 
			// PMFontBtn
			// 
			this.PMFontBtn.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.PMFontBtn.Location = new System.Drawing.Point(288, 25);
			this.PMFontBtn.Name = "PMFontBtn";
			this.PMFontBtn.TabIndex = 9;
			this.PMFontBtn.Text = "フォント選択";
			this.PMFontBtn.Click += new System.EventHandler(this.FontBtn_Click);
			// 
			// MsgFontLabel
			// 
			this.MsgFontLabel.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.MsgFontLabel.Location = new System.Drawing.Point(17, 31);
			this.MsgFontLabel.Name = "MsgFontLabel";
			this.MsgFontLabel.Size = new System.Drawing.Size(264, 11);
			this.MsgFontLabel.TabIndex = 25;
			this.MsgFontLabel.TextChanged += new System.EventHandler(this.OnPropertyChanged);
			// 
			// groupBox11
			// 
			this.groupBox11.Controls.AddRange(new System.Windows.Forms.Control[] {
																					 this.label23,
																					 this.label19,
																					 this.TrackerFontBtn,
																					 this.TrackerFontColorBox,
																					 this.TrackerBackColorBox,
																					 this.TrackerFontLabel});
			this.groupBox11.Location = new System.Drawing.Point(12, 624);
			this.groupBox11.Name = "groupBox11";
			this.groupBox11.Size = new System.Drawing.Size(370, 100);
			this.groupBox11.TabIndex = 42;
			this.groupBox11.TabStop = false;
			this.groupBox11.Text = "トラッカーウィンドウ";
			// 
			// label23
			// 
			this.label23.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.label23.Location = new System.Drawing.Point(164, 63);
			this.label23.Name = "label23";
			this.label23.Size = new System.Drawing.Size(48, 14);
			this.label23.TabIndex = 42;
			this.label23.Text = "背景色";
			// 
			// label19
			// 
			this.label19.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.label19.Location = new System.Drawing.Point(9, 63);
			this.label19.Name = "label19";
			this.label19.Size = new System.Drawing.Size(47, 14);
			this.label19.TabIndex = 41;
			this.label19.Text = "文字色";
			// 
			// TrackerFontBtn
			// 
			this.TrackerFontBtn.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.TrackerFontBtn.Location = new System.Drawing.Point(288, 19);
			this.TrackerFontBtn.Name = "TrackerFontBtn";
			this.TrackerFontBtn.TabIndex = 8;
			this.TrackerFontBtn.Text = "フォント選択";
			this.TrackerFontBtn.Click += new System.EventHandler(this.FontBtn_Click);
			// 
			// TrackerFontColorBox
			// 
			this.TrackerFontColorBox.BackColor = System.Drawing.SystemColors.ActiveCaptionText;
			this.TrackerFontColorBox.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.TrackerFontColorBox.Location = new System.Drawing.Point(67, 59);
			this.TrackerFontColorBox.Name = "TrackerFontColorBox";
			this.TrackerFontColorBox.Size = new System.Drawing.Size(64, 23);
			this.TrackerFontColorBox.TabIndex = 38;
			this.TrackerFontColorBox.TabStop = false;
			this.TrackerFontColorBox.Click += new System.EventHandler(this.ChatBackColorBox_Click);
			// 
			// TrackerBackColorBox
			// 
			this.TrackerBackColorBox.BackColor = System.Drawing.SystemColors.ActiveCaptionText;
			this.TrackerBackColorBox.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.TrackerBackColorBox.Location = new System.Drawing.Point(219, 59);
			this.TrackerBackColorBox.Name = "TrackerBackColorBox";
			this.TrackerBackColorBox.Size = new System.Drawing.Size(64, 23);
			this.TrackerBackColorBox.TabIndex = 39;
			this.TrackerBackColorBox.TabStop = false;
			this.TrackerBackColorBox.Click += new System.EventHandler(this.ChatBackColorBox_Click);
			// 
			// TrackerFontLabel
			// 
			this.TrackerFontLabel.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.TrackerFontLabel.Location = new System.Drawing.Point(17, 25);
			this.TrackerFontLabel.Name = "TrackerFontLabel";
			this.TrackerFontLabel.Size = new System.Drawing.Size(264, 11);
			this.TrackerFontLabel.TabIndex = 40;
			// 
			// groupBox6
			// 
			this.groupBox6.Controls.AddRange(new System.Windows.Forms.Control[] {
																					this.label22,
																					this.label17,
																					this.FileFontBtn,
																					this.FileFontColorBox,
																					this.FileBackColorBox,
																					this.FileFontLabel});
			this.groupBox6.Location = new System.Drawing.Point(12, 520);
			this.groupBox6.Name = "groupBox6";
			this.groupBox6.Size = new System.Drawing.Size(370, 100);
			this.groupBox6.TabIndex = 40;
			this.groupBox6.TabStop = false;
			this.groupBox6.Text = "ファイルウィンドウ";
			// 
			// label22
			// 
			this.label22.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.label22.Location = new System.Drawing.Point(164, 64);
			this.label22.Name = "label22";
			this.label22.Size = new System.Drawing.Size(48, 14);
			this.label22.TabIndex = 38;
			this.label22.Text = "背景色";
			// 
			// label17
			// 
			this.label17.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.label17.Location = new System.Drawing.Point(9, 64);
			this.label17.Name = "label17";
			this.label17.Size = new System.Drawing.Size(47, 14);
			this.label17.TabIndex = 37;
			this.label17.Text = "文字色";
			// 
			// FileFontBtn
			// 
			this.FileFontBtn.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.FileFontBtn.Location = new System.Drawing.Point(288, 18);
			this.FileFontBtn.Name = "FileFontBtn";
			this.FileFontBtn.TabIndex = 7;
			this.FileFontBtn.Text = "フォント選択";
			this.FileFontBtn.Click += new System.EventHandler(this.FontBtn_Click);
			// 
			// FileFontColorBox
			// 
			this.FileFontColorBox.BackColor = System.Drawing.SystemColors.ActiveCaptionText;
			this.FileFontColorBox.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.FileFontColorBox.Location = new System.Drawing.Point(67, 56);
			this.FileFontColorBox.Name = "FileFontColorBox";
			this.FileFontColorBox.Size = new System.Drawing.Size(64, 23);
			this.FileFontColorBox.TabIndex = 34;
			this.FileFontColorBox.TabStop = false;
			this.FileFontColorBox.Click += new System.EventHandler(this.ChatBackColorBox_Click);
			// 
			// FileBackColorBox
			// 
			this.FileBackColorBox.BackColor = System.Drawing.SystemColors.ActiveCaptionText;
			this.FileBackColorBox.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.FileBackColorBox.Location = new System.Drawing.Point(219, 56);
			this.FileBackColorBox.Name = "FileBackColorBox";
			this.FileBackColorBox.Size = new System.Drawing.Size(64, 23);
			this.FileBackColorBox.TabIndex = 35;
			this.FileBackColorBox.TabStop = false;
			this.FileBackColorBox.Click += new System.EventHandler(this.ChatBackColorBox_Click);
			// 
			// FileFontLabel
			// 
			this.FileFontLabel.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.FileFontLabel.Location = new System.Drawing.Point(17, 24);
			this.FileFontLabel.Name = "FileFontLabel";
			this.FileFontLabel.Size = new System.Drawing.Size(264, 11);
			this.FileFontLabel.TabIndex = 36;
			// 
			// groupBox8
			// 
			this.groupBox8.Controls.AddRange(new System.Windows.Forms.Control[] {
																					this.label11,
																					this.label5,
																					this.label34,
																					this.label33,
																					this.label32,
																					this.GuestIdleColorBox,
																					this.GuestActiveColorBox,
																					this.CanKickIdleBox,
																					this.CanKickActiveColorBox,
																					this.AdminIdleColorBox,
																					this.AdminActiveColorBox,
																					this.label2,
																					this.UserListBackColorBox,
																					this.UserListFontBtn,
																					this.UserListFontLabel});
			this.groupBox8.Location = new System.Drawing.Point(12, 212);
			this.groupBox8.Name = "groupBox8";
			this.groupBox8.Size = new System.Drawing.Size(370, 184);
			this.groupBox8.TabIndex = 38;
			this.groupBox8.TabStop = false;
			this.groupBox8.Text = "ユーザーリスト";
			// 
			// label11
			// 
			this.label11.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.label11.Location = new System.Drawing.Point(231, 83);
			this.label11.Name = "label11";
			this.label11.Size = new System.Drawing.Size(57, 14);
			this.label11.TabIndex = 39;
			this.label11.Text = "アイドル時";
			// 
			// label5
			// 
			this.label5.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.label5.Location = new System.Drawing.Point(154, 82);
			this.label5.Name = "label5";
			this.label5.Size = new System.Drawing.Size(63, 14);
			this.label5.TabIndex = 38;
			this.label5.Text = "アクティブ時";
			// 
			// label34
			// 
			this.label34.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.label34.Location = new System.Drawing.Point(62, 161);
			this.label34.Name = "label34";
			this.label34.Size = new System.Drawing.Size(48, 14);
			this.label34.TabIndex = 37;
			this.label34.Text = "その他";
			// 
			// label33
			// 
			this.label33.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.label33.Location = new System.Drawing.Point(63, 134);
			this.label33.Name = "label33";
			this.label33.Size = new System.Drawing.Size(70, 14);
			this.label33.TabIndex = 36;
			this.label33.Text = "共同管理者";
			// 
			// label32
			// 
			this.label32.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.label32.Location = new System.Drawing.Point(62, 108);
			this.label32.Name = "label32";
			this.label32.Size = new System.Drawing.Size(72, 14);
			this.label32.TabIndex = 35;
			this.label32.Text = "最高管理者";
			// 
			// GuestIdleColorBox
			// 
			this.GuestIdleColorBox.BackColor = System.Drawing.SystemColors.ActiveCaptionText;
			this.GuestIdleColorBox.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.GuestIdleColorBox.Location = new System.Drawing.Point(225, 155);
			this.GuestIdleColorBox.Name = "GuestIdleColorBox";
			this.GuestIdleColorBox.Size = new System.Drawing.Size(64, 23);
			this.GuestIdleColorBox.TabIndex = 31;
			this.GuestIdleColorBox.TabStop = false;
			this.GuestIdleColorBox.Click += new System.EventHandler(this.ChatBackColorBox_Click);
			// 
			// GuestActiveColorBox
			// 
			this.GuestActiveColorBox.BackColor = System.Drawing.SystemColors.ActiveCaptionText;
			this.GuestActiveColorBox.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.GuestActiveColorBox.Location = new System.Drawing.Point(150, 155);
			this.GuestActiveColorBox.Name = "GuestActiveColorBox";
			this.GuestActiveColorBox.Size = new System.Drawing.Size(64, 23);
			this.GuestActiveColorBox.TabIndex = 30;
			this.GuestActiveColorBox.TabStop = false;
			this.GuestActiveColorBox.Click += new System.EventHandler(this.ChatBackColorBox_Click);
			// 
			// CanKickIdleBox
			// 
			this.CanKickIdleBox.BackColor = System.Drawing.SystemColors.ActiveCaptionText;
			this.CanKickIdleBox.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.CanKickIdleBox.Location = new System.Drawing.Point(225, 127);
			this.CanKickIdleBox.Name = "CanKickIdleBox";
			this.CanKickIdleBox.Size = new System.Drawing.Size(64, 23);
			this.CanKickIdleBox.TabIndex = 29;
			this.CanKickIdleBox.TabStop = false;
			this.CanKickIdleBox.Click += new System.EventHandler(this.ChatBackColorBox_Click);
			// 
			// CanKickActiveColorBox
			// 
			this.CanKickActiveColorBox.BackColor = System.Drawing.SystemColors.ActiveCaptionText;
			this.CanKickActiveColorBox.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.CanKickActiveColorBox.Location = new System.Drawing.Point(150, 127);
			this.CanKickActiveColorBox.Name = "CanKickActiveColorBox";
			this.CanKickActiveColorBox.Size = new System.Drawing.Size(64, 23);
			this.CanKickActiveColorBox.TabIndex = 28;
			this.CanKickActiveColorBox.TabStop = false;
			this.CanKickActiveColorBox.Click += new System.EventHandler(this.ChatBackColorBox_Click);
			// 
			// AdminIdleColorBox
			// 
			this.AdminIdleColorBox.BackColor = System.Drawing.SystemColors.ActiveCaptionText;
			this.AdminIdleColorBox.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.AdminIdleColorBox.Location = new System.Drawing.Point(225, 100);
			this.AdminIdleColorBox.Name = "AdminIdleColorBox";
			this.AdminIdleColorBox.Size = new System.Drawing.Size(64, 23);
			this.AdminIdleColorBox.TabIndex = 27;
			this.AdminIdleColorBox.TabStop = false;
			this.AdminIdleColorBox.Click += new System.EventHandler(this.ChatBackColorBox_Click);
			// 
			// AdminActiveColorBox
			// 
			this.AdminActiveColorBox.BackColor = System.Drawing.SystemColors.ActiveCaptionText;
			this.AdminActiveColorBox.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.AdminActiveColorBox.Location = new System.Drawing.Point(150, 100);
			this.AdminActiveColorBox.Name = "AdminActiveColorBox";
			this.AdminActiveColorBox.Size = new System.Drawing.Size(64, 23);
			this.AdminActiveColorBox.TabIndex = 26;
			this.AdminActiveColorBox.TabStop = false;
			this.AdminActiveColorBox.Click += new System.EventHandler(this.ChatBackColorBox_Click);
			// 
			// label2
			// 
			this.label2.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.label2.Location = new System.Drawing.Point(164, 57);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(48, 14);
			this.label2.TabIndex = 25;
			this.label2.Text = "背景色";
			// 
			// UserListBackColorBox
			// 
			this.UserListBackColorBox.BackColor = System.Drawing.SystemColors.ActiveCaptionText;
			this.UserListBackColorBox.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.UserListBackColorBox.Location = new System.Drawing.Point(224, 53);
			this.UserListBackColorBox.Name = "UserListBackColorBox";
			this.UserListBackColorBox.Size = new System.Drawing.Size(64, 23);
			this.UserListBackColorBox.TabIndex = 13;
			this.UserListBackColorBox.TabStop = false;
			this.UserListBackColorBox.Click += new System.EventHandler(this.ChatBackColorBox_Click);
			this.UserListBackColorBox.BackColorChanged += new System.EventHandler(this.OnPropertyChanged);
			// 
			// UserListFontBtn
			// 
			this.UserListFontBtn.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.UserListFontBtn.Location = new System.Drawing.Point(288, 14);
			this.UserListFontBtn.Name = "UserListFontBtn";
			this.UserListFontBtn.TabIndex = 5;
			this.UserListFontBtn.Text = "フォント選択";
			this.UserListFontBtn.Click += new System.EventHandler(this.FontBtn_Click);
			// 
			// UserListFontLabel
			// 
			this.UserListFontLabel.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.UserListFontLabel.Location = new System.Drawing.Point(17, 20);
			this.UserListFontLabel.Name = "UserListFontLabel";
			this.UserListFontLabel.Size = new System.Drawing.Size(264, 11);
			this.UserListFontLabel.TabIndex = 24;
			this.UserListFontLabel.TextChanged += new System.EventHandler(this.OnPropertyChanged);
			// 
			// groupBox12
			// 
			this.groupBox12.Controls.AddRange(new System.Windows.Forms.Control[] {
																					 this.label30,
																					 this.TNewsQouteColorBox,
																					 this.label21,
																					 this.label4,
																					 this.NewsFontBtn,
																					 this.NewsFontColorBox,
																					 this.NewsBackColorBox,
																					 this.NewsFontLabel});
			this.groupBox12.Location = new System.Drawing.Point(12, 400);
			this.groupBox12.Name = "groupBox12";
			this.groupBox12.Size = new System.Drawing.Size(370, 116);
			this.groupBox12.TabIndex = 39;
			this.groupBox12.TabStop = false;
			this.groupBox12.Text = "ニュース関係";
			// 
			// label30
			// 
			this.label30.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.label30.Location = new System.Drawing.Point(84, 90);
			this.label30.Name = "label30";
			this.label30.Size = new System.Drawing.Size(128, 14);
			this.label30.TabIndex = 34;
			this.label30.Text = "スレッド式ニュース引用色";
			// 
			// TNewsQouteColorBox
			// 
			this.TNewsQouteColorBox.BackColor = System.Drawing.SystemColors.ActiveCaptionText;
			this.TNewsQouteColorBox.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.TNewsQouteColorBox.Location = new System.Drawing.Point(219, 86);
			this.TNewsQouteColorBox.Name = "TNewsQouteColorBox";
			this.TNewsQouteColorBox.Size = new System.Drawing.Size(64, 23);
			this.TNewsQouteColorBox.TabIndex = 33;
			this.TNewsQouteColorBox.TabStop = false;
			this.TNewsQouteColorBox.Click += new System.EventHandler(this.ChatBackColorBox_Click);
			// 
			// label21
			// 
			this.label21.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.label21.Location = new System.Drawing.Point(164, 62);
			this.label21.Name = "label21";
			this.label21.Size = new System.Drawing.Size(48, 14);
			this.label21.TabIndex = 32;
			this.label21.Text = "背景色";
			// 
			// label4
			// 
			this.label4.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.label4.Location = new System.Drawing.Point(9, 62);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(47, 14);
			this.label4.TabIndex = 31;
			this.label4.Text = "文字色";
			// 
			// NewsFontBtn
			// 
			this.NewsFontBtn.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.NewsFontBtn.Location = new System.Drawing.Point(288, 19);
			this.NewsFontBtn.Name = "NewsFontBtn";
			this.NewsFontBtn.TabIndex = 6;
			this.NewsFontBtn.Text = "フォント選択";
			this.NewsFontBtn.Click += new System.EventHandler(this.FontBtn_Click);
			// 
			// NewsFontColorBox
			// 
			this.NewsFontColorBox.BackColor = System.Drawing.SystemColors.ActiveCaptionText;
			this.NewsFontColorBox.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.NewsFontColorBox.Location = new System.Drawing.Point(67, 58);
			this.NewsFontColorBox.Name = "NewsFontColorBox";
			this.NewsFontColorBox.Size = new System.Drawing.Size(64, 23);
			this.NewsFontColorBox.TabIndex = 28;
			this.NewsFontColorBox.TabStop = false;
			this.NewsFontColorBox.Click += new System.EventHandler(this.ChatBackColorBox_Click);
			// 
			// NewsBackColorBox
			// 
			this.NewsBackColorBox.BackColor = System.Drawing.SystemColors.ActiveCaptionText;
			this.NewsBackColorBox.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.NewsBackColorBox.Location = new System.Drawing.Point(219, 58);
			this.NewsBackColorBox.Name = "NewsBackColorBox";
			this.NewsBackColorBox.Size = new System.Drawing.Size(64, 23);
			this.NewsBackColorBox.TabIndex = 29;
			this.NewsBackColorBox.TabStop = false;
			this.NewsBackColorBox.Click += new System.EventHandler(this.ChatBackColorBox_Click);
			// 
			// NewsFontLabel
			// 
			this.NewsFontLabel.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.NewsFontLabel.Location = new System.Drawing.Point(17, 25);
			this.NewsFontLabel.Name = "NewsFontLabel";
			this.NewsFontLabel.Size = new System.Drawing.Size(264, 11);
			this.NewsFontLabel.TabIndex = 30;
			// 
			// groupBox7
			// 
			this.groupBox7.Controls.AddRange(new System.Windows.Forms.Control[] {
																					this.label7,
																					this.label6,
																					this.ChatFontColorBox,
																					this.ChatBackColorBox,
																					this.ChatFontBtn,
																					this.ChatFontLabel});
			this.groupBox7.Location = new System.Drawing.Point(12, 6);
			this.groupBox7.Name = "groupBox7";
			this.groupBox7.Size = new System.Drawing.Size(370, 100);
			this.groupBox7.TabIndex = 37;
			this.groupBox7.TabStop = false;
			this.groupBox7.Text = "チャットウィンドウ";
			// 
			// label7
			// 
			this.label7.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.label7.Location = new System.Drawing.Point(164, 64);
			this.label7.Name = "label7";
			this.label7.Size = new System.Drawing.Size(48, 14);
			this.label7.TabIndex = 17;
			this.label7.Text = "背景色";
			// 
			// label6
			// 
			this.label6.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.label6.Location = new System.Drawing.Point(9, 64);
			this.label6.Name = "label6";
			this.label6.Size = new System.Drawing.Size(47, 14);
			this.label6.TabIndex = 16;
			this.label6.Text = "文字色";
			// 
			// ChatFontColorBox
			// 
			this.ChatFontColorBox.BackColor = System.Drawing.SystemColors.ActiveCaptionText;
			this.ChatFontColorBox.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.ChatFontColorBox.Location = new System.Drawing.Point(67, 56);
			this.ChatFontColorBox.Name = "ChatFontColorBox";
			this.ChatFontColorBox.Size = new System.Drawing.Size(64, 23);
			this.ChatFontColorBox.TabIndex = 8;
			this.ChatFontColorBox.TabStop = false;
			this.ChatFontColorBox.Click += new System.EventHandler(this.ChatBackColorBox_Click);
			this.ChatFontColorBox.BackColorChanged += new System.EventHandler(this.OnPropertyChanged);
			// 
			// ChatBackColorBox
			// 
			this.ChatBackColorBox.BackColor = System.Drawing.SystemColors.ActiveCaptionText;
			this.ChatBackColorBox.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.ChatBackColorBox.Location = new System.Drawing.Point(219, 56);
			this.ChatBackColorBox.Name = "ChatBackColorBox";
			this.ChatBackColorBox.Size = new System.Drawing.Size(64, 23);
			this.ChatBackColorBox.TabIndex = 12;
			this.ChatBackColorBox.TabStop = false;
			this.ChatBackColorBox.Click += new System.EventHandler(this.ChatBackColorBox_Click);
			this.ChatBackColorBox.BackColorChanged += new System.EventHandler(this.OnPropertyChanged);
			// 
			// ChatFontBtn
			// 
			this.ChatFontBtn.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.ChatFontBtn.Location = new System.Drawing.Point(288, 16);
			this.ChatFontBtn.Name = "ChatFontBtn";
			this.ChatFontBtn.TabIndex = 4;
			this.ChatFontBtn.Text = "フォント選択";
			this.ChatFontBtn.Click += new System.EventHandler(this.FontBtn_Click);
			// 
			// ChatFontLabel
			// 
			this.ChatFontLabel.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.ChatFontLabel.Location = new System.Drawing.Point(17, 22);
			this.ChatFontLabel.Name = "ChatFontLabel";
			this.ChatFontLabel.Size = new System.Drawing.Size(264, 11);
			this.ChatFontLabel.TabIndex = 23;
			this.ChatFontLabel.TextChanged += new System.EventHandler(this.OnPropertyChanged);
			// 
			// tabPage4
			// 
			this.tabPage4.Controls.AddRange(new System.Windows.Forms.Control[] {
																				   this.LogFolderBox,
																				   this.label36,
																				   this.LogFolderBtn,
																				   this.DownFolderBtn,
																				   this.FavoriteFolderBox,
																				   this.DownFolderBox,
																				   this.label9,
																				   this.BookmarkFolderBtn,
																				   this.label8});
			this.tabPage4.Location = new System.Drawing.Point(4, 21);
			this.tabPage4.Name = "tabPage4";
			this.tabPage4.Size = new System.Drawing.Size(445, 327);
			this.tabPage4.TabIndex = 3;
			this.tabPage4.Text = "フォルダ";
			// 
			// LogFolderBox
			// 
			this.LogFolderBox.Location = new System.Drawing.Point(127, 103);
			this.LogFolderBox.Name = "LogFolderBox";
			this.LogFolderBox.Size = new System.Drawing.Size(172, 19);
			this.LogFolderBox.TabIndex = 23;
			this.LogFolderBox.Text = "";
			// 
			// label36
			// 
			this.label36.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.label36.Location = new System.Drawing.Point(10, 108);
			this.label36.Name = "label36";
			this.label36.Size = new System.Drawing.Size(101, 16);
			this.label36.TabIndex = 21;
			this.label36.Text = "ログ保存フォルダ";
			// 
			// LogFolderBtn
			// 
			this.LogFolderBtn.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.LogFolderBtn.Location = new System.Drawing.Point(307, 103);
			this.LogFolderBtn.Name = "LogFolderBtn";
			this.LogFolderBtn.Size = new System.Drawing.Size(62, 23);
			this.LogFolderBtn.TabIndex = 22;
			this.LogFolderBtn.Text = "選択";
			this.LogFolderBtn.Click += new System.EventHandler(this.FolderBtn_Click);
			// 
			// DownFolderBtn
			// 
			this.DownFolderBtn.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.DownFolderBtn.Location = new System.Drawing.Point(306, 34);
			this.DownFolderBtn.Name = "DownFolderBtn";
			this.DownFolderBtn.Size = new System.Drawing.Size(62, 23);
			this.DownFolderBtn.TabIndex = 17;
			this.DownFolderBtn.Text = "選択";
			this.DownFolderBtn.Click += new System.EventHandler(this.FolderBtn_Click);
			// 
			// FavoriteFolderBox
			// 
			this.FavoriteFolderBox.Location = new System.Drawing.Point(126, 69);
			this.FavoriteFolderBox.Name = "FavoriteFolderBox";
			this.FavoriteFolderBox.Size = new System.Drawing.Size(172, 19);
			this.FavoriteFolderBox.TabIndex = 20;
			this.FavoriteFolderBox.Text = "";
			this.FavoriteFolderBox.TextChanged += new System.EventHandler(this.OnPropertyChanged);
			// 
			// DownFolderBox
			// 
			this.DownFolderBox.Location = new System.Drawing.Point(126, 34);
			this.DownFolderBox.Name = "DownFolderBox";
			this.DownFolderBox.Size = new System.Drawing.Size(172, 19);
			this.DownFolderBox.TabIndex = 18;
			this.DownFolderBox.Text = "";
			this.DownFolderBox.TextChanged += new System.EventHandler(this.OnPropertyChanged);
			// 
			// label9
			// 
			this.label9.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.label9.Location = new System.Drawing.Point(9, 74);
			this.label9.Name = "label9";
			this.label9.Size = new System.Drawing.Size(101, 16);
			this.label9.TabIndex = 2;
			this.label9.Text = "お気に入りフォルダ";
			// 
			// BookmarkFolderBtn
			// 
			this.BookmarkFolderBtn.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.BookmarkFolderBtn.Location = new System.Drawing.Point(306, 69);
			this.BookmarkFolderBtn.Name = "BookmarkFolderBtn";
			this.BookmarkFolderBtn.Size = new System.Drawing.Size(62, 23);
			this.BookmarkFolderBtn.TabIndex = 19;
			this.BookmarkFolderBtn.Text = "選択";
			this.BookmarkFolderBtn.Click += new System.EventHandler(this.FolderBtn_Click);
			// 
			// label8
			// 
			this.label8.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.label8.Location = new System.Drawing.Point(9, 38);
			this.label8.Name = "label8";
			this.label8.Size = new System.Drawing.Size(100, 16);
			this.label8.TabIndex = 0;
			this.label8.Text = "ダウンロードフォルダ";
			// 
			// tabPage5
			// 
			this.tabPage5.Controls.AddRange(new System.Windows.Forms.Control[] {
																				   this.groupBox10,
																				   this.groupBox9,
																				   this.groupBox5});
			this.tabPage5.Location = new System.Drawing.Point(4, 21);
			this.tabPage5.Name = "tabPage5";
			this.tabPage5.Size = new System.Drawing.Size(445, 327);
			this.tabPage5.TabIndex = 4;
			this.tabPage5.Text = "転送";
			// 
			// groupBox10
			// 
			this.groupBox10.Controls.AddRange(new System.Windows.Forms.Control[] {
																					 this.AutoResumeCheck,
																					 this.FileListSaveCheck,
																					 this.FileListDeleteCheck,
																					 this.AutoStartCheck,
																					 this.LoginRetryBox,
																					 this.LoginRetryCheck,
																					 this.RetrySpeedCheck,
																					 this.label14,
																					 this.RetrySpeedBox,
																					 this.label15});
			this.groupBox10.Location = new System.Drawing.Point(5, 196);
			this.groupBox10.Name = "groupBox10";
			this.groupBox10.Size = new System.Drawing.Size(432, 124);
			this.groupBox10.TabIndex = 21;
			this.groupBox10.TabStop = false;
			this.groupBox10.Text = "自動処理";
			// 
			// AutoResumeCheck
			// 
			this.AutoResumeCheck.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.AutoResumeCheck.Location = new System.Drawing.Point(12, 55);
			this.AutoResumeCheck.Name = "AutoResumeCheck";
			this.AutoResumeCheck.Size = new System.Drawing.Size(207, 24);
			this.AutoResumeCheck.TabIndex = 37;
			this.AutoResumeCheck.Text = "常にレジュームする";
			// 
			// FileListSaveCheck
			// 
			this.FileListSaveCheck.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.FileListSaveCheck.Location = new System.Drawing.Point(12, 99);
			this.FileListSaveCheck.Name = "FileListSaveCheck";
			this.FileListSaveCheck.Size = new System.Drawing.Size(372, 17);
			this.FileListSaveCheck.TabIndex = 41;
			this.FileListSaveCheck.Text = "接続切断時に転送リストを保存し、再ログイン後転送リストを復元する。";
			// 
			// FileListDeleteCheck
			// 
			this.FileListDeleteCheck.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.FileListDeleteCheck.Location = new System.Drawing.Point(12, 38);
			this.FileListDeleteCheck.Name = "FileListDeleteCheck";
			this.FileListDeleteCheck.Size = new System.Drawing.Size(175, 17);
			this.FileListDeleteCheck.TabIndex = 36;
			this.FileListDeleteCheck.Text = "転送終了時にリストから削除";
			// 
			// AutoStartCheck
			// 
			this.AutoStartCheck.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.AutoStartCheck.Location = new System.Drawing.Point(12, 14);
			this.AutoStartCheck.Name = "AutoStartCheck";
			this.AutoStartCheck.Size = new System.Drawing.Size(154, 24);
			this.AutoStartCheck.TabIndex = 35;
			this.AutoStartCheck.Text = "リストに追加したら即実行";
			this.AutoStartCheck.CheckedChanged += new System.EventHandler(this.OnPropertyChanged);
			// 
			// LoginRetryBox
			// 
			this.LoginRetryBox.Location = new System.Drawing.Point(298, 76);
			this.LoginRetryBox.Name = "LoginRetryBox";
			this.LoginRetryBox.Size = new System.Drawing.Size(32, 19);
			this.LoginRetryBox.TabIndex = 40;
			this.LoginRetryBox.Text = "";
			this.LoginRetryBox.TextChanged += new System.EventHandler(this.OnPropertyChanged);
			// 
			// LoginRetryCheck
			// 
			this.LoginRetryCheck.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.LoginRetryCheck.Location = new System.Drawing.Point(255, 94);
			this.LoginRetryCheck.Name = "LoginRetryCheck";
			this.LoginRetryCheck.Size = new System.Drawing.Size(283, 24);
			this.LoginRetryCheck.TabIndex = 39;
			this.LoginRetryCheck.Text = "サーバーに切断されたら自動的にログインしてやり直す";
			this.LoginRetryCheck.Visible = false;
			this.LoginRetryCheck.CheckedChanged += new System.EventHandler(this.OnPropertyChanged);
			// 
			// RetrySpeedCheck
			// 
			this.RetrySpeedCheck.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.RetrySpeedCheck.Location = new System.Drawing.Point(12, 74);
			this.RetrySpeedCheck.Name = "RetrySpeedCheck";
			this.RetrySpeedCheck.Size = new System.Drawing.Size(194, 24);
			this.RetrySpeedCheck.TabIndex = 38;
			this.RetrySpeedCheck.Text = "無通信状態が続いた時、リトライする";
			this.RetrySpeedCheck.CheckedChanged += new System.EventHandler(this.OnPropertyChanged);
			// 
			// label14
			// 
			this.label14.Location = new System.Drawing.Point(259, 81);
			this.label14.Name = "label14";
			this.label14.Size = new System.Drawing.Size(32, 18);
			this.label14.TabIndex = 15;
			this.label14.Text = "秒間";
			// 
			// RetrySpeedBox
			// 
			this.RetrySpeedBox.Location = new System.Drawing.Point(222, 76);
			this.RetrySpeedBox.Name = "RetrySpeedBox";
			this.RetrySpeedBox.Size = new System.Drawing.Size(32, 19);
			this.RetrySpeedBox.TabIndex = 39;
			this.RetrySpeedBox.Text = "";
			this.RetrySpeedBox.TextChanged += new System.EventHandler(this.OnPropertyChanged);
			// 
			// label15
			// 
			this.label15.Location = new System.Drawing.Point(341, 81);
			this.label15.Name = "label15";
			this.label15.Size = new System.Drawing.Size(37, 14);
			this.label15.TabIndex = 19;
			this.label15.Text = "回まで";
			// 
			// groupBox9
			// 
			this.groupBox9.Controls.AddRange(new System.Windows.Forms.Control[] {
																					this.label12,
																					this.DownSpeedCheck,
																					this.UPSpeedBox,
																					this.UpSpeedCheck,
																					this.DownSpeedBox,
																					this.label13});
			this.groupBox9.Location = new System.Drawing.Point(5, 127);
			this.groupBox9.Name = "groupBox9";
			this.groupBox9.Size = new System.Drawing.Size(432, 64);
			this.groupBox9.TabIndex = 20;
			this.groupBox9.TabStop = false;
			this.groupBox9.Text = "制限";
			// 
			// label12
			// 
			this.label12.Location = new System.Drawing.Point(260, 20);
			this.label12.Name = "label12";
			this.label12.Size = new System.Drawing.Size(22, 14);
			this.label12.TabIndex = 13;
			this.label12.Text = "KB";
			// 
			// DownSpeedCheck
			// 
			this.DownSpeedCheck.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.DownSpeedCheck.Location = new System.Drawing.Point(13, 16);
			this.DownSpeedCheck.Name = "DownSpeedCheck";
			this.DownSpeedCheck.Size = new System.Drawing.Size(134, 24);
			this.DownSpeedCheck.TabIndex = 31;
			this.DownSpeedCheck.Text = "ダウンロード速度制限";
			this.DownSpeedCheck.CheckedChanged += new System.EventHandler(this.OnPropertyChanged);
			// 
			// UPSpeedBox
			// 
			this.UPSpeedBox.Location = new System.Drawing.Point(221, 38);
			this.UPSpeedBox.Name = "UPSpeedBox";
			this.UPSpeedBox.Size = new System.Drawing.Size(32, 19);
			this.UPSpeedBox.TabIndex = 34;
			this.UPSpeedBox.Text = "";
			this.UPSpeedBox.TextChanged += new System.EventHandler(this.OnPropertyChanged);
			// 
			// UpSpeedCheck
			// 
			this.UpSpeedCheck.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.UpSpeedCheck.Location = new System.Drawing.Point(13, 36);
			this.UpSpeedCheck.Name = "UpSpeedCheck";
			this.UpSpeedCheck.Size = new System.Drawing.Size(135, 24);
			this.UpSpeedCheck.TabIndex = 33;
			this.UpSpeedCheck.Text = "アップロード速度制限";
			this.UpSpeedCheck.CheckedChanged += new System.EventHandler(this.OnPropertyChanged);
			// 
			// DownSpeedBox
			// 
			this.DownSpeedBox.Location = new System.Drawing.Point(221, 17);
			this.DownSpeedBox.Name = "DownSpeedBox";
			this.DownSpeedBox.Size = new System.Drawing.Size(32, 19);
			this.DownSpeedBox.TabIndex = 32;
			this.DownSpeedBox.Text = "";
			this.DownSpeedBox.TextChanged += new System.EventHandler(this.OnPropertyChanged);
			// 
			// label13
			// 
			this.label13.Location = new System.Drawing.Point(261, 39);
			this.label13.Name = "label13";
			this.label13.Size = new System.Drawing.Size(22, 13);
			this.label13.TabIndex = 14;
			this.label13.Text = "KB";
			// 
			// groupBox5
			// 
			this.groupBox5.Controls.AddRange(new System.Windows.Forms.Control[] {
																					this.DownQuantityCheck,
																					this.QueCheckBox,
																					this.UPQuantityCheck,
																					this.ParallelQueCheck,
																					this.DownQuantityBox,
																					this.UPQuantityBox});
			this.groupBox5.Location = new System.Drawing.Point(7, 6);
			this.groupBox5.Name = "groupBox5";
			this.groupBox5.Size = new System.Drawing.Size(432, 116);
			this.groupBox5.TabIndex = 17;
			this.groupBox5.TabStop = false;
			this.groupBox5.Text = "キュー";
			// 
			// DownQuantityCheck
			// 
			this.DownQuantityCheck.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.DownQuantityCheck.Location = new System.Drawing.Point(12, 61);
			this.DownQuantityCheck.Name = "DownQuantityCheck";
			this.DownQuantityCheck.Size = new System.Drawing.Size(180, 24);
			this.DownQuantityCheck.TabIndex = 27;
			this.DownQuantityCheck.Text = "同時にダウンロードするファイル数";
			this.DownQuantityCheck.CheckedChanged += new System.EventHandler(this.OnPropertyChanged);
			// 
			// QueCheckBox
			// 
			this.QueCheckBox.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.QueCheckBox.Location = new System.Drawing.Point(13, 15);
			this.QueCheckBox.Name = "QueCheckBox";
			this.QueCheckBox.Size = new System.Drawing.Size(173, 24);
			this.QueCheckBox.TabIndex = 25;
			this.QueCheckBox.Text = "キュー（ファイル転送を１つずつ）";
			this.QueCheckBox.CheckedChanged += new System.EventHandler(this.OnPropertyChanged);
			// 
			// UPQuantityCheck
			// 
			this.UPQuantityCheck.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.UPQuantityCheck.Location = new System.Drawing.Point(12, 87);
			this.UPQuantityCheck.Name = "UPQuantityCheck";
			this.UPQuantityCheck.Size = new System.Drawing.Size(180, 24);
			this.UPQuantityCheck.TabIndex = 29;
			this.UPQuantityCheck.Text = "同時にアップロードするファイル数";
			this.UPQuantityCheck.CheckedChanged += new System.EventHandler(this.OnPropertyChanged);
			// 
			// ParallelQueCheck
			// 
			this.ParallelQueCheck.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.ParallelQueCheck.Location = new System.Drawing.Point(13, 38);
			this.ParallelQueCheck.Name = "ParallelQueCheck";
			this.ParallelQueCheck.Size = new System.Drawing.Size(243, 24);
			this.ParallelQueCheck.TabIndex = 26;
			this.ParallelQueCheck.Text = "パラレルキュー（アップ、ダウンを別々にキュー）";
			this.ParallelQueCheck.CheckedChanged += new System.EventHandler(this.OnPropertyChanged);
			// 
			// DownQuantityBox
			// 
			this.DownQuantityBox.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.DownQuantityBox.Location = new System.Drawing.Point(217, 64);
			this.DownQuantityBox.Name = "DownQuantityBox";
			this.DownQuantityBox.Size = new System.Drawing.Size(32, 19);
			this.DownQuantityBox.TabIndex = 28;
			this.DownQuantityBox.Text = "";
			this.DownQuantityBox.TextChanged += new System.EventHandler(this.OnPropertyChanged);
			// 
			// UPQuantityBox
			// 
			this.UPQuantityBox.Location = new System.Drawing.Point(217, 89);
			this.UPQuantityBox.Name = "UPQuantityBox";
			this.UPQuantityBox.Size = new System.Drawing.Size(32, 19);
			this.UPQuantityBox.TabIndex = 30;
			this.UPQuantityBox.Text = "";
			this.UPQuantityBox.TextChanged += new System.EventHandler(this.OnPropertyChanged);
			// 
			// tabPage6
			// 
			this.tabPage6.Controls.AddRange(new System.Windows.Forms.Control[] {
																				   this.tabControl3});
			this.tabPage6.Location = new System.Drawing.Point(4, 21);
			this.tabPage6.Name = "tabPage6";
			this.tabPage6.Size = new System.Drawing.Size(445, 327);
			this.tabPage6.TabIndex = 5;
			this.tabPage6.Text = "通知";
			// 
			// tabControl3
			// 
			this.tabControl3.Controls.AddRange(new System.Windows.Forms.Control[] {
																					  this.tabPage12,
																					  this.tabPage9,
																					  this.tabPage13,
																					  this.tabPage8});
			this.tabControl3.Dock = System.Windows.Forms.DockStyle.Fill;
			this.tabControl3.ItemSize = new System.Drawing.Size(42, 17);
			this.tabControl3.Name = "tabControl3";
			this.tabControl3.SelectedIndex = 0;
			this.tabControl3.Size = new System.Drawing.Size(445, 327);
			this.tabControl3.TabIndex = 51;
			// 
			// tabPage12
			// 
			this.tabPage12.Controls.AddRange(new System.Windows.Forms.Control[] {
																					this.NewsPostSoundCheck,
																					this.PMSoundCheck,
																					this.LoginSoundCheck,
																					this.ChatSoundCheck,
																					this.OnLoginSoundCheck,
																					this.TransferCompSoundCheck,
																					this.PlaySoundCheck,
																					this.LogOutSoundCheck,
																					this.PCInviteSoundCheck});
			this.tabPage12.Location = new System.Drawing.Point(4, 21);
			this.tabPage12.Name = "tabPage12";
			this.tabPage12.Size = new System.Drawing.Size(437, 302);
			this.tabPage12.TabIndex = 0;
			this.tabPage12.Text = "音";
			// 
			// NewsPostSoundCheck
			// 
			this.NewsPostSoundCheck.Enabled = false;
			this.NewsPostSoundCheck.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.NewsPostSoundCheck.Location = new System.Drawing.Point(24, 176);
			this.NewsPostSoundCheck.Name = "NewsPostSoundCheck";
			this.NewsPostSoundCheck.Size = new System.Drawing.Size(192, 24);
			this.NewsPostSoundCheck.TabIndex = 49;
			this.NewsPostSoundCheck.Text = "ニュースが投稿された時";
			// 
			// PMSoundCheck
			// 
			this.PMSoundCheck.Enabled = false;
			this.PMSoundCheck.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.PMSoundCheck.Location = new System.Drawing.Point(24, 104);
			this.PMSoundCheck.Name = "PMSoundCheck";
			this.PMSoundCheck.Size = new System.Drawing.Size(200, 24);
			this.PMSoundCheck.TabIndex = 46;
			this.PMSoundCheck.Text = "メッセージが到着した時";
			// 
			// LoginSoundCheck
			// 
			this.LoginSoundCheck.Enabled = false;
			this.LoginSoundCheck.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.LoginSoundCheck.Location = new System.Drawing.Point(24, 128);
			this.LoginSoundCheck.Name = "LoginSoundCheck";
			this.LoginSoundCheck.Size = new System.Drawing.Size(200, 24);
			this.LoginSoundCheck.TabIndex = 47;
			this.LoginSoundCheck.Text = "ユーザーがログインした時";
			// 
			// ChatSoundCheck
			// 
			this.ChatSoundCheck.Enabled = false;
			this.ChatSoundCheck.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.ChatSoundCheck.Location = new System.Drawing.Point(24, 56);
			this.ChatSoundCheck.Name = "ChatSoundCheck";
			this.ChatSoundCheck.Size = new System.Drawing.Size(192, 24);
			this.ChatSoundCheck.TabIndex = 44;
			this.ChatSoundCheck.Text = "チャット";
			// 
			// OnLoginSoundCheck
			// 
			this.OnLoginSoundCheck.Enabled = false;
			this.OnLoginSoundCheck.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.OnLoginSoundCheck.Location = new System.Drawing.Point(24, 32);
			this.OnLoginSoundCheck.Name = "OnLoginSoundCheck";
			this.OnLoginSoundCheck.Size = new System.Drawing.Size(192, 24);
			this.OnLoginSoundCheck.TabIndex = 43;
			this.OnLoginSoundCheck.Text = "ログイン成功時";
			// 
			// TransferCompSoundCheck
			// 
			this.TransferCompSoundCheck.Enabled = false;
			this.TransferCompSoundCheck.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.TransferCompSoundCheck.Location = new System.Drawing.Point(24, 80);
			this.TransferCompSoundCheck.Name = "TransferCompSoundCheck";
			this.TransferCompSoundCheck.Size = new System.Drawing.Size(192, 24);
			this.TransferCompSoundCheck.TabIndex = 45;
			this.TransferCompSoundCheck.Text = "ファイル転送が終了した時";
			// 
			// PlaySoundCheck
			// 
			this.PlaySoundCheck.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.PlaySoundCheck.Location = new System.Drawing.Point(8, 8);
			this.PlaySoundCheck.Name = "PlaySoundCheck";
			this.PlaySoundCheck.Size = new System.Drawing.Size(216, 24);
			this.PlaySoundCheck.TabIndex = 42;
			this.PlaySoundCheck.Text = "音を鳴らす:";
			this.PlaySoundCheck.CheckedChanged += new System.EventHandler(this.PlaySoundCheck_CheckedChanged);
			// 
			// LogOutSoundCheck
			// 
			this.LogOutSoundCheck.Enabled = false;
			this.LogOutSoundCheck.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.LogOutSoundCheck.Location = new System.Drawing.Point(24, 152);
			this.LogOutSoundCheck.Name = "LogOutSoundCheck";
			this.LogOutSoundCheck.Size = new System.Drawing.Size(192, 24);
			this.LogOutSoundCheck.TabIndex = 48;
			this.LogOutSoundCheck.Text = "ユーザーがログアウトした時";
			// 
			// PCInviteSoundCheck
			// 
			this.PCInviteSoundCheck.Enabled = false;
			this.PCInviteSoundCheck.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.PCInviteSoundCheck.Location = new System.Drawing.Point(24, 200);
			this.PCInviteSoundCheck.Name = "PCInviteSoundCheck";
			this.PCInviteSoundCheck.Size = new System.Drawing.Size(224, 24);
			this.PCInviteSoundCheck.TabIndex = 50;
			this.PCInviteSoundCheck.Text = "プライベートチャットの誘いがあった時";
			// 
			// tabPage9
			// 
			this.tabPage9.Location = new System.Drawing.Point(4, 21);
			this.tabPage9.Name = "tabPage9";
			this.tabPage9.Size = new System.Drawing.Size(437, 302);
			this.tabPage9.TabIndex = 3;
			this.tabPage9.Text = "キーワード";
			// 
			// tabPage13
			// 
			this.tabPage13.Controls.AddRange(new System.Windows.Forms.Control[] {
																					this.groupBox14,
																					this.OnChatFlashCheck,
																					this.OnUserLogOutCheck,
																					this.PCInviteFlashCheck,
																					this.OnMsgFlashCheck,
																					this.FlashBarCheck,
																					this.OnUserLoginFlashCheck,
																					this.OnNewsPostFlashCheck,
																					this.OnFileFlashCheck});
			this.tabPage13.Location = new System.Drawing.Point(4, 21);
			this.tabPage13.Name = "tabPage13";
			this.tabPage13.Size = new System.Drawing.Size(437, 302);
			this.tabPage13.TabIndex = 1;
			this.tabPage13.Text = "タスクバー点滅";
			// 
			// groupBox14
			// 
			this.groupBox14.Controls.AddRange(new System.Windows.Forms.Control[] {
																					 this.FlashTaskTimerCheck});
			this.groupBox14.Location = new System.Drawing.Point(8, 248);
			this.groupBox14.Name = "groupBox14";
			this.groupBox14.Size = new System.Drawing.Size(416, 48);
			this.groupBox14.TabIndex = 52;
			this.groupBox14.TabStop = false;
			this.groupBox14.Text = "点滅動作";
			// 
			// FlashTaskTimerCheck
			// 
			this.FlashTaskTimerCheck.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.FlashTaskTimerCheck.Location = new System.Drawing.Point(16, 21);
			this.FlashTaskTimerCheck.Name = "FlashTaskTimerCheck";
			this.FlashTaskTimerCheck.Size = new System.Drawing.Size(374, 18);
			this.FlashTaskTimerCheck.TabIndex = 51;
			this.FlashTaskTimerCheck.Text = "ウィンドウがアクティブになるまでタスクバーを点滅させる(NT4では使用不能)";
			// 
			// OnChatFlashCheck
			// 
			this.OnChatFlashCheck.Enabled = false;
			this.OnChatFlashCheck.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.OnChatFlashCheck.Location = new System.Drawing.Point(24, 32);
			this.OnChatFlashCheck.Name = "OnChatFlashCheck";
			this.OnChatFlashCheck.Size = new System.Drawing.Size(192, 24);
			this.OnChatFlashCheck.TabIndex = 44;
			this.OnChatFlashCheck.Text = "チャット";
			// 
			// OnUserLogOutCheck
			// 
			this.OnUserLogOutCheck.Enabled = false;
			this.OnUserLogOutCheck.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.OnUserLogOutCheck.Location = new System.Drawing.Point(24, 128);
			this.OnUserLogOutCheck.Name = "OnUserLogOutCheck";
			this.OnUserLogOutCheck.Size = new System.Drawing.Size(192, 24);
			this.OnUserLogOutCheck.TabIndex = 48;
			this.OnUserLogOutCheck.Text = "ユーザーがログアウトした時";
			// 
			// PCInviteFlashCheck
			// 
			this.PCInviteFlashCheck.Enabled = false;
			this.PCInviteFlashCheck.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.PCInviteFlashCheck.Location = new System.Drawing.Point(24, 176);
			this.PCInviteFlashCheck.Name = "PCInviteFlashCheck";
			this.PCInviteFlashCheck.Size = new System.Drawing.Size(224, 24);
			this.PCInviteFlashCheck.TabIndex = 50;
			this.PCInviteFlashCheck.Text = "プライベートチャットの誘いがあった時";
			// 
			// OnMsgFlashCheck
			// 
			this.OnMsgFlashCheck.Enabled = false;
			this.OnMsgFlashCheck.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.OnMsgFlashCheck.Location = new System.Drawing.Point(24, 80);
			this.OnMsgFlashCheck.Name = "OnMsgFlashCheck";
			this.OnMsgFlashCheck.Size = new System.Drawing.Size(200, 24);
			this.OnMsgFlashCheck.TabIndex = 46;
			this.OnMsgFlashCheck.Text = "メッセージが到着した時";
			// 
			// FlashBarCheck
			// 
			this.FlashBarCheck.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.FlashBarCheck.Location = new System.Drawing.Point(8, 8);
			this.FlashBarCheck.Name = "FlashBarCheck";
			this.FlashBarCheck.Size = new System.Drawing.Size(361, 24);
			this.FlashBarCheck.TabIndex = 42;
			this.FlashBarCheck.Text = "アクションがあった時にタスクバーを点滅させる。(バックグランド時のみ)";
			this.FlashBarCheck.CheckedChanged += new System.EventHandler(this.FlashBarCheck_CheckedChanged);
			// 
			// OnUserLoginFlashCheck
			// 
			this.OnUserLoginFlashCheck.Enabled = false;
			this.OnUserLoginFlashCheck.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.OnUserLoginFlashCheck.Location = new System.Drawing.Point(24, 104);
			this.OnUserLoginFlashCheck.Name = "OnUserLoginFlashCheck";
			this.OnUserLoginFlashCheck.Size = new System.Drawing.Size(200, 24);
			this.OnUserLoginFlashCheck.TabIndex = 47;
			this.OnUserLoginFlashCheck.Text = "ユーザーがログインした時";
			// 
			// OnNewsPostFlashCheck
			// 
			this.OnNewsPostFlashCheck.Enabled = false;
			this.OnNewsPostFlashCheck.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.OnNewsPostFlashCheck.Location = new System.Drawing.Point(24, 152);
			this.OnNewsPostFlashCheck.Name = "OnNewsPostFlashCheck";
			this.OnNewsPostFlashCheck.Size = new System.Drawing.Size(192, 24);
			this.OnNewsPostFlashCheck.TabIndex = 49;
			this.OnNewsPostFlashCheck.Text = "ニュースが投稿された時";
			// 
			// OnFileFlashCheck
			// 
			this.OnFileFlashCheck.Enabled = false;
			this.OnFileFlashCheck.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.OnFileFlashCheck.Location = new System.Drawing.Point(24, 56);
			this.OnFileFlashCheck.Name = "OnFileFlashCheck";
			this.OnFileFlashCheck.Size = new System.Drawing.Size(192, 24);
			this.OnFileFlashCheck.TabIndex = 45;
			this.OnFileFlashCheck.Text = "ファイル転送状況が変化した時";
			this.OnFileFlashCheck.Visible = false;
			// 
			// tabPage8
			// 
			this.tabPage8.Controls.AddRange(new System.Windows.Forms.Control[] {
																				   this.label31,
																				   this.checkTimeBox,
																				   this.newBelremexTimerCheck,
																				   this.newBelremexStartUpCheck});
			this.tabPage8.Location = new System.Drawing.Point(4, 21);
			this.tabPage8.Name = "tabPage8";
			this.tabPage8.Size = new System.Drawing.Size(437, 302);
			this.tabPage8.TabIndex = 2;
			this.tabPage8.Text = "更新チェック";
			// 
			// label31
			// 
			this.label31.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.label31.Location = new System.Drawing.Point(200, 64);
			this.label31.Name = "label31";
			this.label31.Size = new System.Drawing.Size(100, 24);
			this.label31.TabIndex = 46;
			this.label31.Text = "分毎にチェックする。";
			this.label31.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// checkTimeBox
			// 
			this.checkTimeBox.Location = new System.Drawing.Point(128, 64);
			this.checkTimeBox.Maximum = new System.Decimal(new int[] {
																		 999,
																		 0,
																		 0,
																		 0});
			this.checkTimeBox.Minimum = new System.Decimal(new int[] {
																		 1,
																		 0,
																		 0,
																		 0});
			this.checkTimeBox.Name = "checkTimeBox";
			this.checkTimeBox.Size = new System.Drawing.Size(72, 19);
			this.checkTimeBox.TabIndex = 45;
			this.checkTimeBox.Value = new System.Decimal(new int[] {
																	   60,
																	   0,
																	   0,
																	   0});
			// 
			// newBelremexTimerCheck
			// 
			this.newBelremexTimerCheck.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.newBelremexTimerCheck.Location = new System.Drawing.Point(8, 40);
			this.newBelremexTimerCheck.Name = "newBelremexTimerCheck";
			this.newBelremexTimerCheck.Size = new System.Drawing.Size(368, 24);
			this.newBelremexTimerCheck.TabIndex = 44;
			this.newBelremexTimerCheck.Text = "ORTAの更新を定期的にチェックする";
			// 
			// newBelremexStartUpCheck
			// 
			this.newBelremexStartUpCheck.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.newBelremexStartUpCheck.Location = new System.Drawing.Point(8, 8);
			this.newBelremexStartUpCheck.Name = "newBelremexStartUpCheck";
			this.newBelremexStartUpCheck.Size = new System.Drawing.Size(361, 24);
			this.newBelremexStartUpCheck.TabIndex = 43;
			this.newBelremexStartUpCheck.Text = "ORTAの更新を起動時にチェックする";
			// 
			// tabPage10
			// 
			this.tabPage10.Controls.AddRange(new System.Windows.Forms.Control[] {
																					this.tabControl2,
																					this.groupBox17});
			this.tabPage10.Location = new System.Drawing.Point(4, 21);
			this.tabPage10.Name = "tabPage10";
			this.tabPage10.Size = new System.Drawing.Size(445, 327);
			this.tabPage10.TabIndex = 6;
			this.tabPage10.Text = "その他";
			// 
			// tabControl2
			// 
			this.tabControl2.Controls.AddRange(new System.Windows.Forms.Control[] {
																					  this.tabPage20,
																					  this.tabPage21,
																					  this.tabPage22});
			this.tabControl2.Dock = System.Windows.Forms.DockStyle.Fill;
			this.tabControl2.Name = "tabControl2";
			this.tabControl2.SelectedIndex = 0;
			this.tabControl2.Size = new System.Drawing.Size(445, 327);
			this.tabControl2.TabIndex = 4;
			// 
			// tabPage20
			// 
			this.tabPage20.Controls.AddRange(new System.Windows.Forms.Control[] {
																					this.LogOutDialogCheck,
																					this.FileOverrideCheck,
																					this.KickBANDialogCheck});
			this.tabPage20.Location = new System.Drawing.Point(4, 21);
			this.tabPage20.Name = "tabPage20";
			this.tabPage20.Size = new System.Drawing.Size(437, 302);
			this.tabPage20.TabIndex = 0;
			this.tabPage20.Text = "ダイアログ表示";
			// 
			// LogOutDialogCheck
			// 
			this.LogOutDialogCheck.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.LogOutDialogCheck.Location = new System.Drawing.Point(14, 8);
			this.LogOutDialogCheck.Name = "LogOutDialogCheck";
			this.LogOutDialogCheck.Size = new System.Drawing.Size(412, 15);
			this.LogOutDialogCheck.TabIndex = 54;
			this.LogOutDialogCheck.Text = "ログアウトする前に確認ダイアログを表示";
			// 
			// FileOverrideCheck
			// 
			this.FileOverrideCheck.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.FileOverrideCheck.Location = new System.Drawing.Point(14, 26);
			this.FileOverrideCheck.Name = "FileOverrideCheck";
			this.FileOverrideCheck.Size = new System.Drawing.Size(413, 18);
			this.FileOverrideCheck.TabIndex = 55;
			this.FileOverrideCheck.Text = "同名のファイルをダウンロードする時確認ダイアログを表示";
			// 
			// KickBANDialogCheck
			// 
			this.KickBANDialogCheck.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.KickBANDialogCheck.Location = new System.Drawing.Point(14, 47);
			this.KickBANDialogCheck.Name = "KickBANDialogCheck";
			this.KickBANDialogCheck.Size = new System.Drawing.Size(304, 17);
			this.KickBANDialogCheck.TabIndex = 56;
			this.KickBANDialogCheck.Text = "ユーザーをキック、BANする前に確認ダイアログを表示";
			// 
			// tabPage21
			// 
			this.tabPage21.Controls.AddRange(new System.Windows.Forms.Control[] {
																					this.groupBox15,
																					this.AutoReloadCheck,
																					this.AutoReConnectCheck,
																					this.ThreadExpandAllCheck,
																					this.FileListSingletonCheck,
																					this.IENewWindowCheck,
																					this.ODUserListEnableCheck,
																					this.ShowInTaskBarCheck,
																					this.FroatThreadNewsCheck});
			this.tabPage21.Location = new System.Drawing.Point(4, 21);
			this.tabPage21.Name = "tabPage21";
			this.tabPage21.Size = new System.Drawing.Size(437, 302);
			this.tabPage21.TabIndex = 1;
			this.tabPage21.Text = "アプリケーション動作";
			// 
			// groupBox15
			// 
			this.groupBox15.Controls.AddRange(new System.Windows.Forms.Control[] {
																					 this.rbFlatNewsOpen,
																					 this.rbBothOpen,
																					 this.rbTnewsOpen});
			this.groupBox15.Location = new System.Drawing.Point(13, 189);
			this.groupBox15.Name = "groupBox15";
			this.groupBox15.Size = new System.Drawing.Size(413, 43);
			this.groupBox15.TabIndex = 64;
			this.groupBox15.TabStop = false;
			this.groupBox15.Text = "Hotline Server ver 1.9以上の時のニュースボタンの挙動";
			// 
			// rbFlatNewsOpen
			// 
			this.rbFlatNewsOpen.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.rbFlatNewsOpen.Location = new System.Drawing.Point(153, 18);
			this.rbFlatNewsOpen.Name = "rbFlatNewsOpen";
			this.rbFlatNewsOpen.Size = new System.Drawing.Size(140, 20);
			this.rbFlatNewsOpen.TabIndex = 63;
			this.rbFlatNewsOpen.Text = "テキスト式ニュースを開く";
			// 
			// rbBothOpen
			// 
			this.rbBothOpen.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.rbBothOpen.Location = new System.Drawing.Point(296, 18);
			this.rbBothOpen.Name = "rbBothOpen";
			this.rbBothOpen.Size = new System.Drawing.Size(109, 20);
			this.rbBothOpen.TabIndex = 61;
			this.rbBothOpen.Text = "両方開く";
			// 
			// rbTnewsOpen
			// 
			this.rbTnewsOpen.Checked = true;
			this.rbTnewsOpen.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.rbTnewsOpen.Location = new System.Drawing.Point(10, 18);
			this.rbTnewsOpen.Name = "rbTnewsOpen";
			this.rbTnewsOpen.Size = new System.Drawing.Size(138, 20);
			this.rbTnewsOpen.TabIndex = 62;
			this.rbTnewsOpen.TabStop = true;
			this.rbTnewsOpen.Text = "スレッド式ニュースを開く";
			// 
			// AutoReloadCheck
			// 
			this.AutoReloadCheck.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.AutoReloadCheck.Location = new System.Drawing.Point(13, 52);
			this.AutoReloadCheck.Name = "AutoReloadCheck";
			this.AutoReloadCheck.Size = new System.Drawing.Size(387, 16);
			this.AutoReloadCheck.TabIndex = 55;
			this.AutoReloadCheck.Text = "ファイルリスト操作で自動リロードを使用する";
			// 
			// AutoReConnectCheck
			// 
			this.AutoReConnectCheck.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.AutoReConnectCheck.Location = new System.Drawing.Point(13, 167);
			this.AutoReConnectCheck.Name = "AutoReConnectCheck";
			this.AutoReConnectCheck.Size = new System.Drawing.Size(395, 16);
			this.AutoReConnectCheck.TabIndex = 60;
			this.AutoReConnectCheck.Text = "起動時に、前回接続したサーバへ自動接続する";
			// 
			// ThreadExpandAllCheck
			// 
			this.ThreadExpandAllCheck.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.ThreadExpandAllCheck.Location = new System.Drawing.Point(13, 99);
			this.ThreadExpandAllCheck.Name = "ThreadExpandAllCheck";
			this.ThreadExpandAllCheck.Size = new System.Drawing.Size(403, 16);
			this.ThreadExpandAllCheck.TabIndex = 57;
			this.ThreadExpandAllCheck.Text = "スレッド形式ニュースでスレッドを常に展開する";
			// 
			// FileListSingletonCheck
			// 
			this.FileListSingletonCheck.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.FileListSingletonCheck.Location = new System.Drawing.Point(13, 31);
			this.FileListSingletonCheck.Name = "FileListSingletonCheck";
			this.FileListSingletonCheck.Size = new System.Drawing.Size(394, 15);
			this.FileListSingletonCheck.TabIndex = 54;
			this.FileListSingletonCheck.Text = "ファイルリストウィンドウボタンを押した時、ウィンドウを常に一つしか開かない";
			// 
			// IENewWindowCheck
			// 
			this.IENewWindowCheck.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.IENewWindowCheck.Location = new System.Drawing.Point(13, 74);
			this.IENewWindowCheck.Name = "IENewWindowCheck";
			this.IENewWindowCheck.Size = new System.Drawing.Size(400, 19);
			this.IENewWindowCheck.TabIndex = 56;
			this.IENewWindowCheck.Text = "URLをクリックした時、常に新しいウィンドウで開く(IEのみ)";
			// 
			// ODUserListEnableCheck
			// 
			this.ODUserListEnableCheck.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.ODUserListEnableCheck.Location = new System.Drawing.Point(13, 7);
			this.ODUserListEnableCheck.Name = "ODUserListEnableCheck";
			this.ODUserListEnableCheck.Size = new System.Drawing.Size(401, 18);
			this.ODUserListEnableCheck.TabIndex = 54;
			this.ODUserListEnableCheck.Text = "ユーザーリストでラージアイコンを表示する(再起動後有効、機能制限あり)";
			// 
			// ShowInTaskBarCheck
			// 
			this.ShowInTaskBarCheck.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.ShowInTaskBarCheck.Location = new System.Drawing.Point(13, 147);
			this.ShowInTaskBarCheck.Name = "ShowInTaskBarCheck";
			this.ShowInTaskBarCheck.Size = new System.Drawing.Size(403, 14);
			this.ShowInTaskBarCheck.TabIndex = 59;
			this.ShowInTaskBarCheck.Text = "チャットウィンドウ以外のウィンドウはタスクバーに表示しない";
			// 
			// FroatThreadNewsCheck
			// 
			this.FroatThreadNewsCheck.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.FroatThreadNewsCheck.Location = new System.Drawing.Point(13, 121);
			this.FroatThreadNewsCheck.Name = "FroatThreadNewsCheck";
			this.FroatThreadNewsCheck.Size = new System.Drawing.Size(400, 20);
			this.FroatThreadNewsCheck.TabIndex = 58;
			this.FroatThreadNewsCheck.Text = "スレッド形式ニュースで新発言があった順番に表示する";
			// 
			// tabPage22
			// 
			this.tabPage22.Controls.AddRange(new System.Windows.Forms.Control[] {
																					this.EncDefBtn,
																					this.label35,
																					this.encListBox});
			this.tabPage22.Location = new System.Drawing.Point(4, 21);
			this.tabPage22.Name = "tabPage22";
			this.tabPage22.Size = new System.Drawing.Size(437, 302);
			this.tabPage22.TabIndex = 2;
			this.tabPage22.Text = "エンコード";
			// 
			// EncDefBtn
			// 
			this.EncDefBtn.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.EncDefBtn.Location = new System.Drawing.Point(347, 56);
			this.EncDefBtn.Name = "EncDefBtn";
			this.EncDefBtn.Size = new System.Drawing.Size(84, 23);
			this.EncDefBtn.TabIndex = 6;
			this.EncDefBtn.Text = "規定値に戻す";
			this.EncDefBtn.Click += new System.EventHandler(this.EncDefBtn_Click);
			// 
			// label35
			// 
			this.label35.Location = new System.Drawing.Point(10, 11);
			this.label35.Name = "label35";
			this.label35.Size = new System.Drawing.Size(121, 15);
			this.label35.TabIndex = 5;
			this.label35.Text = "文字エンコードの選択 ： ";
			// 
			// encListBox
			// 
			this.encListBox.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.encListBox.ItemHeight = 12;
			this.encListBox.Items.AddRange(new object[] {
															"Shift_JIS",
															"EUC-JP",
															"UTF-8",
															"UTF-8(OSX)",
															"ISO-2022-JP",
															"ASCII"});
			this.encListBox.Location = new System.Drawing.Point(133, 11);
			this.encListBox.Name = "encListBox";
			this.encListBox.Size = new System.Drawing.Size(120, 74);
			this.encListBox.TabIndex = 4;
			// 
			// groupBox17
			// 
			this.groupBox17.Controls.AddRange(new System.Windows.Forms.Control[] {
																					 this.label29,
																					 this.UploadBufferBox,
																					 this.label28});
			this.groupBox17.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.groupBox17.Location = new System.Drawing.Point(8, 329);
			this.groupBox17.Name = "groupBox17";
			this.groupBox17.Size = new System.Drawing.Size(430, 39);
			this.groupBox17.TabIndex = 3;
			this.groupBox17.TabStop = false;
			this.groupBox17.Text = "上級設定";
			this.groupBox17.Visible = false;
			// 
			// label29
			// 
			this.label29.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.label29.Location = new System.Drawing.Point(202, 19);
			this.label29.Name = "label29";
			this.label29.Size = new System.Drawing.Size(37, 16);
			this.label29.TabIndex = 2;
			this.label29.Text = "byte";
			// 
			// UploadBufferBox
			// 
			this.UploadBufferBox.Location = new System.Drawing.Point(157, 16);
			this.UploadBufferBox.Name = "UploadBufferBox";
			this.UploadBufferBox.ReadOnly = true;
			this.UploadBufferBox.Size = new System.Drawing.Size(41, 19);
			this.UploadBufferBox.TabIndex = 60;
			this.UploadBufferBox.Text = "1024";
			this.UploadBufferBox.KeyDown += new System.Windows.Forms.KeyEventHandler(this.UploadBufferBox_KeyDown);
			this.UploadBufferBox.TextChanged += new System.EventHandler(this.OnPropertyChanged);
			// 
			// label28
			// 
			this.label28.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.label28.Location = new System.Drawing.Point(9, 19);
			this.label28.Name = "label28";
			this.label28.Size = new System.Drawing.Size(142, 11);
			this.label28.TabIndex = 0;
			this.label28.Text = "アップロードバッファーサイズ";
			// 
			// CanncelBtn
			// 
			this.CanncelBtn.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.CanncelBtn.Location = new System.Drawing.Point(300, 361);
			this.CanncelBtn.Name = "CanncelBtn";
			this.CanncelBtn.TabIndex = 2;
			this.CanncelBtn.Text = "キャンセル";
			this.CanncelBtn.Click += new System.EventHandler(this.CanncelBtn_Click);
			// 
			// OKBtn
			// 
			this.OKBtn.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.OKBtn.Location = new System.Drawing.Point(222, 361);
			this.OKBtn.Name = "OKBtn";
			this.OKBtn.TabIndex = 3;
			this.OKBtn.Text = "OK";
			this.OKBtn.Click += new System.EventHandler(this.OKBtn_Click);
			// 
			// ApplyBtn
			// 
			this.ApplyBtn.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.ApplyBtn.Location = new System.Drawing.Point(381, 361);
			this.ApplyBtn.Name = "ApplyBtn";
			this.ApplyBtn.TabIndex = 1;
			this.ApplyBtn.Text = "適用";
			this.ApplyBtn.Click += new System.EventHandler(this.ApplyBtn_Click);
			// 
			// SettingForm
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 12);
			this.ClientSize = new System.Drawing.Size(457, 385);
			this.Controls.AddRange(new System.Windows.Forms.Control[] {
																		  this.OKBtn,
																		  this.CanncelBtn,
																		  this.ApplyBtn,
																		  this.tabControl1});
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "SettingForm";
			this.Text = "設定";
			this.Closing += new System.ComponentModel.CancelEventHandler(this.SettingForm_Closing);
			this.tabControl1.ResumeLayout(false);
			this.tabPage1.ResumeLayout(false);
			this.panel2.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.ViewCountBox)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.IconNumberBox)).EndInit();
			this.tabPage2.ResumeLayout(false);
			this.groupBox2.ResumeLayout(false);
			this.groupBox1.ResumeLayout(false);
			this.tabPage3.ResumeLayout(false);
			this.panel1.ResumeLayout(false);
			this.groupBox13.ResumeLayout(false);
			this.groupBox4.ResumeLayout(false);
			this.groupBox11.ResumeLayout(false);
			this.groupBox6.ResumeLayout(false);
			this.groupBox8.ResumeLayout(false);
			this.groupBox12.ResumeLayout(false);
			this.groupBox7.ResumeLayout(false);
			this.tabPage4.ResumeLayout(false);
			this.tabPage5.ResumeLayout(false);
			this.groupBox10.ResumeLayout(false);
			this.groupBox9.ResumeLayout(false);
			this.groupBox5.ResumeLayout(false);
			this.tabPage6.ResumeLayout(false);
			this.tabControl3.ResumeLayout(false);
			this.tabPage12.ResumeLayout(false);
			this.tabPage13.ResumeLayout(false);
			this.groupBox14.ResumeLayout(false);
			this.tabPage8.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.checkTimeBox)).EndInit();
			this.tabPage10.ResumeLayout(false);
			this.tabControl2.ResumeLayout(false);
			this.tabPage20.ResumeLayout(false);
			this.tabPage21.ResumeLayout(false);
			this.groupBox15.ResumeLayout(false);
			this.tabPage22.ResumeLayout(false);
			this.groupBox17.ResumeLayout(false);
			this.ResumeLayout(false);

		}	
	}
}
