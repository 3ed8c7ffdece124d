/*
 * Shows an invitation from another user, named by Nick, and lets the user accept or decline it.
 * Accepting opens a PrivateChatForm and joins it by PCID, while declining sends a decline for that
 * PCID through app.ChatSender; both then close this form. The constructor subscribes to app
 * setting and connection events, and Dispose removes the same handlers, so the app's events stop
 * reaching the form once it is gone. Window bounds are saved under the key "PCInvitedForm" on
 * closing and read back under it on load.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

using BRADERA.DOC;

namespace BRADERA.GUI
{
	/// <summary>
	/// PCInvitedForm の概要の説明です。
	/// </summary>
	public class PCInvitedForm : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Label MSGLabel;

		/// <summary>
		/// 必要なデザイナ変数です。
		/// </summary>
		private System.ComponentModel.Container components = null;

		private System.Windows.Forms.Button OKbtn;
		private System.Windows.Forms.Button Canncelbtn;
		private App app;
		private int Sock;
		private int PCID;
		private MethodInvoker mi;

		public PCInvitedForm(int PCID, int Sock, string Nick, App app)
		{
			//
			// Windows フォーム デザイナ サポートに必要です。
			//
			InitializeComponent();
			this.app = app;
			this.Sock = Sock;
			this.PCID = PCID;
			MSGLabel.Text = Nick +  " さんからプライベートチャットの招待です。";
			// The title carries the current time in short-time format ("t"), so each invitation
			// shows when it arrived.
			this.Text = ("プライベートチャットの招待[" + DateTime.Now.ToString("t") + "]");
			mi = new MethodInvoker(ShowForm);
			// Applied once here with the current setting; OnOptionChanged reapplies it whenever
			// that setting changes.
			ChangeShowInTaskBar();
            app.Setting.OnShowInTasBarCheck += new SettingManager.SettingChangeEvent(OnOptionChanged);
			app.ConnectionStateChange += new App.ConnectionChangeEvent(OnConnectionChanged);
		}

		public void ChangeShowInTaskBar()
		{
			// When the setting is on, the form stays off the taskbar and is attached to the main
			// form instead; when it is off, the form gets its own taskbar button and is detached.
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

			// Runs whether or not disposing is true; without it the app's events would keep
			// referring to this form after disposal.
			app.ConnectionStateChange -= new App.ConnectionChangeEvent(OnConnectionChanged);
			app.Setting.OnShowInTasBarCheck -= new SettingManager.SettingChangeEvent(OnOptionChanged);

			base.Dispose( disposing );
		}

		#region Windows フォーム デザイナで生成されたコード 
		/// <summary>
		/// デザイナ サポートに必要なメソッドです。
		/// このメソッドの内容をコード エディタで変更しないでください。
		/// </summary>
		private void InitializeComponent()
		{
			this.MSGLabel = new System.Windows.Forms.Label();
			this.OKbtn = new System.Windows.Forms.Button();
			this.Canncelbtn = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// MSGLabel
			// 
			this.MSGLabel.Location = new System.Drawing.Point(8, 8);
			this.MSGLabel.Name = "MSGLabel";
			this.MSGLabel.Size = new System.Drawing.Size(280, 23);
			this.MSGLabel.TabIndex = 0;
			// 
			// OKbtn
			// 
			this.OKbtn.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.OKbtn.Location = new System.Drawing.Point(208, 40);
			this.OKbtn.Name = "OKbtn";
			this.OKbtn.TabIndex = 1;
			this.OKbtn.Text = "参加します";
			this.OKbtn.Click += new System.EventHandler(this.OKbtn_Click);
			// 
			// Canncelbtn
			// 
			this.Canncelbtn.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.Canncelbtn.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.Canncelbtn.Location = new System.Drawing.Point(8, 40);
			this.Canncelbtn.Name = "Canncelbtn";
			this.Canncelbtn.TabIndex = 2;
			this.Canncelbtn.Text = "拒否します";
			this.Canncelbtn.Click += new System.EventHandler(this.Canncelbtn_Click);
			// 
			// PCInvitedForm
			// 
			this.AcceptButton = this.OKbtn;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 12);
			this.CancelButton = this.Canncelbtn;
			this.ClientSize = new System.Drawing.Size(292, 71);
			this.Controls.AddRange(new System.Windows.Forms.Control[] {
																		   this.Canncelbtn,
																		   this.OKbtn,
																		   this.MSGLabel});
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "PCInvitedForm";
			this.Text = "プライベートチャットの招待";
			this.Closing += new System.ComponentModel.CancelEventHandler(this.PCInvitedForm_Closing);
			this.Load += new System.EventHandler(this.PCInvitedForm_Load);
			this.ResumeLayout(false);

		}
		#endregion

		private void ShowForm()
		{
			PrivateChatForm dlg = new PrivateChatForm(app);
			dlg.JoinPrivateChat(this.PCID);
			dlg.ShowDialog();
		}

		private void OKbtn_Click(object sender, System.EventArgs e)
		{
			PrivateChatForm dlg = new PrivateChatForm(app);
			dlg.Show();
			dlg.JoinPrivateChat(this.PCID);
			this.Close();
		}

		private void Canncelbtn_Click(object sender, System.EventArgs e)
		{
			app.ChatSender.SendPrivateChatDecline(this.PCID);
			this.Close();
		}

		private void PCInvitedForm_Closing(object sender, System.ComponentModel.CancelEventArgs e)
		{
			if(this.WindowState != FormWindowState.Maximized)	//最大化でなければ
			{
				// Any state but maximized, such as minimized, is set to Normal first, so the
				// location and size saved next are those of the normal window.
				this.WindowState = FormWindowState.Normal;		//一応、有り得ないとおもっているけど。
			}

			WindowPositionSetting.Save(this.Location, this.Size, "PCInvitedForm");

			app.MainForm.RemoveOwnedForm(this);
		}

		private void PCInvitedForm_Load(object sender, System.EventArgs e)
		{
			// Restores the saved position and size (the first size ships in Option\, and holds the
			// layout as the system's font scales it).
			this.Bounds = WindowPositionSetting.Load("PCInvitedForm");

			// Flashing needs both the general flash setting and the invitation-specific one.
			if(app.Setting.FlashBarCheck && app.Setting.PCInviteFlashCheck)
			{
				Win32API.FLASHWINDOWEX.FlashTray_Active(	this.Handle, app.Setting.FlashTaskTimerCheck);
			}
		}


		private void OnConnectionChanged(bool state)
		{
			try
			{
                // On disconnect both buttons are disabled, so neither accept nor decline can be
                // sent; a later true state does not re-enable them.
                if (!state)
                {
                    this.OKbtn.Enabled = false;
                    this.Canncelbtn.Enabled = false;
                }
			}
			catch(Exception)
			{
			}
		
		}
	}
}
