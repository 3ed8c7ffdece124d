/*
 * Shows a message from admin in a read-only rich text box, styled with the PM font and colours
 * from app.Setting, with a context menu to copy the selection, save the text as a plain-text file
 * or open the settings dialog. The constructor subscribes OnOptionChanged to four setting-change
 * events and Dispose removes the same four, so an open window restyles itself whenever those
 * settings change. The window's bounds are restored on Load and saved on Closing under the key
 * "AdminMessageForm".
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using BRADERA.DOC;
using BRADERA.Win32API;

namespace BRADERA.GUI
{
	/// <summary>
	/// AdminMsgForm の概要の説明です。
	/// </summary>
	public class AdminMsgForm : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Button OKBtn;
		private System.Windows.Forms.RichTextBox MsgViewBox;
		private System.Windows.Forms.ContextMenu OutPutBoxMenu;
		private System.Windows.Forms.MenuItem OCopyMenu;
		private System.Windows.Forms.MenuItem menuItem3;
		private System.Windows.Forms.MenuItem OSaveLogMenu;
		private System.Windows.Forms.MenuItem menuItem5;
		private System.Windows.Forms.MenuItem OOptionMenu;
		private System.Windows.Forms.Label NowTimeLabel;
		App app;
		/// <summary>
		///	 必要なデザイナ変数です。
		/// </summary>
		private System.ComponentModel.Container components = null;

		/// <summary>
		/// AdminMsgForm のインスタンスを初期化します
		/// </summary>
		public AdminMsgForm(string Msg, App app)
		{
			//
			// Windows フォーム デザイナ サポートに必要です。
			//
			InitializeComponent();
			// Must be assigned before the event subscriptions and OnOptionChanged, since both read
			// app.Setting.
			this.app = app;

			// adminの発言
			MsgViewBox.Text = Msg;

			//OnOptionChanged
			app.Setting.OnMsgFont += new SettingManager.SettingChangeEvent(OnOptionChanged);
			app.Setting.OnPMFontColor += new SettingManager.SettingChangeEvent(OnOptionChanged);
			app.Setting.OnPMBackColor += new SettingManager.SettingChangeEvent(OnOptionChanged);
			app.Setting.OnShowInTasBarCheck += new SettingManager.SettingChangeEvent(OnOptionChanged);
			OnOptionChanged();


			//現在時刻表示
			NowTimeLabel.Text = DateTime.Now.ToString("t");

			ChangeShowInTaskBar();

			//タイトル設定
			if(app.ServerName == null)
				Text = "adminからのメッセージ - BELREMEX";
			else
				Text = app.ServerName + " - adminからのメッセージ";
		}

		public void ChangeShowInTaskBar()
		{
			// When the setting is on, the form leaves the taskbar and becomes owned by the main
			// form instead; otherwise it shows its own taskbar button and is released from the
			// main form.
			if(app.Setting.ShowInTaskBarCheck == true)
			{
				ShowInTaskbar = false;
				app.MainForm.AddOwned(this);
			}
			else
			{
				ShowInTaskbar = true;
				app.MainForm.RemoveOwnedForm(this);
			}			
		}

		/// <summary>
		/// 使用されているリソースに後処理を実行します。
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
			// A new delegate for the same method and instance compares equal to the one added, so
			// these lines remove the constructor's subscriptions; otherwise the settings object
			// would keep calling into this disposed form.
			app.Setting.OnMsgFont -= new SettingManager.SettingChangeEvent(OnOptionChanged);
			app.Setting.OnPMFontColor -= new SettingManager.SettingChangeEvent(OnOptionChanged);
			app.Setting.OnPMBackColor -= new SettingManager.SettingChangeEvent(OnOptionChanged);
			app.Setting.OnShowInTasBarCheck -= new SettingManager.SettingChangeEvent(OnOptionChanged);
			base.Dispose( disposing );
		}

		#region Windows フォーム デザイナで生成されたコード 
		/// <summary>
		/// デザイナ サポートに必要なメソッドです。このメソッドの内容を
		/// コード エディタで変更しないでください。
		/// </summary>
		private void InitializeComponent()
		{
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(AdminMsgForm));
			this.OKBtn = new System.Windows.Forms.Button();
			this.MsgViewBox = new System.Windows.Forms.RichTextBox();
			this.OutPutBoxMenu = new System.Windows.Forms.ContextMenu();
			this.OCopyMenu = new System.Windows.Forms.MenuItem();
			this.menuItem3 = new System.Windows.Forms.MenuItem();
			this.OSaveLogMenu = new System.Windows.Forms.MenuItem();
			this.menuItem5 = new System.Windows.Forms.MenuItem();
			this.OOptionMenu = new System.Windows.Forms.MenuItem();
			this.NowTimeLabel = new System.Windows.Forms.Label();
			this.SuspendLayout();
			// 
			// OKBtn
			// 
			this.OKBtn.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.OKBtn.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.OKBtn.Location = new System.Drawing.Point(217, 119);
			this.OKBtn.Name = "OKBtn";
			this.OKBtn.Size = new System.Drawing.Size(75, 24);
			this.OKBtn.TabIndex = 1;
			this.OKBtn.Text = "OK";
			this.OKBtn.Click += new System.EventHandler(this.OKBtn_Click);
			// 
			// MsgViewBox
			// 
			this.MsgViewBox.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.MsgViewBox.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.MsgViewBox.ContextMenu = this.OutPutBoxMenu;
			this.MsgViewBox.HideSelection = false;
			this.MsgViewBox.Location = new System.Drawing.Point(-2, 0);
			this.MsgViewBox.Name = "MsgViewBox";
			this.MsgViewBox.ReadOnly = true;
			this.MsgViewBox.ScrollBars = System.Windows.Forms.RichTextBoxScrollBars.Vertical;
			this.MsgViewBox.Size = new System.Drawing.Size(301, 114);
			this.MsgViewBox.TabIndex = 2;
			this.MsgViewBox.Text = "";
			// 
			// OutPutBoxMenu
			// 
			this.OutPutBoxMenu.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																						  this.OCopyMenu,
																						  this.menuItem3,
																						  this.OSaveLogMenu,
																						  this.menuItem5,
																						  this.OOptionMenu});
			this.OutPutBoxMenu.Popup += new System.EventHandler(this.OutPutBoxMenu_Popup);
			// 
			// OCopyMenu
			// 
			this.OCopyMenu.Index = 0;
			this.OCopyMenu.Shortcut = System.Windows.Forms.Shortcut.CtrlC;
			this.OCopyMenu.Text = "コピー(&C)";
			this.OCopyMenu.Click += new System.EventHandler(this.OCopyMenu_Click);
			// 
			// menuItem3
			// 
			this.menuItem3.Index = 1;
			this.menuItem3.Text = "-";
			// 
			// OSaveLogMenu
			// 
			this.OSaveLogMenu.Index = 2;
			this.OSaveLogMenu.Text = "ログ保存(&S)";
			this.OSaveLogMenu.Click += new System.EventHandler(this.OSaveLogMenu_Click);
			// 
			// menuItem5
			// 
			this.menuItem5.Index = 3;
			this.menuItem5.Text = "-";
			// 
			// OOptionMenu
			// 
			this.OOptionMenu.Index = 4;
			this.OOptionMenu.Text = "設定(&O)";
			this.OOptionMenu.Click += new System.EventHandler(this.OOptionMenu_Click);
			// 
			// NowTimeLabel
			// 
			this.NowTimeLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.NowTimeLabel.Location = new System.Drawing.Point(5, 125);
			this.NowTimeLabel.Name = "NowTimeLabel";
			this.NowTimeLabel.Size = new System.Drawing.Size(71, 13);
			this.NowTimeLabel.TabIndex = 8;
			// 
			// AdminMsgForm
			// 
			this.AcceptButton = this.OKBtn;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 12);
			this.ClientSize = new System.Drawing.Size(296, 147);
			this.Controls.AddRange(new System.Windows.Forms.Control[] {
																		  this.MsgViewBox,
																		  this.OKBtn,
																		  this.NowTimeLabel});
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MinimumSize = new System.Drawing.Size(100, 100);
			this.Name = "AdminMsgForm";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "adminからのメッセージ";
			this.Closing += new System.ComponentModel.CancelEventHandler(this.AdminMsgForm_Closing);
			this.Load += new System.EventHandler(this.AdminMsgForm_Load);
			this.ResumeLayout(false);

		}
		#endregion

		#region コントロールイベント
		//OK
		private void OKBtn_Click(object sender, System.EventArgs e)
		{
			Close();
		}

		//ウィンドウを閉じる前に
		private void AdminMsgForm_Closing(object sender, System.ComponentModel.CancelEventArgs e)
		{
			//最小化から通常モードに戻して、ウィンドウ位置の保存
			if(WindowState != FormWindowState.Maximized)
				WindowState = FormWindowState.Normal;
			// A minimized window is first restored to Normal so that Location and Size record its
			// usual bounds.
			WindowPositionSetting.Save(Location, Size, "AdminMessageForm");

		}

		//ロード中
		private void AdminMsgForm_Load(object sender, System.EventArgs e)
		{
			// Runs after the constructor, so the saved bounds replace the designer's CenterParent
			// placement.
			Bounds = WindowPositionSetting.Load("AdminMessageForm");
			OnOptionChanged();

			// Flashing happens only when both checks are on; the timer check is passed through to
			// the flash call.
			if(app.Setting.FlashBarCheck == true && app.Setting.OnMsgFlashCheck == true)
				FLASHWINDOWEX.FlashTray_Active(Handle, app.Setting.FlashTaskTimerCheck);
		}

		//オプション表示
		private void OnOptionChanged()
		{
			MsgViewBox.Font			= app.Setting.PMFont;
			MsgViewBox.ForeColor	= Color.FromArgb(app.Setting.PMFontColor);
			MsgViewBox.BackColor	= Color.FromArgb(app.Setting.PMBackColor);

			ChangeShowInTaskBar();
		}

		//発言一覧メニューポップ
		private void OutPutBoxMenu_Popup(object sender, System.EventArgs e)
		{
			// Copy is offered only while some text is selected.
			if(MsgViewBox.SelectionLength == 0)
				OCopyMenu.Enabled = false;
			else
				OCopyMenu.Enabled = true;
		}

		//コピー
		private void OCopyMenu_Click(object sender, System.EventArgs e)
		{
			MsgViewBox.Copy();
		}

		//ログ保存
		private void OSaveLogMenu_Click(object sender, System.EventArgs e)
		{
			//ファイルダイアログ表示
			SaveFileDialog SaveDlg = new SaveFileDialog();
			SaveDlg.Filter = "txt files (*.txt)|*.txt";
			SaveDlg.FilterIndex = 1 ;
			SaveDlg.DefaultExt = "txt";
			SaveDlg.RestoreDirectory = true ;

			//保存する
			if(SaveDlg.ShowDialog() == DialogResult.OK && SaveDlg.FileName.Length > 0)
				MsgViewBox.SaveFile(SaveDlg.FileName, RichTextBoxStreamType.PlainText);
		}
		//設定
		private void OOptionMenu_Click(object sender, System.EventArgs e)
		{
			SettingForm inSetting = new SettingForm(app);
			// Opens the settings dialog modally on its third tab, at index 2.
			inSetting.tabControl1.SelectedTab = inSetting.tabControl1.TabPages[2];
			inSetting.ShowDialog();
		}
		#endregion
	}
}
