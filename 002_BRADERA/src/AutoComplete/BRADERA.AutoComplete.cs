/*
 * A fixed-size dialog that asks for a login name and a password. When it is built with a
 * ListViewItem, the add button writes the name into that item's Text, sets its ImageIndex to 0,
 * stores the password as a one-element string array in Tag, and closes the dialog. The
 * parameterless constructor leaves item null, so OKBtn_Click needs the one-argument constructor.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;


using System.Drawing;
namespace BRADERA.AutoComplete
{
	/// <summary>
	/// Summary description for AddItemForm.
	/// </summary>
	public class AddItemForm : System.Windows.Forms.Form
	{
		protected System.Windows.Forms.Label PasswordLabel;
		protected System.Windows.Forms.Label LoginLabel;
		protected System.Windows.Forms.TextBox PasswordBox;
		protected System.Windows.Forms.TextBox LoginNameBox;
		protected System.Windows.Forms.Button OKBtn;
		private System.Windows.Forms.Button CanncelBtn;
		/// <summary>
		/// The item that OKBtn_Click fills in. Only the one-argument constructor sets it.
		/// </summary>
		protected System.Windows.Forms.ListViewItem item;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;


		public AddItemForm(System.Windows.Forms.ListViewItem item)
		{
			//必須
			InitializeComponent();
			// The caller keeps a reference to the same item, so it sees the new text, image and
			// tag after the dialog closes.
			this.item = item;
		}

		public AddItemForm()
		{
			//必須
			InitializeComponent();
		}

		/// <summary>
		/// Clean up any resources being used.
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

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.PasswordLabel = new System.Windows.Forms.Label();
			this.LoginLabel = new System.Windows.Forms.Label();
			this.PasswordBox = new System.Windows.Forms.TextBox();
			this.LoginNameBox = new System.Windows.Forms.TextBox();
			this.OKBtn = new System.Windows.Forms.Button();
			this.CanncelBtn = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// PasswordLabel
			// 
			this.PasswordLabel.BackColor = System.Drawing.SystemColors.Control;
			this.PasswordLabel.Location = new System.Drawing.Point(5, 35);
			this.PasswordLabel.Name = "PasswordLabel";
			this.PasswordLabel.Size = new System.Drawing.Size(88, 16);
			this.PasswordLabel.TabIndex = 20;
			this.PasswordLabel.Text = "パスワード :";
			// 
			// LoginLabel
			// 
			this.LoginLabel.BackColor = System.Drawing.SystemColors.Control;
			this.LoginLabel.Location = new System.Drawing.Point(5, 8);
			this.LoginLabel.Name = "LoginLabel";
			this.LoginLabel.Size = new System.Drawing.Size(88, 23);
			this.LoginLabel.TabIndex = 19;
			this.LoginLabel.Text = "ログインネーム :";
			// 
			// PasswordBox
			// 
			this.PasswordBox.BackColor = System.Drawing.Color.White;
			this.PasswordBox.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.PasswordBox.ForeColor = System.Drawing.SystemColors.WindowText;
			this.PasswordBox.Location = new System.Drawing.Point(101, 35);
			this.PasswordBox.Name = "PasswordBox";
			this.PasswordBox.Size = new System.Drawing.Size(176, 19);
			this.PasswordBox.TabIndex = 18;
			this.PasswordBox.Text = "";
			// 
			// LoginNameBox
			// 
			this.LoginNameBox.AllowDrop = true;
			this.LoginNameBox.BackColor = System.Drawing.Color.White;
			this.LoginNameBox.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.LoginNameBox.Location = new System.Drawing.Point(101, 8);
			this.LoginNameBox.Name = "LoginNameBox";
			this.LoginNameBox.Size = new System.Drawing.Size(176, 19);
			this.LoginNameBox.TabIndex = 17;
			this.LoginNameBox.Text = "";
			// 
			// OKBtn
			// 
			this.OKBtn.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.OKBtn.Location = new System.Drawing.Point(199, 64);
			this.OKBtn.Name = "OKBtn";
			this.OKBtn.TabIndex = 21;
			this.OKBtn.Text = "追加";
			this.OKBtn.Click += new System.EventHandler(this.OKBtn_Click);
			// 
			// CanncelBtn
			// 
			this.CanncelBtn.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.CanncelBtn.Location = new System.Drawing.Point(7, 64);
			this.CanncelBtn.Name = "CanncelBtn";
			this.CanncelBtn.TabIndex = 22;
			this.CanncelBtn.Text = "キャンセル";
			this.CanncelBtn.Click += new System.EventHandler(this.CanncelBtn_Click);
			// 
			// AddItemForm
			// 
			this.AcceptButton = this.OKBtn;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 12);
			this.CancelButton = this.CanncelBtn;
			this.ClientSize = new System.Drawing.Size(283, 93);
			this.Controls.AddRange(new System.Windows.Forms.Control[] {this.CanncelBtn,
																		 this.OKBtn,
																		 this.PasswordLabel,
																		 this.LoginLabel,
																		 this.PasswordBox,
																		 this.LoginNameBox});
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "AddItemForm";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "入力テンプレートの追加";
			this.ResumeLayout(false);

		}
		#endregion
		
		/// <summary>
		/// Closing here keeps the Cancel result that the button's DialogResult already set.
		/// </summary>
		protected virtual void CanncelBtn_Click(object sender, System.EventArgs e) 
		{
			this.Close();
		}


		/// <summary>
		/// OKBtn's DialogResult is OK, so ShowDialog returns OK after this handler closes the form.
		/// </summary>
		protected virtual void OKBtn_Click(object sender, System.EventArgs e)
		{
			item.Text = LoginNameBox.Text;
			item.ImageIndex = 0;
			// Element 0 of the Tag array is the password, and it is the only element.
			item.Tag = new string[]{PasswordBox.Text};
			this.Close();
		}
	}
}
