/*
 * A confirmation dialog for deleting a news thread. It shows the thread text, and its two delete
 * buttons pass the stored index and path to app.NewsSender.DeleteTNewsThread, each with a
 * different mode code. The form follows the app's connection-state event from construction until
 * Dispose, and closes itself when the connection drops.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using BRADERA.PacketProcess;

namespace BRADERA.GUI {
	public class DeleteTNewsThread : System.Windows.Forms.Form
	{
		/// <summary>
		/// The select-only button passes this mode code, and the delete-all button passes
		/// DeleteThreadAll instead.
		/// </summary>
		const short DeleteThread = 0;
		const short DeleteThreadAll = 1;
		private System.Windows.Forms.Label label1;
		private App app;
		private int index;
		private System.Windows.Forms.Button DeleteBtn;
		private System.Windows.Forms.Button AllDeleteBtn;
		private System.Windows.Forms.Button CanncelBtn;
		private System.Windows.Forms.Label ThreadNameLabel;
		private BRADERA.PacketProcess.PacketTNewsFolderAndGroup[] TNewsPath;
		/// <summary>
		/// 必要なデザイナ変数です。
		/// </summary>
		private System.ComponentModel.Container components = null;

		public DeleteTNewsThread(App app, int index, BRADERA.PacketProcess.PacketTNewsFolderAndGroup[] TNewsPath, string threadText)
		{
			//
			// Windows フォーム デザイナ サポートに必要です。
			//
			InitializeComponent();

			this.app = app;
			this.index = index;
			this.TNewsPath = TNewsPath;
			this.ThreadNameLabel.Text = threadText;

			if (app.Setting.ShowInTaskBarCheck) {
				this.ShowInTaskbar = false;
			} else {
				this.ShowInTaskbar = true;
			}

			// Dispose removes this handler, so the app's event stops calling into the form once it
			// is disposed.
			app.ConnectionStateChange += new App.ConnectionChangeEvent(this.OnConnectionChanged);
		}

		/// <summary>
		/// 使用されているリソースに後処理を実行します。
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing ) {
				if( components != null )
					components.Dispose();
			}
			// Removing a newly built delegate works because delegates compare equal by target and
			// method. This runs whether or not disposing is true.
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
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(DeleteTNewsThread));
			this.label1 = new System.Windows.Forms.Label();
			this.DeleteBtn = new System.Windows.Forms.Button();
			this.AllDeleteBtn = new System.Windows.Forms.Button();
			this.CanncelBtn = new System.Windows.Forms.Button();
			this.ThreadNameLabel = new System.Windows.Forms.Label();
			this.SuspendLayout();
			// 
			// label1
			// 
			this.label1.ForeColor = System.Drawing.Color.Red;
			this.label1.Location = new System.Drawing.Point(11, 31);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(349, 16);
			this.label1.TabIndex = 0;
			this.label1.Text = "上記のスレッドのみを削除しますか？それとも返信全てを削除しましか？";
			// 
			// DeleteBtn
			// 
			this.DeleteBtn.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.DeleteBtn.Location = new System.Drawing.Point(246, 54);
			this.DeleteBtn.Name = "DeleteBtn";
			this.DeleteBtn.Size = new System.Drawing.Size(113, 23);
			this.DeleteBtn.TabIndex = 1;
			this.DeleteBtn.Text = "選択項目のみ削除";
			this.DeleteBtn.Click += new System.EventHandler(this.DeleteBtn_Click);
			// 
			// AllDeleteBtn
			// 
			this.AllDeleteBtn.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.AllDeleteBtn.Location = new System.Drawing.Point(137, 54);
			this.AllDeleteBtn.Name = "AllDeleteBtn";
			this.AllDeleteBtn.TabIndex = 2;
			this.AllDeleteBtn.Text = "全て削除";
			this.AllDeleteBtn.Click += new System.EventHandler(this.AllDeleteBtn_Click);
			// 
			// CanncelBtn
			// 
			this.CanncelBtn.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.CanncelBtn.Location = new System.Drawing.Point(10, 54);
			this.CanncelBtn.Name = "CanncelBtn";
			this.CanncelBtn.TabIndex = 3;
			this.CanncelBtn.Text = "キャンセル";
			this.CanncelBtn.Click += new System.EventHandler(this.CanncelBtn_Click);
			// 
			// ThreadNameLabel
			// 
			this.ThreadNameLabel.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.ThreadNameLabel.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.ThreadNameLabel.Location = new System.Drawing.Point(14, 5);
			this.ThreadNameLabel.Name = "ThreadNameLabel";
			this.ThreadNameLabel.Size = new System.Drawing.Size(345, 17);
			this.ThreadNameLabel.TabIndex = 4;
			this.ThreadNameLabel.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
			// 
			// DeleteTNewsThread
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 12);
			this.ClientSize = new System.Drawing.Size(373, 84);
			this.Controls.AddRange(new System.Windows.Forms.Control[] {
																		  this.ThreadNameLabel,
																		  this.CanncelBtn,
																		  this.AllDeleteBtn,
																		  this.DeleteBtn,
																		  this.label1});
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "DeleteTNewsThread";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "スレッド削除-確認";
			this.ResumeLayout(false);

		}
		#endregion

		private void DeleteBtn_Click(object sender, System.EventArgs e) {
			// The index and path are the values captured at construction, and the form closes as
			// soon as the call returns.
			app.NewsSender.DeleteTNewsThread(index, TNewsPath, DeleteThread, true);
			this.Close();
		}

		private void AllDeleteBtn_Click(object sender, System.EventArgs e) {
			app.NewsSender.DeleteTNewsThread(index ,TNewsPath, DeleteThreadAll, true);
			this.Close();
		}

		private void CanncelBtn_Click(object sender, System.EventArgs e) {
			this.Close();
		}

		// 切断されたら、ウィンドウを閉じる
		private void OnConnectionChanged(bool state) {
			// Only a false state closes the form, and any exception from Close is swallowed so it
			// never reaches the code that raised the event.
			try {
				if (!state) {
					this.Close();
				}
			} catch (System.Exception) {
			}
		}
	}

}
