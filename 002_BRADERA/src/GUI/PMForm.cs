using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using BRADERA.DOC;
using BRADERA.Win32API;

namespace BRADERA.GUI
{
	/// <summary>
	/// 受信したプライベートメッセージの表示フォーム
	/// </summary>
	public class PMForm : System.Windows.Forms.Form
	{
		private System.Windows.Forms.RichTextBox MsgViewBox;
		private System.Windows.Forms.Button ReplyBtn;
		private System.Windows.Forms.Button CloseBtn;
		private System.Windows.Forms.Label NowTimeLabel;
		private App app;
		private int sock;
		private string nick;
		/// <summary>
		/// 必要なデザイナ変数です。
		/// </summary>
		private System.ComponentModel.Container components = null;

		public PMForm(int sock, string nick, string msg, App app)
		{
			//
			// Windows フォーム デザイナ サポートに必要です。
			//
			InitializeComponent();
			this.app = app;
			this.sock = sock;
			this.nick = nick;

			MsgViewBox.Text = msg;

			app.Setting.OnMsgFont += new SettingManager.SettingChangeEvent(OnOptionChanged);
			app.Setting.OnPMFontColor += new SettingManager.SettingChangeEvent(OnOptionChanged);
			app.Setting.OnPMBackColor += new SettingManager.SettingChangeEvent(OnOptionChanged);
			app.Setting.OnShowInTasBarCheck += new SettingManager.SettingChangeEvent(OnOptionChanged);
			OnOptionChanged();

			//受信時刻表示
			NowTimeLabel.Text = DateTime.Now.ToString("t");

			//タイトル設定
			Text = nick + " さんからのメッセージ";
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
			this.ReplyBtn = new System.Windows.Forms.Button();
			this.CloseBtn = new System.Windows.Forms.Button();
			this.NowTimeLabel = new System.Windows.Forms.Label();
			this.SuspendLayout();
			// 
			// MsgViewBox
			// 
			this.MsgViewBox.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.MsgViewBox.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.MsgViewBox.HideSelection = false;
			this.MsgViewBox.Location = new System.Drawing.Point(0, 0);
			this.MsgViewBox.Name = "MsgViewBox";
			this.MsgViewBox.ReadOnly = true;
			this.MsgViewBox.ScrollBars = System.Windows.Forms.RichTextBoxScrollBars.Vertical;
			this.MsgViewBox.Size = new System.Drawing.Size(296, 114);
			this.MsgViewBox.TabIndex = 2;
			this.MsgViewBox.Text = "";
			// 
			// ReplyBtn
			// 
			this.ReplyBtn.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.ReplyBtn.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.ReplyBtn.Location = new System.Drawing.Point(217, 119);
			this.ReplyBtn.Name = "ReplyBtn";
			this.ReplyBtn.Size = new System.Drawing.Size(75, 24);
			this.ReplyBtn.TabIndex = 0;
			this.ReplyBtn.Text = "返信";
			this.ReplyBtn.Click += new System.EventHandler(this.ReplyBtn_Click);
			// 
			// CloseBtn
			// 
			this.CloseBtn.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.CloseBtn.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.CloseBtn.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.CloseBtn.Location = new System.Drawing.Point(137, 119);
			this.CloseBtn.Name = "CloseBtn";
			this.CloseBtn.Size = new System.Drawing.Size(75, 24);
			this.CloseBtn.TabIndex = 1;
			this.CloseBtn.Text = "閉じる";
			this.CloseBtn.Click += new System.EventHandler(this.CloseBtn_Click);
			// 
			// NowTimeLabel
			// 
			this.NowTimeLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.NowTimeLabel.Location = new System.Drawing.Point(5, 125);
			this.NowTimeLabel.Name = "NowTimeLabel";
			this.NowTimeLabel.Size = new System.Drawing.Size(71, 13);
			this.NowTimeLabel.TabIndex = 3;
			// 
			// PMForm
			// 
			this.AcceptButton = this.ReplyBtn;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 12);
			this.CancelButton = this.CloseBtn;
			this.ClientSize = new System.Drawing.Size(296, 147);
			this.Controls.AddRange(new System.Windows.Forms.Control[] {
																		  this.MsgViewBox,
																		  this.ReplyBtn,
																		  this.CloseBtn,
																		  this.NowTimeLabel});
			this.MinimumSize = new System.Drawing.Size(200, 120);
			this.Name = "PMForm";
			this.Text = "メッセージ";
			this.Closing += new System.ComponentModel.CancelEventHandler(this.PMForm_Closing);
			this.Load += new System.EventHandler(this.PMForm_Load);
			this.ResumeLayout(false);

		}
		#endregion

		#region コントロールイベント
		//返信
		private void ReplyBtn_Click(object sender, System.EventArgs e)
		{
			PMSendForm form = new PMSendForm(sock, nick, app);
			form.Show();
			Close();
		}

		//閉じる
		private void CloseBtn_Click(object sender, System.EventArgs e)
		{
			Close();
		}

		//ウィンドウを閉じる前に
		private void PMForm_Closing(object sender, System.ComponentModel.CancelEventArgs e)
		{
			if(WindowState != FormWindowState.Maximized)
				WindowState = FormWindowState.Normal;
			WindowPositionSetting.Save(Location, Size, "PMForm");
			app.MainForm.RemoveOwnedForm(this);
		}

		/// <summary>
		/// Public because GeneralEventHandler runs it by hand when it shows the form without
		/// activating it (Show, which raises Load, is not called then).
		/// </summary>
		public void PMForm_Load(object sender, System.EventArgs e)
		{
			Rectangle bounds = WindowPositionSetting.Load("PMForm");
			if(bounds.Width > 0)
				Bounds = bounds;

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
		#endregion
	}
}
