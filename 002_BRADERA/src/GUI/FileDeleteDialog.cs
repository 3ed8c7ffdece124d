/*
 * Confirms the deletion of one or more server paths and, once confirmed, sends one delete request
 * per path through app.FileSender. The value each request returns becomes a key in the
 * FileListForm's reloadRequest table. The value stored under that key tells that form what to
 * reload for that request.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace BRADERA.GUI
{
	/// <summary>
	/// 削除の確認。はいを押すと、各パスの削除を要求し、終わったらファイルリストを読み直させる。
	/// </summary>
	public class FileDeleteDialog : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.ListBox FileListBox;
		private System.Windows.Forms.Button OKBtn;
		private System.Windows.Forms.Button CancelBtn;
		private FileListForm fileListForm;
		private string[] paths;
		private App app;
		private bool fromFileList;

		/// <summary>
		/// 必要なデザイナ変数です。
		/// </summary>
		private System.ComponentModel.Container components = null;

		/// <summary>
		/// fromFileList はファイル一覧で選んだ項目(今のフォルダの中身)なら true、フォルダツリーで
		/// 選んだフォルダなら false。ツリーのフォルダは今開いているフォルダのこともあるので、
		/// そのパスを印にして、それなら FileListForm が親フォルダを読み直すようにする。
		/// </summary>
		public FileDeleteDialog(FileListForm fileListForm, string[] paths, App app, bool fromFileList)
		{
			InitializeComponent();
			this.fileListForm = fileListForm;
			this.paths = paths;
			this.app = app;
			this.fromFileList = fromFileList;

			foreach(string path in paths)
			{
				// The list only displays the paths; its selection mode is None, so nothing here
				// can be picked or excluded.
				FileListBox.Items.Add(path);
			}
			if(!fromFileList)
			{
				// Only the heading changes for tree folders; the list and buttons behave the same.
				label1.Text = "次のフォルダを削除します。よろしいですか？";
			}
			if (app.Setting.ShowInTaskBarCheck) {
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
			this.label1 = new System.Windows.Forms.Label();
			this.FileListBox = new System.Windows.Forms.ListBox();
			this.OKBtn = new System.Windows.Forms.Button();
			this.CancelBtn = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(6, 8);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(300, 15);
			this.label1.TabIndex = 0;
			this.label1.Text = "次のファイルを削除します。よろしいですか？";
			// 
			// FileListBox
			// 
			this.FileListBox.ItemHeight = 12;
			this.FileListBox.Location = new System.Drawing.Point(8, 28);
			this.FileListBox.Name = "FileListBox";
			this.FileListBox.SelectionMode = System.Windows.Forms.SelectionMode.None;
			this.FileListBox.Size = new System.Drawing.Size(296, 88);
			this.FileListBox.TabIndex = 1;
			// 
			// OKBtn
			// 
			this.OKBtn.Location = new System.Drawing.Point(229, 124);
			this.OKBtn.Name = "OKBtn";
			this.OKBtn.TabIndex = 2;
			this.OKBtn.Text = "削除";
			this.OKBtn.Click += new System.EventHandler(this.OKBtn_Click);
			// 
			// CancelBtn
			// 
			this.CancelBtn.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.CancelBtn.Location = new System.Drawing.Point(8, 124);
			this.CancelBtn.Name = "CancelBtn";
			this.CancelBtn.TabIndex = 3;
			this.CancelBtn.Text = "キャンセル";
			this.CancelBtn.Click += new System.EventHandler(this.CancelBtn_Click);
			// 
			// FileDeleteDialog
			// 
			this.AcceptButton = this.OKBtn;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 12);
			this.CancelButton = this.CancelBtn;
			this.ClientSize = new System.Drawing.Size(312, 154);
			this.Controls.AddRange(new System.Windows.Forms.Control[] {
																		  this.CancelBtn,
																		  this.OKBtn,
																		  this.FileListBox,
																		  this.label1});
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "FileDeleteDialog";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "削除の確認";
			this.ResumeLayout(false);

		}
		#endregion

		private void OKBtn_Click(object sender, System.EventArgs e)
		{
			// Each path has its own try, so an exception for one path is discarded and the
			// remaining paths are still requested; an empty array sends nothing.
			foreach(string path in paths)
			{
				// 一覧の項目は今のフォルダを読み直す("0")。ツリーのフォルダはそのパスを印にする。
				// ツリーのパス(DataFullPath)は "::a:b" の形なので、FileNode.RequestPath と同じく
				// 先頭の ':' を一つ落として今のフォルダ(":a:b")と比べられるようにする
				try
				{ fileListForm.reloadRequest[app.FileSender.Delete(path , true)] = fromFileList ? "0" : path.Remove(0, 1); }
				catch(Exception){}
			}
			// The dialog closes whether or not any request succeeded.
			this.Close();
		}

		private void CancelBtn_Click(object sender, System.EventArgs e)
		{
			this.Close();
		}
	}
}
