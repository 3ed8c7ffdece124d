/*
 * Shows a fixed-size, non-resizable about box whose version line comes from app.Setting.Version.
 * OK is both the accept and the cancel button, so Enter and Escape each close it with
 * DialogResult.OK.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace BRADERA.GUI
{
	/// <summary>
	/// バージョン情報。版は設定の Version(更新チェックが比べるのと同じ値)を見せる。
	/// </summary>
	public class VersionForm : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Label NameLabel;
		private System.Windows.Forms.Label VersionLabel;
		private System.Windows.Forms.Button OKBtn;

		/// <summary>
		/// 必要なデザイナ変数です。
		/// </summary>
		private System.ComponentModel.Container components = null;

		public VersionForm(App app)
		{
			InitializeComponent();
			// Runs after InitializeComponent, since VersionLabel is created there and is null
			// before it.
			VersionLabel.Text = "Version " + app.Setting.Version;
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
			this.NameLabel = new System.Windows.Forms.Label();
			this.VersionLabel = new System.Windows.Forms.Label();
			this.OKBtn = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// NameLabel
			// 
			this.NameLabel.Font = new System.Drawing.Font(System.Drawing.SystemFonts.DefaultFont.FontFamily, 14F, System.Drawing.FontStyle.Bold);
			this.NameLabel.Location = new System.Drawing.Point(12, 14);
			this.NameLabel.Name = "NameLabel";
			this.NameLabel.Size = new System.Drawing.Size(216, 26);
			this.NameLabel.TabIndex = 0;
			this.NameLabel.Text = "BELREMEX";
			this.NameLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// VersionLabel
			// 
			this.VersionLabel.Location = new System.Drawing.Point(12, 46);
			this.VersionLabel.Name = "VersionLabel";
			this.VersionLabel.Size = new System.Drawing.Size(216, 16);
			this.VersionLabel.TabIndex = 1;
			this.VersionLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// OKBtn
			// 
			this.OKBtn.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.OKBtn.Location = new System.Drawing.Point(82, 74);
			this.OKBtn.Name = "OKBtn";
			this.OKBtn.TabIndex = 2;
			this.OKBtn.Text = "OK";
			// 
			// VersionForm
			// 
			this.AcceptButton = this.OKBtn;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 12);
			this.CancelButton = this.OKBtn;
			this.ClientSize = new System.Drawing.Size(240, 106);
			this.Controls.AddRange(new System.Windows.Forms.Control[] {
																		  this.OKBtn,
																		  this.VersionLabel,
																		  this.NameLabel});
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "VersionForm";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "バージョン情報";
			this.ResumeLayout(false);

		}
		#endregion
	}
}
