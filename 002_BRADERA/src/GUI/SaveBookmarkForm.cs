/*
 * Dialog that gathers a server address, login name, password and bookmark name, prefilled by the
 * caller through the constructors. Save requires a non-empty address and name, hands all four
 * values to DOC.BookmarkFile built from the shared App, then closes. Clear empties every box and
 * leaves the dialog open, while Cancel closes it without writing anything.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace BRADERA.GUI
{
	public class SaveBookmarkForm : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Label PasswordLabel;
		private System.Windows.Forms.Label LoginLabel;
		private System.Windows.Forms.Label AddressLabel;
		private System.Windows.Forms.TextBox PasswordBox;
		private System.Windows.Forms.TextBox LoginNameBox;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label InfoLabel;
		private System.Windows.Forms.Button SaveBtn;
		private System.Windows.Forms.Button CanncelBtn;
		private System.Windows.Forms.TextBox AddressBox;
		private System.Windows.Forms.Button ClearBtn;
		/// <summary>
		/// Public, unlike the other controls, so callers can read or set the bookmark name
		/// directly.
		/// </summary>
		public System.Windows.Forms.TextBox FileNameBox;
		private App app;

		/// <summary>
		/// 必要なデザイナ変数です。
		/// </summary>
		private System.ComponentModel.Container components = null;

        /// <summary>
        /// app must be non-null, because its Setting is read here.
        /// </summary>
        public SaveBookmarkForm(string address, string loginName, string password, App app)
		{
			//
			// Windows フォーム デザイナ サポートに必要です。
			//
			InitializeComponent();

			AddressBox.Text = address;
			LoginNameBox.Text = loginName;
			PasswordBox.Text = password;
			this.app = app;

			//設定
			if(app.Setting.ShowInTaskBarCheck == true)
			{
				this.ShowInTaskbar = false;
			}
			else
			{
				this.ShowInTaskbar = true;
			}
		}
		/// <summary>
		/// Chains to the four-argument constructor first, so the controls exist before the file
		/// name is filled in.
		/// </summary>
		public SaveBookmarkForm(string fileName, string address, string loginName, string password, App app):this(address, loginName, password, app)
		{
			FileNameBox.Text = fileName;
		}
		private SaveBookmarkForm()
		{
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

            base.Dispose(disposing);
		}

		#region Windows フォーム デザイナで生成されたコード
		/// <summary>
		/// デザイナ サポートに必要なメソッドです。このメソッドの内容を
		/// コード エディタで変更しないでください。
		/// </summary>
		private void InitializeComponent()
		{
			this.PasswordLabel = new System.Windows.Forms.Label();
			this.LoginLabel = new System.Windows.Forms.Label();
			this.AddressLabel = new System.Windows.Forms.Label();
			this.PasswordBox = new System.Windows.Forms.TextBox();
			this.LoginNameBox = new System.Windows.Forms.TextBox();
			this.label1 = new System.Windows.Forms.Label();
			this.FileNameBox = new System.Windows.Forms.TextBox();
			this.InfoLabel = new System.Windows.Forms.Label();
			this.SaveBtn = new System.Windows.Forms.Button();
			this.CanncelBtn = new System.Windows.Forms.Button();
			this.AddressBox = new System.Windows.Forms.TextBox();
			this.ClearBtn = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// PasswordLabel
			// 
			this.PasswordLabel.BackColor = System.Drawing.SystemColors.Control;
			this.PasswordLabel.Location = new System.Drawing.Point(8, 80);
			this.PasswordLabel.Name = "PasswordLabel";
			this.PasswordLabel.Size = new System.Drawing.Size(88, 16);
			this.PasswordLabel.TabIndex = 22;
			this.PasswordLabel.Text = "パスワード :";
			// 
			// LoginLabel
			// 
			this.LoginLabel.BackColor = System.Drawing.SystemColors.Control;
			this.LoginLabel.Location = new System.Drawing.Point(8, 48);
			this.LoginLabel.Name = "LoginLabel";
			this.LoginLabel.Size = new System.Drawing.Size(88, 23);
			this.LoginLabel.TabIndex = 21;
			this.LoginLabel.Text = "ログインネーム :";
			// 
			// AddressLabel
			// 
			this.AddressLabel.BackColor = System.Drawing.SystemColors.Control;
			this.AddressLabel.Location = new System.Drawing.Point(8, 16);
			this.AddressLabel.Name = "AddressLabel";
			this.AddressLabel.Size = new System.Drawing.Size(80, 16);
			this.AddressLabel.TabIndex = 20;
			this.AddressLabel.Text = "アドレス :";
			// 
			// PasswordBox
			// 
			this.PasswordBox.AllowDrop = true;
			this.PasswordBox.BackColor = System.Drawing.Color.White;
			this.PasswordBox.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.PasswordBox.ForeColor = System.Drawing.SystemColors.WindowText;
			this.PasswordBox.Location = new System.Drawing.Point(120, 80);
			this.PasswordBox.MaxLength = 34;
			this.PasswordBox.Name = "PasswordBox";
			this.PasswordBox.Size = new System.Drawing.Size(144, 19);
			this.PasswordBox.TabIndex = 3;
			this.PasswordBox.Text = "";
			// 
			// LoginNameBox
			// 
			this.LoginNameBox.AllowDrop = true;
			this.LoginNameBox.BackColor = System.Drawing.Color.White;
			this.LoginNameBox.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.LoginNameBox.Location = new System.Drawing.Point(120, 48);
			this.LoginNameBox.MaxLength = 34;
			this.LoginNameBox.Name = "LoginNameBox";
			this.LoginNameBox.Size = new System.Drawing.Size(144, 19);
			this.LoginNameBox.TabIndex = 2;
			this.LoginNameBox.Text = "";
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(8, 112);
			this.label1.Name = "label1";
			this.label1.TabIndex = 23;
			this.label1.Text = "お気に入りの名前";
			// 
			// FileNameBox
			// 
			this.FileNameBox.AllowDrop = true;
			this.FileNameBox.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.FileNameBox.Location = new System.Drawing.Point(120, 112);
			this.FileNameBox.MaxLength = 215;
			this.FileNameBox.Name = "FileNameBox";
			this.FileNameBox.Size = new System.Drawing.Size(144, 19);
			this.FileNameBox.TabIndex = 4;
			this.FileNameBox.Text = "";
			// 
			// InfoLabel
			// 
			this.InfoLabel.Location = new System.Drawing.Point(8, 152);
			this.InfoLabel.Name = "InfoLabel";
			this.InfoLabel.Size = new System.Drawing.Size(208, 23);
			this.InfoLabel.TabIndex = 25;
			this.InfoLabel.Text = "必ずお気に入りの名前を入力してください";
			// 
			// SaveBtn
			// 
			this.SaveBtn.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			this.SaveBtn.Location = new System.Drawing.Point(184, 184);
			this.SaveBtn.Name = "SaveBtn";
			this.SaveBtn.TabIndex = 5;
			this.SaveBtn.Text = "保存";
			this.SaveBtn.Click += new System.EventHandler(this.SaveBtn_Click);
			// 
			// CanncelBtn
			// 
			this.CanncelBtn.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			this.CanncelBtn.Location = new System.Drawing.Point(8, 184);
			this.CanncelBtn.Name = "CanncelBtn";
			this.CanncelBtn.TabIndex = 7;
			this.CanncelBtn.Text = "キャンセル";
			this.CanncelBtn.Click += new System.EventHandler(this.CanncelBtn_Click);
			// 
			// AddressBox
			// 
			this.AddressBox.AllowDrop = true;
			this.AddressBox.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.AddressBox.Location = new System.Drawing.Point(120, 16);
			this.AddressBox.Name = "AddressBox";
			this.AddressBox.Size = new System.Drawing.Size(144, 19);
			this.AddressBox.TabIndex = 1;
			this.AddressBox.Text = "";
			// 
			// ClearBtn
			// 
			this.ClearBtn.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			this.ClearBtn.Location = new System.Drawing.Point(96, 184);
			this.ClearBtn.Name = "ClearBtn";
			this.ClearBtn.TabIndex = 6;
			this.ClearBtn.Text = "クリア";
			this.ClearBtn.Click += new System.EventHandler(this.ClearBtn_Click);
			// 
			// SaveBookmarkForm
			// 
			this.AcceptButton = this.SaveBtn;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 12);
			this.ClientSize = new System.Drawing.Size(272, 213);
			this.Controls.AddRange(new System.Windows.Forms.Control[] {
                                                                          this.ClearBtn,
                                                                          this.AddressBox,
                                                                          this.CanncelBtn,
                                                                          this.SaveBtn,
                                                                          this.InfoLabel,
                                                                          this.FileNameBox,
                                                                          this.label1,
                                                                          this.PasswordLabel,
                                                                          this.LoginLabel,
                                                                          this.AddressLabel,
                                                                          this.PasswordBox,
                                                                          this.LoginNameBox});
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "SaveBookmarkForm";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "お気に入りの保存";
			this.ResumeLayout(false);

		}
		#endregion

		#region イベント処理
		private void ClearBtn_Click(object sender, System.EventArgs e)
		{
			AddressBox.Text = "";
			LoginNameBox.Text = "";
			PasswordBox.Text = "";
			FileNameBox.Text = "";
		}
		private void SaveBtn_Click(object sender, System.EventArgs e)
		{
			//保存処理
			if( this.AddressBox.Text == "" )
			{
				MessageBox.Show("サーバのアドレスを入力してください。", "メッセージ",
					MessageBoxButtons.OK, MessageBoxIcon.Information);
				return;
			}
			// The address is checked first, so only one missing field is reported per click, and
			// text made only of spaces passes both checks.
			if( this.FileNameBox.Text == "" )
			{
				MessageBox.Show("お気に入りの名前を入力してください。", "メッセージ",
					MessageBoxButtons.OK, MessageBoxIcon.Information);
				return;
			}
		
			//適切ならブックマークを保存
			DOC.BookmarkFile bookmark = new DOC.BookmarkFile(app);
			// The argument order here is name, login, password, address, which differs from the
			// constructor order.
			bookmark.SaveBookMark(this.FileNameBox.Text, this.LoginNameBox.Text, this.PasswordBox.Text, this.AddressBox.Text);
		
			//終了
			this.Close();
		}

		private void CanncelBtn_Click(object sender, System.EventArgs e)
		{
			this.Close();
		}
		#endregion
	}
}
