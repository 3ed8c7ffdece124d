/*
 * Adds or edits a tracker entry. The two-argument constructor opens an empty add dialog. The
 * three-argument one chains to it, then fills the boxes from a ListViewItem and switches the
 * button and title to edit. On OK, add mode passes the name and trimmed address to the
 * ITrackerList, while edit mode writes them straight back into that item instead.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace BRADERA.GUI
{
	/// <summary>
	/// トラッカーの追加と編集を行うダイアログです。項目を渡すと編集になります。
	/// </summary>
	public class AddTrackerDialog : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Label NameLabel;
		private System.Windows.Forms.Label AddressLabel;
		private System.Windows.Forms.TextBox NameBox;
		private System.Windows.Forms.TextBox AddressBox;
		private System.Windows.Forms.Button OKBtn;
		private System.Windows.Forms.Button CanncelBtn;
		private App app;
		private ITrackerList trackerList;
		// 編集する項目。追加の時はnull
		private ListViewItem item = null;

		/// <summary>
		/// 必要なデザイナ変数です。
		/// </summary>
		private System.ComponentModel.Container components = null;

		public AddTrackerDialog(App app, ITrackerList trackerList)
		{
			//
			// Windows フォーム デザイナ サポートに必要です。
			//
			InitializeComponent();
			this.app = app;
			this.trackerList = trackerList;

			//設定
			if(app.Setting.ShowInTaskBarCheck)
			{
				this.ShowInTaskbar = false;
			}
			else
			{
				this.ShowInTaskbar = true;
			}
		}

		/// <summary>
		/// 項目の名前(Text)とアドレス(SubItems[1])を編集します。
		/// </summary>
		public AddTrackerDialog(App app, ITrackerList trackerList, ListViewItem item):this(app, trackerList)
		{
			this.item = item;
			NameBox.Text = item.Text;
			// The item needs at least two subitems; with only one, SubItems[1] throws.
			AddressBox.Text = item.SubItems[1].Text;
			OKBtn.Text = "編集";
			this.Text = "トラッカーの編集";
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
			this.AddressLabel = new System.Windows.Forms.Label();
			this.NameBox = new System.Windows.Forms.TextBox();
			this.AddressBox = new System.Windows.Forms.TextBox();
			this.OKBtn = new System.Windows.Forms.Button();
			this.CanncelBtn = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// NameLabel
			// 
			this.NameLabel.Location = new System.Drawing.Point(5, 8);
			this.NameLabel.Name = "NameLabel";
			this.NameLabel.Size = new System.Drawing.Size(88, 20);
			this.NameLabel.TabIndex = 0;
			this.NameLabel.Text = "名前 :";
			// 
			// AddressLabel
			// 
			this.AddressLabel.Location = new System.Drawing.Point(5, 35);
			this.AddressLabel.Name = "AddressLabel";
			this.AddressLabel.Size = new System.Drawing.Size(88, 20);
			this.AddressLabel.TabIndex = 2;
			this.AddressLabel.Text = "アドレス :";
			// 
			// NameBox
			// 
			this.NameBox.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.NameBox.Location = new System.Drawing.Point(101, 8);
			this.NameBox.Name = "NameBox";
			this.NameBox.Size = new System.Drawing.Size(176, 19);
			this.NameBox.TabIndex = 1;
			this.NameBox.Text = "";
			// 
			// AddressBox
			// 
			this.AddressBox.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.AddressBox.Location = new System.Drawing.Point(101, 35);
			this.AddressBox.Name = "AddressBox";
			this.AddressBox.Size = new System.Drawing.Size(176, 19);
			this.AddressBox.TabIndex = 3;
			this.AddressBox.Text = "";
			// 
			// OKBtn
			// 
			this.OKBtn.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.OKBtn.Location = new System.Drawing.Point(202, 64);
			this.OKBtn.Name = "OKBtn";
			this.OKBtn.TabIndex = 4;
			this.OKBtn.Text = "追加";
			this.OKBtn.Click += new System.EventHandler(this.OKBtn_Click);
			// 
			// CanncelBtn
			// 
			this.CanncelBtn.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.CanncelBtn.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.CanncelBtn.Location = new System.Drawing.Point(7, 64);
			this.CanncelBtn.Name = "CanncelBtn";
			this.CanncelBtn.TabIndex = 5;
			this.CanncelBtn.Text = "キャンセル";
			this.CanncelBtn.Click += new System.EventHandler(this.CanncelBtn_Click);
			// 
			// AddTrackerDialog
			// 
			this.AcceptButton = this.OKBtn;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 12);
			this.CancelButton = this.CanncelBtn;
			this.ClientSize = new System.Drawing.Size(283, 93);
			this.Controls.AddRange(new System.Windows.Forms.Control[] {
																		  this.CanncelBtn,
																		  this.OKBtn,
																		  this.AddressBox,
																		  this.NameBox,
																		  this.AddressLabel,
																		  this.NameLabel});
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "AddTrackerDialog";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "トラッカーの追加";
			this.ResumeLayout(false);
		}
		#endregion

		private void CanncelBtn_Click(object sender, System.EventArgs e)
		{
			this.Close();
		}

		private void OKBtn_Click(object sender, System.EventArgs e)
		{
			if(item == null)
			{
				// Only the address is trimmed, so " host " becomes "host" while the name keeps its
				// spaces; empty fields are not rejected in either mode.
				trackerList.AddTracker(NameBox.Text, AddressBox.Text.Trim());
			}
			else
			{
				item.Text = NameBox.Text;
				item.SubItems[1].Text = AddressBox.Text.Trim();
			}
			this.Close();
		}
	}
}
