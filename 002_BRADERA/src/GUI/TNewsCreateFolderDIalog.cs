/*
 * A dialog that takes a name and asks app.NewsSender to create either a news folder or a news
 * group under the given path, chosen by isFolder. When isFolder is false, the constructor switches
 * the prompt labels to group wording. The form follows the app's connection-state event from
 * construction until Dispose, and closes on disconnect.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using BRADERA.PacketProcess;

namespace BRADERA.GUI {
	public class TNewsCreateFolderDIalog : System.Windows.Forms.Form {
		private System.Windows.Forms.Button OKBtn;
		private System.Windows.Forms.Button CanncelBtn;
		private System.Windows.Forms.TextBox FolderNameInputBox;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label label2;
		private App app = null;
		private BRADERA.PacketProcess.PacketTNewsFolderAndGroup[] TNewsPath;
		private bool isFolder;
		
		/// <summary>
		/// 必要なデザイナ変数です。
		/// </summary>
		private System.ComponentModel.Container components = null;

		public TNewsCreateFolderDIalog(App app, BRADERA.PacketProcess.PacketTNewsFolderAndGroup[] TNewsPath, bool isFolder) {
			InitializeComponent();
			this.app = app;
			this.TNewsPath = TNewsPath;
			this.isFolder = isFolder;

			// The designer text is written for folders, so only the group case overwrites the two
			// labels.
			if (!isFolder) {
				label1.Text = "ニュースグループを作成します。グループ名を入力してください。";
				label2.Text = "グループ名:";
			}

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
		protected override void Dispose( bool disposing ) {
			if( disposing ) {
				if( components != null )
					components.Dispose();
			}
			// Unsubscribing with a new delegate matches the one added in the constructor, because
			// delegate equality compares target and method.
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
			this.FolderNameInputBox = new System.Windows.Forms.TextBox();
			this.label1 = new System.Windows.Forms.Label();
			this.label2 = new System.Windows.Forms.Label();
			this.SuspendLayout();
			// 
			// OKBtn
			// 
			this.OKBtn.Location = new System.Drawing.Point(226, 58);
			this.OKBtn.Name = "OKBtn";
			this.OKBtn.TabIndex = 0;
			this.OKBtn.Text = "作成";
			this.OKBtn.Click += new System.EventHandler(this.OKBtn_Click);
			// 
			// CanncelBtn
			// 
			this.CanncelBtn.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.CanncelBtn.Location = new System.Drawing.Point(7, 58);
			this.CanncelBtn.Name = "CanncelBtn";
			this.CanncelBtn.TabIndex = 1;
			this.CanncelBtn.Text = "キャンセル";
			this.CanncelBtn.Click += new System.EventHandler(this.CanncelBtn_Click);
			// 
			// FolderNameInputBox
			// 
			this.FolderNameInputBox.Location = new System.Drawing.Point(79, 27);
			this.FolderNameInputBox.Name = "FolderNameInputBox";
			this.FolderNameInputBox.Size = new System.Drawing.Size(221, 19);
			this.FolderNameInputBox.TabIndex = 2;
			this.FolderNameInputBox.Text = "";
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(6, 5);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(300, 15);
			this.label1.TabIndex = 3;
			this.label1.Text = "ニュースフォルダを作成します。フォルダ名を入力してください。";
			// 
			// label2
			// 
			this.label2.Location = new System.Drawing.Point(6, 30);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(62, 15);
			this.label2.TabIndex = 4;
			this.label2.Text = "フォルダ名:";
			// 
			// TNewsCreateFolderDIalog
			// 
			this.AcceptButton = this.OKBtn;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 12);
			this.CancelButton = this.CanncelBtn;
			this.ClientSize = new System.Drawing.Size(304, 84);
			this.Controls.AddRange(new System.Windows.Forms.Control[] {
																		  this.label2,
																		  this.label1,
																		  this.FolderNameInputBox,
																		  this.CanncelBtn,
																		  this.OKBtn});
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "TNewsCreateFolderDIalog";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "確認";
			this.ResumeLayout(false);

		}
		#endregion
		
		private void OKBtn_Click(object sender, System.EventArgs e) {
			// An empty name leaves the dialog open and sends nothing. Whitespace-only text is not
			// rejected and is sent as it is.
			if (FolderNameInputBox.Text.Equals("")) {
				return;
			} else {
				// Both calls get the same typed name and parent path. Only the request kind
				// differs.
				if (isFolder) {
					app.NewsSender.CreateTNewsFolder(FolderNameInputBox.Text, TNewsPath, true);
				} else {
					app.NewsSender.CreateTNewsGroup(FolderNameInputBox.Text, TNewsPath, true);
				}
				this.Close();
			}
		
		}

		/// <summary>
		/// Escape also reaches this handler, because the form's CancelButton is this button.
		/// </summary>
		private void CanncelBtn_Click(object sender, System.EventArgs e) {
			this.Close();	
		}

		// 切断されたら、ウィンドウを閉じる
		private void OnConnectionChanged(bool state) {
			try {
				if (!state) {
					this.Close();
				}
			} catch (System.Exception) {
			}
		}	
	}
}
