using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using BRADERA.DOC;
using BRADERA.Win32API;

namespace BRADERA.GUI
{
	/// <summary>
	/// プライベートメッセージをチャットスタイルで使うフォーム。相手のソケット番号ごとに一つ、
	/// app.PMChatForms に登録される。
	/// </summary>
	public class PMChatForm : System.Windows.Forms.Form
	{
		private System.Windows.Forms.RichTextBox MsgViewBox;
		private System.Windows.Forms.Panel InputPanel;
		private System.Windows.Forms.TextBox MsgInputBox;
		private System.Windows.Forms.Button SendBtn;
		private App app;
		private int sock;
		private string nick;
		private ShowMsgDelegate showMsg;
		/// <summary>
		/// 必要なデザイナ変数です。
		/// </summary>
		private System.ComponentModel.Container components = null;

		public PMChatForm(App app, int sock, string nick)
		{
			//
			// Windows フォーム デザイナ サポートに必要です。
			//
			InitializeComponent();
			this.app = app;
			this.sock = sock;
			this.nick = nick;
			showMsg = new ShowMsgDelegate(ShowMsg);

			app.Setting.OnMsgFont += new SettingManager.SettingChangeEvent(OnOptionChanged);
			app.Setting.OnPMFontColor += new SettingManager.SettingChangeEvent(OnOptionChanged);
			app.Setting.OnPMBackColor += new SettingManager.SettingChangeEvent(OnOptionChanged);
			app.Setting.OnShowInTasBarCheck += new SettingManager.SettingChangeEvent(OnOptionChanged);
			OnOptionChanged();

			//タイトル設定
			Text = nick + " - メッセージ";
		}

		public void ChangeShowInTaskBar()
		{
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
			this.MsgViewBox = new System.Windows.Forms.RichTextBox();
			this.InputPanel = new System.Windows.Forms.Panel();
			this.MsgInputBox = new System.Windows.Forms.TextBox();
			this.SendBtn = new System.Windows.Forms.Button();
			this.InputPanel.SuspendLayout();
			this.SuspendLayout();
			// 
			// MsgViewBox
			// 
			this.MsgViewBox.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.MsgViewBox.Dock = System.Windows.Forms.DockStyle.Fill;
			this.MsgViewBox.HideSelection = false;
			this.MsgViewBox.Name = "MsgViewBox";
			this.MsgViewBox.ReadOnly = true;
			this.MsgViewBox.ScrollBars = System.Windows.Forms.RichTextBoxScrollBars.ForcedVertical;
			this.MsgViewBox.Size = new System.Drawing.Size(300, 150);
			this.MsgViewBox.TabIndex = 2;
			this.MsgViewBox.Text = "";
			// 
			// InputPanel
			// 
			this.InputPanel.Controls.AddRange(new System.Windows.Forms.Control[] {
																					 this.MsgInputBox,
																					 this.SendBtn});
			this.InputPanel.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.InputPanel.Name = "InputPanel";
			this.InputPanel.Size = new System.Drawing.Size(300, 40);
			this.InputPanel.TabIndex = 0;
			// 
			// MsgInputBox
			// 
			this.MsgInputBox.Dock = System.Windows.Forms.DockStyle.Fill;
			this.MsgInputBox.MaxLength = 0;
			this.MsgInputBox.Multiline = true;
			this.MsgInputBox.Name = "MsgInputBox";
			this.MsgInputBox.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
			this.MsgInputBox.Size = new System.Drawing.Size(240, 40);
			this.MsgInputBox.TabIndex = 0;
			this.MsgInputBox.Text = "";
			// 
			// SendBtn
			// 
			this.SendBtn.Dock = System.Windows.Forms.DockStyle.Right;
			this.SendBtn.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.SendBtn.Name = "SendBtn";
			this.SendBtn.Size = new System.Drawing.Size(60, 40);
			this.SendBtn.TabIndex = 1;
			this.SendBtn.Text = "送信";
			this.SendBtn.Click += new System.EventHandler(this.SendBtn_Click);
			// 
			// PMChatForm
			// 
			this.AcceptButton = this.SendBtn;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 12);
			this.ClientSize = new System.Drawing.Size(300, 190);
			this.Controls.AddRange(new System.Windows.Forms.Control[] {
																		  this.MsgViewBox,
																		  this.InputPanel});
			this.MinimumSize = new System.Drawing.Size(200, 120);
			this.Name = "PMChatForm";
			this.Text = "メッセージ";
			this.Activated += new System.EventHandler(this.PMChatForm_Activated);
			this.Closing += new System.ComponentModel.CancelEventHandler(this.PMChatForm_Closing);
			this.Load += new System.EventHandler(this.PMChatForm_Load);
			this.InputPanel.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// Called from GeneralEventHandler with each received message; the line is added on the
		/// form's thread. The received message is logged by the caller.
		/// </summary>
		public void AppendMsgAsync(string msg)
		{
			try
			{
				BeginInvoke(showMsg, new object[]{msg});
			}
			catch(Exception){}
		}

		private void ShowMsg(string msg)
		{
			AppendMsg(nick, msg);

			// ウィンドウが非アクティブなら点滅
			if(app.Setting.FlashBarCheck && app.Setting.OnMsgFlashCheck && this != Form.ActiveForm)
				FLASHWINDOWEX.FlashTray_TIMER(Handle, app.Setting.FlashTaskTimerCheck);
		}

		/// <summary>
		/// 発言を一行追加する。書式はメッセージログと同じ「時刻 &lt;名前&gt; 本文」。
		/// </summary>
		private void AppendMsg(string name, string msg)
		{
			if(MsgViewBox.Text.Length > 0)
				MsgViewBox.AppendText("\r\n");
			MsgViewBox.AppendText(DateTime.Now.ToString("HH:mm") + " <" + name + "> " + msg);
		}

		#region コントロールイベント
		//送信
		private void SendBtn_Click(object sender, System.EventArgs e)
		{
			string msg = MsgInputBox.Text;
			if(msg.Equals(""))
				return;

			app.ChatSender.SendMessage(sock, msg, true);
			AppendMsg(app.Setting.NickName, msg);

			// 送ったメッセージもログに残す(受信分はGeneralEventHandlerが保存する)
			if(app.Setting.SavePMLogCheck)
			{
				AutoLogSave saveLog = new AutoLogSave(app);
				saveLog.SaveMsg(msg, app.Setting.NickName, nick);
			}
			MsgInputBox.ResetText();
		}

		private void PMChatForm_Activated(object sender, System.EventArgs e)
		{
			FLASHWINDOWEX.StopFlash(Handle);
		}

		//ウィンドウを閉じる前に
		private void PMChatForm_Closing(object sender, System.ComponentModel.CancelEventArgs e)
		{
			if(WindowState != FormWindowState.Maximized)
				WindowState = FormWindowState.Normal;
			WindowPositionSetting.Save(Location, Size, "PMChatForm");
			app.MainForm.RemoveOwnedForm(this);
		}

		/// <summary>
		/// Public because GeneralEventHandler runs it by hand when it shows the form without
		/// activating it.
		/// </summary>
		public void PMChatForm_Load(object sender, System.EventArgs e)
		{
			Rectangle bounds = WindowPositionSetting.Load("PMChatForm");
			if(bounds.Width > 0)
				Bounds = bounds;
		}

		//オプション表示
		private void OnOptionChanged()
		{
			MsgViewBox.Font			= app.Setting.PMFont;
			MsgViewBox.ForeColor	= Color.FromArgb(app.Setting.PMFontColor);
			MsgViewBox.BackColor	= Color.FromArgb(app.Setting.PMBackColor);
			MsgInputBox.Font		= app.Setting.PMFont;
			MsgInputBox.ForeColor	= Color.FromArgb(app.Setting.PMFontColor);
			MsgInputBox.BackColor	= Color.FromArgb(app.Setting.PMBackColor);

			ChangeShowInTaskBar();
		}
		#endregion

		private delegate void ShowMsgDelegate(string msg);
	}
}
