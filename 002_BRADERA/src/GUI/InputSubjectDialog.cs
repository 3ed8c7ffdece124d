/*
 * Shows a small dialog where the user enters a subject for the private chat identified by PCID,
 * then sends it through the app's chat sender. The constructor subscribes to the app's
 * connection-state event and Dispose unsubscribes, so the dialog closes itself when the connection
 * goes down.
 */
namespace BRADERA.GUI {
	using System;
	using System.Drawing;
	using System.ComponentModel;
	using System.Windows.Forms;

	public class InputSubjectDialog : System.Windows.Forms.Form {
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Button CanncelBtn;
		private System.Windows.Forms.Button OKbtn;
		private App app;
		private System.Windows.Forms.RichTextBox SubjectInputBox;
		private int	PCID;
		/// <summary>
		/// 必要なデザイナ変数です。
		/// </summary>
		private System.ComponentModel.Container components = null;

		public InputSubjectDialog(App app,int PCID) {
			//
			// Windows フォーム デザイナ サポートに必要です。
			//
			this.InitializeComponent();
			this.app = app;
			this.PCID = PCID;
			this.app.ConnectionStateChange += new App.ConnectionChangeEvent(this.OnConnectionChanged);
			// When this setting is true, the dialog is kept out of the taskbar.
			if (this.app.Setting.ShowInTaskBarCheck) {
				this.ShowInTaskbar = false;
			}else {
				this.ShowInTaskbar = true;
			}

		}

		/// <summary>
		/// 使用中のリソースをすべてクリーンアップします。
		/// </summary>
		protected override void Dispose( bool disposing ){
			if(disposing)
			{
				if(this.components != null){
					this.components.Dispose();
				}
			}
			// A new delegate with the same target and method equals the one added in the
			// constructor, so this removes that handler.
			this.app.ConnectionStateChange -= new App.ConnectionChangeEvent(this.OnConnectionChanged);
			base.Dispose( disposing );
		}

		#region Windows フォーム デザイナで生成されたコード 
		/// <summary>
		/// デザイナ サポートに必要なメソッドです。このメソッドの内容を 
		/// コード エディタで変更しないでください。
		/// </summary>
		private void InitializeComponent(){
			this.label1 = new System.Windows.Forms.Label();
			this.CanncelBtn = new System.Windows.Forms.Button();
			this.OKbtn = new System.Windows.Forms.Button();
			this.SubjectInputBox = new System.Windows.Forms.RichTextBox();
			this.SuspendLayout();
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(8, 8);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(280, 23);
			this.label1.TabIndex = 0;
			this.label1.Text = "話題を設定してください。";
			// 
			// CanncelBtn
			// 
			this.CanncelBtn.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.CanncelBtn.Location = new System.Drawing.Point(208, 88);
			this.CanncelBtn.Name = "CanncelBtn";
			this.CanncelBtn.TabIndex = 2;
			this.CanncelBtn.Text = "キャンセル";
			this.CanncelBtn.Click += new System.EventHandler(this.CanncelBtn_Click);
			// 
			// OKbtn
			// 
			this.OKbtn.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.OKbtn.Location = new System.Drawing.Point(8, 88);
			this.OKbtn.Name = "OKbtn";
			this.OKbtn.TabIndex = 3;
			this.OKbtn.Text = "設定";
			this.OKbtn.Click += new System.EventHandler(this.OKbtn_Click);
			// 
			// SubjectInputBox
			// 
			this.SubjectInputBox.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.SubjectInputBox.HideSelection = false;
			this.SubjectInputBox.Location = new System.Drawing.Point(8, 32);
			this.SubjectInputBox.MaxLength = 0;
			this.SubjectInputBox.Name = "SubjectInputBox";
			this.SubjectInputBox.ScrollBars = System.Windows.Forms.RichTextBoxScrollBars.Vertical;
			this.SubjectInputBox.Size = new System.Drawing.Size(280, 48);
			this.SubjectInputBox.TabIndex = 4;
			this.SubjectInputBox.Text = "";
			// 
			// InputSubjectDialog
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 12);
			this.ClientSize = new System.Drawing.Size(292, 113);
			this.Controls.AddRange(new System.Windows.Forms.Control[] {
																		  this.SubjectInputBox,
																		  this.OKbtn,
																		  this.CanncelBtn,
																		  this.label1});
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "InputSubjectDialog";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "話題の設定";
			this.ResumeLayout(false);
		}
		#endregion

		private void CanncelBtn_Click(object sender, System.EventArgs e) {
			this.Close();
		}

		private void OKbtn_Click(object sender, System.EventArgs e) {
			// Empty text leaves the dialog open and sends nothing, but whitespace-only text is
			// still sent.
			if (!this.SubjectInputBox.Text.Equals("")) {
				this.app.ChatSender.SendPrivateChatSubject(this.PCID,this.SubjectInputBox.Text);
				this.Close();			
			}
		}

		private void OnConnectionChanged(bool state) {
			// Any exception thrown while closing is discarded, so it never reaches the code that
			// raised the event.
			try {
				if (!state) {
					this.Close();
				}
			}catch(Exception) {
				
			}
		}
	}
}
