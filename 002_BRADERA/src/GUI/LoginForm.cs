/*
 * Shows a login window that takes a server address, login name and password, filled in by hand,
 * from a bookmark or from the login-name auto-complete history. The Login button reads the three
 * boxes and disconnects any current session. It then lets app.Eventchannel.OnBeforLogin adjust
 * every value by ref and runs ConnectAsync on a thread-pool thread through connectDelegate. The
 * window closes without waiting for that thread. The launch button starts another copy of the
 * executable with the same values as quoted arguments. Clicks, deactivation and left-button window
 * messages close the auto-complete popup.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Text;

using BRADERA.DOC;

namespace BRADERA.GUI
{
	public class LoginForm : System.Windows.Forms.Form
	{
        //接続処理デリケート定義

        private delegate void ConnectDelegate(string severAddress, string loginName, string password, string nickName, int icon);

		private System.Windows.Forms.Label PasswordLabel;
		private System.Windows.Forms.Label LoginLabel;
		private System.Windows.Forms.Label AddressLabel;
		private System.Windows.Forms.TextBox PasswordBox;
		private BRADERA.AutoComplete.AutoComlBox LoginNameBox;
		private System.Windows.Forms.ColumnHeader columnHeader1;
		private System.Windows.Forms.Button CanncelBtn;
		private System.Windows.Forms.Button BookmarkBtn;
		private System.Windows.Forms.Button LoginBtn;
		private System.Windows.Forms.ListView BookMarkView;
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.ImageList IconImage;
		private BRADERA.DOC.BookmarkManager bookmarkMgr;
		private App app=null;
		public System.Windows.Forms.TextBox AddressBox;
		private System.Windows.Forms.Button NewLoginBtn;
		private System.Windows.Forms.ContextMenu TemplMenu;
        private System.Windows.Forms.MenuItem TSettingMenu;

        private const int WM_LBUTTONDOWN    = 0x201;
        private const int WM_NCLBUTTONDOWN  = 0xA1;

        /// <summary>
        /// Runs on a thread-pool thread and stores the values, as possibly changed by OnBeforLogin,
        /// in app.loginInfo before calling app.Connect.
        /// </summary>
        private void ConnectAsync(string severAddress, string loginName, string password,string nickName,int icon)
        {
            app.loginInfo.Address = severAddress;
            app.loginInfo.LoginName = loginName;
            app.loginInfo.Password = password;

            app.Connect(severAddress, loginName, password, nickName, icon);

        }

        ConnectDelegate connectDelegate;
		public LoginForm(App app)
		{
			//
			// Windows フォーム デザイナ サポートに必要です。
			//
			InitializeComponent();
			this.app = app;
			bookmarkMgr = new BookmarkManager(this.BookMarkView,this.app);
			bookmarkMgr.InitializeList();
            // LoginBtn_Click uses this delegate, so it must be set here before any click can
            // arrive.
            connectDelegate = new ConnectDelegate(ConnectAsync);
            //ログインフォームはデフォルトでタスクバーに表示しない
            if (app.Setting.ShowInTaskBarCheck)
            {
                this.ShowInTaskbar = false;
            }else
            {
                this.ShowInTaskbar = true;
            }

            LoginNameBox.SelectedItemEvent += new BRADERA.AutoComplete.AutoComlBox.ItemChangeEvent(OnAutoCompl);

		}


        /// <summary>
        /// When the setting is on, the form is hidden from the taskbar and becomes owned by the
        /// main form. When it is off, it shows in the taskbar and that ownership is removed.
        /// </summary>
        public void ChangeShowInTaskBar()
        {
            if (app.Setting.ShowInTaskBarCheck)
            {
                this.ShowInTaskbar = false;
                app.MainForm.AddOwned(this) ;
            }else
            {
                this.ShowInTaskbar = true;
                app.MainForm.RemoveOwnedForm(this);
            }

        }

		/// <summary>
		/// 使用中のリソースをすべてクリーンアップします。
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

            // A new delegate for the same method compares equal to the one added in the
            // constructor, so this removes that subscription.
            LoginNameBox.SelectedItemEvent -= new BRADERA.AutoComplete.AutoComlBox.ItemChangeEvent(OnAutoCompl);
			base.Dispose( disposing );
		}

		#region Windows フォーム デザイナで生成されたコード 
		/// <summary>
		/// デザイナ サポートに必要なメソッドです。このメソッドの内容を
		/// コード エディタで変更しないでください。
		/// </summary>
		private void InitializeComponent()
		{
            this.components = new System.ComponentModel.Container();
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(LoginForm));
            this.PasswordLabel = new System.Windows.Forms.Label();
            this.LoginLabel = new System.Windows.Forms.Label();
            this.AddressLabel = new System.Windows.Forms.Label();
            this.PasswordBox = new System.Windows.Forms.TextBox();
            this.LoginNameBox = new BRADERA.AutoComplete.AutoComlBox();
            this.BookMarkView = new System.Windows.Forms.ListView();
            this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
            this.IconImage = new System.Windows.Forms.ImageList(this.components);
            this.LoginBtn = new System.Windows.Forms.Button();
            this.CanncelBtn = new System.Windows.Forms.Button();
            this.BookmarkBtn = new System.Windows.Forms.Button();
            this.AddressBox = new System.Windows.Forms.TextBox();
            this.NewLoginBtn = new System.Windows.Forms.Button();
            this.TemplMenu = new System.Windows.Forms.ContextMenu();
            this.TSettingMenu = new System.Windows.Forms.MenuItem();
            this.SuspendLayout();
            // 
            // PasswordLabel
            // 
            this.PasswordLabel.BackColor = System.Drawing.SystemColors.Control;
            this.PasswordLabel.Location = new System.Drawing.Point(8, 61);
            this.PasswordLabel.Name = "PasswordLabel";
            this.PasswordLabel.Size = new System.Drawing.Size(88, 16);
            this.PasswordLabel.TabIndex = 16;
            this.PasswordLabel.Text = "パスワード :";
            this.PasswordLabel.MouseDown += new System.Windows.Forms.MouseEventHandler(this.PasswordLabel_MouseDown);
            // 
            // LoginLabel
            // 
            this.LoginLabel.BackColor = System.Drawing.SystemColors.Control;
            this.LoginLabel.Location = new System.Drawing.Point(8, 34);
            this.LoginLabel.Name = "LoginLabel";
            this.LoginLabel.Size = new System.Drawing.Size(88, 23);
            this.LoginLabel.TabIndex = 15;
            this.LoginLabel.Text = "ログインネーム :";
            this.LoginLabel.MouseDown += new System.Windows.Forms.MouseEventHandler(this.PasswordLabel_MouseDown);
            // 
            // AddressLabel
            // 
            this.AddressLabel.BackColor = System.Drawing.SystemColors.Control;
            this.AddressLabel.Location = new System.Drawing.Point(8, 8);
            this.AddressLabel.Name = "AddressLabel";
            this.AddressLabel.Size = new System.Drawing.Size(80, 16);
            this.AddressLabel.TabIndex = 14;
            this.AddressLabel.Text = "アドレス :";
            this.AddressLabel.MouseDown += new System.Windows.Forms.MouseEventHandler(this.PasswordLabel_MouseDown);
            // 
            // PasswordBox
            // 
            this.PasswordBox.AllowDrop = true;
            this.PasswordBox.BackColor = System.Drawing.Color.White;
            this.PasswordBox.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.PasswordBox.ForeColor = System.Drawing.SystemColors.WindowText;
            this.PasswordBox.Location = new System.Drawing.Point(104, 61);
            this.PasswordBox.Name = "PasswordBox";
            this.PasswordBox.PasswordChar = '*';
            this.PasswordBox.Size = new System.Drawing.Size(176, 19);
            this.PasswordBox.TabIndex = 3;
            this.PasswordBox.Text = "";
            this.PasswordBox.MouseDown += new System.Windows.Forms.MouseEventHandler(this.PasswordLabel_MouseDown);
            // 
            // LoginNameBox
            // 
            this.LoginNameBox.AllowDrop = true;
            this.LoginNameBox.AutoFormHeight = 10;
            this.LoginNameBox.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(224)), ((System.Byte)(224)), ((System.Byte)(224)));
            this.LoginNameBox.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.LoginNameBox.Location = new System.Drawing.Point(104, 34);
            this.LoginNameBox.Name = "LoginNameBox";
            this.LoginNameBox.Size = new System.Drawing.Size(176, 19);
            this.LoginNameBox.TabIndex = 2;
            this.LoginNameBox.Text = "";
            // 
            // BookMarkView
            // 
            this.BookMarkView.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
                | System.Windows.Forms.AnchorStyles.Left) 
                | System.Windows.Forms.AnchorStyles.Right)));
            this.BookMarkView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
                                                                                            this.columnHeader1});
            this.BookMarkView.Font = new System.Drawing.Font("MS UI Gothic", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(128)));
            this.BookMarkView.FullRowSelect = true;
            this.BookMarkView.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.None;
            this.BookMarkView.HoverSelection = true;
            this.BookMarkView.LargeImageList = this.IconImage;
            this.BookMarkView.Location = new System.Drawing.Point(289, 8);
            this.BookMarkView.MultiSelect = false;
            this.BookMarkView.Name = "BookMarkView";
            this.BookMarkView.Size = new System.Drawing.Size(193, 112);
            this.BookMarkView.SmallImageList = this.IconImage;
            this.BookMarkView.TabIndex = 4;
            this.BookMarkView.View = System.Windows.Forms.View.Details;
            this.BookMarkView.MouseDown += new System.Windows.Forms.MouseEventHandler(this.PasswordLabel_MouseDown);
            this.BookMarkView.DoubleClick += new System.EventHandler(this.BookMarkView_DoubleClick);
            this.BookMarkView.SelectedIndexChanged += new System.EventHandler(this.BookMarkView_SelectedIndexChanged);
            this.BookMarkView.SizeChanged += new System.EventHandler(this.BookMarkView_SizeChanged);
            // 
            // columnHeader1
            // 
            this.columnHeader1.Text = "お気に入り";
            this.columnHeader1.Width = 150;
            // 
            // IconImage
            // 
            this.IconImage.ColorDepth = System.Windows.Forms.ColorDepth.Depth8Bit;
            this.IconImage.ImageSize = new System.Drawing.Size(16, 16);
            this.IconImage.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("IconImage.ImageStream")));
            this.IconImage.TransparentColor = System.Drawing.Color.Transparent;
            // 
            // LoginBtn
            // 
            this.LoginBtn.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.LoginBtn.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.LoginBtn.Location = new System.Drawing.Point(220, 98);
            this.LoginBtn.Name = "LoginBtn";
            this.LoginBtn.Size = new System.Drawing.Size(66, 23);
            this.LoginBtn.TabIndex = 5;
            this.LoginBtn.Text = "ログイン";
            this.LoginBtn.Click += new System.EventHandler(this.LoginBtn_Click);
            // 
            // CanncelBtn
            // 
            this.CanncelBtn.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.CanncelBtn.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.CanncelBtn.Location = new System.Drawing.Point(106, 98);
            this.CanncelBtn.Name = "CanncelBtn";
            this.CanncelBtn.Size = new System.Drawing.Size(62, 23);
            this.CanncelBtn.TabIndex = 6;
            this.CanncelBtn.Text = "キャンセル";
            this.CanncelBtn.Click += new System.EventHandler(this.CanncelBtn_Click);
            // 
            // BookmarkBtn
            // 
            this.BookmarkBtn.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.BookmarkBtn.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.BookmarkBtn.Location = new System.Drawing.Point(4, 98);
            this.BookmarkBtn.Name = "BookmarkBtn";
            this.BookmarkBtn.Size = new System.Drawing.Size(100, 23);
            this.BookmarkBtn.TabIndex = 7;
            this.BookmarkBtn.Text = "お気に入りに追加";
            this.BookmarkBtn.Click += new System.EventHandler(this.BookmarkBtn_Click);
            // 
            // AddressBox
            // 
            this.AddressBox.AllowDrop = true;
            this.AddressBox.BackColor = System.Drawing.Color.White;
            this.AddressBox.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.AddressBox.Location = new System.Drawing.Point(104, 8);
            this.AddressBox.Name = "AddressBox";
            this.AddressBox.Size = new System.Drawing.Size(176, 19);
            this.AddressBox.TabIndex = 1;
            this.AddressBox.Text = "";
            this.AddressBox.MouseDown += new System.Windows.Forms.MouseEventHandler(this.PasswordLabel_MouseDown);
            // 
            // NewLoginBtn
            // 
            this.NewLoginBtn.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.NewLoginBtn.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.NewLoginBtn.Location = new System.Drawing.Point(170, 98);
            this.NewLoginBtn.Name = "NewLoginBtn";
            this.NewLoginBtn.Size = new System.Drawing.Size(50, 23);
            this.NewLoginBtn.TabIndex = 17;
            this.NewLoginBtn.Text = "起動";
            this.NewLoginBtn.Click += new System.EventHandler(this.NewLoginBtn_Click);
            // 
            // TemplMenu
            // 
            this.TemplMenu.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
                                                                                       this.TSettingMenu});
            // 
            // TSettingMenu
            // 
            this.TSettingMenu.Index = 0;
            this.TSettingMenu.Text = "定型入力設定(&O)...";
            // 
            // LoginForm
            // 
            this.AcceptButton = this.LoginBtn;
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 12);
            this.ClientSize = new System.Drawing.Size(484, 131);
            this.Controls.AddRange(new System.Windows.Forms.Control[] {
                                                                           this.NewLoginBtn,
                                                                           this.AddressBox,
                                                                           this.BookmarkBtn,
                                                                           this.CanncelBtn,
                                                                           this.LoginBtn,
                                                                           this.BookMarkView,
                                                                           this.PasswordLabel,
                                                                           this.LoginLabel,
                                                                           this.AddressLabel,
                                                                           this.PasswordBox,
                                                                           this.LoginNameBox});
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(290, 144);
            this.Name = "LoginForm";
            this.Text = "BELREMEX - ログイン";
            this.Closing += new System.ComponentModel.CancelEventHandler(this.LoginForm_Closing);
            this.Load += new System.EventHandler(this.LoginForm_Load);
            this.Deactivate += new System.EventHandler(this.LoginForm_Deactivate);
            this.ResumeLayout(false);

        }
		#endregion

		private void LoginBtn_Click(object sender, System.EventArgs e)
		{

			string serverAddress=AddressBox.Text;
			string loginName=LoginNameBox.Text;
			string password=PasswordBox.Text;
            string nickName = (string)app.Setting.NickName.Clone();
            int icon = app.Setting.UserIcon;

            app.Disconnect();

            app.Eventchannel.OnBeforLogin(ref serverAddress, ref loginName, ref password, ref nickName, ref icon);

            AsyncCallback callBack = new AsyncCallback(CallBack);

            // The callback does nothing, and the form closes right after this call without waiting
            // for the connection.
            connectDelegate.BeginInvoke(serverAddress, loginName, password, nickName, icon, callBack,null);

            // Stores the password as element 0 of the item's tag array, which OnAutoCompl reads
            // back.
            LoginNameBox.AddItems(LoginNameBox.Text, ((string[])new string[] { PasswordBox.Text }));
            
			this.Close();
		}

        void CallBack(IAsyncResult ar)
        {

        }
	
		private void CanncelBtn_Click(object sender, System.EventArgs e)
		{
			this.Close();
		}

		private void BookMarkView_DoubleClick(object sender, EventArgs e)
		{
			// Loads the clicked bookmark into the boxes before logging in with them.
			BookMarkView_SelectedIndexChanged(this,EventArgs.Empty);
			LoginBtn_Click(this,EventArgs.Empty);
		}

		private void BookMarkView_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			string name;
			try
			{
				// SelectedItems[0] throws when the selection is empty, which also raises this
				// event. The catch then leaves the boxes unchanged.
				name = BookMarkView.SelectedItems[0].Text;
			}
			catch(Exception)
			{
				return;
			}

			BookmarkFile file = new BookmarkFile(app);
					
			string loginName,password,serverAddress;
			file.LoadBookMark(name, out loginName, out password, out serverAddress);
			this.AddressBox.Text = serverAddress;
			this.LoginNameBox.Text = loginName;
			this.PasswordBox.Text = password;
			
		}

		private void BookmarkBtn_Click(object sender, System.EventArgs e)
		{
			SaveBookmarkForm form = new SaveBookmarkForm(this.AddressBox.Text,this.LoginNameBox.Text,this.PasswordBox.Text,app);
			form.ShowDialog();
			// Reloads the list so that a bookmark saved in the dialog appears.
			bookmarkMgr.InitializeList();
		}

		private void LoginForm_Load(object sender, System.EventArgs e)
		{
			this.Bounds = WindowPositionSetting.Load("LoginForm");	
			bookmarkMgr = new BookmarkManager(this.BookMarkView,app);
			bookmarkMgr.InitializeList();
		}

		private void BookMarkView_SizeChanged(object sender, System.EventArgs e)
		{
			// The column is 20 pixels narrower than the view; for example, the designer width 193
			// gives 173.
			this.BookMarkView.Columns[0].Width = this.BookMarkView.Width-20;
		}

		private void LoginForm_Closing(object sender, System.ComponentModel.CancelEventArgs e)
		{
			// A minimized window is set to Normal first, so the saved Location and Size describe a
			// visible window.
			if(this.WindowState != FormWindowState.Maximized)
			{
				this.WindowState = FormWindowState.Normal;
			}
			WindowPositionSetting.Save(this.Location,this.Size,"LoginForm");
		}

		private void NewLoginBtn_Click(object sender, System.EventArgs e)
		{
			try
			{
				string arg = Application.ExecutablePath;
				// Passes the three values as -a, -l and -p. A failed start is swallowed, and the
				// form closes either way.
				System.Diagnostics.Process.Start(arg
									,"-a "+
									 QuoteArgument(AddressBox.Text) +
									" -l "+
									 QuoteArgument(LoginNameBox.Text) +
									" -p "+
									 QuoteArgument(PasswordBox.Text) );	
			}
			catch(Exception)
			{
			}
			this.Close();
		}

		/// <summary>
		/// Wraps a value in double quotes for Windows command-line parsing. Backslash runs are
		/// doubled only when a quote or the closing quote follows them. For example, a\"b becomes
		/// "a\\\"b" and ab\ becomes "ab\\". Null becomes "".
		/// </summary>
		private static string QuoteArgument(string value)
		{
			if(value == null)
			{
				value = "";
			}
			StringBuilder sb = new StringBuilder("\"");
			int backslashes = 0;
			foreach(char c in value)
			{
				if(c == '\\')
				{
					backslashes++;
					continue;
				}
				if(c == '"')
				{
					// 2n backslashes give n literal ones, and the extra backslash escapes the
					// quote.
					sb.Append('\\', backslashes * 2 + 1);
				}
				else
				{
					sb.Append('\\', backslashes);
				}
				sb.Append(c);
				backslashes = 0;
			}
			// Trailing backslashes are doubled so the closing quote is not escaped.
			sb.Append('\\', backslashes * 2);
			sb.Append('"');
			return sb.ToString();
		}

		/// <summary>
		/// Left-button presses in the client area or on the frame close the popup and then get
		/// normal handling.
		/// </summary>
		protected override void WndProc(ref Message m)
		{
			switch(m.Msg)
			{
				case WM_LBUTTONDOWN:
				case WM_NCLBUTTONDOWN:
					LoginNameBox.CloseAutoComple();
					base.WndProc(ref m);
					break;

				default:
					base.WndProc(ref m);
					break;

			}
		}

		private void OnAutoCompl(ListViewItem item)
		{
			
			// Relies on the tag being a string array whose first element is the password, as added
			// in LoginBtn_Click.
			PasswordBox.Text = ((string[])item.Tag)[0];
		}

		private void LoginForm_Deactivate(object sender, System.EventArgs e)
		{
			LoginNameBox.CloseAutoComple();
		}

		/// <summary>
		/// Shared MouseDown handler for the labels, the address and password boxes and the bookmark
		/// list.
		/// </summary>
		private void PasswordLabel_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			LoginNameBox.CloseAutoComple();
		}
	}
}
