/*
 * Keeps the list of logged-in users shown in a ListView in step with user events from the app's
 * event channel, and offers actions on the selected users. Handlers raised by the channel pass
 * their arguments to the UI thread through BeginInvoke. There the matching handler rebuilds the
 * list, adds or updates one user, or removes one, and writes login, logout and rename lines to the
 * chat box, plays sounds and flashes the taskbar as the settings allow. Three collections are kept
 * at matching indexes: userList holds the user data, SockList the socket numbers and
 * listView.Items the shown rows, so index i in each means the same user. The action methods map
 * each selected row index to a socket through SockList and then send requests or open forms for
 * it. PCUserListManager reuses the same list logic for a private-chat window: it hooks
 * private-chat events instead and ignores those whose chat ID or packet serial belong to another
 * window.
 */
using System;
using System.Drawing;
using System.Collections;
using System.Windows.Forms;
using BRADERA.DOC;
using BRADERA.PacketProcess;
using BRADERA.Win32API;

namespace BRADERA.GUI
{
    //ログイン中ユーザー一覧を管理するクラス
	public class UserListManager : IDisposable,IUserListManager
	{
        //ユーザー状態定数
        private const short HAS_BEEN_IDLE = 1;         //不在状態
        /// <summary>
        /// Bit flags tested against a user's color value in GetColor. ADMIN is 2 | 16 = 18, so it
        /// matches only when both the disconnect bit and the 16 bit are set.
        /// </summary>
        private const short CAN_DISCONNECT_USERS = 2;  //ユーザー切断可能フラグ
        private const short ADMIN = (CAN_DISCONNECT_USERS | 16); //管理者

        //ユーザーリストView
		protected ListView listView = null;
        //ログイン中ユーザー一覧
        private ArrayList userList = new ArrayList();
        //アイコンマネージャー
        internal IconManager iconManager = null;
        //ソケットリスト
        private ArrayList SockList = new ArrayList();

        //チャットログ表示用テキストBOX
        protected RichTextBox ChatViewBox = null;

        /// <summary>
        /// Gives access to the settings, the event channel, the sender of user requests and the
        /// table of open private-message forms.
        /// </summary>
        protected App app = null;

        //デリゲート
        protected GetUserListDelegate getUserListInvoker;
        /// <summary>
        /// Created once in the constructor, so every BeginInvoke call reuses the same delegate
        /// instance.
        /// </summary>
        protected UserLeaveDelegate userLeaveInvoker;
        protected AddChangeUserDelegate addChangeUserInvoker;

        //デリゲート定義
        protected delegate void AddChangeUserDelegate(int sock, string nick, int icon, int color);
        /// <summary>
        /// These signatures match the event channel's handlers, so the Async methods can forward
        /// their arguments unchanged to the UI-thread handlers.
        /// </summary>
        protected delegate void GetUserListDelegate(int SerialNumber, PacketUserListData[] userList);
        protected delegate void UserLeaveDelegate(int sock);

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="listView">ユーザーリストView</param>
		public UserListManager(ListView listView,RichTextBox ChatViewBox,App app)
		{
            // The ListView must already have a SmallImageList, because the IconManager is built on
            // it.
            this.listView = listView;
            this.iconManager = new IconManager(this.listView.SmallImageList);
            this.app = app;
            this.ChatViewBox = ChatViewBox;
            getUserListInvoker = new GetUserListDelegate(OnGetUserList);
            userLeaveInvoker = new UserListManager.UserLeaveDelegate(OnUserLeave);
            addChangeUserInvoker = new AddChangeUserDelegate(OnAddChangeUser);

            // The Async handlers may be called off the UI thread, so they only marshal the work to
            // the list view and do not touch controls themselves.
            app.Eventchannel.UserList += new EventChannel.UserListEvent(OnGetUserListAsync);
            app.Eventchannel.UserLeave += new EventChannel.UserLeaveEvent(OnUserLeaveAsync);
            app.Eventchannel.UserChange += new EventChannel.UserChangeEvent(OnAddChangeUserAsync);
            app.ConnectionStateChange += new App.ConnectionChangeEvent(OnConnectionChanged);
		}
        /// <summary>
        /// Sets no fields and subscribes to nothing. This lets PCUserListManager fill the fields
        /// itself and hook private-chat events without also receiving the main-list events.
        /// </summary>
        protected UserListManager()
        {

        }

        //ユーザーリスト取得パケットデリゲート
        protected void OnGetUserListAsync(int SerialNumber, PacketUserListData[] userList)
        {
            // Any failure to queue the call, such as the list view having no window handle yet, is
            // swallowed and that update is dropped.
            try
            {
                // BeginInvoke queues OnGetUserList on the list view's UI thread and returns at
                // once; the arguments go in the object array in parameter order.
                listView.BeginInvoke(getUserListInvoker, new object[] { SerialNumber, userList });
            }
            catch (Exception) { }
        }
        //ユーザー離脱パケットデリゲート
        protected void OnUserLeaveAsync(int sock)
        {
            try
            {
                // Queues OnUserLeave on the UI thread; errors are swallowed as in
                // OnGetUserListAsync.
                listView.BeginInvoke(userLeaveInvoker, new object[] { sock });
            }
            catch (Exception) { }
        }
        //ユーザー名、アイコン、色変更・ログインデリゲート
        protected void OnAddChangeUserAsync(int sock, string nick, int icon, int color)
        {
            try
            {
                // Queues OnAddChangeUser on the UI thread with the four values in delegate order.
                listView.BeginInvoke(addChangeUserInvoker, new object[] { sock, nick, icon, color });
            }
            catch (Exception) { }
        }

        /// <summary>
        /// ユーザーリスト取得
        /// </summary>
        protected void OnGetUserList(int SerialNumber, PacketUserListData[] userList)
        {
            //ユーザーリストをクリアし再設定
            listView.Items.Clear();
            // All three collections are cleared together, so after the rebuild index i still names
            // the same user in each.
            this.userList.Clear();
            SockList.Clear();
            //描画更新を一時的に停止する。
            listView.BeginUpdate();

            // Entries are added in array order, keeping the three collections index-aligned; an
            // empty array leaves the list empty.
            for( int i = 0; i < userList.Length; i++ )
            {
                this.userList.Add(userList[i]);
                SockList.Add(userList[i].Sock);
                // The row shows the nick with the image slot that IconManager maps from the icon
                // number.
                ListViewItem item = new ListViewItem(userList[i].Nick, iconManager.GetImageListNamber(userList[i].Icon));
                item.ForeColor = this.GetColor((int)userList[i].Clr);
                listView.Items.Add(item);
            }
            
            //描画を有効にして再表示する。                
            listView.EndUpdate();                                
        }

        /// <summary>
        /// ユーザーが抜けた時の処理
        /// </summary>
        /// <param name="sock"></param>
        protected void OnUserLeave(int sock)
        {
            // Stays -1 when the socket is not listed; in that case nothing is written or removed.
            int juser = -1;

            //ログアウトしたユーザーをチェックする
            for( int i = 0; i < SockList.Count; i++ )
            {
                if( (int)SockList[i] == sock )
                {
                    juser = i;
                    break;
                }
            }
            //リストにいるなら
            if( juser >= 0 )
            {
                //ログアウトメッセージをメインウィンドウに流す
                if (this.app.Setting.WriteUserStateCheck)
                {
                    // Putting the caret at the end with zero length makes SelectionFont and
                    // SelectionColor apply to the text appended next.
                    ChatViewBox.Select(ChatViewBox.Text.Length, 0);
                    ChatViewBox.SelectionFont = this.app.Setting.ChatFont;
                    ChatViewBox.SelectionColor = Color.FromArgb(this.app.Setting.UserLogOutColor);
                    // The departing nick is read from the list view row before that row is removed
                    // further down.
                    ChatViewBox.AppendText("\r\n<< " + listView.Items[juser].Text);
                    ChatViewBox.AppendText("さんがログアウトしました。 >>\r\n");
                    // The selection is set again so the timestamp line gets the same font and
                    // color.
                    ChatViewBox.Select(ChatViewBox.Text.Length, 0);
                    ChatViewBox.SelectionFont = this.app.Setting.ChatFont;
                    ChatViewBox.SelectionColor = Color.FromArgb(this.app.Setting.UserLogOutColor);
                    ChatViewBox.AppendText("<< " + DateTime.Now.ToString() + " >>");
                }

                //ログアウト時にサウンドを鳴らす場合は再生
                if (this.app.Setting.PlaySoundCheck && this.app.Setting.LogOutSoundCheck)
                {
                    //サウンドをLogout.wavファイルから非同期に再生する
                    PLAYSOUND.PlayAsync(Application.StartupPath + "\\Sound\\Logout.wav");
                }

                //ログアウト時にフラッシュをキャプションと予約バーに表示する場合に実行
                if (this.app.Setting.FlashBarCheck && this.app.Setting.OnUserLogOutFlashCheck && ChatViewBox.Parent != Form.ActiveForm) 
                {
                    //タスクバーをフラッシュさせる
                    FLASHWINDOWEX.FlashTray_TIMER(ChatViewBox.Parent.Handle, this.app.Setting.FlashTaskTimerCheck);
                }

                //ユーザーリストから削除
                userList.RemoveAt(juser);
                // The same index is removed from all three collections to keep them aligned;
                // removing it from only one would shift every later user's index.
                SockList.RemoveAt(juser);
                listView.Items.RemoveAt(juser);
            }
        }

        /// <summary>
        /// ユーザーの名前、アイコン、クライアント設定などが変更された時の処理
        /// </summary>
        protected void OnAddChangeUser(int sock, string nick, int icon, int color)
        {
            //ログインしたユーザーをチェックする
            int juser = -1;

            //ログインしたユーザーをチェックする
            for( int i = 0; i < SockList.Count; i++ )
            {
                if( (int)SockList[i] == sock )
                {
                    juser = i;
                    break;
                }
            }

            // An unlisted socket is treated as a login: the user is appended to all three
            // collections and announced. A listed socket is treated as a change of nick, icon or
            // color.
            if (juser < 0)
            {
                int sockid = sock;

                //ユーザーリスト追加
                PacketUserListData userInfo = new PacketUserListData(sock,icon,(short)color,nick);
                // Appended together with SockList and the list view item, so the new user takes
                // the same last index in all three.
                this.userList.Add(userInfo);
                SockList.Add(sockid);

                ListViewItem item = new ListViewItem(nick, this.iconManager.GetImageListNamber(icon));
                item.ForeColor = this.GetColor(color);
                this.listView.Items.Add(item);

                //ログインメッセージをメインウィンドウに流す
                if (this.app.Setting.WriteUserStateCheck)
                {
                    // Uses the same caret-and-style steps as the logout message, with the login
                    // color.
                    ChatViewBox.Select(ChatViewBox.Text.Length, 0);
                    ChatViewBox.SelectionFont = this.app.Setting.ChatFont;
                    ChatViewBox.SelectionColor = Color.FromArgb(this.app.Setting.UserLoginColor);
                    ChatViewBox.AppendText("\r\n<< " + nick);
                    ChatViewBox.AppendText("さんがログインしました。 >>\r\n");
                    ChatViewBox.Select(ChatViewBox.Text.Length, 0);
                    ChatViewBox.SelectionFont = this.app.Setting.ChatFont;
                    ChatViewBox.SelectionColor = Color.FromArgb(this.app.Setting.UserLoginColor);
                    ChatViewBox.AppendText("<< " + DateTime.Now.ToString() + " >>");
                }
                //ログイン時にサウンドを鳴らす場合は再生
                if (this.app.Setting.PlaySoundCheck && this.app.Setting.LoginSoundCheck)
                {
                    //サウンドをLogin.wavファイルから非同期に再生する
                    PLAYSOUND.PlayAsync(Application.StartupPath + "\\Sound\\Login.wav");
                }
                //ログイン時にフラッシュをキャプションと予約バーに表示する場合に実行
                if (this.app.Setting.FlashBarCheck && this.app.Setting.OnUserLoginFlashCheck && ChatViewBox.Parent != Form.ActiveForm) 
                {
                    //タスクバーをフラッシュさせる
                    FLASHWINDOWEX.FlashTray_TIMER(ChatViewBox.Parent.Handle, this.app.Setting.FlashTaskTimerCheck);
                }
            }
            else
            {
                // Each field is compared on its own, so one event can change nick, icon and color
                // at once. An event with identical values changes nothing and writes no message.
                if (((PacketUserListData)this.userList[juser]).Nick != nick)
                {
                    //名前変更メッセージをメインウィンドウに流す
                    if (this.app.Setting.WriteUserStateCheck)
                    {
                        ChatViewBox.Select(ChatViewBox.Text.Length, 0);
                        ChatViewBox.SelectionFont = app.Setting.ChatFont;
                        ChatViewBox.SelectionColor = Color.FromArgb(this.app.Setting.UserNameChangeColor);
                        // The old nick is read here, before the assignment below overwrites it;
                        // reversing the order would print the new name twice.
                        ChatViewBox.AppendText("\r\n<< " + ((PacketUserListData)this.userList[juser]).Nick);
                        ChatViewBox.AppendText("さんが名前を");
                        ChatViewBox.AppendText(nick);
                        ChatViewBox.AppendText(" さんに変更しました。>>");
                    }
                    //ユーザーリストとListviewの名前を変更
                    ((PacketUserListData)this.userList[juser]).Nick = nick;
                    // Both the stored data and the row text are updated, so later rename checks
                    // compare against the name that is shown.
                    this.listView.Items[juser].Text = nick;
                }
                if (((PacketUserListData)this.userList[juser]).Icon != icon)
                {
                    //ユーザーリストとListviewのアイコンを変更
                    ((PacketUserListData)userList[juser]).Icon = icon;
                    // The image index is looked up from the icon number just stored, through the
                    // same IconManager mapping used when rows are added.
                    this.listView.Items[juser].ImageIndex = this.iconManager.GetImageListNamber(((PacketUserListData)userList[juser]).Icon);
                }
                // The incoming color is cast to short before comparison, the same cast used when
                // it is stored.
                if (((PacketUserListData)userList[juser]).Clr != (short)color)
                {
                    ((PacketUserListData)userList[juser]).Clr = (short)color;
                    this.listView.Items[juser].ForeColor = GetColor(color);
                }
            }
        }

        //ユーザー色
        private enum UserColor
        {
            /// <summary>
            /// Each active value is odd, and the matching idle value is one higher; GetColor relies
            /// on this when it adds one for the idle bit.
            /// </summary>
            UserActive = 1,     //活動中一般ユーザー
            UserIdle = 2,       //不在一般ユーザー
            AdminActive = 3,     //活動中管理者
            AdminIdle = 4,       //不在管理者
            HeadAdminActive = 5, //活動中管理者(メイン)
            HeadAdminIdle = 6    //不在管理者(メイン)
        }

        /// <summary>
        /// Maps a user's flag value to a display color from the settings. Worked examples: 0 gives
        /// UserActive, 1 gives UserIdle, 2 gives AdminActive, 3 gives AdminIdle, 18 gives
        /// HeadAdminActive and 19 gives HeadAdminIdle. A value of 16 alone lacks the 2 bit, fails
        /// both admin tests and stays UserActive.
        /// </summary>
        private System.Drawing.Color GetColor(int color)
        {
            int colorType = (int)UserColor.UserActive;
            if ((color & CAN_DISCONNECT_USERS) == CAN_DISCONNECT_USERS)
            {
                colorType = (int)UserColor.AdminActive;
            }
            // Checked after the disconnect bit, so when both match the head-admin color replaces
            // the plain admin one.
            if ((color & ADMIN) == ADMIN) 
            {
                colorType = (int)UserColor.HeadAdminActive;
            }
            if ((color & HAS_BEEN_IDLE) == HAS_BEEN_IDLE) 
            {
                // The idle bit moves the type to the next enum value; for example, AdminActive 3
                // becomes AdminIdle 4.
                colorType++;
            }
            switch (colorType)
            {
                //活動中
                case (int)UserColor.UserActive:
                    // Color.FromArgb(int) reads the stored setting as a packed ARGB value.
                    return System.Drawing.Color.FromArgb(this.app.Setting.UserActiveColor);
                //不在
                case (int)UserColor.UserIdle:
                    return System.Drawing.Color.FromArgb(this.app.Setting.UserIdleColor);
                //管理者・活動中
                case (int)UserColor.AdminActive:
                    return System.Drawing.Color.FromArgb(this.app.Setting.AdminActiveColor);
                //管理者・不在
                case (int)UserColor.AdminIdle:
                    return System.Drawing.Color.FromArgb(this.app.Setting.AdminIdleColor);
                case (int)UserColor.HeadAdminActive:
                    return System.Drawing.Color.FromArgb(this.app.Setting.HeadAdminActiveColor);
                case (int)UserColor.HeadAdminIdle:
                    return System.Drawing.Color.FromArgb(this.app.Setting.HeadAdminIdleColor);
                //未設定
                default:
                    return System.Drawing.Color.Black;
            }
        }

		/// <summary>
		/// リサイズコントロール
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		public void UserListView_SizeChanged(object sender, EventArgs e)
		{
            //カラム幅をリサイズ
			listView.Columns[0].Width = listView.Size.Width - 4;
		}


        /// <summary>
        /// Releases nothing and unhooks none of the events subscribed in the constructor.
        /// </summary>
        public void Dispose()
        {
        
        }

        /// <summary>
        /// Turns a row index into its socket through the index alignment. An index outside SockList
        /// throws, which every caller here catches; the callers treat -1 as no socket.
        /// </summary>
        public int GetSock(int Index)
        {
            if (SockList[Index] != null)
            {
                return (int)SockList[Index];
            }
            else
            {
                return -1;
            }

        }

        //Private Chat生成メソッド
        public void PMSend()
        {
            // The whole loop is inside one try, so an exception for one selected user also skips
            // the remaining users and is swallowed.
            try
            {
                int xindex = -1; //ユーザーListViewインデックス
                int xsock = -1; //ユーザーSocket
            
                //選択されているユーザー全員に送る
                for (int i = 0; i < this.listView.SelectedItems.Count; i++)
                {
                    //ユーザーのScoketを取ってくる
                    xindex = this.listView.SelectedItems[i].Index;
                    xsock = this.GetSock(xindex);
                    string xUserNick = this.listView.SelectedItems[i].Text;
                    if (xsock != -1)
                    {
                        // With PMChatCheck set, one PMChatForm per socket is kept in
                        // app.PMChatForms and reused. Otherwise a new PMSendForm opens each time.
                        if (this.app.Setting.PMChatCheck)
                        {
                            //プライベートチャットフォームが作成されているなら
                            if (this.app.PMChatForms.Contains(xsock))
                            {
                                //閉じてるフォームなら
                                if (((PMChatForm)this.app.PMChatForms[xsock]).IsDisposed)
                                {
                                    //一回消して
                                    this.app.PMChatForms.Remove(xsock);
                                    // A disposed form cannot be shown again, so its entry is
                                    // removed and a fresh form is stored under the same socket
                                    // key.
                                    PMChatForm NewPMChatForm = new PMChatForm(this.app, xsock, xUserNick);
                                    this.app.PMChatForms.Add(xsock, NewPMChatForm);
                                    NewPMChatForm.Show();
                                }
                                //アクティブに
                                else
                                {
                                    ((PMChatForm)this.app.PMChatForms[xsock]).Activate();
                                }
                            }
                            //なかったら
                            else
                            {                    
                                //生成
                                PMChatForm NewPMChatForm = new PMChatForm(this.app, xsock, xUserNick);
                                this.app.PMChatForms.Add(xsock, NewPMChatForm);
                                NewPMChatForm.Show();
                            }
                        }
                        //送信フォームを使うなら
                        else
                        {
                            // This form is shown but not stored, so a second request opens another
                            // one.
                            PMSendForm temp = new PMSendForm(xsock, xUserNick, this.app);
                            temp.Show();
                        }
                    }
                }
            }
            catch (Exception)
            {
            }
        }

        //ユーザー情報取得メソッド
        public void RequestUserInfo()
        {
            try
            {
                int xindex = -1; //ユーザーListViewインデックス
                int xsock = -1; //ユーザーSocket
                //選択されているユーザー全員に送る
                for (int i = 0; i < this.listView.SelectedItems.Count; i++)
                {
                    //ユーザーのScoketを取ってくる
                    xindex = this.listView.SelectedItems[i].Index;
                    xsock = this.GetSock(xindex);
                    if (xsock != -1)
                    {
                        // Sends one info request for each selected user whose socket resolves.
                        this.app.UserSender.RequestUserInfo(xsock, true, false);
                    }
                }
            }
            catch (Exception) { }
        }

        //ユーザーキックメソッド
        public void KickUser()
        {
            try
            {
                int xindex = -1; //ユーザーListViewインデックス
                int xsock = -1; //ユーザーSocket
                //選択されているユーザー全員に送る
                for (int i = 0; i < this.listView.SelectedItems.Count; i++)
                {
                    //ユーザーのScoketを取ってくる
                    xindex = this.listView.SelectedItems[i].Index;
                    xsock = this.GetSock(xindex);
                    if (xsock != -1)
                    {
                        if (this.app.Setting.KickBANDialogCheck)
                        {
                            // The confirmation is asked inside the loop, so with several users
                            // selected it appears once per user, and each user can be cancelled
                            // separately.
                            DialogResult result = MessageBox.Show("選択ユーザーをログアウトさせますか？", "確認", MessageBoxButtons.OKCancel, MessageBoxIcon.Question);
                            if (result == DialogResult.OK)
                            {
                                this.app.UserSender.RequestUserKick(xsock, true);
                            }
                        }
                        else
                        {
                            this.app.UserSender.RequestUserKick(xsock, true);
                        }
                    }
                }
            }
            catch (Exception) { }
        }

        //ユーザーBANメソッド
        public void BANUser()
        {
            try
            {
                DialogResult result;
                if (this.app.Setting.KickBANDialogCheck)
                {
                    // Unlike KickUser, the ban is confirmed once for the whole selection before
                    // the loop; choosing Cancel sends nothing.
                    result = MessageBox.Show("BANしますか？", "確認", MessageBoxButtons.OKCancel, MessageBoxIcon.Question);
                }
                else
                {
                    result = System.Windows.Forms.DialogResult.OK;
                }

                if (result == DialogResult.OK)
                {
                    int xindex = -1; //ユーザーListViewインデックス
                    int xsock = -1; //ユーザーSocket
                    //選択されているユーザー全員に送る
                    for (int i = 0; i < this.listView.SelectedItems.Count; i++)
                    {
                        //ユーザーのScoketを取ってくる
                        xindex = this.listView.SelectedItems[i].Index;
                        xsock = this.GetSock(xindex);
                        if (xsock != -1)
                        {
                            this.app.UserSender.RequestUserKickBan(xsock, true);
                        }
                    }
                }
            }
            catch (Exception) { }
        }

        //プライベートチャット生成メソッド
        public void StartPrivateChat()
        {
            try
            {
                int xindex = -1; //ユーザーListViewインデックス
                int xsock = -1; //ユーザーSocket
                //選択されているユーザー全員に送る
                for (int i = 0; i < this.listView.SelectedItems.Count; i++)
                {
                    //ユーザーのScoketを取ってくる
                    xindex = this.listView.SelectedItems[i].Index;
                    xsock = this.GetSock(xindex);
                    if (xsock != -1)
                    {
                        // Opens one new window per selected user; the form is shown before
                        // CreatePrivateChat is called with that user's socket.
                        PrivateChatForm form = new PrivateChatForm(this.app);
                        form.Show();
                        form.CreatePrivateChat(xsock);
                    }
                }
            }
            catch (Exception) { }
        }

        //ユーザーリストを切断時にクリアする。
        private void OnConnectionChanged(bool connection)
        {
            try
            {
                // On disconnect, all three collections are emptied together; a connect leaves them
                // unchanged here.
                if (!connection)
                {
                    this.userList.Clear();
                    this.SockList.Clear();
                    this.listView.Items.Clear();
                }
            }
            catch (Exception) { }
        }

        //指定Sockがリストに登録してあるか？
        public bool isUserListed(int sock)
        {
            // Linear scan over SockList; returns true when the socket is present.
            int juser = -1;

            //ログインしたユーザーをチェックする
            for (int i = 0; i < this.SockList.Count; i++)
            {
                if ((int)this.SockList[i] == sock)
                {
                    juser = i;
                    break;
                }
            }
            if (juser >= 0)
            {
                return true;
            }
            else
            {
                return false;
            }
        }
    }

    //プライベート用ユーザーリスト管理用ユーザーリストマネージャークラス
    public class PCUserListManager : UserListManager
    {
        //デリゲート
        protected PCGetUserListDelegate getUserListDelegate;
        /// <summary>
        /// Each field is bound in the constructor to the UI-thread handler that its Async method
        /// invokes. The base invoker fields stay unset because the base handlers are never hooked
        /// in this class.
        /// </summary>
        protected PCUserLeaveDelegate userLeaveDelegate;
        protected PCAddChangeUserDelegate addChangeUserDelegate;
        protected PCAddChangeUserDelegate userChangeDelegate;
        protected PCCreateDelegate createPCDelegate;

        //デリゲート定義
        protected delegate void PCAddChangeUserDelegate(int PCID, int sock, string nick, int icon, int color);
        protected delegate void PCCreateDelegate(int PacketSerial, int PCID, int sock, string nick, int icon, int color);
        protected delegate void PCGetUserListDelegate(int SerialNumber, PacketUserListData[] userList);
        protected delegate void PCUserLeaveDelegate(int PCID, int sock);

        //コンストラクタ
        public PCUserListManager(ListView listView , RichTextBox ChatViewBox, App app)
        {
            // Repeats the base constructor's field setup, because the protected parameterless base
            // constructor sets nothing.
            this.listView = listView;
            this.iconManager = new IconManager(this.listView.SmallImageList);
            this.app = app;
            this.ChatViewBox = ChatViewBox;

            getUserListDelegate = new PCGetUserListDelegate(this.OnPCGetUserList);
            userLeaveDelegate = new PCUserLeaveDelegate(this.OnPrivateChatUserLeave);
            addChangeUserDelegate = new PCAddChangeUserDelegate(this.OnPCPrivateChatUserChange);
            createPCDelegate = new PCCreateDelegate(this.OnPCCreate);
            // userChangeDelegate shares the five-argument shape, so OnUserChangeAsync can fill the
            // chat ID slot with a placeholder.
            userChangeDelegate = new PCAddChangeUserDelegate(this.OnUserChange);

            // Hooks only the private-chat events plus the global user change; Dispose unhooks
            // exactly these five.
            this.app.Eventchannel.PrivateChatCreate += new EventChannel.PrivateChatCreateEvent(this.OnPrivateChatCreateAsync);
            this.app.Eventchannel.PrivateChatUserChange += new EventChannel.PrivateChatUserChangeEvent(this.OnPrivateChatUserChangeAsync);
            this.app.Eventchannel.PrivateChatUserLeave += new EventChannel.PrivateChatUserLeaveEvent(this.OnPrivateChatUserLeaveAsync);
            this.app.Eventchannel.PrivateChatJoin += new EventChannel.PrivateChatJoinEvent(this.OnJoinPrivateChat);
            this.app.Eventchannel.UserChange += new EventChannel.UserChangeEvent(this.OnUserChangeAsync);
        }
        protected PCUserListManager()
        {

        }

        //ユーザー情報変更時処理
        protected void OnUserChangeAsync(int sock, string nick, int icon, int color)
        {
            try
            {
                // Invokes on the list view's parent form. The 0 fills the chat ID slot, which
                // OnUserChange ignores.
                this.listView.Parent.BeginInvoke(userChangeDelegate, new object[] { 0, sock, nick, icon, color });
            }
            catch (Exception) { }
        }
        protected void OnUserChange(int PCID, int sock, string nick, int icon, int color)
        {
            // Only users already in this window are updated, so a global change never adds someone
            // who is not in this private chat.
            if (this.isUserListed(sock))
            {
                base.OnAddChangeUser(sock, nick, icon, color);
            }
        }

        //プライベートチャット作成応答処理
        protected void OnPrivateChatCreateAsync(int PacketSerial, int PCID, int sock, string nick, int icon, int color)
        {
            try
            {
                this.listView.Parent.BeginInvoke(createPCDelegate, new object[] { PacketSerial, PCID, sock, nick, icon, color });
            }
            catch (Exception) { }
        }
        protected void OnPCCreate(int PacketSerial, int PCID, int sock, string nick, int icon, int color)
        {
            // The parent must implement IPrivateChatForm. The serial identifies which creation
            // request this reply answers; a matching reply stores the chat ID on the form before
            // adding the user, so the later PCID checks in this class pass.
            if (((IPrivateChatForm)this.listView.Parent).PacketSerial == PacketSerial)
            {
                ((IPrivateChatForm)this.listView.Parent).PCID = PCID;
                base.OnAddChangeUser(sock, nick, icon, color);
            }
        }

        //プライベートチャットユーザー情報変更処理
        protected void OnPrivateChatUserChangeAsync(int PCID, int sock, string nick, int icon, int color)
        {
            try
            {
                this.listView.Parent.BeginInvoke(addChangeUserDelegate, new object[] { PCID, sock, nick, icon, color });
            }
            catch (Exception) { }
        }
        protected void OnPCPrivateChatUserChange(int PCID, int sock, string nick, int icon, int color)
        {
            // Events for other private chats carry a different PCID and are ignored.
            if (((IPrivateChatForm)this.listView.Parent).PCID == PCID)
            {
                base.OnAddChangeUser(sock, nick, icon, color);
            }
        }

        //プライベートチャット離脱時処理
        protected void OnPrivateChatUserLeaveAsync(int PCID, int sock)
        {
            try
            {
                this.listView.Parent.BeginInvoke(userLeaveDelegate, new object[] { PCID, sock});
            }
            catch (Exception) { }
        }
        protected void OnPrivateChatUserLeave(int PCID, int sock)
        {
            // Leaves from other chats are ignored. A match goes through the base logout handling,
            // including the message, sound and flash.
            if (((IPrivateChatForm)this.listView.Parent).PCID == PCID)
            {
                base.OnUserLeave(sock);
            }
        }

        //プライベートチャット参加処理
        protected void OnJoinPrivateChat(int PacketSerial, PacketUserListData[] userList)
        {
            try
            {
                // Hooked directly in the constructor and lacks the Async suffix, but it still
                // marshals the call to the UI thread.
                this.listView.Parent.BeginInvoke(getUserListDelegate, new object[] { PacketSerial, userList });
            }
            catch (Exception) { }
        }
        protected void OnPCGetUserList(int PacketSerial, PacketUserListData[] userList)
        {
            // Only the join reply whose serial matches this window replaces its user list.
            if (((IPrivateChatForm)this.listView.Parent).PacketSerial == PacketSerial)
            {
                base.OnGetUserList(PacketSerial, userList);
            }
        }

        //イベント登録解除
        public new void Dispose()
        {
            // The new modifier hides the base Dispose rather than overriding it, so these events
            // are unhooked only when Dispose is called through a PCUserListManager reference.
            // Through IDisposable or a UserListManager reference, the empty base method runs
            // instead. Removing with a new delegate instance works because delegate equality
            // compares target and method.
            this.app.Eventchannel.PrivateChatCreate -= new EventChannel.PrivateChatCreateEvent(this.OnPrivateChatCreateAsync);
            this.app.Eventchannel.PrivateChatUserChange -= new EventChannel.PrivateChatUserChangeEvent(this.OnPrivateChatUserChangeAsync);
            this.app.Eventchannel.PrivateChatUserLeave -= new EventChannel.PrivateChatUserLeaveEvent(this.OnPrivateChatUserLeaveAsync);
            this.app.Eventchannel.PrivateChatJoin -= new EventChannel.PrivateChatJoinEvent(this.OnJoinPrivateChat);
            this.app.Eventchannel.UserChange -= new EventChannel.UserChangeEvent(this.OnUserChangeAsync);
        }
    }
}
