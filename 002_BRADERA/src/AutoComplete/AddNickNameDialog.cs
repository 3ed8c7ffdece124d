/*
 * Reuses AddItemForm's login controls, relabelled as a nickname field, to fill in the ListViewItem
 * given to the constructor when OK is clicked.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace BRADERA.AutoComplete
{
	public class AddNickNameDialog : AddItemForm
	{
		/// <summary>
		/// 必要なデザイナ変数です。
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		public AddNickNameDialog(ListViewItem item) : base(item) {
			//
			// デザイナ サポートに必要なメソッドです。
			// このメソッドの内容を
			// コード エディタで変更しないでください。
			//
			InitializeComponent();
		}

		/// <summary>
		/// Edits the item passed to the constructor in place before closing, so nothing is
		/// returned; the tag becomes a one-element string array.
		/// </summary>
		protected override void OKBtn_Click(object sender, System.EventArgs e) {
			item.Text = LoginNameBox.Text;
			item.ImageIndex = 0;
			item.Tag = new string[]{ "Empty" };
			this.Close();
		}
	
		/// <summary>
		/// 使用されているリソースに後処理を実行します。
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Components are released only on explicit disposal, not from a finalizer.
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
		/// デザイナ サポートに必要なメソッドです。
		/// このメソッドの内容を
		/// コード エディタで変更しないでください。
		/// </summary>
		private void InitializeComponent() {
			this.SuspendLayout();

            this.PasswordLabel.Location = new System.Drawing.Point(5, 47);

            this.LoginLabel.Location = new System.Drawing.Point(5, 26);
            this.LoginLabel.Text = "ニックネーム :";
            this.LoginLabel.Visible = true;

            this.PasswordBox.Location = new System.Drawing.Point(101, 47);

            this.LoginNameBox.Location = new System.Drawing.Point(101, 26);
            this.LoginNameBox.Visible = true;

			this.OKBtn.Visible = true;

			this.AutoScaleBaseSize = new System.Drawing.Size(5, 12);
            this.ClientSize = new System.Drawing.Size(285, 95);
            this.Controls.AddRange(new System.Windows.Forms.Control[] { this.OKBtn, this.PasswordLabel, this.LoginLabel, this.PasswordBox, this.LoginNameBox });
            this.Name = "AddNicknameDialog";
			this.ResumeLayout(false);
		}
		#endregion
	}
}
