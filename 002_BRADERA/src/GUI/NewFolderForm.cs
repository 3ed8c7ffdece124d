/*
 * Asks for a folder name and sends one create request under the given server folder. The request
 * is recorded in the FileListForm's reloadRequest table with the value "0", the same marker used
 * for reloading the current folder.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace BRADERA.GUI
{
	/// <summary>
	/// フォルダ名を聞いて、path の中に新しいフォルダを作る要求を送る。終わったらファイルリストを
	/// 読み直させる。
	/// </summary>
	public class NewFolderForm : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Button OKBtn;
		private System.Windows.Forms.Button CanncelBtn;
		private System.Windows.Forms.TextBox FolderNameInputBox;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label label2;
		private FileListForm fileListForm;
		private string path;
		private App app;

		/// <summary>
		/// 必要なデザイナ変数です。
		/// </summary>
		private System.ComponentModel.Container components = null;

		/// <summary>
		/// path は作る場所のフォルダ。ルートは "" で渡されるので、path + ":" + 名前 が ":名前" になる
		/// </summary>
		public NewFolderForm(FileListForm fileListForm, string path, App app)
		{
			InitializeComponent();
			this.fileListForm = fileListForm;
			this.path = path;
			this.app = app;

			if (app.Setting.ShowInTaskBarCheck) {
				// Inverted: a true setting hides the dialog from the taskbar.
				this.ShowInTaskbar = false;
			} else {
				this.ShowInTaskbar = true;
			}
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
			this.label1.Text = "新しいフォルダを作成します。フォルダ名を入力してください。";
			// 
			// label2
			// 
			this.label2.Location = new System.Drawing.Point(6, 30);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(62, 15);
			this.label2.TabIndex = 4;
			this.label2.Text = "フォルダ名:";
			// 
			// NewFolderForm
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
			this.Name = "NewFolderForm";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "新しいフォルダ";
			this.ResumeLayout(false);

		}
		#endregion

		private void OKBtn_Click(object sender, System.EventArgs e)
		{
			// 空の名前では何も送らず、ダイアログを開いたままにする
			if(FolderNameInputBox.Text.Equals(""))
			{
				return;
			}
			// The full path is joined with ":", so folder ":a" and name "new" give ":a:new". The
			// name is sent as typed, so a ":" inside it goes straight into the path. An exception
			// from the request is discarded, and the dialog still closes.
			try
			{ fileListForm.reloadRequest[app.FileSender.requestDirectoryCreate(path + ":" + FolderNameInputBox.Text , true)] = "0"; }
			catch(Exception){}
			this.Close();
		}

		private void CanncelBtn_Click(object sender, System.EventArgs e)
		{
			this.Close();
		}
	}
}
