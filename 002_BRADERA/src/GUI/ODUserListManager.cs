/*
 * Keeps a WinForms ListBox of UserItem entries in step with the user list, leave and change events
 * raised on App.Eventchannel. When a chat RichTextBox is given, it also writes login, logout and
 * rename notices there and can play sounds and flash the window. The Async handlers run on the
 * thread that raises each event and pass stored delegates to form.BeginInvoke, so OnGetUserList,
 * OnUserLeave and OnAddChangeUser change the list on the UI thread. A user is identified by its
 * Sock value, and each lookup scans listBox.Items in order. The public action methods act on every
 * selected item, and Dispose unhooks the handlers the constructor registered.
 */
using System;
using System.Drawing;
using System.Data;
using System.Windows.Forms;

using BRADERA.PacketProcess;
using BRADERA.Win32API;

namespace BRADERA.GUI
{
    public class ODUserListManager : IUserListManager
    {
        /// <summary>
        /// These signatures match the three event handlers, so BeginInvoke can take a typed
        /// delegate plus an object[] whose elements follow the parameter order.
        /// </summary>
        protected delegate void AddChangeUserDelegate( int sock, string nick, int icon, int color);
        protected delegate void GetUserListDelegate( int SerialNumber, PacketUserListData[] userList );
        protected delegate void UserLeaveDelegate(int sock);

        /// <summary>
        /// Each delegate is created once in the constructor and reused for every BeginInvoke call.
        /// </summary>
        protected AddChangeUserDelegate AddChangeUserDel;
        protected GetUserListDelegate GetUserListDel;
        protected UserLeaveDelegate UserLeaveDel;
        protected ListBox listBox;
        protected RichTextBox ChatViewBox;
        protected App app;
        protected Form form;

        /// <summary>
        /// Turns icon numbers into images through NumberToIcon; each constructor calls
        /// OpenIconFiles before the list is filled.
        /// </summary>
        internal HLIconExtractor.HLIcon hlIcon = new HLIconExtractor.HLIcon();

        /// <summary>
        /// Stores the controls, builds the marshalling delegates, subscribes to the channel and
        /// connection events, loads the icon files and applies the list's back color.
        /// </summary>
        public ODUserListManager(ListBox listBox, RichTextBox ChatViewBox, App app, Form form)
        {
            this.listBox = listBox;
            this.app = app;
            this.ChatViewBox = ChatViewBox;
            this.form = form;
            // The delegates are built before the subscriptions below, because an event raised on
            // another thread right after subscription needs them.
            this.GetUserListDel = new GetUserListDelegate(OnGetUserList);
            this.UserLeaveDel = new UserLeaveDelegate(OnUserLeave);
            this.AddChangeUserDel = new AddChangeUserDelegate(OnAddChangeUser);

			// ユーザーリスト取得
            app.Eventchannel.UserList += new EventChannel.UserListEvent(OnGetUserListAsync);
			// ユーザー退出
			app.Eventchannel.UserLeave += new EventChannel.UserLeaveEvent ( OnUserLeaveAsync );
			// ユーザー変更通知
			app.Eventchannel.UserChange += new EventChannel.UserChangeEvent ( OnAddChangeUserAsync );

			// This handler is called directly, not through BeginInvoke, so it runs on whatever
			// thread raises ConnectionStateChange.
			app.ConnectionStateChange += new App.ConnectionChangeEvent( OnConnectionChanged );

            hlIcon.OpenIconFiles();//アイコンファイル読み込み

			// ウィンドウ設定読み込み
			LoadConfig();

			// BeginInvoke を使えるようにフォームのハンドルを作成しておく
			_ = this.form.Handle;
        }
        /// <summary>
        /// Does nothing, so a subclass using it must assign listBox, app, ChatViewBox and form
        /// itself before any handler runs.
        /// </summary>
        protected ODUserListManager(){}

		/// <summary>
		/// BeginInvoke queues the call and returns at once, so the list is rebuilt later on the UI
		/// thread; an exception here reaches the event raiser, whereas OnUserLeaveAsync discards
		/// it.
		/// </summary>
		protected void OnGetUserListAsync(int SerialNumber, PacketUserListData[] userList )
		{
            //ユーザーリスト取得
			this.form.BeginInvoke ( GetUserListDel,
				new object[]{ SerialNumber, userList } );
		}
		protected void OnUserLeaveAsync( int sock ) {
            // 退室
			try{
				// An exception from BeginInvoke, such as when the form has no window handle, is
				// discarded, and that leave is not applied.
				this.form.BeginInvoke( UserLeaveDel, 
					new object[]{ sock } );
			}catch( Exception ) {}
        }
		protected void OnAddChangeUserAsync( int sock, string nick, int icon, int color )
		{
            //参加または、変更通知
			form.BeginInvoke ( AddChangeUserDel,
				new object[]{ sock, nick, icon, color } );
		}

		/// <summary>
		/// Replaces the whole list: it clears it, then adds one item per entry, with the adds
		/// between BeginUpdate and EndUpdate so the box repaints once. SerialNumber is not used
		/// here, and an empty array leaves the list empty.
		/// </summary>
		protected void OnGetUserList( int SerialNumber, PacketUserListData[] userList )
		{
			// ユーザーリストをクリアーする
			listBox.Items.Clear();

			listBox.BeginUpdate ();
			for( int i = 0; i < userList.Length; i++ )
			{
                // UserItem takes the color before the icon number, and it also gets the image
                // resolved from that number.
                UserItem item = new UserItem( app, userList[i].Nick, userList[i].Sock, userList[i].Clr, userList[i].Icon, hlIcon.NumberToIcon(userList[i].Icon));
				this.listBox.Items.Add( item );
			}
			listBox.EndUpdate ();
		}

		/// <summary>
		/// Finds the first item with a matching Sock; if there is none, nothing happens at all (no
		/// notice, sound or flash). The notice is written before RemoveAt because it reads the
		/// item's display text at index.
		/// </summary>
		protected void OnUserLeave( int sock )
		{
			int index = -1;
			
			// ユーザーリストを検索
			for ( int i = 0; i<listBox.Items.Count; i++ ) {
				if ( ( (UserItem) listBox.Items[i] ).Sock == sock ) {
					index = i;
					break;
				}
			}

			if( index >= 0 ) {
                // 該当するユーザーリストを削除する
				if ( ChatViewBox != null ) {
					if ( app.Setting.WriteUserStateCheck )  
					{
						// Selecting an empty range at the end of the text makes the SelectionFont
						// and SelectionColor set next apply to the text appended after them.
						ChatViewBox.Select( ChatViewBox.Text.Length, 0 );
						ChatViewBox.SelectionFont = app.Setting.ChatFont;
						ChatViewBox.SelectionColor = Color.FromArgb( app.Setting.UserLogOutColor );
						ChatViewBox.AppendText("\r\n<< " + listBox.Items[index].ToString() );
						ChatViewBox.AppendText("さんがログアウトしました。 >>\r\n");
                        
						ChatViewBox.Select( ChatViewBox.Text.Length, 0 );
						ChatViewBox.SelectionFont = app.Setting.ChatFont;
						ChatViewBox.SelectionColor = Color.FromArgb( app.Setting.UserLoginColor );
						ChatViewBox.AppendText("<< " + DateTime.Now.ToString() + " >>" );
					}
					// Sound and flash each need both the master switch and the switch for this
					// event to be true.
					if( app.Setting.PlaySoundCheck && app.Setting.LogOutSoundCheck ) 
					{
						PLAYSOUND.PlayAsync( Application.StartupPath + @"\Sound\Logout.wav" );
					}
					// Flashes only when the window holding the chat box is not the active form,
					// passing that window's handle and the timer setting.
					if( app.Setting.FlashBarCheck && app.Setting.OnUserLogOutFlashCheck && ChatViewBox.Parent != Form.ActiveForm ) 
					{
						FLASHWINDOWEX.FlashTray_TIMER( ChatViewBox.Parent.Handle, app.Setting.FlashTaskTimerCheck );
                    }
				}
                listBox.Items.RemoveAt( index );
			}
		}

		/// <summary>
		/// With no item for this sock, adds the user and announces the login. Otherwise compares
		/// name, icon and color with the stored item and updates each one that differs, calling
		/// Refresh so the list shows the new values.
		/// </summary>
		protected void OnAddChangeUser( int sock, string nick, int icon, int color )
		{
			int index = -1;

			// ユーザーリストを検索
			for ( int i = 0; i<listBox.Items.Count; i++ )
			{
				if ( ( (UserItem) listBox.Items[i] ).Sock == sock ) {
					index = i;
					break;
				}
			}

			if( index < 0 ) 
			{
				// ユーザーリストに追加
				listBox.BeginUpdate ();
                UserItem item = new UserItem(app, nick, sock, color, icon, hlIcon.NumberToIcon(icon) );
				listBox.Items.Add( item );
				listBox.EndUpdate ();

				if ( ChatViewBox != null ) {
					if ( app.Setting.WriteUserStateCheck ) 
					{
						ChatViewBox.Select( ChatViewBox.Text.Length, 0 );
						ChatViewBox.SelectionFont = app.Setting.ChatFont;
						ChatViewBox.SelectionColor = Color.FromArgb( app.Setting.UserLoginColor );
						ChatViewBox.AppendText("\r\n<< " + nick );
						ChatViewBox.AppendText("さんがログインしました。 >>\r\n");

						ChatViewBox.Select( ChatViewBox.Text.Length, 0 );
						ChatViewBox.SelectionFont = app.Setting.ChatFont;
						ChatViewBox.SelectionColor = Color.FromArgb( app.Setting.UserLoginColor );
						ChatViewBox.AppendText("<< " + DateTime.Now.ToString() + " >>" );
					}
					if( app.Setting.PlaySoundCheck && app.Setting.LoginSoundCheck ) 
					{
						PLAYSOUND.PlayAsync( Application.StartupPath + @"\Sound\Login.wav" );
					}
					if( app.Setting.FlashBarCheck && app.Setting.OnUserLoginFlashCheck && ChatViewBox.Parent != Form.ActiveForm ) 
					{
						FLASHWINDOWEX.FlashTray_TIMER( ChatViewBox.Parent.Handle, app.Setting.FlashTaskTimerCheck );
                    }
				}
			}
			else
			{
				// 変更チェック
				// 名前
				if( ((UserItem)listBox.Items[index]).UserName != nick )
				{
					// The rename notice needs the old name, so it is written before UserName is
					// overwritten.
					if( ChatViewBox != null && app.Setting.WriteUserStateCheck ) {
						ChatViewBox.Select( ChatViewBox.Text.Length, 0 );
						ChatViewBox.SelectionFont = app.Setting.ChatFont;
						ChatViewBox.SelectionColor = Color.FromArgb( app.Setting.UserNameChangeColor );
						ChatViewBox.AppendText("\r\n<< " + ((UserItem)listBox.Items[index]).UserName );
						ChatViewBox.AppendText("さんが名前を");
						ChatViewBox.AppendText( nick );
						ChatViewBox.AppendText(" さんに変更しました。>>" );
					}
					((UserItem)listBox.Items[index]).UserName = nick;
					listBox.Refresh();
				}
				// アイコン
				if( ((UserItem)listBox.Items[index]).Icon != icon )
				{
                    ((UserItem)listBox.Items[index]).RawImage = hlIcon.NumberToIcon(icon);
					((UserItem)listBox.Items[index]).Icon = icon;
					listBox.Refresh();
				}
				// 文字色
                if (((UserItem)listBox.Items[index]).HLColor != (short)color)
				{
                    ((UserItem)listBox.Items[index]).HLColor = color;
					listBox.Refresh();
				}
			}
		}

		/// <summary>
		/// For each selected user, with PMChatCheck on, reuses the PMChatForm stored under that
		/// sock in app.PMChatForms: it activates the form if it is still alive and replaces it if
		/// it was disposed. With PMChatCheck off, a new PMSendForm opens every time. Any exception
		/// ends the loop silently, so later selections are skipped.
		/// </summary>
		public void PMSend()
		{
            try {
                // -1 marks no socket, and items whose Sock is -1 are skipped.
                int sock = -1;
                
                for(int i = 0; i < this.listBox.SelectedItems.Count; i++ )
                {
                    sock = ((UserItem)this.listBox.SelectedItems[i]).Sock;
                    string name = this.listBox.SelectedItems[i].ToString();

                    if( sock != -1 ) 
                    {
                        if( app.Setting.PMChatCheck ) {
                            // 個人チャットフォームが既に存在するかチェック
                            if( app.PMChatForms.Contains( sock ) ) {
                                // フォームが破壊されていないかチェック
                                if( !((PMChatForm)app.PMChatForms[sock]).IsDisposed ) {
                                    ((PMChatForm)app.PMChatForms[sock]).Activate();
                                }
                                else {
                                    // 不正の場合は、いったん削除後に、新たに作り直す。
                                    app.PMChatForms.Remove( sock );
                                    // The disposed entry is removed first so Add does not meet a
                                    // key that is already present.
                                    PMChatForm pmChatFormTmp = new PMChatForm( app, sock, name );
                                    app.PMChatForms.Add( sock, pmChatFormTmp );
                                    pmChatFormTmp.Show();
                                }
                            }
                            else {
                                PMChatForm pmChatFormTmp = new PMChatForm( app, sock, name );
                                app.PMChatForms.Add( sock, pmChatFormTmp );
                                pmChatFormTmp.Show();
                            }
                        }
                        else {
                            PMSendForm pmSender = new PMSendForm ( sock, name, app ) ;
                            pmSender.Show();
                        }
                    }
                }
            }
            catch( Exception ){}
		}
        /// <summary>
        /// Sends one info request per selected user; an exception stops the remaining requests
        /// without any message.
        /// </summary>
        public void RequestUserInfo()
        {
            try{
                int sock = -1;
                
                for( int i = 0; i < this.listBox.SelectedItems.Count; i++ )
                {
                    sock = ((UserItem)this.listBox.SelectedItems[i]).Sock;
                    if ( sock != -1 ) {
                        app.UserSender.RequestUserInfo ( sock, true, false );
                    }
                }
            }
            catch( Exception ) {}
        }

        /// <summary>
        /// Sends a kick request for each selected user with a usable sock, stopping silently at the
        /// first exception.
        /// </summary>
        public void KickUser()
        {
            try{
                int sock = -1;

                for( int i = 0; i < this.listBox.SelectedItems.Count; i++ )
                {
                    sock = ((UserItem)this.listBox.SelectedItems[i]).Sock;
                    if ( sock != -1 ) {
                        app.UserSender.RequestUserKick ( sock, true );
                    }
                }
            }
            catch( Exception ) {}
        }

        /// <summary>
        /// Asks for confirmation once for the whole selection; Cancel sends nothing, and OK sends a
        /// kick-ban request for each selected user.
        /// </summary>
        public void BANUser()
        {
            try{
                DialogResult result = MessageBox.Show( "BANしますか？", "確認", MessageBoxButtons.OKCancel, MessageBoxIcon.Question);

                if(result == DialogResult.OK){
                    int sock = -1;

                    for( int i = 0; i < this.listBox.SelectedItems.Count; i++ )
                    {
                        sock = ((UserItem)this.listBox.SelectedItems[i]).Sock;
                        if ( sock != -1 ) {
                            app.UserSender.RequestUserKickBan ( sock, true );
                        }
                    }
                }
            }
            catch( Exception ) {}
        }

        /// <summary>
        /// Opens a separate PrivateChatForm for each selected user; it is shown before
        /// CreatePrivateChat is called with that sock.
        /// </summary>
        public void StartPrivateChat()
        {
            try{
                int sock = -1;

                for( int i = 0; i < this.listBox.SelectedItems.Count; i++ )
                {
                    sock = ((UserItem)this.listBox.SelectedItems[i]).Sock;

                    if( sock != -1 ) {
                        PrivateChatForm privateChatForm = new PrivateChatForm ( app );
                        privateChatForm.Show();
                        privateChatForm.CreatePrivateChat( sock );
                    }
                }
            }
            catch( Exception ) {}
        }

        /// <summary>
        /// A true value leaves the list as it is; the list is filled again only by the list and
        /// change handlers.
        /// </summary>
        protected void OnConnectionChanged( bool connection ) 
        {
            // サーバー接続切断時にはリストを空に
            if( !connection ) {
                listBox.Items.Clear();
            }
        }
        /// <summary>
        /// The back color setting is an int and is read as a packed ARGB value.
        /// </summary>
        protected void LoadConfig ()
        {
            listBox.BackColor = Color.FromArgb( app.Setting.UserListBackColor );
        }

		/// <summary>
		/// ユーザーリストにUserが存在するか
		/// </summary>
		/// <param name="sock"></param>
		/// <returns></returns>
		public bool isUserListed( int sock )
		{
			// Uses the same scan by Sock as OnUserLeave and OnAddChangeUser, returning true when
			// any item matches; an empty list gives false.
			int index = -1;

			// ユーザーリストを検索
			for ( int i = 0; i<listBox.Items.Count; i++ )
			{
				if ( ( (UserItem) listBox.Items[i] ).Sock == sock ) {
					index = i;
					break;
				}
			}
			if( index < 0 ) {
				return false;
			}
			else {
				return true;
			}
		}

		/// <summary>
		/// Each new delegate equals the one added in the constructor, since delegate equality
		/// compares target and method, so the -= calls remove those handlers. The list contents
		/// stay as they are.
		/// </summary>
		public void Dispose()
		{
			// イベントの削除
			// ユーザーリスト取得
			app.Eventchannel.UserList -= new EventChannel.UserListEvent(OnGetUserListAsync);
			// ユーザー退出
			app.Eventchannel.UserLeave -= new EventChannel.UserLeaveEvent ( OnUserLeaveAsync );
			// ユーザー変更通知
			app.Eventchannel.UserChange -= new EventChannel.UserChangeEvent ( OnAddChangeUserAsync );

			app.ConnectionStateChange -= new App.ConnectionChangeEvent( OnConnectionChanged );
		}
	}
}
