using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using BRADERA.DOC;

namespace BRADERA.GUI
{
	/// <summary>
	/// プライベートメッセージ送信フォーム
	/// </summary>
	public class PMSendForm : System.Windows.Forms.Form
	{
		private System.Windows.Forms.TextBox MsgInputBox;
		private System.Windows.Forms.Button SendBtn;
		private System.Windows.Forms.Button CancelBtn;
		private App app;
		private int sock;
		private string nick;
		/// <summary>
		/// 必要なデザイナ変数です。
		/// </summary>
		private System.ComponentModel.Container components = null;

		public PMSendForm(int sock, string nick, App app)
		{
			//
			// Windows フォーム デザイナ サポートに必要です。
			//
			InitializeComponent();
			this.app = app;
			this.sock = sock;
			this.nick = nick;

			//タイトル設定
			Text = nick + " さんへのメッセージ";

			app.Setting.OnMsgFont += new SettingManager.SettingChangeEvent(OnOptionChanged);
			app.Setting.OnPMFontColor += new SettingManager.SettingChangeEvent(OnOptionChanged);
			app.Setting.OnPMBackColor += new SettingManager.SettingChangeEvent(OnOptionChanged);
			app.Setting.OnShowInTasBarCheck += new SettingManager.SettingChangeEvent(OnOptionChanged);
			OnOptionChanged();
		}

		public void ChangeShowInTaskBar()
		{
			// As in the other message windows: with the setting on, the form is owned by the main
			// form instead of having its own taskbar button.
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
			this.MsgInputBox = new System.Windows.Forms.TextBox();
			this.SendBtn = new System.Windows.Forms.Button();
			this.CancelBtn = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// MsgInputBox
			// 
			this.MsgInputBox.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.MsgInputBox.AcceptsReturn = true;
			this.MsgInputBox.Location = new System.Drawing.Point(0, 0);
			this.MsgInputBox.MaxLength = 0;
			this.MsgInputBox.Multiline = true;
			this.MsgInputBox.Name = "MsgInputBox";
			this.MsgInputBox.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
			this.MsgInputBox.Size = new System.Drawing.Size(296, 114);
			this.MsgInputBox.TabIndex = 0;
			this.MsgInputBox.Text = "";
			// 
			// SendBtn
			// 
			this.SendBtn.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.SendBtn.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.SendBtn.Location = new System.Drawing.Point(217, 119);
			this.SendBtn.Name = "SendBtn";
			this.SendBtn.Size = new System.Drawing.Size(75, 24);
			this.SendBtn.TabIndex = 1;
			this.SendBtn.Text = "送信";
			this.SendBtn.Click += new System.EventHandler(this.SendBtn_Click);
			// 
			// CancelBtn
			// 
			this.CancelBtn.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.CancelBtn.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.CancelBtn.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.CancelBtn.Location = new System.Drawing.Point(137, 119);
			this.CancelBtn.Name = "CancelBtn";
			this.CancelBtn.Size = new System.Drawing.Size(75, 24);
			this.CancelBtn.TabIndex = 2;
			this.CancelBtn.Text = "キャンセル";
			this.CancelBtn.Click += new System.EventHandler(this.CancelBtn_Click);
			// 
			// PMSendForm
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 12);
			this.CancelButton = this.CancelBtn;
			this.ClientSize = new System.Drawing.Size(296, 147);
			this.Controls.AddRange(new System.Windows.Forms.Control[] {
																		  this.MsgInputBox,
																		  this.SendBtn,
																		  this.CancelBtn});
			this.MinimumSize = new System.Drawing.Size(200, 120);
			this.Name = "PMSendForm";
			this.Text = "メッセージ";
			this.Closing += new System.ComponentModel.CancelEventHandler(this.PMSendForm_Closing);
			this.Load += new System.EventHandler(this.PMSendForm_Load);
			this.ResumeLayout(false);

		}
		#endregion

		#region コントロールイベント
		//送信
		private void SendBtn_Click(object sender, System.EventArgs e)
		{
			// An empty message sends nothing and keeps the window open.
			if(MsgInputBox.Text.Equals(""))
				return;

			app.ChatSender.SendMessage(sock, MsgInputBox.Text, true);

			// 送ったメッセージもログに残す
			if(app.Setting.SavePMLogCheck)
			{
				AutoLogSave saveLog = new AutoLogSave(app);
				saveLog.SaveMsg(MsgInputBox.Text, app.Setting.NickName, nick);
			}
			Close();
		}

		//キャンセル
		private void CancelBtn_Click(object sender, System.EventArgs e)
		{
			Close();
		}

		//ウィンドウを閉じる前に
		private void PMSendForm_Closing(object sender, System.ComponentModel.CancelEventArgs e)
		{
			//最小化から通常モードに戻して、ウィンドウ位置の保存
			if(WindowState != FormWindowState.Maximized)
				WindowState = FormWindowState.Normal;
			WindowPositionSetting.Save(Location, Size, "PMSendForm");
			app.MainForm.RemoveOwnedForm(this);
		}

		//ロード中
		private void PMSendForm_Load(object sender, System.EventArgs e)
		{
			// Nothing saved yet gives an empty rectangle; the designer size is kept then.
			Rectangle bounds = WindowPositionSetting.Load("PMSendForm");
			if(bounds.Width > 0)
				Bounds = bounds;
		}

		//オプション表示
		private void OnOptionChanged()
		{
			MsgInputBox.Font		= app.Setting.PMFont;
			MsgInputBox.ForeColor	= Color.FromArgb(app.Setting.PMFontColor);
			MsgInputBox.BackColor	= Color.FromArgb(app.Setting.PMBackColor);

			ChangeShowInTaskBar();
		}
		#endregion
	}
}
