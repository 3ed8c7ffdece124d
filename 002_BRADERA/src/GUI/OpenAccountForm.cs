/*
 * Asks for a login name, sends an account-info request for it through app.UserSender and closes at
 * once without waiting for the reply. It also closes itself when the connection drops.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace BRADERA.GUI
{
	/// <summary>
	/// 開くアカウントのログイン名を聞いて、その情報を要求する。応答が届くと
	/// GeneralEventHandler が AccountTableForm で開く。
	/// </summary>
	public class OpenAccountForm : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Button OKBtn;
		private System.Windows.Forms.Button CanncelBtn;
		private System.Windows.Forms.TextBox LoginInputBox;
		private System.Windows.Forms.Label label1;
		private App app;

		/// <summary>
		/// 必要なデザイナ変数です。
		/// </summary>
		private System.ComponentModel.Container components = null;

		public OpenAccountForm(App app)
		{
			InitializeComponent();
			this.app = app;

			// The taskbar choice is read only once here, so later changes to the setting do not
			// affect this form.
			if (app.Setting.ShowInTaskBarCheck) {
				this.ShowInTaskbar = false;
			} else {
				this.ShowInTaskbar = true;
			}
			app.ConnectionStateChange += new App.ConnectionChangeEvent(this.OnConnectionChanged);
		}

		/// <summary>
		/// 使用されているリソースに後処理を実行します。
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			// Unsubscribed here so that App no longer holds this form after it is disposed.
			app.ConnectionStateChange -= new App.ConnectionChangeEvent(this.OnConnectionChanged);
			base.Dispose( disposing );
		}

		#region Windows フォーム デザイナで生成されたコード
		/// <summary>
		/// デザイナ サポートに必要なメソッドです。このメソッドの内容を
		/// コード エディタで変更しないでください。
		/// </summary>
		private void InitializeComponent()
		{
			this.OKBtn = new System.Windows.Forms.Button();
			this.CanncelBtn = new System.Windows.Forms.Button();
			this.LoginInputBox = new System.Windows.Forms.TextBox();
			this.label1 = new System.Windows.Forms.Label();
			this.SuspendLayout();
			// 
			// OKBtn
			// 
			this.OKBtn.Location = new System.Drawing.Point(184, 40);
			this.OKBtn.Name = "OKBtn";
			this.OKBtn.TabIndex = 1;
			this.OKBtn.Text = "開く";
			this.OKBtn.Click += new System.EventHandler(this.OKBtn_Click);
			// 
			// CanncelBtn
			// 
			this.CanncelBtn.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.CanncelBtn.Location = new System.Drawing.Point(7, 40);
			this.CanncelBtn.Name = "CanncelBtn";
			this.CanncelBtn.TabIndex = 2;
			this.CanncelBtn.Text = "キャンセル";
			this.CanncelBtn.Click += new System.EventHandler(this.CanncelBtn_Click);
			// 
			// LoginInputBox
			// 
			this.LoginInputBox.Location = new System.Drawing.Point(79, 10);
			this.LoginInputBox.Name = "LoginInputBox";
			this.LoginInputBox.Size = new System.Drawing.Size(180, 19);
			this.LoginInputBox.TabIndex = 0;
			this.LoginInputBox.Text = "";
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(6, 13);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(70, 15);
			this.label1.TabIndex = 3;
			this.label1.Text = "ログイン名:";
			// 
			// OpenAccountForm
			// 
			this.AcceptButton = this.OKBtn;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 12);
			this.CancelButton = this.CanncelBtn;
			this.ClientSize = new System.Drawing.Size(266, 68);
			this.Controls.AddRange(new System.Windows.Forms.Control[] {
																		  this.label1,
																		  this.LoginInputBox,
																		  this.CanncelBtn,
																		  this.OKBtn});
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "OpenAccountForm";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "アカウントを開く";
			this.ResumeLayout(false);

		}
		#endregion

		private void OKBtn_Click(object sender, System.EventArgs e)
		{
			// 空のログイン名では何も送らず、ダイアログを開いたままにする
			if(LoginInputBox.Text.Equals(""))
			{
				return;
			}
			app.UserSender.RequestAccountInfo(LoginInputBox.Text, true);
			this.Close();
		}

		private void CanncelBtn_Click(object sender, System.EventArgs e)
		{
			this.Close();
		}

		// 切断されたら、ウィンドウを閉じる
		private void OnConnectionChanged(bool state)
		{
			// Any exception from Close is discarded so it does not reach the code that raised
			// ConnectionStateChange. A reconnect (state true) is ignored.
			try
			{
				if(!state)
				{
					this.Close();
				}
			}
			catch(System.Exception)
			{
			}
		}
	}
}
