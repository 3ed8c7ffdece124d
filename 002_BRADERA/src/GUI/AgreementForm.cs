/*
 * Shows the server's agreement text in the chat font and colours, centred on the chat window that
 * owns it. The agreed flag links the two ways out. The agree button sets it, sends the agreement
 * and closes, and the Closed handler disconnects whenever the form closes by any other route.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace BRADERA.GUI
{
	/// <summary>
	/// ログイン後にサーバーから届いた同意事項を表示する。同意すれば同意を送り、
	/// 同意しなければ(閉じても)切断する。
	/// </summary>
	public class AgreementForm : System.Windows.Forms.Form
	{
		private System.Windows.Forms.RichTextBox AgreementViewBox;
		private System.Windows.Forms.Button AgreeBtn;
		private System.Windows.Forms.Button DisagreeBtn;
		private App app;
		private bool agreed = false;
		/// <summary>
		/// 必要なデザイナ変数です。
		/// </summary>
		private System.ComponentModel.Container components = null;

		public AgreementForm(string agreement, App app, ChatForm chatForm)
		{
			//
			// Windows フォーム デザイナ サポートに必要です。
			//
			InitializeComponent();
			this.app = app;
			// メインウィンドウの中央に出す
			Owner = chatForm;

			AgreementViewBox.Font		= app.Setting.ChatFont;
			AgreementViewBox.ForeColor	= Color.FromArgb(app.Setting.ChatFontColor);
			AgreementViewBox.BackColor	= Color.FromArgb(app.Setting.ChatBackColor);
			AgreementViewBox.Text = agreement;

			Text = app.loginInfo.ServerName + " - 同意事項";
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
			base.Dispose( disposing );
		}

		#region Windows フォーム デザイナで生成されたコード 
		/// <summary>
		/// デザイナ サポートに必要なメソッドです。このメソッドの内容を
		/// コード エディタで変更しないでください。
		/// </summary>
		private void InitializeComponent()
		{
			this.AgreementViewBox = new System.Windows.Forms.RichTextBox();
			this.AgreeBtn = new System.Windows.Forms.Button();
			this.DisagreeBtn = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// AgreementViewBox
			// 
			this.AgreementViewBox.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.AgreementViewBox.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.AgreementViewBox.Location = new System.Drawing.Point(0, 0);
			this.AgreementViewBox.Name = "AgreementViewBox";
			this.AgreementViewBox.ReadOnly = true;
			this.AgreementViewBox.ScrollBars = System.Windows.Forms.RichTextBoxScrollBars.Vertical;
			this.AgreementViewBox.Size = new System.Drawing.Size(392, 232);
			this.AgreementViewBox.TabIndex = 2;
			this.AgreementViewBox.Text = "";
			// 
			// AgreeBtn
			// 
			this.AgreeBtn.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.AgreeBtn.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.AgreeBtn.Location = new System.Drawing.Point(304, 238);
			this.AgreeBtn.Name = "AgreeBtn";
			this.AgreeBtn.Size = new System.Drawing.Size(84, 24);
			this.AgreeBtn.TabIndex = 0;
			this.AgreeBtn.Text = "同意する";
			this.AgreeBtn.Click += new System.EventHandler(this.AgreeBtn_Click);
			// 
			// DisagreeBtn
			// 
			this.DisagreeBtn.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.DisagreeBtn.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.DisagreeBtn.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.DisagreeBtn.Location = new System.Drawing.Point(214, 238);
			this.DisagreeBtn.Name = "DisagreeBtn";
			this.DisagreeBtn.Size = new System.Drawing.Size(84, 24);
			this.DisagreeBtn.TabIndex = 1;
			this.DisagreeBtn.Text = "同意しない";
			// 
			// AgreementForm
			// 
			this.AcceptButton = this.AgreeBtn;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 12);
			this.CancelButton = this.DisagreeBtn;
			this.ClientSize = new System.Drawing.Size(392, 266);
			this.Controls.AddRange(new System.Windows.Forms.Control[] {
																		  this.AgreementViewBox,
																		  this.AgreeBtn,
																		  this.DisagreeBtn});
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.MinimumSize = new System.Drawing.Size(240, 160);
			this.Name = "AgreementForm";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "同意事項";
			this.Closed += new System.EventHandler(this.AgreementForm_Closed);
			this.ResumeLayout(false);

		}
		#endregion

		//同意する
		private void AgreeBtn_Click(object sender, System.EventArgs e)
		{
			// This must be set before Close, because Close raises Closed, which would otherwise
			// disconnect right after the agreement is sent.
			agreed = true;
			app.SendAgree();
			Close();
		}

		//同意しないで閉じたら切断
		private void AgreementForm_Closed(object sender, System.EventArgs e)
		{
			if(!agreed)
				app.Disconnect();
		}
	}
}
