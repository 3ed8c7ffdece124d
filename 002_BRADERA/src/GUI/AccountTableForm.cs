/*
 * Lets the user edit an existing account or create a new one, then sends the result to the server
 * through app.UserSender. The two constructors fill the name and login boxes. They set the
 * permission checkboxes either from the account's BitArray or from a fixed default set. The
 * checkBox array maps each index to one bit of a 64-bit access mask, so reading and writing
 * permissions both follow that index order. On servers older than 1.5, the controls for newer
 * permissions are disabled and cleared. The form follows two app events, the taskbar setting and
 * the connection state, and removes both subscriptions in Dispose.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Collections;
using System.ComponentModel;
using BRADERA;
using BRADERA.DOC;
using BRADERA.PacketProcess;

namespace BRADERA.GUI
{
	public class AccountTableForm : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.Panel panel1;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.Label label6;
		private System.Windows.Forms.Label label7;
		private System.Windows.Forms.Label label8;
		private System.Windows.Forms.Label label9;

		private System.Windows.Forms.CheckBox DownLoad6;
		private System.Windows.Forms.CheckBox UPLoad7;
		private System.Windows.Forms.CheckBox DeleteFile8;
		private System.Windows.Forms.CheckBox RenameFile5;
		private System.Windows.Forms.CheckBox MoveFile4;
		private System.Windows.Forms.CheckBox CreateFolder3;
		private System.Windows.Forms.CheckBox DeleteFolder2;
		private System.Windows.Forms.CheckBox RenameFolder1;
		private System.Windows.Forms.CheckBox MoveFolder13;
		private System.Windows.Forms.CheckBox CreateUser10;
		private System.Windows.Forms.CheckBox DeleteUser9;
		private System.Windows.Forms.CheckBox Kick15;
		private System.Windows.Forms.CheckBox CantKick14;
		private System.Windows.Forms.CheckBox ReadChat12;
		private System.Windows.Forms.CheckBox SendChat11;
		private System.Windows.Forms.CheckBox UPLoadAnyWhere26;
		private System.Windows.Forms.CheckBox FileComment23;
		private System.Windows.Forms.CheckBox FolderComment22;
		private System.Windows.Forms.CheckBox ViewDropBox21;
		private System.Windows.Forms.CheckBox CreateShortCut20;
		private System.Windows.Forms.CheckBox ReadAccount19;
		private System.Windows.Forms.CheckBox EditAccount18;
		private System.Windows.Forms.CheckBox UserInfo27;
		private System.Windows.Forms.CheckBox ReadNews17;
		private System.Windows.Forms.CheckBox PostNews16;
		private System.Windows.Forms.CheckBox CanRename25;
		private System.Windows.Forms.CheckBox NotShowAgree24;
		private System.Windows.Forms.TextBox NameBox;
		private System.Windows.Forms.TextBox LogInBox;
		private System.Windows.Forms.TextBox PassBox;
		private System.Windows.Forms.Button OKBtn;
		private System.Windows.Forms.Button DeleteBtn;
		private System.Windows.Forms.Button CanncelBtn;
		private System.Windows.Forms.CheckBox PrivateChat;
		private System.Windows.Forms.CheckBox FolderDownload;
		private System.Windows.Forms.CheckBox FolderUpload;
		private System.Windows.Forms.CheckBox TNewsFolderCreate;
		private System.Windows.Forms.CheckBox TNewsFolderDelete;
		private System.Windows.Forms.CheckBox TNewsCTCreate;
		private System.Windows.Forms.CheckBox TNewsCTDelete;
		private System.Windows.Forms.CheckBox TNewsContentDelete;

		private System.Windows.Forms.Label label5;
		private System.Windows.Forms.CheckBox PrivateMsg;
		private System.Windows.Forms.CheckBox CanBroadcast;
		#region [checkbox unite method]
		/// <summary>
		/// Index i of this array is bit i of the access mask; InitializeCheckBox reads it and
		/// CreateAccess writes it, so reordering entries changes which permission each bit means.
		/// </summary>
		private CheckBox[] checkBox;
		/// <summary>
		/// Builds the 64-entry table, one entry per bit of an Int64. Slots with no control hold
		/// deleteBox, a single CheckBox created here and never added to the form, so the bits after
		/// it keep their positions.
		/// </summary>
		private CheckBox[] CreateCheckBoxArray()
		{
			CheckBox deleteBox = new CheckBox();
			CheckBox[] tmp = {
								 this.RenameFolder1,
								 this.DeleteFolder2,
								 this.CreateFolder3,
								 this.MoveFile4,
								 this.RenameFile5,
								 this.DownLoad6,
								 this.UPLoad7,
								 this.DeleteFile8,
								 this.DeleteUser9,
								 this.CreateUser10,
								 deleteBox,
								 deleteBox,
								 this.PrivateChat,
								 this.SendChat11,
								 this.ReadChat12,
								 this.MoveFolder13,
								 this.CantKick14,
								 this.Kick15,
								 this.PostNews16,
								 this.ReadNews17,
								 deleteBox,
								 deleteBox,
								 this.EditAccount18,
								 this.ReadAccount19,
								 this.CreateShortCut20,
								 this.ViewDropBox21,
								 this.FolderComment22,
								 this.FileComment23,
								 this.NotShowAgree24,
								 this.CanRename25,
								 this.UPLoadAnyWhere26,
								 this.UserInfo27,
								 this.FolderDownload,
								 this.FolderUpload,
								 this.TNewsFolderDelete,
								 this.TNewsFolderCreate,
								 this.TNewsCTDelete,
								 this.TNewsCTCreate,
								 this.TNewsContentDelete,
								 this.CanBroadcast,
								 deleteBox,
								 deleteBox,
								 deleteBox,
								 deleteBox,
								 deleteBox,
								 deleteBox,
								 deleteBox,
								 this.PrivateMsg,
								 deleteBox,
								 deleteBox,
								 deleteBox,
								 deleteBox,
								 deleteBox,
								 deleteBox,
								 deleteBox,
								 deleteBox,
								 deleteBox,
								 deleteBox,
								 deleteBox,
								 deleteBox,
								 deleteBox,
								 deleteBox,
								 deleteBox,
								 deleteBox
							 };
			return tmp;
		}
		#endregion
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;
		private App app;
		/// <summary>
		/// Set by PassBox_TextChanged; OKBtn_Click sends the password text only when this is true,
		/// otherwise it sends null.
		/// </summary>
		private bool PassChanged = false;
		/// <summary>
		/// True only when the form was opened with the no-account constructor; passed on to
		/// RequestAccountCreateOrEdit.
		/// </summary>
		private bool Create = false;

		/// <summary>
		/// Edit mode: PassBox keeps the text set in InitializeComponent. Its TextChanged handler is
		/// attached after that text is set, so PassChanged stays false until the user types.
		/// </summary>
		public AccountTableForm(App app, AccountInfo info)
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
			this.app = app;
			// Must run after InitializeComponent, because the array captures the control
			// references created there.
			checkBox = CreateCheckBoxArray();
			NameBox.Text = info.NickName;
			LogInBox.Text = info.LoginName;
			InitializeCheckBox(info.access);
			Create = false;
			this.Text = "アカウント設定";
			ChangeShowInTaskBar();
			// Both subscriptions are removed again in Dispose.
			app.Setting.OnShowInTasBarCheck += new BRADERA.DOC.SettingManager.SettingChangeEvent(this.OnOptionChanged);
			app.ConnectionStateChange += new App.ConnectionChangeEvent(this.OnConnectionChanged);
		}

		public AccountTableForm(App app)
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
			this.app = app;
			checkBox = CreateCheckBoxArray();
			NameBox.Text = "";
			LogInBox.Text = "";
			// Setting the text to empty fires TextChanged, so PassChanged is already true and a
			// create request always carries a password, possibly an empty one.
			PassBox.Text = "";
			DefaultCheck();
			Create = true;
			this.Text = "アカウント作成";
			ChangeShowInTaskBar();
			app.Setting.OnShowInTasBarCheck += new BRADERA.DOC.SettingManager.SettingChangeEvent(this.OnOptionChanged);
			app.ConnectionStateChange += new App.ConnectionChangeEvent(this.OnConnectionChanged);			
		}
		/// <summary>
		/// When the setting is on, the form leaves the taskbar and is attached to the main window
		/// with AddOwned; when off, it shows its own taskbar entry and is detached.
		/// </summary>
		public void ChangeShowInTaskBar()
		{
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
		public void OnOptionChanged()
		{
			ChangeShowInTaskBar();
		}
		private void InitializeCheckBox(System.Collections.BitArray access)
		{
			try
			{
				for( int i = 0 ; i < checkBox.Length ; i++)
				{
					// If access holds fewer than 64 bits, the indexer throws at the first missing
					// index. The empty catch ends the loop there and leaves the later boxes
					// unchecked.
					checkBox[i].Checked = access[i];
				}
			}
			catch(Exception)
			{
			}
			// Runs after the copy so that, on a server below 1.5, the newer permissions are forced
			// off whatever the account held.
			CheckServerVersion();
		}
		private void DefaultCheck()
		{
			this.DownLoad6.Checked = true;
			this.UPLoad7.Checked = true;
			this.ReadNews17.Checked = true;
			this.PostNews16.Checked = true;
			this.SendChat11.Checked = true;
			this.ReadChat12.Checked = true;
			this.CanRename25.Checked = true;

			// Private chat and private messages are checked by default only on servers at 1.5 or
			// newer; otherwise CheckServerVersion has already disabled and cleared them.
			if(CheckServerVersion())
			{
				this.PrivateChat.Checked = true;
				this.PrivateMsg.Checked = true;
			}
		}
		/// <summary>
		/// Below version 1.5, disables and unchecks the ten controls for newer permissions and
		/// returns false; otherwise it leaves them untouched and returns true.
		/// </summary>
		private bool CheckServerVersion()
		{
			//サーバーバージョンが1.5未満であればコントロールを無効に
			if(app.loginInfo.ServerVersion < 1.5)
			{
				this.PrivateChat.Enabled = false;
				this.FolderDownload.Enabled = false;
				this.FolderUpload.Enabled = false;
				this.TNewsFolderDelete.Enabled = false;
				this.TNewsFolderCreate.Enabled = false;
				this.TNewsCTDelete.Enabled = false;
				this.TNewsCTCreate.Enabled = false;
				this.TNewsContentDelete.Enabled = false;
				this.CanBroadcast.Enabled = false;
				this.PrivateMsg.Enabled = false;
				//チェックを外す
				this.PrivateChat.Checked = false;
				this.FolderDownload.Checked = false;
				this.FolderUpload.Checked = false;
				this.TNewsFolderDelete.Checked = false;
				this.TNewsFolderCreate.Checked = false;
				this.TNewsCTDelete.Checked = false;
				this.TNewsCTCreate.Checked = false;
				this.TNewsContentDelete.Checked = false;
				this.CanBroadcast.Checked = false;
				this.PrivateMsg.Checked = false;
				return false;
			}
			return true;
		}

		#region Bit_Creater
		/// <summary>
		/// Packs the checkbox states into a mask by walking the array with a doubling bit value.
		/// For example, with only RenameFolder1 (index 0) and DownLoad6 (index 5) checked, the
		/// result is 1 | 32 = 33.
		/// </summary>
		private Int64 CreateAccess()
		{
			Int64 result = 0;
			Int64 index = 1;
			for( int i = 0 ; i < checkBox.Length ; i++)
			{
				if(checkBox[i].Checked)
				{
					result |= index;
				}
				// At index 63 the value reaches 2^63, which in an unchecked context wraps to the
				// sign bit, so a checked last slot makes the mask negative.
				index = index * 2;
			}

			return result;
		}
		#endregion
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			// Removing with a new delegate for the same method works because delegates compare by
			// target and method. This stops the app events from keeping the disposed form
			// reachable.
			app.Setting.OnShowInTasBarCheck -= new BRADERA.DOC.SettingManager.SettingChangeEvent(this.OnOptionChanged);
			app.ConnectionStateChange -= new App.ConnectionChangeEvent(this.OnConnectionChanged);
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(AccountTableForm));
			this.label1 = new System.Windows.Forms.Label();
			this.label2 = new System.Windows.Forms.Label();
			this.label3 = new System.Windows.Forms.Label();
			this.panel1 = new System.Windows.Forms.Panel();
			this.CanBroadcast = new System.Windows.Forms.CheckBox();
			this.PrivateMsg = new System.Windows.Forms.CheckBox();
			this.label5 = new System.Windows.Forms.Label();
			this.TNewsContentDelete = new System.Windows.Forms.CheckBox();
			this.TNewsCTDelete = new System.Windows.Forms.CheckBox();
			this.TNewsCTCreate = new System.Windows.Forms.CheckBox();
			this.TNewsFolderDelete = new System.Windows.Forms.CheckBox();
			this.TNewsFolderCreate = new System.Windows.Forms.CheckBox();
			this.FolderUpload = new System.Windows.Forms.CheckBox();
			this.FolderDownload = new System.Windows.Forms.CheckBox();
			this.PrivateChat = new System.Windows.Forms.CheckBox();
			this.NotShowAgree24 = new System.Windows.Forms.CheckBox();
			this.CanRename25 = new System.Windows.Forms.CheckBox();
			this.label9 = new System.Windows.Forms.Label();
			this.SendChat11 = new System.Windows.Forms.CheckBox();
			this.ReadChat12 = new System.Windows.Forms.CheckBox();
			this.label8 = new System.Windows.Forms.Label();
			this.PostNews16 = new System.Windows.Forms.CheckBox();
			this.ReadNews17 = new System.Windows.Forms.CheckBox();
			this.label7 = new System.Windows.Forms.Label();
			this.CantKick14 = new System.Windows.Forms.CheckBox();
			this.Kick15 = new System.Windows.Forms.CheckBox();
			this.UserInfo27 = new System.Windows.Forms.CheckBox();
			this.EditAccount18 = new System.Windows.Forms.CheckBox();
			this.ReadAccount19 = new System.Windows.Forms.CheckBox();
			this.DeleteUser9 = new System.Windows.Forms.CheckBox();
			this.CreateUser10 = new System.Windows.Forms.CheckBox();
			this.label6 = new System.Windows.Forms.Label();
			this.CreateShortCut20 = new System.Windows.Forms.CheckBox();
			this.ViewDropBox21 = new System.Windows.Forms.CheckBox();
			this.FolderComment22 = new System.Windows.Forms.CheckBox();
			this.MoveFolder13 = new System.Windows.Forms.CheckBox();
			this.RenameFolder1 = new System.Windows.Forms.CheckBox();
			this.DeleteFolder2 = new System.Windows.Forms.CheckBox();
			this.CreateFolder3 = new System.Windows.Forms.CheckBox();
			this.FileComment23 = new System.Windows.Forms.CheckBox();
			this.MoveFile4 = new System.Windows.Forms.CheckBox();
			this.RenameFile5 = new System.Windows.Forms.CheckBox();
			this.DeleteFile8 = new System.Windows.Forms.CheckBox();
			this.UPLoadAnyWhere26 = new System.Windows.Forms.CheckBox();
			this.UPLoad7 = new System.Windows.Forms.CheckBox();
			this.DownLoad6 = new System.Windows.Forms.CheckBox();
			this.label4 = new System.Windows.Forms.Label();
			this.NameBox = new System.Windows.Forms.TextBox();
			this.LogInBox = new System.Windows.Forms.TextBox();
			this.PassBox = new System.Windows.Forms.TextBox();
			this.OKBtn = new System.Windows.Forms.Button();
			this.CanncelBtn = new System.Windows.Forms.Button();
			this.DeleteBtn = new System.Windows.Forms.Button();
			this.panel1.SuspendLayout();
			this.SuspendLayout();
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(8, 8);
			this.label1.Name = "label1";
			this.label1.TabIndex = 0;
			this.label1.Text = "名前:";
			// 
			// label2
			// 
			this.label2.Location = new System.Drawing.Point(8, 32);
			this.label2.Name = "label2";
			this.label2.TabIndex = 1;
			this.label2.Text = "ログイン:";
			// 
			// label3
			// 
			this.label3.Location = new System.Drawing.Point(8, 56);
			this.label3.Name = "label3";
			this.label3.TabIndex = 2;
			this.label3.Text = "パスワード";
			// 
			// panel1
			// 
			this.panel1.AutoScroll = true;
			this.panel1.Controls.AddRange(new System.Windows.Forms.Control[] {
																				 this.CanBroadcast,
																				 this.PrivateMsg,
																				 this.label5,
																				 this.TNewsContentDelete,
																				 this.TNewsCTDelete,
																				 this.TNewsCTCreate,
																				 this.TNewsFolderDelete,
																				 this.TNewsFolderCreate,
																				 this.FolderUpload,
																				 this.FolderDownload,
																				 this.PrivateChat,
																				 this.NotShowAgree24,
																				 this.CanRename25,
																				 this.label9,
																				 this.SendChat11,
																				 this.ReadChat12,
																				 this.label8,
																				 this.PostNews16,
																				 this.ReadNews17,
																				 this.label7,
																				 this.CantKick14,
																				 this.Kick15,
																				 this.UserInfo27,
																				 this.EditAccount18,
																				 this.ReadAccount19,
																				 this.DeleteUser9,
																				 this.CreateUser10,
																				 this.label6,
																				 this.CreateShortCut20,
																				 this.ViewDropBox21,
																				 this.FolderComment22,
																				 this.MoveFolder13,
																				 this.RenameFolder1,
																				 this.DeleteFolder2,
																				 this.CreateFolder3,
																				 this.FileComment23,
																				 this.MoveFile4,
																				 this.RenameFile5,
																				 this.DeleteFile8,
																				 this.UPLoadAnyWhere26,
																				 this.UPLoad7,
																				 this.DownLoad6,
																				 this.label4});
			this.panel1.Location = new System.Drawing.Point(8, 80);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(304, 328);
			this.panel1.TabIndex = 3;
			// 
			// CanBroadcast
			// 
			this.CanBroadcast.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.CanBroadcast.Location = new System.Drawing.Point(8, 688);
			this.CanBroadcast.Name = "CanBroadcast";
			this.CanBroadcast.Size = new System.Drawing.Size(192, 24);
			this.CanBroadcast.TabIndex = 43;
			this.CanBroadcast.Text = "ブロードキャストの使用を許可";
			// 
			// PrivateMsg
			// 
			this.PrivateMsg.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.PrivateMsg.Location = new System.Drawing.Point(8, 664);
			this.PrivateMsg.Name = "PrivateMsg";
			this.PrivateMsg.Size = new System.Drawing.Size(192, 24);
			this.PrivateMsg.TabIndex = 42;
			this.PrivateMsg.Text = "プライベートメッセージの使用を許可";
			// 
			// label5
			// 
			this.label5.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.label5.Location = new System.Drawing.Point(8, 632);
			this.label5.Name = "label5";
			this.label5.Size = new System.Drawing.Size(272, 23);
			this.label5.TabIndex = 41;
			this.label5.Text = "メッセージについての権限";
			this.label5.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// TNewsContentDelete
			// 
			this.TNewsContentDelete.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.TNewsContentDelete.Location = new System.Drawing.Point(8, 896);
			this.TNewsContentDelete.Name = "TNewsContentDelete";
			this.TNewsContentDelete.Size = new System.Drawing.Size(208, 24);
			this.TNewsContentDelete.TabIndex = 40;
			this.TNewsContentDelete.Text = "スレッド式ニュースの記事削除を許可";
			// 
			// TNewsCTDelete
			// 
			this.TNewsCTDelete.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.TNewsCTDelete.Location = new System.Drawing.Point(8, 872);
			this.TNewsCTDelete.Name = "TNewsCTDelete";
			this.TNewsCTDelete.Size = new System.Drawing.Size(208, 24);
			this.TNewsCTDelete.TabIndex = 39;
			this.TNewsCTDelete.Text = "スレッド式ニュースの板削除を許可";
			// 
			// TNewsCTCreate
			// 
			this.TNewsCTCreate.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.TNewsCTCreate.Location = new System.Drawing.Point(8, 848);
			this.TNewsCTCreate.Name = "TNewsCTCreate";
			this.TNewsCTCreate.Size = new System.Drawing.Size(208, 24);
			this.TNewsCTCreate.TabIndex = 38;
			this.TNewsCTCreate.Text = "スレッド式ニュースの板作成を許可";
			// 
			// TNewsFolderDelete
			// 
			this.TNewsFolderDelete.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.TNewsFolderDelete.Location = new System.Drawing.Point(8, 824);
			this.TNewsFolderDelete.Name = "TNewsFolderDelete";
			this.TNewsFolderDelete.Size = new System.Drawing.Size(208, 24);
			this.TNewsFolderDelete.TabIndex = 37;
			this.TNewsFolderDelete.Text = "スレッド式ニュースのフォルダ削除を許可";
			// 
			// TNewsFolderCreate
			// 
			this.TNewsFolderCreate.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.TNewsFolderCreate.Location = new System.Drawing.Point(8, 800);
			this.TNewsFolderCreate.Name = "TNewsFolderCreate";
			this.TNewsFolderCreate.Size = new System.Drawing.Size(208, 24);
			this.TNewsFolderCreate.TabIndex = 36;
			this.TNewsFolderCreate.Text = "スレッド式ニュースのフォルダ作成を許可";
			// 
			// FolderUpload
			// 
			this.FolderUpload.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.FolderUpload.Location = new System.Drawing.Point(8, 112);
			this.FolderUpload.Name = "FolderUpload";
			this.FolderUpload.Size = new System.Drawing.Size(152, 24);
			this.FolderUpload.TabIndex = 35;
			this.FolderUpload.Text = "フォルダアップロードを許可";
			// 
			// FolderDownload
			// 
			this.FolderDownload.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.FolderDownload.Location = new System.Drawing.Point(8, 88);
			this.FolderDownload.Name = "FolderDownload";
			this.FolderDownload.Size = new System.Drawing.Size(160, 24);
			this.FolderDownload.TabIndex = 34;
			this.FolderDownload.Text = "フォルダダウンロードを許可";
			// 
			// PrivateChat
			// 
			this.PrivateChat.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.PrivateChat.Location = new System.Drawing.Point(8, 1000);
			this.PrivateChat.Name = "PrivateChat";
			this.PrivateChat.Size = new System.Drawing.Size(160, 24);
			this.PrivateChat.TabIndex = 33;
			this.PrivateChat.Text = "プライベートチャットを許可";
			// 
			// NotShowAgree24
			// 
			this.NotShowAgree24.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.NotShowAgree24.Location = new System.Drawing.Point(8, 1080);
			this.NotShowAgree24.Name = "NotShowAgree24";
			this.NotShowAgree24.Size = new System.Drawing.Size(168, 24);
			this.NotShowAgree24.TabIndex = 32;
			this.NotShowAgree24.Text = "アグリーメント表示を免除する";
			// 
			// CanRename25
			// 
			this.CanRename25.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.CanRename25.Location = new System.Drawing.Point(8, 1056);
			this.CanRename25.Name = "CanRename25";
			this.CanRename25.Size = new System.Drawing.Size(128, 24);
			this.CanRename25.TabIndex = 31;
			this.CanRename25.Text = "名前の変更を許可";
			// 
			// label9
			// 
			this.label9.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.label9.Location = new System.Drawing.Point(8, 1032);
			this.label9.Name = "label9";
			this.label9.Size = new System.Drawing.Size(272, 23);
			this.label9.TabIndex = 30;
			this.label9.Text = "その他についての権限";
			this.label9.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// SendChat11
			// 
			this.SendChat11.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.SendChat11.Location = new System.Drawing.Point(8, 976);
			this.SendChat11.Name = "SendChat11";
			this.SendChat11.Size = new System.Drawing.Size(136, 24);
			this.SendChat11.TabIndex = 29;
			this.SendChat11.Text = "チャットの送信を許可";
			// 
			// ReadChat12
			// 
			this.ReadChat12.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.ReadChat12.Location = new System.Drawing.Point(8, 952);
			this.ReadChat12.Name = "ReadChat12";
			this.ReadChat12.Size = new System.Drawing.Size(136, 24);
			this.ReadChat12.TabIndex = 28;
			this.ReadChat12.Text = "チャットの閲覧を許可";
			// 
			// label8
			// 
			this.label8.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.label8.Location = new System.Drawing.Point(8, 928);
			this.label8.Name = "label8";
			this.label8.Size = new System.Drawing.Size(272, 23);
			this.label8.TabIndex = 27;
			this.label8.Text = "チャットについての権限";
			this.label8.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// PostNews16
			// 
			this.PostNews16.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.PostNews16.Location = new System.Drawing.Point(8, 776);
			this.PostNews16.Name = "PostNews16";
			this.PostNews16.Size = new System.Drawing.Size(136, 24);
			this.PostNews16.TabIndex = 26;
			this.PostNews16.Text = "ニュースの投稿を許可";
			// 
			// ReadNews17
			// 
			this.ReadNews17.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.ReadNews17.Location = new System.Drawing.Point(8, 752);
			this.ReadNews17.Name = "ReadNews17";
			this.ReadNews17.Size = new System.Drawing.Size(136, 24);
			this.ReadNews17.TabIndex = 25;
			this.ReadNews17.Text = "ニュースの閲覧を許可";
			// 
			// label7
			// 
			this.label7.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.label7.Location = new System.Drawing.Point(8, 728);
			this.label7.Name = "label7";
			this.label7.Size = new System.Drawing.Size(272, 23);
			this.label7.TabIndex = 24;
			this.label7.Text = "ニュースについての権限";
			this.label7.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// CantKick14
			// 
			this.CantKick14.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.CantKick14.Location = new System.Drawing.Point(8, 600);
			this.CantKick14.Name = "CantKick14";
			this.CantKick14.Size = new System.Drawing.Size(168, 24);
			this.CantKick14.TabIndex = 23;
			this.CantKick14.Text = "強制ログアウト(kick)されない";
			// 
			// Kick15
			// 
			this.Kick15.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.Kick15.Location = new System.Drawing.Point(8, 576);
			this.Kick15.Name = "Kick15";
			this.Kick15.Size = new System.Drawing.Size(216, 24);
			this.Kick15.TabIndex = 22;
			this.Kick15.Text = "ユーザーの強制ログアウト（Kick)の許可";
			// 
			// UserInfo27
			// 
			this.UserInfo27.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.UserInfo27.Location = new System.Drawing.Point(8, 552);
			this.UserInfo27.Name = "UserInfo27";
			this.UserInfo27.Size = new System.Drawing.Size(176, 24);
			this.UserInfo27.TabIndex = 21;
			this.UserInfo27.Text = "ユーザー情報の閲覧を許可";
			// 
			// EditAccount18
			// 
			this.EditAccount18.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.EditAccount18.Location = new System.Drawing.Point(8, 528);
			this.EditAccount18.Name = "EditAccount18";
			this.EditAccount18.Size = new System.Drawing.Size(208, 24);
			this.EditAccount18.TabIndex = 20;
			this.EditAccount18.Text = "ユーザーアカウントの権限変更を許可";
			// 
			// ReadAccount19
			// 
			this.ReadAccount19.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.ReadAccount19.Location = new System.Drawing.Point(8, 504);
			this.ReadAccount19.Name = "ReadAccount19";
			this.ReadAccount19.Size = new System.Drawing.Size(208, 24);
			this.ReadAccount19.TabIndex = 19;
			this.ReadAccount19.Text = "ユーザーアカウント情報の閲覧を許可";
			// 
			// DeleteUser9
			// 
			this.DeleteUser9.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.DeleteUser9.Location = new System.Drawing.Point(8, 480);
			this.DeleteUser9.Name = "DeleteUser9";
			this.DeleteUser9.Size = new System.Drawing.Size(184, 24);
			this.DeleteUser9.TabIndex = 18;
			this.DeleteUser9.Text = "ユーザーアカウントの削除を許可";
			// 
			// CreateUser10
			// 
			this.CreateUser10.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.CreateUser10.Location = new System.Drawing.Point(8, 456);
			this.CreateUser10.Name = "CreateUser10";
			this.CreateUser10.Size = new System.Drawing.Size(184, 24);
			this.CreateUser10.TabIndex = 17;
			this.CreateUser10.Text = "ユーザーアカウントの作成を許可";
			// 
			// label6
			// 
			this.label6.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.label6.Location = new System.Drawing.Point(8, 424);
			this.label6.Name = "label6";
			this.label6.Size = new System.Drawing.Size(272, 23);
			this.label6.TabIndex = 16;
			this.label6.Text = "ユーザー管理についての権限";
			this.label6.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// CreateShortCut20
			// 
			this.CreateShortCut20.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.CreateShortCut20.Location = new System.Drawing.Point(8, 400);
			this.CreateShortCut20.Name = "CreateShortCut20";
			this.CreateShortCut20.Size = new System.Drawing.Size(152, 24);
			this.CreateShortCut20.TabIndex = 15;
			this.CreateShortCut20.Text = "エイリアスの作成を許可";
			// 
			// ViewDropBox21
			// 
			this.ViewDropBox21.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.ViewDropBox21.Location = new System.Drawing.Point(8, 376);
			this.ViewDropBox21.Name = "ViewDropBox21";
			this.ViewDropBox21.Size = new System.Drawing.Size(200, 24);
			this.ViewDropBox21.TabIndex = 14;
			this.ViewDropBox21.Text = "DropBoxフォルダの内容表示を許可";
			// 
			// FolderComment22
			// 
			this.FolderComment22.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.FolderComment22.Location = new System.Drawing.Point(8, 352);
			this.FolderComment22.Name = "FolderComment22";
			this.FolderComment22.Size = new System.Drawing.Size(176, 24);
			this.FolderComment22.TabIndex = 13;
			this.FolderComment22.Text = "フォルダのコメントの編集を許可";
			// 
			// MoveFolder13
			// 
			this.MoveFolder13.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.MoveFolder13.Location = new System.Drawing.Point(8, 328);
			this.MoveFolder13.Name = "MoveFolder13";
			this.MoveFolder13.Size = new System.Drawing.Size(136, 24);
			this.MoveFolder13.TabIndex = 12;
			this.MoveFolder13.Text = "フォルダの移動を許可";
			// 
			// RenameFolder1
			// 
			this.RenameFolder1.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.RenameFolder1.Location = new System.Drawing.Point(8, 304);
			this.RenameFolder1.Name = "RenameFolder1";
			this.RenameFolder1.Size = new System.Drawing.Size(144, 24);
			this.RenameFolder1.TabIndex = 11;
			this.RenameFolder1.Text = "フォルダ名の変更を許可";
			// 
			// DeleteFolder2
			// 
			this.DeleteFolder2.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.DeleteFolder2.Location = new System.Drawing.Point(8, 280);
			this.DeleteFolder2.Name = "DeleteFolder2";
			this.DeleteFolder2.Size = new System.Drawing.Size(136, 24);
			this.DeleteFolder2.TabIndex = 10;
			this.DeleteFolder2.Text = "フォルダの削除を許可";
			// 
			// CreateFolder3
			// 
			this.CreateFolder3.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.CreateFolder3.Location = new System.Drawing.Point(8, 256);
			this.CreateFolder3.Name = "CreateFolder3";
			this.CreateFolder3.Size = new System.Drawing.Size(160, 24);
			this.CreateFolder3.TabIndex = 9;
			this.CreateFolder3.Text = "フォルダの新規作成を許可";
			// 
			// FileComment23
			// 
			this.FileComment23.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.FileComment23.Location = new System.Drawing.Point(8, 232);
			this.FileComment23.Name = "FileComment23";
			this.FileComment23.Size = new System.Drawing.Size(184, 24);
			this.FileComment23.TabIndex = 8;
			this.FileComment23.Text = "ファイルのコメントの編集を許可";
			// 
			// MoveFile4
			// 
			this.MoveFile4.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.MoveFile4.Location = new System.Drawing.Point(8, 208);
			this.MoveFile4.Name = "MoveFile4";
			this.MoveFile4.Size = new System.Drawing.Size(136, 24);
			this.MoveFile4.TabIndex = 7;
			this.MoveFile4.Text = "ファイルの移動を許可";
			// 
			// RenameFile5
			// 
			this.RenameFile5.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.RenameFile5.Location = new System.Drawing.Point(8, 184);
			this.RenameFile5.Name = "RenameFile5";
			this.RenameFile5.Size = new System.Drawing.Size(152, 24);
			this.RenameFile5.TabIndex = 6;
			this.RenameFile5.Text = "ファイル名の変更を許可";
			// 
			// DeleteFile8
			// 
			this.DeleteFile8.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.DeleteFile8.Location = new System.Drawing.Point(8, 160);
			this.DeleteFile8.Name = "DeleteFile8";
			this.DeleteFile8.Size = new System.Drawing.Size(136, 24);
			this.DeleteFile8.TabIndex = 5;
			this.DeleteFile8.Text = "ファイルの削除を許可";
			// 
			// UPLoadAnyWhere26
			// 
			this.UPLoadAnyWhere26.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.UPLoadAnyWhere26.Location = new System.Drawing.Point(8, 136);
			this.UPLoadAnyWhere26.Name = "UPLoadAnyWhere26";
			this.UPLoadAnyWhere26.Size = new System.Drawing.Size(216, 24);
			this.UPLoadAnyWhere26.TabIndex = 4;
			this.UPLoadAnyWhere26.Text = "すべてのフォルダにアップロードを許可";
			// 
			// UPLoad7
			// 
			this.UPLoad7.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.UPLoad7.Location = new System.Drawing.Point(8, 64);
			this.UPLoad7.Name = "UPLoad7";
			this.UPLoad7.TabIndex = 3;
			this.UPLoad7.Text = "アップロード許可";
			// 
			// DownLoad6
			// 
			this.DownLoad6.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.DownLoad6.Location = new System.Drawing.Point(8, 40);
			this.DownLoad6.Name = "DownLoad6";
			this.DownLoad6.TabIndex = 2;
			this.DownLoad6.Text = "ダウンロード許可";
			// 
			// label4
			// 
			this.label4.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.label4.Location = new System.Drawing.Point(8, 8);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(272, 23);
			this.label4.TabIndex = 0;
			this.label4.Text = "ファイルについての権限";
			this.label4.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// NameBox
			// 
			this.NameBox.AllowDrop = true;
			this.NameBox.Location = new System.Drawing.Point(112, 8);
			this.NameBox.Name = "NameBox";
			this.NameBox.Size = new System.Drawing.Size(200, 19);
			this.NameBox.TabIndex = 4;
			this.NameBox.Text = "";
			// 
			// LogInBox
			// 
			this.LogInBox.AllowDrop = true;
			this.LogInBox.Location = new System.Drawing.Point(112, 32);
			this.LogInBox.Name = "LogInBox";
			this.LogInBox.Size = new System.Drawing.Size(200, 19);
			this.LogInBox.TabIndex = 5;
			this.LogInBox.Text = "";
			// 
			// PassBox
			// 
			this.PassBox.AllowDrop = true;
			this.PassBox.Location = new System.Drawing.Point(112, 56);
			this.PassBox.Name = "PassBox";
			this.PassBox.PasswordChar = '*';
			this.PassBox.Size = new System.Drawing.Size(200, 19);
			this.PassBox.TabIndex = 6;
			this.PassBox.Text = "1234567891";
			this.PassBox.KeyDown += new System.Windows.Forms.KeyEventHandler(this.PassBox_KeyDown);
			this.PassBox.MouseDown += new System.Windows.Forms.MouseEventHandler(this.PassBox_MouseDown);
			this.PassBox.TextChanged += new System.EventHandler(this.PassBox_TextChanged);
			this.PassBox.MouseMove += new System.Windows.Forms.MouseEventHandler(this.PassBox_MouseDown);
			// 
			// OKBtn
			// 
			this.OKBtn.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.OKBtn.Location = new System.Drawing.Point(240, 424);
			this.OKBtn.Name = "OKBtn";
			this.OKBtn.TabIndex = 7;
			this.OKBtn.Text = "保存";
			this.OKBtn.Click += new System.EventHandler(this.OKBtn_Click);
			// 
			// CanncelBtn
			// 
			this.CanncelBtn.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.CanncelBtn.Location = new System.Drawing.Point(152, 424);
			this.CanncelBtn.Name = "CanncelBtn";
			this.CanncelBtn.TabIndex = 8;
			this.CanncelBtn.Text = "キャンセル";
			this.CanncelBtn.Click += new System.EventHandler(this.CanncellBtn_Click);
			// 
			// DeleteBtn
			// 
			this.DeleteBtn.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.DeleteBtn.Location = new System.Drawing.Point(8, 424);
			this.DeleteBtn.Name = "DeleteBtn";
			this.DeleteBtn.TabIndex = 9;
			this.DeleteBtn.Text = "削除";
			this.DeleteBtn.Click += new System.EventHandler(this.DeleteBtn_Click);
			// 
			// AccountTableForm
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 12);
			this.ClientSize = new System.Drawing.Size(320, 455);
			this.Controls.AddRange(new System.Windows.Forms.Control[] {
																		  this.DeleteBtn,
																		  this.CanncelBtn,
																		  this.OKBtn,
																		  this.LogInBox,
																		  this.NameBox,
																		  this.panel1,
																		  this.label3,
																		  this.label2,
																		  this.label1,
																		  this.PassBox});
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Fixed3D;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.MinimumSize = new System.Drawing.Size(330, 484);
			this.Name = "AccountTableForm";
			this.Text = "AccountTableForm";
			this.Closing += new System.ComponentModel.CancelEventHandler(this.AccountTableForm_Closing);
			this.Load += new System.EventHandler(this.AccountTableForm_Load);
			this.panel1.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		private void PassBox_TextChanged(object sender, System.EventArgs e)
		{
			PassChanged = true;
		}

		private void PassBox_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			// Back or Delete clears the whole field instead of one character, so an existing
			// password is replaced rather than partly edited.
			if( e.KeyData == Keys.Back ||e.KeyData == Keys.Delete)
				PassBox.Text = "";
		}

		private void CanncellBtn_Click(object sender, System.EventArgs e)
		{
			this.Close();		
		}

		private void OKBtn_Click(object sender, System.EventArgs e)
		{
	
			// Stays null when the password box was not edited.
			String Password = null;
			if(PassChanged)
			{
				Password = PassBox.Text;
			}
			Int64 Access = CreateAccess();
			app.UserSender.RequestAccountCreateOrEdit(LogInBox.Text , Password , NameBox.Text , Access , Create , true);
			this.Close();		
		}

		private void DeleteBtn_Click(object sender, System.EventArgs e)
		{
			// The delete request is sent only after the user confirms with OK.
			DialogResult result = MessageBox.Show("このアカウントを削除しますか？", "メッセージ" , MessageBoxButtons.OKCancel , MessageBoxIcon.Warning);
			if(result == DialogResult.OK)
			{
				app.UserSender.RequestAccountDelete(LogInBox.Text , true);
				Close();
			}
		}

		/// <summary>
		/// Also wired to MouseMove in InitializeComponent, so the whole password stays selected
		/// while the pointer moves over the box.
		/// </summary>
		private void PassBox_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			PassBox.SelectAll();
		}

		private void AccountTableForm_Closing(object sender, System.ComponentModel.CancelEventArgs e)
		{
			// A minimized window is restored to Normal first, so the saved location and size are
			// those of the visible window; a maximized window is saved as it is.
			if(this.WindowState!= FormWindowState.Maximized)
				this.WindowState = FormWindowState.Normal;
			app.MainForm.RemoveOwnedForm(this);
			WindowPositionSetting.Save(this.Location , this.Size , "AccountTableForm");
		}

		private void AccountTableForm_Load(object sender, System.EventArgs e)
		{
				// Restores the bounds saved under the same key in AccountTableForm_Closing.
				this.Bounds = WindowPositionSetting.Load("AccountTableForm");
		}
		/// <summary>
		/// Closes the form when the connection goes down (state is false); any exception thrown by
		/// Close is swallowed.
		/// </summary>
		private void OnConnectionChanged(bool state)
		{
			try
			{
				if(!state)
					Close();
			}
			catch (Exception)
			{
			}			
		}

	}
}
