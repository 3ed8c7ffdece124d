/*
 * Compose window for a new thread in a news group. The user enters a title and body, and OK posts
 * them with parent article 0 and the group path given to the constructor, then closes. OK starts
 * disabled and InputBox_TextChanged enables it only while both boxes hold text. The constructor
 * subscribes OnNewsOptionChanged to four setting events and OnDisConnected to the connection-state
 * event, and applies the settings once. Dispose removes all five handlers. On disconnection the OK
 * button is hidden and the title changes.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace BRADERA.GUI
{
	/// <summary>
	/// 選んだニュースグループに新しいスレッドを投稿する。返信(TNewsReplyPostForm)と違い、
	/// 親の記事番号は 0 で送る。
	/// </summary>
	/// \addtogroup GUI_TNews TNewsハンドリング
	/// \ingroup GUI
	/// @{
	public class TNewsNewPostForm : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Panel panel1;
		private System.Windows.Forms.TextBox TargetViewBox;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.TextBox TitleInputBox;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Panel panel3;
		private System.Windows.Forms.Button CancelBtn;
		private System.Windows.Forms.Button OKBtn;
		private System.Windows.Forms.TextBox NewsMsgBox;

		/// <summary>
		/// 必須のデザイナ変数です。
		/// </summary>
		private System.ComponentModel.Container components = null;
		private App app;
		/// <summary>
		/// Kept as given and passed unchanged to PostTNews.
		/// </summary>
		private BRADERA.PacketProcess.PacketTNewsFolderAndGroup[] TNewsPath;

		/// <summary>
		/// TNewsPath は投稿先グループのパスで、PostTNews にそのまま渡す。target はグループ名
		/// </summary>
		public TNewsNewPostForm(App app,TNewsForm parentForm,BRADERA.PacketProcess.PacketTNewsFolderAndGroup[] TNewsPath,string target)
		{
			InitializeComponent();
			this.app = app;
			this.TNewsPath = TNewsPath;
			TargetViewBox.Text = target;    //<---投稿先
			this.app.Setting.OnNewsFont	+= new DOC.SettingManager.SettingChangeEvent(this.OnNewsOptionChanged);
			this.app.Setting.OnNewsBackColor += new DOC.SettingManager.SettingChangeEvent(this.OnNewsOptionChanged);
			this.app.Setting.OnNewsFontColor += new DOC.SettingManager.SettingChangeEvent(this.OnNewsOptionChanged);
			this.app.Setting.OnShowInTasBarCheck += new DOC.SettingManager.SettingChangeEvent(this.OnNewsOptionChanged);
			// OnDisConnected receives the new connection state; only false changes the form.
			this.app.ConnectionStateChange += new App.ConnectionChangeEvent(this.OnDisConnected);
			// Applied once so the body box and taskbar ownership match the settings from the
			// start.
			OnNewsOptionChanged();
		}

		/// <summary>
		/// 使用されているリソースに後処理を実行します。
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			app.Setting.OnNewsFont -= new DOC.SettingManager.SettingChangeEvent(this.OnNewsOptionChanged);
			app.Setting.OnNewsBackColor -= new DOC.SettingManager.SettingChangeEvent(this.OnNewsOptionChanged);
			app.Setting.OnNewsFontColor -= new DOC.SettingManager.SettingChangeEvent(this.OnNewsOptionChanged);
			app.Setting.OnShowInTasBarCheck -= new DOC.SettingManager.SettingChangeEvent(this.OnNewsOptionChanged);
			// Removing this handler stops connection changes from reaching a disposed form.
			app.ConnectionStateChange -= new App.ConnectionChangeEvent(this.OnDisConnected);
			base.Dispose( disposing );
		}

		#region Windows フォーム デザイナで生成されたコード
		/// <summary>
		/// デザイナ サポートに必要なメソッドです。
		/// このメソッドの内容をコード エディタで変更しないでください。
		/// </summary>
		private void InitializeComponent()
		{
			this.panel1 = new System.Windows.Forms.Panel();
			this.TargetViewBox = new System.Windows.Forms.TextBox();
			this.label1 = new System.Windows.Forms.Label();
			this.TitleInputBox = new System.Windows.Forms.TextBox();
			this.label2 = new System.Windows.Forms.Label();
			this.panel3 = new System.Windows.Forms.Panel();
			this.CancelBtn = new System.Windows.Forms.Button();
			this.OKBtn = new System.Windows.Forms.Button();
			this.NewsMsgBox = new System.Windows.Forms.TextBox();
			this.panel1.SuspendLayout();
			this.panel3.SuspendLayout();
			this.SuspendLayout();
			// 
			// panel1
			// 
			this.panel1.Controls.AddRange(new System.Windows.Forms.Control[] {
																				 this.TargetViewBox,
																				 this.label1,
																				 this.TitleInputBox,
																				 this.label2});
			this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(330, 59);
			this.panel1.TabIndex = 15;
			// 
			// TargetViewBox
			// 
			this.TargetViewBox.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right));
			this.TargetViewBox.Location = new System.Drawing.Point(46, 32);
			this.TargetViewBox.Name = "TargetViewBox";
			this.TargetViewBox.ReadOnly = true;
			this.TargetViewBox.Size = new System.Drawing.Size(279, 19);
			this.TargetViewBox.TabIndex = 10;
			this.TargetViewBox.TabStop = false;
			this.TargetViewBox.Text = "";
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(6, 10);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(35, 16);
			this.label1.TabIndex = 7;
			this.label1.Text = "件名:";
			// 
			// TitleInputBox
			// 
			this.TitleInputBox.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right));
			this.TitleInputBox.Location = new System.Drawing.Point(46, 8);
			this.TitleInputBox.Name = "TitleInputBox";
			this.TitleInputBox.Size = new System.Drawing.Size(280, 19);
			this.TitleInputBox.TabIndex = 1;
			this.TitleInputBox.Text = "";
			this.TitleInputBox.TextChanged += new System.EventHandler(this.InputBox_TextChanged);
			// 
			// label2
			// 
			this.label2.Location = new System.Drawing.Point(6, 35);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(33, 17);
			this.label2.TabIndex = 8;
			this.label2.Text = "宛先:";
			// 
			// panel3
			// 
			this.panel3.Controls.AddRange(new System.Windows.Forms.Control[] {
																				 this.CancelBtn,
																				 this.OKBtn});
			this.panel3.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.panel3.Location = new System.Drawing.Point(0, 235);
			this.panel3.Name = "panel3";
			this.panel3.Size = new System.Drawing.Size(330, 36);
			this.panel3.TabIndex = 18;
			// 
			// CancelBtn
			// 
			this.CancelBtn.Anchor = (System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left);
			this.CancelBtn.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.CancelBtn.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.CancelBtn.Location = new System.Drawing.Point(8, 11);
			this.CancelBtn.Name = "CancelBtn";
			this.CancelBtn.TabIndex = 5;
			this.CancelBtn.Text = "キャンセル";
			this.CancelBtn.Click += new System.EventHandler(this.CancelBtn_Click);
			// 
			// OKBtn
			// 
			this.OKBtn.Anchor = (System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right);
			this.OKBtn.Enabled = false;
			this.OKBtn.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.OKBtn.Location = new System.Drawing.Point(248, 11);
			this.OKBtn.Name = "OKBtn";
			this.OKBtn.TabIndex = 4;
			this.OKBtn.Text = "投稿";
			this.OKBtn.Click += new System.EventHandler(this.OKBtn_Click);
			// 
			// NewsMsgBox
			// 
			this.NewsMsgBox.Dock = System.Windows.Forms.DockStyle.Fill;
			this.NewsMsgBox.Location = new System.Drawing.Point(0, 59);
			this.NewsMsgBox.MaxLength = 0;
			this.NewsMsgBox.Multiline = true;
			this.NewsMsgBox.Name = "NewsMsgBox";
			this.NewsMsgBox.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
			this.NewsMsgBox.Size = new System.Drawing.Size(330, 176);
			this.NewsMsgBox.TabIndex = 3;
			this.NewsMsgBox.Text = "";
			this.NewsMsgBox.TextChanged += new System.EventHandler(this.InputBox_TextChanged);
			// 
			// TNewsNewPostForm
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 12);
			this.ClientSize = new System.Drawing.Size(330, 271);
			this.Controls.AddRange(new System.Windows.Forms.Control[] {
																		  this.NewsMsgBox,
																		  this.panel3,
																		  this.panel1});
			this.Name = "TNewsNewPostForm";
			this.Text = "新規投稿";
			this.panel1.ResumeLayout(false);
			this.panel3.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		private void CancelBtn_Click(object sender, System.EventArgs e)
		{
			Close();
		}

		private void OKBtn_Click(object sender, System.EventArgs e)
		{
			// 親の記事番号 0 で新しいスレッドになる。返信と同じく送ったらすぐ閉じる
			app.NewsSender.PostTNews(0,TitleInputBox.Text,NewsMsgBox.Text,TNewsPath,true);
			// Nothing here waits for a server reply before closing.
			Close();
		}

		//件名と本文の両方があるときだけ投稿できる
		private void InputBox_TextChanged(object sender, System.EventArgs e)
		{
			// Both boxes share this handler. With title "a" and an empty body the result is false;
			// the first body character makes it true.
			OKBtn.Enabled = TitleInputBox.Text.Length > 0 && NewsMsgBox.Text.Length > 0;
		}

		/// <summary>
		/// TNews関係の全ての設定が変わったらよぶやつ
		/// </summary>
		private void OnNewsOptionChanged()
		{
			NewsMsgBox.Font = app.Setting.NewsFont;
			NewsMsgBox.BackColor = Color.FromArgb(app.Setting.NewsBackColor);
			NewsMsgBox.ForeColor = Color.FromArgb(app.Setting.NewsFontColor);
			// With the setting on, the main form owns the window and it gets no taskbar button of
			// its own.
			if(app.Setting.ShowInTaskBarCheck)
			{
				this.ShowInTaskbar = false;
				app.MainForm.AddOwned(this);
			}
			else
			{
				this.ShowInTaskbar = true;
				app.MainForm.RemoveOwnedForm(this);
			}
		}

		private void OnDisConnected(bool state)
		{
			// Only a disconnect acts. A later true state leaves the button hidden and the title
			// unchanged.
			if(!state)
			{
				this.OKBtn.Visible = false;
				this.Text = "新規投稿 - 接続していません。";
			}
		}
	}
	/// @}
}
