/*
 * Lets the user rename an entry in an upload list. The constructor copies the ListViewItem's text
 * into the box, and the OK button writes the edited text straight back into that same item, so the
 * caller sees the change without any return value.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace BRADERA.GUI
{
	/// <summary>
	/// アップロードするファイルの名前を変更するフォームです。
	/// </summary>
	public class UploadNameChangeForm : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Button OKBtn;
		private System.Windows.Forms.Button CancelBtn;
		private App app;
		private System.Windows.Forms.TextBox nameBox;
		/// <summary>
		/// The list entry being renamed; it is updated in place rather than copied.
		/// </summary>
		private System.Windows.Forms.ListViewItem item;
		/// <summary>
		/// 必要なデザイナ変数です。
		/// </summary>
		private System.ComponentModel.Container components = null;
		
		public UploadNameChangeForm(App app, ListViewItem item)
		{
			//
			// Windows フォーム デザイナ サポートに必要です。
			//
			InitializeComponent();
			this.app = app;
			this.item = item;

			nameBox.Text = item.Text;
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
			this.label2 = new System.Windows.Forms.Label();
			this.nameBox = new System.Windows.Forms.TextBox();
			this.OKBtn = new System.Windows.Forms.Button();
			this.CancelBtn = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(3, 10);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(323, 19);
			this.label1.TabIndex = 0;
			this.label1.Text = "ソースのファイル名は変更されません。";
			// 
			// label2
			// 
			this.label2.Location = new System.Drawing.Point(0, 39);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(64, 23);
			this.label2.TabIndex = 1;
			this.label2.Text = "ファイル名 :";
			// 
			// nameBox
			// 
			this.nameBox.Location = new System.Drawing.Point(64, 38);
			this.nameBox.Name = "nameBox";
			this.nameBox.Size = new System.Drawing.Size(266, 19);
			this.nameBox.TabIndex = 2;
			this.nameBox.Text = "";
			// 
			// OKBtn
			// 
			this.OKBtn.Location = new System.Drawing.Point(259, 76);
			this.OKBtn.Name = "OKBtn";
			this.OKBtn.TabIndex = 3;
			this.OKBtn.Text = "変更";
			this.OKBtn.Click += new System.EventHandler(this.OKBtn_Click);
			// 
			// CancelBtn
			// 
			this.CancelBtn.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.CancelBtn.Location = new System.Drawing.Point(3, 74);
			this.CancelBtn.Name = "CancelBtn";
			this.CancelBtn.TabIndex = 4;
			this.CancelBtn.Text = "キャンセル";
			this.CancelBtn.Click += new System.EventHandler(this.CancelBtn_Click);
			// 
			// UploadNameChangeForm
			// 
			this.AcceptButton = this.OKBtn;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 12);
			this.CancelButton = this.CancelBtn;
			this.ClientSize = new System.Drawing.Size(339, 101);
			this.ControlBox = false;
			this.Controls.AddRange(new System.Windows.Forms.Control[] {
																		  this.CancelBtn,
																		  this.OKBtn,
																		  this.nameBox,
																		  this.label2,
																		  this.label1});
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.Name = "UploadNameChangeForm";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "ファイル名の変更";
			this.ResumeLayout(false);

		}
		#endregion

		private void OKBtn_Click(object sender, System.EventArgs e)
		{
			// An empty name is ignored and the dialog stays open; with ControlBox off, only the
			// two buttons close it.
			if(nameBox.Text.Equals("")){
				return;
			}
			item.Text = nameBox.Text;
			this.Close();
		}

		private void CancelBtn_Click(object sender, System.EventArgs e)
		{
			this.Close();
		}
	}
}
