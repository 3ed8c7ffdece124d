/*
 * Shows the board text received from the server and sends new posts. Server events arrive through
 * app.Eventchannel and are handed to the UI thread with BeginInvoke and cached delegates. The
 * request numbers returned by app.NewsSender are kept in CurrentTask and PostTask, so OnNews and
 * OnTask react only to replies to this form's own requests. Posts received as NewsPost are
 * prepended to the view. Font, colors and taskbar ownership follow app.Setting, and Dispose
 * removes every handler added in the constructor.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace BRADERA.GUI
{
	/// <summary>
	/// 掲示板(フラットニュース)の表示と投稿。サーバーの応答は別スレッドの app.Eventchannel から
	/// 届くので、BeginInvoke で UI スレッドに渡す。他のユーザーの投稿(NewsPost)は先頭に足す。
	/// </summary>
	public class NewsForm : System.Windows.Forms.Form
	{
		private System.Windows.Forms.RichTextBox NewsViewBox;
		private System.Windows.Forms.Splitter splitter1;
		private System.Windows.Forms.Panel panel1;
		private System.Windows.Forms.TextBox NewsInputBox;
		private System.Windows.Forms.Panel panel2;
		private System.Windows.Forms.Button PostBtn;
		private System.Windows.Forms.Button ReloadBtn;
		private System.Windows.Forms.StatusBar statusBar;
		private System.Windows.Forms.ContextMenu OutPutBoxMenu;
		private System.Windows.Forms.MenuItem OCopyMenu;
		private System.Windows.Forms.MenuItem menuItem1;
		private System.Windows.Forms.MenuItem OSaveLogMenu;
		private System.Windows.Forms.MenuItem menuItem2;
		private System.Windows.Forms.MenuItem OOptionMenu;

		/// <summary>
		/// 必須のデザイナ変数です。
		/// </summary>
		private System.ComponentModel.Container components = null;
		private App app;

		// 待っている読み込みと投稿の要求番号
		private int CurrentTask = -1;
		/// <summary>
		/// Each holds only the newest number, and starting a new load or post replaces it, so
		/// replies to an earlier request are then ignored.
		/// </summary>
		private int PostTask = -1;

		/// <summary>
		/// Each delegate instance is created once in the constructor and reused for every
		/// BeginInvoke call that moves an event-channel callback onto the form's thread.
		/// </summary>
		private delegate void NewsAsync(int packetSerial, string news);
		private NewsAsync newsAsync;
		private delegate void NewsPostAsync(string news);
		private NewsPostAsync newsPostAsync;
		private delegate void TaskAsync(int packetSerial, bool succeeded);
		private TaskAsync taskAsync;

		public NewsForm(App app)
		{
			InitializeComponent();
			this.app = app;
			newsAsync = new NewsAsync(OnNews);
			newsPostAsync = new NewsPostAsync(OnNewsPost);
			taskAsync = new TaskAsync(OnTask);
			app.Eventchannel.News += new BRADERA.PacketProcess.EventChannel.NewsEvent(OnNewsAsync);
			app.Eventchannel.NewsPost += new BRADERA.PacketProcess.EventChannel.NewsPostEvent(OnNewsPostAsync);
			app.Eventchannel.TaskSucceeded += new BRADERA.PacketProcess.EventChannel.TaskEvent(OnTaskSucceededAsync);
			app.Eventchannel.TaskFailed += new BRADERA.PacketProcess.EventChannel.TaskEvent(OnTaskFailedAsync);
			app.ConnectionStateChange += new App.ConnectionChangeEvent(OnConnectionChanged);
			app.Setting.OnNewsFont += new BRADERA.DOC.SettingManager.SettingChangeEvent(OnNewsOptionChanged);
			app.Setting.OnNewsBackColor += new BRADERA.DOC.SettingManager.SettingChangeEvent(OnNewsOptionChanged);
			app.Setting.OnNewsFontColor += new BRADERA.DOC.SettingManager.SettingChangeEvent(OnNewsOptionChanged);
			app.Setting.OnShowInTasBarCheck += new BRADERA.DOC.SettingManager.SettingChangeEvent(OnNewsOptionChanged);
			this.Text = app.ServerName + " - 掲示板";
			// RequestNews は Show より先に呼ばれることがあるので、応答を BeginInvoke できるよう
			// ハンドルを先に作る
			this.CreateHandle();
			// Called once here so the boxes start with the saved font and colors, and not only
			// after a later change.
			OnNewsOptionChanged();
		}

		/// <summary>
		/// 使用されているリソースに後処理を実行します。
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if(disposing && components != null)
			{
				components.Dispose();
			}
			// Removing with a new delegate works because delegates compare equal when they wrap
			// the same method on the same instance. Without these lines, the App and
			// SettingManager events would keep calling into a disposed form.
			app.Eventchannel.News -= new BRADERA.PacketProcess.EventChannel.NewsEvent(OnNewsAsync);
			app.Eventchannel.NewsPost -= new BRADERA.PacketProcess.EventChannel.NewsPostEvent(OnNewsPostAsync);
			app.Eventchannel.TaskSucceeded -= new BRADERA.PacketProcess.EventChannel.TaskEvent(OnTaskSucceededAsync);
			app.Eventchannel.TaskFailed -= new BRADERA.PacketProcess.EventChannel.TaskEvent(OnTaskFailedAsync);
			app.ConnectionStateChange -= new App.ConnectionChangeEvent(OnConnectionChanged);
			app.Setting.OnNewsFont -= new BRADERA.DOC.SettingManager.SettingChangeEvent(OnNewsOptionChanged);
			app.Setting.OnNewsBackColor -= new BRADERA.DOC.SettingManager.SettingChangeEvent(OnNewsOptionChanged);
			app.Setting.OnNewsFontColor -= new BRADERA.DOC.SettingManager.SettingChangeEvent(OnNewsOptionChanged);
			app.Setting.OnShowInTasBarCheck -= new BRADERA.DOC.SettingManager.SettingChangeEvent(OnNewsOptionChanged);
			base.Dispose(disposing);
		}

		#region Windows フォーム デザイナで生成されたコード
		/// <summary>
		/// デザイナ サポートに必要なメソッドです。
		/// このメソッドの内容をコード エディタで変更しないでください。
		/// </summary>
		private void InitializeComponent()
		{
			this.NewsViewBox = new System.Windows.Forms.RichTextBox();
			this.splitter1 = new System.Windows.Forms.Splitter();
			this.panel1 = new System.Windows.Forms.Panel();
			this.NewsInputBox = new System.Windows.Forms.TextBox();
			this.panel2 = new System.Windows.Forms.Panel();
			this.PostBtn = new System.Windows.Forms.Button();
			this.ReloadBtn = new System.Windows.Forms.Button();
			this.statusBar = new System.Windows.Forms.StatusBar();
			this.OutPutBoxMenu = new System.Windows.Forms.ContextMenu();
			this.OCopyMenu = new System.Windows.Forms.MenuItem();
			this.menuItem1 = new System.Windows.Forms.MenuItem();
			this.OSaveLogMenu = new System.Windows.Forms.MenuItem();
			this.menuItem2 = new System.Windows.Forms.MenuItem();
			this.OOptionMenu = new System.Windows.Forms.MenuItem();
			this.panel1.SuspendLayout();
			this.panel2.SuspendLayout();
			this.SuspendLayout();
			// 
			// NewsViewBox
			// 
			this.NewsViewBox.ContextMenu = this.OutPutBoxMenu;
			this.NewsViewBox.Dock = System.Windows.Forms.DockStyle.Fill;
			this.NewsViewBox.Name = "NewsViewBox";
			this.NewsViewBox.ReadOnly = true;
			this.NewsViewBox.Size = new System.Drawing.Size(400, 257);
			this.NewsViewBox.TabIndex = 0;
			this.NewsViewBox.Text = "";
			// 
			// splitter1
			// 
			this.splitter1.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.splitter1.Location = new System.Drawing.Point(0, 257);
			this.splitter1.Name = "splitter1";
			this.splitter1.Size = new System.Drawing.Size(400, 3);
			this.splitter1.TabIndex = 1;
			this.splitter1.TabStop = false;
			// 
			// panel1
			// 
			this.panel1.Controls.AddRange(new System.Windows.Forms.Control[] {
																				 this.NewsInputBox,
																				 this.panel2});
			this.panel1.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.panel1.Location = new System.Drawing.Point(0, 260);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(400, 80);
			this.panel1.TabIndex = 2;
			// 
			// NewsInputBox
			// 
			this.NewsInputBox.Dock = System.Windows.Forms.DockStyle.Fill;
			this.NewsInputBox.MaxLength = 0;
			this.NewsInputBox.Multiline = true;
			this.NewsInputBox.Name = "NewsInputBox";
			this.NewsInputBox.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
			this.NewsInputBox.Size = new System.Drawing.Size(320, 80);
			this.NewsInputBox.TabIndex = 3;
			this.NewsInputBox.Text = "";
			// 
			// panel2
			// 
			this.panel2.Controls.AddRange(new System.Windows.Forms.Control[] {
																				 this.PostBtn,
																				 this.ReloadBtn});
			this.panel2.Dock = System.Windows.Forms.DockStyle.Right;
			this.panel2.Location = new System.Drawing.Point(320, 0);
			this.panel2.Name = "panel2";
			this.panel2.Size = new System.Drawing.Size(80, 80);
			this.panel2.TabIndex = 4;
			// 
			// PostBtn
			// 
			this.PostBtn.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.PostBtn.Location = new System.Drawing.Point(3, 6);
			this.PostBtn.Name = "PostBtn";
			this.PostBtn.TabIndex = 5;
			this.PostBtn.Text = "投稿";
			this.PostBtn.Click += new System.EventHandler(this.PostBtn_Click);
			// 
			// ReloadBtn
			// 
			this.ReloadBtn.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.ReloadBtn.Location = new System.Drawing.Point(3, 40);
			this.ReloadBtn.Name = "ReloadBtn";
			this.ReloadBtn.TabIndex = 6;
			this.ReloadBtn.Text = "更新";
			this.ReloadBtn.Click += new System.EventHandler(this.ReloadBtn_Click);
			// 
			// statusBar
			// 
			this.statusBar.Location = new System.Drawing.Point(0, 340);
			this.statusBar.Name = "statusBar";
			this.statusBar.Size = new System.Drawing.Size(400, 20);
			this.statusBar.TabIndex = 7;
			this.statusBar.Text = "レディ";
			// 
			// OutPutBoxMenu
			// 
			this.OutPutBoxMenu.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																						  this.OCopyMenu,
																						  this.menuItem1,
																						  this.OSaveLogMenu,
																						  this.menuItem2,
																						  this.OOptionMenu});
			this.OutPutBoxMenu.Popup += new System.EventHandler(this.OutPutBoxMenu_Popup);
			// 
			// OCopyMenu
			// 
			this.OCopyMenu.Index = 0;
			this.OCopyMenu.Shortcut = System.Windows.Forms.Shortcut.CtrlC;
			this.OCopyMenu.Text = "コピー(&C)";
			this.OCopyMenu.Click += new System.EventHandler(this.OCopyMenu_Click);
			// 
			// menuItem1
			// 
			this.menuItem1.Index = 1;
			this.menuItem1.Text = "-";
			// 
			// OSaveLogMenu
			// 
			this.OSaveLogMenu.Index = 2;
			this.OSaveLogMenu.Text = "ログ保存(&S)";
			this.OSaveLogMenu.Click += new System.EventHandler(this.OSaveLogMenu_Click);
			// 
			// menuItem2
			// 
			this.menuItem2.Index = 3;
			this.menuItem2.Text = "-";
			// 
			// OOptionMenu
			// 
			this.OOptionMenu.Index = 4;
			this.OOptionMenu.Text = "設定(&O)";
			this.OOptionMenu.Click += new System.EventHandler(this.OOptionMenu_Click);
			// 
			// NewsForm
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 12);
			this.ClientSize = new System.Drawing.Size(400, 360);
			this.Controls.AddRange(new System.Windows.Forms.Control[] {
																		  this.NewsViewBox,
																		  this.splitter1,
																		  this.panel1,
																		  this.statusBar});
			this.Name = "NewsForm";
			this.Text = "掲示板";
			this.panel1.ResumeLayout(false);
			this.panel2.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// 掲示板全体を要求する。応答は OnNews で表示する
		/// </summary>
		public void RequestNews()
		{
			statusBar.Text = "読み込み中・・・";
			// The returned number is kept so OnNews can pick this reply out from other News
			// events. A second click replaces it, so only the latest reload is displayed.
			CurrentTask = app.NewsSender.RequestNews(true);
		}

		private void OnNewsAsync(int packetSerial, string news)
		{
			this.BeginInvoke(newsAsync, new object[]{packetSerial, news});
		}

		/// <summary>
		/// 自分が待っている応答だけを表示する(スクリプトの要求などは無視)
		/// </summary>
		private void OnNews(int packetSerial, string news)
		{
			// For example, if CurrentTask is 12 and a reply numbered 11 arrives from an earlier
			// reload, it is dropped and the status text stays as it was.
			if(packetSerial != CurrentTask)
				return;
			NewsViewBox.Text = news;
			NewsViewBox.Select(0, 0);
			statusBar.Text = "レディ";
		}

		private void OnNewsPostAsync(string news)
		{
			this.BeginInvoke(newsPostAsync, new object[]{news});
		}

		/// <summary>
		/// 新しい投稿は掲示板の先頭に付く
		/// </summary>
		private void OnNewsPost(string news)
		{
			// Assigning Text rebuilds the whole content, so any selection the user had is lost,
			// and the caret is then reset to the top.
			NewsViewBox.Text = news + NewsViewBox.Text;
			NewsViewBox.Select(0, 0);
		}

		private void OnTaskSucceededAsync(int packetSerial, string errMsg, bool showErrMsg)
		{
			// Only the number and the outcome are passed on; this form does not use the error
			// message or its display flag.
			this.BeginInvoke(taskAsync, new object[]{packetSerial, true});
		}

		private void OnTaskFailedAsync(int packetSerial, string errMsg, bool showErrMsg)
		{
			this.BeginInvoke(taskAsync, new object[]{packetSerial, false});
		}

		/// <summary>
		/// 投稿が受け付けられたら入力欄を空にする。投稿そのものは NewsPost で届く
		/// </summary>
		private void OnTask(int packetSerial, bool succeeded)
		{
			// PostTask is checked first, so a number equal to both would be treated as a post. A
			// successful load needs no handling here because OnNews already resets the status.
			if(packetSerial == PostTask)
			{
				if(succeeded)
				{
					// The input is cleared only on success, so after a failed post the text stays
					// in the box for the user to send again.
					NewsInputBox.Text = "";
					statusBar.Text = "レディ";
				}
				else
				{
					statusBar.Text = "投稿エラー";
				}
			}
			else if(packetSerial == CurrentTask && !succeeded)
			{
				statusBar.Text = "読み込みエラー";
			}
		}

		private void PostBtn_Click(object sender, System.EventArgs e)
		{
			if(NewsInputBox.Text.Length == 0)
				return;
			statusBar.Text = "投稿中・・・";
			PostTask = app.NewsSender.SendNews(NewsInputBox.Text, true);
		}

		private void ReloadBtn_Click(object sender, System.EventArgs e)
		{
			RequestNews();
		}

		private void OnConnectionChanged(bool state)
		{
			// Both buttons are disabled while disconnected, so no load or post can be started
			// without a connection.
			PostBtn.Enabled = state;
			ReloadBtn.Enabled = state;
			if(state)
				this.Text = app.ServerName + " - 掲示板";
			else
				this.Text = "掲示板 - 接続していません。";
		}

		private void OutPutBoxMenu_Popup(object sender, System.EventArgs e)
		{
			OCopyMenu.Enabled = NewsViewBox.SelectionLength != 0;
		}

		private void OCopyMenu_Click(object sender, System.EventArgs e)
		{
			NewsViewBox.Copy();
		}

		private void OSaveLogMenu_Click(object sender, System.EventArgs e)
		{
			SaveFileDialog dialog = new SaveFileDialog();
			dialog.Filter = "txt files (*.txt)|*.txt";
			dialog.FilterIndex = 1;
			dialog.DefaultExt = "txt";
			dialog.RestoreDirectory = true;
			if(dialog.ShowDialog() == DialogResult.OK && dialog.FileName.Length > 0)
			{
				NewsViewBox.SaveFile(dialog.FileName, RichTextBoxStreamType.PlainText);
			}
		}

		private void OOptionMenu_Click(object sender, System.EventArgs e)
		{
			SettingForm optionForm = new SettingForm(this.app);
			// TNewsForm と同じく三番目のタブ(フォント、色)を開く
			optionForm.tabControl1.SelectedTab = optionForm.tabControl1.TabPages[2];
			optionForm.ShowDialog();
		}

		/// <summary>
		/// フォントと色、タスクバー表示の設定が変わったら呼ばれる
		/// </summary>
		private void OnNewsOptionChanged()
		{
			// The view and the input box share one font and one color pair. The int settings are
			// packed ARGB values that Color.FromArgb unpacks.
			NewsViewBox.Font = app.Setting.NewsFont;
			NewsViewBox.BackColor = Color.FromArgb(app.Setting.NewsBackColor);
			NewsViewBox.ForeColor = Color.FromArgb(app.Setting.NewsFontColor);
			NewsInputBox.Font = app.Setting.NewsFont;
			NewsInputBox.BackColor = Color.FromArgb(app.Setting.NewsBackColor);
			NewsInputBox.ForeColor = Color.FromArgb(app.Setting.NewsFontColor);
			// When this setting is on, the form leaves the taskbar and becomes an owned window of
			// the main form, so it stays above that form and is minimized with it. When the
			// setting is off, both are reversed.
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
	}
}
