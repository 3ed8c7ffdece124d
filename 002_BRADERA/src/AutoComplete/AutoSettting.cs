/*
 * Edits a DefaultSetting through a small dialog. The constructor copies its auto-complete flag and
 * history count into the controls, and only the OK handler writes them back, so cancelling or
 * closing the window leaves the object untouched. The caller keeps the setting object and sees any
 * changes in place.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace BRADERA.AutoComplete
{
	/// <summary>
	/// 自動補完の設定画面です。OKで渡された設定に書き込みます。
	/// </summary>
	public class AutoSettting : System.Windows.Forms.Form
	{
		private System.Windows.Forms.CheckBox AutoCompleteCheck;
		private System.Windows.Forms.Label HistoryLabel;
		private System.Windows.Forms.NumericUpDown HistoryCountBox;
		private System.Windows.Forms.Button OKBtn;
		private System.Windows.Forms.Button CanncelBtn;
		private DefaultSetting setting;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public AutoSettting(DefaultSetting setting)
		{
			//必須
			InitializeComponent();
			this.setting = setting;
			AutoCompleteCheck.Checked = setting.AutoCompleteCheck;
			// The box accepts only 0 to 10000, so a stored count outside that range makes this
			// assignment throw ArgumentOutOfRangeException.
			HistoryCountBox.Value = setting.HistoryCount;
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
			this.AutoCompleteCheck = new System.Windows.Forms.CheckBox();
			this.HistoryLabel = new System.Windows.Forms.Label();
			this.HistoryCountBox = new System.Windows.Forms.NumericUpDown();
			this.OKBtn = new System.Windows.Forms.Button();
			this.CanncelBtn = new System.Windows.Forms.Button();
			((System.ComponentModel.ISupportInitialize)(this.HistoryCountBox)).BeginInit();
			this.SuspendLayout();
			// 
			// AutoCompleteCheck
			// 
			this.AutoCompleteCheck.Location = new System.Drawing.Point(8, 8);
			this.AutoCompleteCheck.Name = "AutoCompleteCheck";
			this.AutoCompleteCheck.Size = new System.Drawing.Size(268, 20);
			this.AutoCompleteCheck.TabIndex = 0;
			this.AutoCompleteCheck.Text = "入力中に候補を表示する";
			// 
			// HistoryLabel
			// 
			this.HistoryLabel.Location = new System.Drawing.Point(8, 37);
			this.HistoryLabel.Name = "HistoryLabel";
			this.HistoryLabel.Size = new System.Drawing.Size(180, 16);
			this.HistoryLabel.TabIndex = 1;
			this.HistoryLabel.Text = "履歴の保存数 (0 で無制限) :";
			// 
			// HistoryCountBox
			// 
			this.HistoryCountBox.Location = new System.Drawing.Point(196, 35);
			this.HistoryCountBox.Maximum = new System.Decimal(new int[] {
																			 10000,
																			 0,
																			 0,
																			 0});
			this.HistoryCountBox.Name = "HistoryCountBox";
			this.HistoryCountBox.Size = new System.Drawing.Size(80, 19);
			this.HistoryCountBox.TabIndex = 2;
			// 
			// OKBtn
			// 
			this.OKBtn.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.OKBtn.Location = new System.Drawing.Point(199, 64);
			this.OKBtn.Name = "OKBtn";
			this.OKBtn.TabIndex = 3;
			this.OKBtn.Text = "OK";
			this.OKBtn.Click += new System.EventHandler(this.OKBtn_Click);
			// 
			// CanncelBtn
			// 
			this.CanncelBtn.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.CanncelBtn.Location = new System.Drawing.Point(7, 64);
			this.CanncelBtn.Name = "CanncelBtn";
			this.CanncelBtn.TabIndex = 4;
			this.CanncelBtn.Text = "キャンセル";
			// 
			// AutoSettting
			// 
			this.AcceptButton = this.OKBtn;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 12);
			this.CancelButton = this.CanncelBtn;
			this.ClientSize = new System.Drawing.Size(283, 93);
			this.Controls.AddRange(new System.Windows.Forms.Control[] {this.CanncelBtn,
																		 this.OKBtn,
																		 this.HistoryCountBox,
																		 this.HistoryLabel,
																		 this.AutoCompleteCheck});
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "AutoSettting";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "自動補完の設定";
			((System.ComponentModel.ISupportInitialize)(this.HistoryCountBox)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// 設定はSaveDataで入力テンプレートと一緒に保存されます。
		/// </summary>
		private void OKBtn_Click(object sender, System.EventArgs e)
		{
			setting.AutoCompleteCheck = AutoCompleteCheck.Checked;
			// Both fields are written before Close, so the caller can read the new values as soon
			// as the dialog returns.
			setting.HistoryCount = HistoryCountBox.Value;
			this.Close();
		}
	}
}
