/*
 * Shows a server file's attributes and lets the user rename it or change its comment. The
 * constructor fills the controls from the FileAttribute and subscribes to the app's
 * connection-state event, so a lost connection closes the form; Dispose removes that subscription.
 * On save, the edited values are compared with the originals, and at most one change request goes
 * through app.FileSender, using the server path given at construction.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using BRADERA.PacketProcess;

namespace BRADERA.GUI
{
	/// <summary>
	/// ファイルの情報を表示する。名前とコメントを書き換えて保存すると、サーバーに変更を要求する。
	/// </summary>
	public class FileAttributeForm : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.Label label5;
		private System.Windows.Forms.Label label6;
		private System.Windows.Forms.Label label7;
		private System.Windows.Forms.TextBox NameBox;
		private System.Windows.Forms.Label TypeViewLabel;
		private System.Windows.Forms.Label CreatorViewLabel;
		private System.Windows.Forms.Label SizeViewLabel;
		private System.Windows.Forms.Label CreatedViewLabel;
		private System.Windows.Forms.Label ModifiedViewLabel;
		private System.Windows.Forms.TextBox CommentBox;
		private System.Windows.Forms.Button OKBtn;
		private System.Windows.Forms.Button CancelBtn;
		private App app;
		private FileAttribute fileAttribute;
		private string targetPath;

		/// <summary>
		/// 必要なデザイナ変数です。
		/// </summary>
		private System.ComponentModel.Container components = null;

		/// <summary>
		/// targetPath はファイルのサーバー上のパス(":"区切り)で、変更の要求にそのまま使う
		/// </summary>
		public FileAttributeForm(App app, int serialNumber, FileAttribute fileAttribute, string targetPath)
		{
			InitializeComponent();
			this.app = app;
			this.fileAttribute = fileAttribute;
			this.targetPath = targetPath;

			NameBox.Text = fileAttribute.FileName;
			TypeViewLabel.Text = fileAttribute.Type;
			CreatorViewLabel.Text = fileAttribute.Creator;
			// The "#,0" format groups thousands, so a size of 1234567 shows as "1,234,567 バイト".
			SizeViewLabel.Text = fileAttribute.Size.ToString("#,0") + " バイト";
			CreatedViewLabel.Text = fileAttribute.CreatedTime.ToString();
			ModifiedViewLabel.Text = fileAttribute.ModifiedTime.ToString();
			CommentBox.Text = fileAttribute.Comment;
			this.Text = fileAttribute.FileName + " の情報";

			// Inverted as in the other dialogs: a true setting hides the form from the taskbar.
			if (app.Setting.ShowInTaskBarCheck) {
				this.ShowInTaskbar = false;
			} else {
				this.ShowInTaskbar = true;
			}
			// The subscription keeps this form referenced from the app until Dispose removes it.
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
			// A new delegate for the same method and instance compares equal, so this removes the
			// one added in the constructor.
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
			this.label1 = new System.Windows.Forms.Label();
			this.label2 = new System.Windows.Forms.Label();
			this.label3 = new System.Windows.Forms.Label();
			this.label4 = new System.Windows.Forms.Label();
			this.label5 = new System.Windows.Forms.Label();
			this.label6 = new System.Windows.Forms.Label();
			this.label7 = new System.Windows.Forms.Label();
			this.NameBox = new System.Windows.Forms.TextBox();
			this.TypeViewLabel = new System.Windows.Forms.Label();
			this.CreatorViewLabel = new System.Windows.Forms.Label();
			this.SizeViewLabel = new System.Windows.Forms.Label();
			this.CreatedViewLabel = new System.Windows.Forms.Label();
			this.ModifiedViewLabel = new System.Windows.Forms.Label();
			this.CommentBox = new System.Windows.Forms.TextBox();
			this.OKBtn = new System.Windows.Forms.Button();
			this.CancelBtn = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(6, 11);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(70, 15);
			this.label1.TabIndex = 0;
			this.label1.Text = "名前:";
			// 
			// NameBox
			// 
			this.NameBox.Location = new System.Drawing.Point(80, 8);
			this.NameBox.Name = "NameBox";
			this.NameBox.Size = new System.Drawing.Size(220, 19);
			this.NameBox.TabIndex = 1;
			this.NameBox.Text = "";
			// 
			// label2
			// 
			this.label2.Location = new System.Drawing.Point(6, 36);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(70, 15);
			this.label2.TabIndex = 2;
			this.label2.Text = "種類:";
			// 
			// TypeViewLabel
			// 
			this.TypeViewLabel.Location = new System.Drawing.Point(80, 36);
			this.TypeViewLabel.Name = "TypeViewLabel";
			this.TypeViewLabel.Size = new System.Drawing.Size(220, 15);
			this.TypeViewLabel.TabIndex = 3;
			// 
			// label3
			// 
			this.label3.Location = new System.Drawing.Point(6, 56);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(70, 15);
			this.label3.TabIndex = 4;
			this.label3.Text = "クリエータ:";
			// 
			// CreatorViewLabel
			// 
			this.CreatorViewLabel.Location = new System.Drawing.Point(80, 56);
			this.CreatorViewLabel.Name = "CreatorViewLabel";
			this.CreatorViewLabel.Size = new System.Drawing.Size(220, 15);
			this.CreatorViewLabel.TabIndex = 5;
			// 
			// label4
			// 
			this.label4.Location = new System.Drawing.Point(6, 76);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(70, 15);
			this.label4.TabIndex = 6;
			this.label4.Text = "サイズ:";
			// 
			// SizeViewLabel
			// 
			this.SizeViewLabel.Location = new System.Drawing.Point(80, 76);
			this.SizeViewLabel.Name = "SizeViewLabel";
			this.SizeViewLabel.Size = new System.Drawing.Size(220, 15);
			this.SizeViewLabel.TabIndex = 7;
			// 
			// label5
			// 
			this.label5.Location = new System.Drawing.Point(6, 96);
			this.label5.Name = "label5";
			this.label5.Size = new System.Drawing.Size(70, 15);
			this.label5.TabIndex = 8;
			this.label5.Text = "作成日時:";
			// 
			// CreatedViewLabel
			// 
			this.CreatedViewLabel.Location = new System.Drawing.Point(80, 96);
			this.CreatedViewLabel.Name = "CreatedViewLabel";
			this.CreatedViewLabel.Size = new System.Drawing.Size(220, 15);
			this.CreatedViewLabel.TabIndex = 9;
			// 
			// label6
			// 
			this.label6.Location = new System.Drawing.Point(6, 116);
			this.label6.Name = "label6";
			this.label6.Size = new System.Drawing.Size(70, 15);
			this.label6.TabIndex = 10;
			this.label6.Text = "更新日時:";
			// 
			// ModifiedViewLabel
			// 
			this.ModifiedViewLabel.Location = new System.Drawing.Point(80, 116);
			this.ModifiedViewLabel.Name = "ModifiedViewLabel";
			this.ModifiedViewLabel.Size = new System.Drawing.Size(220, 15);
			this.ModifiedViewLabel.TabIndex = 11;
			// 
			// label7
			// 
			this.label7.Location = new System.Drawing.Point(6, 138);
			this.label7.Name = "label7";
			this.label7.Size = new System.Drawing.Size(70, 15);
			this.label7.TabIndex = 12;
			this.label7.Text = "コメント:";
			// 
			// CommentBox
			// 
			this.CommentBox.Location = new System.Drawing.Point(8, 156);
			this.CommentBox.Multiline = true;
			this.CommentBox.Name = "CommentBox";
			this.CommentBox.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
			this.CommentBox.Size = new System.Drawing.Size(292, 70);
			this.CommentBox.TabIndex = 13;
			this.CommentBox.Text = "";
			// 
			// OKBtn
			// 
			this.OKBtn.Location = new System.Drawing.Point(225, 234);
			this.OKBtn.Name = "OKBtn";
			this.OKBtn.TabIndex = 14;
			this.OKBtn.Text = "保存";
			this.OKBtn.Click += new System.EventHandler(this.OKBtn_Click);
			// 
			// CancelBtn
			// 
			this.CancelBtn.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.CancelBtn.Location = new System.Drawing.Point(8, 234);
			this.CancelBtn.Name = "CancelBtn";
			this.CancelBtn.TabIndex = 15;
			this.CancelBtn.Text = "キャンセル";
			this.CancelBtn.Click += new System.EventHandler(this.CancelBtn_Click);
			// 
			// FileAttributeForm
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 12);
			this.CancelButton = this.CancelBtn;
			this.ClientSize = new System.Drawing.Size(308, 264);
			this.Controls.AddRange(new System.Windows.Forms.Control[] {
																		  this.CancelBtn,
																		  this.OKBtn,
																		  this.CommentBox,
																		  this.label7,
																		  this.ModifiedViewLabel,
																		  this.label6,
																		  this.CreatedViewLabel,
																		  this.label5,
																		  this.SizeViewLabel,
																		  this.label4,
																		  this.CreatorViewLabel,
																		  this.label3,
																		  this.TypeViewLabel,
																		  this.label2,
																		  this.NameBox,
																		  this.label1});
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "FileAttributeForm";
			this.Text = "ファイルの情報";
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// コメントが変わったときは名前と一緒に送り、名前だけ変わったときは名前だけを送る。
		/// どちらも変わっていなければ何も送らずに閉じる。
		/// </summary>
		private void OKBtn_Click(object sender, System.EventArgs e)
		{
			// 空の名前は受け付けず、ダイアログを開いたままにする
			if(NameBox.Text.Equals(""))
			{
				return;
			}
			// The comparisons are exact and ordinal, so adding only a trailing space to the
			// comment or name counts as a change. A name made only of spaces passes the empty
			// check above.
			if(!CommentBox.Text.Equals(fileAttribute.Comment))
			{
				app.FileSender.RequestFileInfoChange(targetPath, NameBox.Text, CommentBox.Text, true);
			}
			else if(!NameBox.Text.Equals(fileAttribute.FileName))
			{
				app.FileSender.RequestFileNameChange(targetPath, NameBox.Text, true);
			}
			this.Close();
		}

		private void CancelBtn_Click(object sender, System.EventArgs e)
		{
			this.Close();
		}

		// 切断されたら、ウィンドウを閉じる
		private void OnConnectionChanged(bool state)
		{
			try
			{
				if(!state)
				{
					// Any exception from Close is discarded so it does not reach the code raising
					// the event; a true state does nothing.
					this.Close();
				}
			}
			catch(System.Exception)
			{
			}
		}
	}
}
