/*
 * Shows the log browser's name and the running product version in a fixed dialog, whose OK button
 * closes it with DialogResult.OK.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace LogViewer
{
	/// <summary>
	/// ログブラウザーのバージョン情報
	/// </summary>
	public class VersionDialog : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Button OKBtn;

		public VersionDialog()
		{
			InitializeComponent();
			this.label1.Text = "BELREMEX - ログブラウザー\r\nVersion " + Application.ProductVersion;
		}

		#region Windows フォーム デザイナで生成されたコード
		private void InitializeComponent()
		{
			this.label1 = new System.Windows.Forms.Label();
			this.OKBtn = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(12, 12);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(220, 36);
			this.label1.TabIndex = 0;
			// 
			// OKBtn
			// 
			this.OKBtn.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.OKBtn.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.OKBtn.Location = new System.Drawing.Point(157, 56);
			this.OKBtn.Name = "OKBtn";
			this.OKBtn.TabIndex = 1;
			this.OKBtn.Text = "OK";
			// 
			// VersionDialog
			// 
			this.AcceptButton = this.OKBtn;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 12);
			this.ClientSize = new System.Drawing.Size(244, 91);
			this.Controls.AddRange(new System.Windows.Forms.Control[] {
																		  this.OKBtn,
																		  this.label1});
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "VersionDialog";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "バージョン情報";
			this.ResumeLayout(false);
		}
		#endregion
	}
}
