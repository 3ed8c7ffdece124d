/*
 * Exposes the running client to scripts as one object: public methods connect, disconnect, open
 * windows, edit the chat log, queue file transfers and handle bookmarks, and each one forwards to
 * the App passed to the constructor. Events arrive the other way. The constructor subscribes
 * private On* handlers to the app's event channel, and each handler re-raises its event to the
 * delegates that scripts attached through the public events. The ref-parameter events let scripts
 * rewrite chat text or login data, or cancel closing, before the caller uses the value. Dispose
 * detaches from the channel, and ResetEvent drops every script subscriber.
 */
using System;
using Microsoft.Win32;
using BRADERA.GUI;
using static BRADERA.PacketProcess.EventChannel;
using BRADERA.PacketProcess.PacketSender;
using BRADERA.PacketProcess;
using BRADERA.DOC;
using System.Windows.Forms;
namespace BRADERA.Script
{
	/// <summary>
    /// ORTAオブジェクト
    /// </summary>
	public sealed class Belremex
    {
        //バン防止
        private static int BanCount = -1;

        //拡張子確認を非表示にするか。
        private static bool dontShowAgree = false;
        /// <summary>
        /// Owning application; every method reads the main form, settings, transfer form or event
        /// channel through it, so it must stay valid for this object's lifetime.
        /// </summary>
        private App app;

        /// <summary>
        /// Sender objects copied from the app once in the constructor; a sender replaced on the app
        /// later is not seen here.
        /// </summary>
        private ChatSender chatSender;
        private FileSender fileSender;
        private NewsSender newsSender;
        private UserSender userSender;

        /// <summary>
        /// Created once in the constructor and returned unchanged by OnlineData.
        /// </summary>
        private OnlineInfo onlineInfo;
        /// <summary>
        /// Stored and returned as given through Scriptobject; this class never reads it otherwise.
        /// </summary>
        private ScriptObject scriptObject;
		
		/// <summary>
		/// Backing field for the BeforeSendChat event; null while no script is subscribed, which
		/// OnBeforSendChat checks before dispatching.
		/// </summary>
		private Belremex.BeforeSendChatEvent beforeSendChatHandler;
		
		
		/// <summary>
		/// Backing fields for the six transfer events, three for downloads and three for uploads,
		/// filled by the matching add/remove accessors and read by the OnFT* handlers.
		/// </summary>
		private Belremex.FTEvent downCompletedHandler;
		
		
		private Belremex.FTEvent downInterruptedHandler;
		
		
		private Belremex.FTEvent downErrorHandler;
		
		
		private Belremex.FTEvent upCompletedHandler;
		
		
		private Belremex.FTEvent upInterruptedHandler;
		
		private Belremex.FTEvent upErrorHandler;
		
		/// <summary>
		/// Subscribers to Chat, called by OnChatBelremex with the sender name trimmed.
		/// </summary>
		private Belremex.ChatEvent chatHandler;
		
		/// <summary>
		/// Subscribers to BeforLogin; they may rewrite the connection data by ref.
		/// </summary>
		private Belremex.BeforLoginEvent beforLoginHandler;
		
		/// <summary>
		/// Subscribers to Load, called without arguments by OnBelremexLoad.
		/// </summary>
		private Belremex.BelremexLoadEvent loadHandler;
		
		/// <summary>
		/// Subscribers to BelremexClosing; any of them may set the shared cancel flag.
		/// </summary>
		private Belremex.BelremexClosingEvent belremexClosingHandler;
		
		// オンラインデータ
        public OnlineInfo OnlineData
        {
            // The same OnlineInfo every call; its values are read live from the app on each
            // property access.
            get { return this.onlineInfo; }
        }

        public IntPtr Handle
        {
            // Window handle of the application's main form, not of any script window.
            get { return this.app.MainForm.Handle; }
        }
        internal ScriptObject Scriptobject
        {
            // Plain get/set with no validation.
            set { this.scriptObject = value; }
            get { return this.scriptObject; }
        }
        internal static bool DontShowAgree
        {
            // Static, so one value is shared by every Belremex instance; ConnectTo sets it true
            // and OnAgreementOpening returns it.
            get { return Belremex.dontShowAgree; }
            set { Belremex.dontShowAgree = value; }
        }

        /// <summary>
        /// Field assignments run before AddHandler so that the handlers subscribed there can rely
        /// on app and its senders being set.
        /// </summary>
        internal Belremex( App app )
        {
            this.app = app;
            this.chatSender = app.ChatSender;
            this.fileSender = app.FileSender;
            this.newsSender = app.NewsSender;
            this.userSender = app.UserSender;
            this.onlineInfo = new OnlineInfo( app );

            // Subscribes to the app's event channel; Dispose removes the same handlers, and
            // without it the channel keeps this object reachable.
            this.AddHandler();
        }

        #region メソッド

        #region 各種サーバーアクセス
        /// <summary>
        /// サーバーに接続する
        /// </summary>
        /// <param name="address">相手先アドレス</param>
        /// <param name="loginName">ログイン名</param>
        /// <param name="password">パスワード</param>
        public void ConnectTo( string address, string loginName, string password )
        {
            // Nickname and icon are taken from the current settings at call time and passed to the
            // full overload, so both overloads share the connect counter.
            this.ConnectTo(address,loginName,password,this.app.Setting.NickName,this.app.Setting.UserIcon);
        }

        /// <summary>
        /// サーバーに接続する
        /// </summary>
        /// <param name="address">相手先アドレス</param>
        /// <param name="loginName">ログイン名</param>
        /// <param name="password">パスワード</param>
        /// <param name="nickName">ニックネーム</param>
        /// <param name="iconNumber">アイコン番号</param>
        public void ConnectTo(string address, string loginName, string password,string nickName,int iconNumber)
        {
            // BanCount starts at -1 and rises by one per completed call, and nothing in this class
            // resets it: calls 1 to 32 proceed (counter -1 through 30), and from the 33rd call on,
            // with the counter at 31, only the error box is shown.
            if(BanCount > 30){
                MessageBox.Show("連続接続使用回数に達しました。","ORTAスクリプトエラー",MessageBoxButtons.OK,MessageBoxIcon.Error);
                return;
            }
            // Any current connection is closed before the new one is opened.
            this.app.Disconnect();
            // Set before Connect so that the agreement-opening query answered by
            // OnAgreementOpening already returns true during this connect; the flag stays true
            // afterwards.
            dontShowAgree = true;
            this.app.Connect(address,loginName,password,nickName,iconNumber);
            // Incremented only after Connect returns, so refused calls and calls whose Connect
            // throws are not counted.
            BanCount++;
        }

        /// <summary>
        /// サーバーから切断する
        /// </summary>
        public void Disconnect()
        {
            this.app.Disconnect();
        }

        /// <summary>
        /// アカウント表示ウインドウを開く
        /// </summary>
        /// <param name="loginID">表示するログイン名</param>
        public void OpenAccount( string loginID )
        {
            // Asks the server for the account of loginID through the user sender; the window
            // appears only when that request is answered elsewhere.
            this.userSender.RequestAccountInfo( loginID, false );
        }

        /// <summary>
        /// 共用記録板ウインドウを開く
        /// </summary>
        public void OpenNews()
        {
            // Opens the window by calling the main form's menu click handler directly with this
            // object as sender, so it behaves exactly like choosing the menu item; the Open*
            // methods below all follow this pattern.
            this.app.MainForm.NewsMenu_Click( this, EventArgs.Empty );
        }

        /// <summary>
        /// お知らせ板ウインドウを開く
        /// </summary>
        public void OpenFlatNews()
        {
            this.app.MainForm.FlatNewsMenu_Click( this, EventArgs.Empty );
        }

        /// <summary>
        /// スレッド記録板ウインドウを開く
        /// </summary>
        public void OpenThreadNews()
        {
            this.app.MainForm.ThreadNewsMenu_Click( this, EventArgs.Empty );
        }

        /// <summary>
        /// ファイルリストウインドウを開く
        /// </summary>
        public void OpenFileList()
        {
            this.app.MainForm.FileMenu_Click( this, EventArgs.Empty );
        }

        /// <summary>
        /// タスクウインドウを開く
        /// </summary>
        public void OpenTask()
        {
            this.app.MainForm.TaskMenu_Click( this, EventArgs.Empty );
        }

        /// <summary>
        /// アカウント作成ウインドウを開く
        /// </summary>
        public void OpenNewAccount()
        {
            this.app.MainForm.AccountCreateMenu_Click( this, EventArgs.Empty );
        }

        /// <summary>
        /// ログイン接続ウインドウを開く
        /// </summary>
        public void OpenLogin()
        {
            this.app.MainForm.LoginMenu_Click( this, EventArgs.Empty );
        }

        /// <summary>
        /// 設定ウインドウを開く
        /// </summary>
        public void OpenSetting()
        {
            this.app.MainForm.SettingMenu_Click( this, EventArgs.Empty );
        }

        /// <summary>
        /// 着信リストウインドウを開く
        /// </summary>
        public void OpenUserList()
        {
            // Calls the form's handler under its existing name; the window opened is whatever that
            // handler opens.
            this.app.MainForm.menuItem2_Click( this, EventArgs.Empty );
        }
        
        /// <summary>
        /// ダウンロードフォルダを開く
        /// </summary>
        public void OpenDownloadFolder()
        {
            this.app.MainForm.menuItem14_Click( this, EventArgs.Empty );
        }

        /// <summary>
        /// ログビューワを開く
        /// </summary>
        public void OpenLogBrowser()
        {
            this.app.MainForm.menuItem10_Click( this, EventArgs.Empty );
        }
        #endregion

        #region チャットログの操作
        /// <summary>
        /// チャットログをクリアする
        /// </summary>
        public void ClearChatLog()
        {
            // Replacing Text also discards all colors and fonts previously applied to the log.
            this.app.MainForm.ChatViewBox.Text = String.Empty;
        }

        /// <summary>
        /// チャットログを文字列として取得する
        /// </summary>
        /// <returns>チャットログの文字列</returns>
        public string GetChatText()
        {
            // Returns the plain text only, without formatting.
            return this.app.MainForm.ChatViewBox.Text;
        }
		
        /// <summary>
        /// チャットログに文字列を追加する
        /// </summary>
        /// <param name="text">追加する文字列</param>
        public void AppendChatText( string text )
        {
            // ChatFontColor is a packed ARGB integer converted with Color.FromArgb; the call falls
            // through to the overload that adds the font from the settings.
            this.AppendChatText( text, System.Drawing.Color.FromArgb( this.app.Setting.ChatFontColor ) );
        }
		
        /// <summary>
        /// チャットログに文字列を追加する
        /// </summary>
        /// <param name="text">追加する文字列</param>
        /// <param name="color">文字色</param>
        public void AppendChatText( string text, System.Drawing.Color color )
        {
            // Uses the configured chat font, so only the color differs from the default look.
            this.AppendChatText( text, color, this.app.Setting.ChatFont );
        }
		
        /// <summary>
        /// チャットログに文字列を追加する
        /// </summary>
        /// <param name="text">追加する文字列</param>
        /// <param name="color">文字色</param>
        /// <param name="font">フォント</param>
        public void AppendChatText( string text, System.Drawing.Color color, System.Drawing.Font font )
        {
            // Moves the caret to the end first so that the selection style set next applies to the
            // appended text rather than to text the user had selected.
            this.InitialFont();
            
            // Selection color and font at an empty selection at the end set the style of the text
            // AppendText adds.
            this.app.MainForm.ChatViewBox.SelectionColor = color;
            this.app.MainForm.ChatViewBox.SelectionFont = font;
            this.app.MainForm.ChatViewBox.AppendText( text );

            // Restores the default style afterwards so later text added to the log does not
            // inherit this call's color or font.
            this.InitialFont();
        }

        /// <summary>
        /// フォントを初期化する
        /// </summary>
        private void InitialFont()
        {
            // Collapses the selection to length 0 at the end of the text; with 120 characters in
            // the log this selects position 120, length 0.
            this.app.MainForm.ChatViewBox.Select( this.app.MainForm.ChatViewBox.Text.Length, 0 );
            // Resets the insertion style to the configured chat color and font.
            this.app.MainForm.ChatViewBox.SelectionColor = System.Drawing.Color.FromArgb( this.app.Setting.ChatFontColor );
            this.app.MainForm.ChatViewBox.SelectionFont = this.app.Setting.ChatFont;
        }
		
        /// <summary>
        /// チャットログに文字列をセットする
        /// </summary>
        /// <param name="text">セットする文字列</param>
        public void SetChat( string text )
        {
            // Replaces the whole log with plain text; unlike AppendChatText it applies no style,
            // and earlier formatting is lost.
            this.app.MainForm.ChatViewBox.Text = text;
        }
        #endregion

        #region 本体の操作
        /// <summary>
        /// ORTAの最新版をチェックする
        /// </summary>
        public void CheckNewBelremex()
        {
            // Runs the same handler as the menu item, with this object as sender.
            this.app.MainForm.NewBelremexCheckMenu_Click( this, EventArgs.Empty );
        }

        /// <summary>
        /// ORTAを終了する
        /// </summary>
        public void QuitBelremex()
        {
            // Triggers the main form's quit handler, which also raises the closing path that
            // OnBelremexClosing relays.
            this.app.MainForm.QuitMenu_Click( this, EventArgs.Empty );
        }
        #endregion

        #region 転送関係
        /// <summary>
        /// ダウンロードを追加する
        /// </summary>
        /// <param name="remoteFilePath">ダウンロードするファイルのパス</param>
        /// <param name="saveFolderPath">保存するフォルダのパス</param>
        public void AddDownload( string remoteFilePath, string saveFolderPath )
        {
            // Queues one file with size 0 passed to AddDownList, then shows and focuses the
            // transfer window.
            this.app.FiletransferForm.AddDownList( new string[]{ remoteFilePath }, saveFolderPath, 0 );
            this.app.FiletransferForm.Show();
            this.app.FiletransferForm.Focus();
        }

        /// <summary>
        /// ダウンロードを追加する
        /// </summary>
        /// <param name="remoteFilePath">ダウンロードするファイルのパス</param>
        /// <param name="saveFolderPath">保存するフォルダのパス</param>
        /// <param name="size">ファイルのサイズ</param>
        public void AddDownload(string remoteFilePath, string saveFolderPath, long size)
        {
            // Same as the two-argument overload but passes the caller's size instead of 0.
            this.app.FiletransferForm.AddDownList(new string[] { remoteFilePath }, saveFolderPath, size);
            this.app.FiletransferForm.Show();
            this.app.FiletransferForm.Focus();
        }

        /// <summary>
        /// ダウンロードを追加する
        /// </summary>
        /// <param name="targetFilePath">ダウンロードするファイルのパス</param>
        public void AddDownload( string targetFilePath )
        {
            // Saves to the configured download folder and passes size 0 through the two-argument
            // overload.
            this.AddDownload( targetFilePath, this.app.Setting.DownloadFolder );
        }
		
        /// <summary>
        /// アップロードを追加する
        /// </summary>
        /// <param name="remoteFolderPath">アップロードするフォルダのパス</param>
        /// <param name="uploadFilePath">アップロードするファイルのパス</param>
        public void AddUpload( string remoteFolderPath, string uploadFilePath )
        {
            // Queues the file for upload into remoteFolderPath with null as the third argument;
            // unlike AddDownload the transfer window is not shown.
            this.app.FiletransferForm.AddUPList( new string[]{ uploadFilePath }, remoteFolderPath, null );
        }

        /// <summary>
        /// アップロードを追加する（ftr）「：」
        /// </summary>
        /// <param name="uploadFilePath">アップロードするファイルのパス</param>
        public void AddUpload( string uploadFilePath )
        {
            // Passes ":" as the remote folder, as noted in the summary above.
            this.app.FiletransferForm.AddUPList( new string[] { uploadFilePath }, ":", null );
        }

        /// <summary>
        /// 全てのファイル転送を開始する
        /// </summary>
        public void StartAllTransfer()
        {
            // Both calls act on every entry in the transfer window, not only on entries added by
            // scripts.
            this.app.FiletransferForm.StartAllTransfer();
        }

        /// <summary>
        /// 全てのファイル転送を停止する
        /// </summary>
        public void StopAllTransfer()
        {
            this.app.FiletransferForm.StopAllTransfer();
        }
		
        /// <summary>
        /// 現在登録されているファイル転送情報を取得する
        /// </summary>
        public TransferItem[] GetTransferItem()
        {
            // Returns null rather than an empty array when no transfer is registered, so scripts
            // must check for null.
            if( this.app.FiletransferForm.GetTransferItem().Count < 1 )
                return null;

            // Each TransferItem wraps the live list row, so its properties show the row's current
            // values when read, not a snapshot.
            TransferItem[] items = new TransferItem[ this.app.FiletransferForm.GetTransferItem().Count ];
            for( int i = 0; i < this.app.FiletransferForm.GetTransferItem().Count; i++ )
            {
                // The as-cast yields null for an entry that is not a ListViewItem, and the wrapper
                // then holds null.
                items[i] = new TransferItem( this.app.FiletransferForm.GetTransferItem()[i] as ListViewItem, this.app );
            }
            return items;
        }
        #endregion

        #region ブックマーク
        /// <summary>
        /// 全てのブックマーク名を取得する
        /// </summary>
        public string[] LoadAllBookMarkNames()
        {
            // A new BookmarkFile is created for each call; no bookmark state is kept in this
            // object.
            return new BookmarkFile( this.app ).LoadAllBookMarkNames();
        }

        /// <summary>
        /// ブックマークを取得する
        /// </summary>
        /// <param name="bookmarkName">ブックマーク名</param>
        /// <param name="loginName">ログイン名</param>
        /// <param name="password">パスワード</param>
        /// <param name="address">ログイン先アドレス</param>
        public void LoadBookMark( string bookmarkName, out string loginName, out string password, out string address )
        {
            // The three values come back through out parameters, and bookmarkName selects which
            // entry is read.
            new BookmarkFile( this.app ).LoadBookMark( bookmarkName, out loginName, out password, out address );
        }

        /// <summary>
        /// ブックマークを保存する
        /// </summary>
        /// <param name="bookmarkName">ブックマーク名</param>
        /// <param name="loginName">ログイン名</param>
        /// <param name="password">パスワード</param>
        /// <param name="address">ログイン先アドレス</param>
        public void SaveBookMark( string bookmarkName, string loginName, string password, string address )
        {
            // Writes through SaveBookmarkAuto, the same store that LoadBookMark reads.
            new BookmarkFile( this.app ).SaveBookmarkAuto( bookmarkName, loginName, password, address );
        }

        /// <summary>
        /// 不要なブックマーク名を削除する
        /// </summary>
        /// <param name="bookmarkName">削除するブックマーク名</param>
        public void DeleteBookmark( string bookmarkName )
        {
            // Deletes by name through a fresh BookmarkFile.
            new BookmarkFile( this.app ).DeleteBookmark( bookmarkName );
        }
        #endregion
        #endregion

        #region イベント処理
        /// <summary>
        /// イベントチャネルを全て接続する
        /// </summary>
        private void AddHandler()
        {
            // Each subscription here has a matching removal in Dispose; a channel event added to
            // one list must be added to the other.
            this.app.Eventchannel.DownCompleted += new BRADERA.PacketProcess.EventChannel.FTEvent( OnFTDownCompleted );
            this.app.Eventchannel.DownInterrupted += new BRADERA.PacketProcess.EventChannel.FTEvent( OnFTDownInterrupted );
            this.app.Eventchannel.DownError += new BRADERA.PacketProcess.EventChannel.FTEvent( OnFTDownError );
            this.app.Eventchannel.UpCompleted += new BRADERA.PacketProcess.EventChannel.FTEvent( OnFTUpCompleted );
            this.app.Eventchannel.UpInterrupted += new BRADERA.PacketProcess.EventChannel.FTEvent( OnFTUpInterrupted );
            this.app.Eventchannel.UpError += new BRADERA.PacketProcess.EventChannel.FTEvent( OnFTUpError );
            
            // Chat, agreement, login, load, closing and send hooks; OnAgreementOpening returns a
            // bool, unlike the other handlers.
            this.app.Eventchannel.ChatBelremex += new ChatBelremexEvent( OnChatBelremex );
            this.app.Eventchannel.AgeementOpening += new AgeementOpeningEvent( OnAgreementOpening );
            this.app.Eventchannel.BeforLogin += new BRADERA.PacketProcess.EventChannel.BeforLoginEvent(OnBeforLogin);
            this.app.Eventchannel.BelremexLoad +=new BRADERA.PacketProcess.EventChannel.BelremexLoadEvent(OnBelremexLoad);
            this.app.Eventchannel.BelremexClosing += new BRADERA.PacketProcess.EventChannel.BelremexClosingEvent(OnBelremexClosing);
            this.app.Eventchannel.BeforeSendChat += new BRADERA.PacketProcess.EventChannel.BeforeSendChatEvent(OnBeforSendChat);
        }

        /// <summary>
        /// Relays the outgoing chat text through every script handler in turn; since text is by
        /// ref, each handler sees the previous handler's edits and the final text goes back to the
        /// channel's caller.
        /// </summary>
        internal void OnBeforSendChat(ref string text)
        {
            try
            {
                if (this.beforeSendChatHandler == null)
                {
                    return;
                }
                // GetInvocationList returns the subscribers in the order they were added, and each
                // runs in its own try so one throwing handler does not stop the rest.
                foreach (Delegate d in this.beforeSendChatHandler.GetInvocationList())
                {
                    Belremex.BeforeSendChatEvent s = (Belremex.BeforeSendChatEvent)d;
                    try
                    {
                        s(ref text);
                    }
                    catch (Exception)
                    {
                    }
                }
            }
            catch(Exception)
            {
            }
        }

        /// <summary>
        /// ファイル転送が完了した時に実行されます
        /// </summary>
        internal void OnFTDownCompleted(TransferItem item)
        {
            //ファイル転送完了
            try
            {
                // When no script has subscribed, the event is dropped; otherwise each subscriber
                // gets the same TransferItem, and any exception it throws is ignored.
                if (this.downCompletedHandler == null) 
                {
                    return;
                }
                foreach (Delegate d in this.downCompletedHandler.GetInvocationList())
                {
                    Belremex.FTEvent s = (Belremex.FTEvent)d;
                    try
                    {
                        s(item);
                    }
                    catch(Exception)
                    {
                    }
                }
            }
            catch(Exception)
            {
            }
        }
		
        /// <summary>
        /// ファイル転送が中断された時に実行されます
        /// </summary>
        internal void OnFTDownInterrupted(TransferItem item)
        {
            //ファイル転送中断
            try
            {
                // Same dispatch pattern as OnFTDownCompleted, for interrupted downloads.
                if (this.downInterruptedHandler == null)
                {
                    return;
                }
                foreach (Delegate d in this.downInterruptedHandler.GetInvocationList())
                {
                    Belremex.FTEvent s = (Belremex.FTEvent)d;
                    try
                    {
                        s(item);
                    }
                    catch(Exception)
                    {
                    }
                }
            }
            catch(Exception)
            {
            }
        }

        /// <summary>
        /// ファイル転送中にエラーが発生した時に実行されます
        /// </summary>
        internal void OnFTDownError(TransferItem item)
        {
            //ファイル転送エラー
            try
            {
                // Same dispatch pattern, for download errors.
                if (this.downErrorHandler == null) 
                {
                    return;
                }
                foreach (Delegate d in this.downErrorHandler.GetInvocationList())
                {
                    Belremex.FTEvent s = (Belremex.FTEvent)d;
                    try
                    {
                        s(item);
                    }
                    catch (Exception)
                    {
                    }
                }
            }
            catch(Exception)
            {
            }
        }
		
        /// <summary>
        /// ファイル転送が完了した時に実行されます
        /// </summary>
        internal void OnFTUpCompleted(TransferItem item)
        {
            //ファイル転送完了
            try
            {
                // Same dispatch pattern, for finished uploads.
                if (this.upCompletedHandler == null)
                {
                    return;
                }
                foreach (Delegate d in this.upCompletedHandler.GetInvocationList())
                {
                    Belremex.FTEvent s = (Belremex.FTEvent)d;
                    try
                    {
                        s(item);
                    }
                    catch(Exception)
                    {
                    }
                }
            }
            catch (Exception)
            {
            }
        }
		
        /// <summary>
        /// ファイル転送が中断された時に実行されます
        /// </summary>
        internal void OnFTUpInterrupted(TransferItem item)
        {
            //ファイル転送中断
            try
            {
                // Same dispatch pattern, for interrupted uploads.
                if (this.upInterruptedHandler == null)
                {
                    return;
                }
                foreach (Delegate d in this.upInterruptedHandler.GetInvocationList())
                {
                    Belremex.FTEvent s = (Belremex.FTEvent)d;
                    try
                    {
                        s(item);
                    }
                    catch(Exception)
                    {
                    }
                }
            }
            catch(Exception)
            {
            }
        }
		
        /// <summary>
        /// ファイル転送中にエラーが発生した時に実行されます
        /// </summary>
        internal void OnFTUpError(TransferItem item)
        {
            //ファイル転送エラー
            try
            {
                // Same dispatch pattern, for upload errors.
                if (this.upErrorHandler == null)
                {
                    return;
                }
                foreach (Delegate d in this.upErrorHandler.GetInvocationList())
                {
                    Belremex.FTEvent s = (Belremex.FTEvent)d;
                    try
                    {
                        s(item);
                    }
                    catch(Exception)
                    {
                    }
                }
            }
            catch(Exception)
            {
            }
        }

        /// <summary>
        /// ORTAからのチャットを受信した時に発生
        /// </summary>
        internal void OnChatBelremex( string name, string text )
        {
            //チャットを受信した
            try
            {
                // Chat from the channel is passed on only when a script subscribed to Chat; the
                // text argument is never changed.
                if (this.chatHandler == null) 
                {
                    return;
                }
                // Keeps the name as received so each handler's trimming starts from it.
                string original = name;
                foreach (Delegate d in this.chatHandler.GetInvocationList())
                {
                    Belremex.ChatEvent s = (Belremex.ChatEvent)d;
                    try
                    {
                        // name is reset from the original value for each handler, so every
                        // handler receives the same trimmed name.
                        name = original;
                        // The scan skips index 0 and moves j past a run of spaces: for "   Bob:"
                        // it stops with j = 4, so Remove(0, 3) gives "Bob:"; for "XBob" it stops
                        // with j = 2 and removes one character, giving "Bob". Any exception here,
                        // such as one from a name too short for the scan, only skips this handler.
                        int j = 1 ;
                        char c = ' ';
                        while (name[j++].Equals(' ') || name[j].Equals(c));
                        name = name.Remove(0,j-1);
                        // Names of one character or less are passed on as they are.
                        if(name.Length > 1){
                            // Drops one trailing colon: "Bob:" becomes "Bob".
                            if(name.EndsWith(":")){
                                name = name.Remove(name.Length-1,1);
                            }
                            // Checked after the single colon, so "Bob: :" first loses ":" to
                            // become "Bob: " and then loses ": ", ending as "Bob".
                            if(name.EndsWith(": ")){
                                name = name.Remove(name.Length-2,2);
                            }
                        }

                        s(name, text );
                    }
                    catch (Exception)
                    {
                    }
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// 「ご利用に関して」ウインドウが開く時に実行されます
        /// </summary>
        internal bool OnAgreementOpening()
        {
            // Returns the shared static flag, which is false until ConnectTo or the DontShowAgree
            // setter changes it.
            return Belremex.dontShowAgree;
        }
        #endregion
		
		#region Belremex.BeforeSendChatイベント
        /// <summary>
        /// チャットが送信される時に発生
        /// </summary>
		
		public event Belremex.BeforeSendChatEvent BeforeSendChat {
			
			// Synchronized makes the accessor lock this instance, so concurrent add and remove
			// calls cannot lose a subscription; Delegate.Combine accepts a null field for the
			// first subscriber.
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			add {
				this.beforeSendChatHandler = ((Belremex.BeforeSendChatEvent)(Delegate.Combine(this.beforeSendChatHandler, value)));
			}
			
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			remove {
				// Delegate.Remove returns null once the last subscriber is gone, which the
				// dispatcher treats as no subscribers.
				this.beforeSendChatHandler = ((Belremex.BeforeSendChatEvent)(Delegate.Remove(this.beforeSendChatHandler, value)));
			}
		}
		#endregion
		
		
		#region Belremex.DownCompletedイベント
        /// <summary>
        /// ファイルダウンロードが完了した時に発生
        /// </summary>
		
		public event Belremex.FTEvent DownCompleted {
			
			// Same locked combine pattern for the download-completed subscribers.
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			add {
				this.downCompletedHandler = ((Belremex.FTEvent)(Delegate.Combine(this.downCompletedHandler, value)));
			}
			
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			remove {
				// Removing a delegate that was never added leaves the field unchanged.
				this.downCompletedHandler = ((Belremex.FTEvent)(Delegate.Remove(this.downCompletedHandler, value)));
			}
		}
		#endregion
		
		
		#region Belremex.DownInterruptedイベント
        /// <summary>
        /// ファイルダウンロードが中断された時に発生
        /// </summary>
		
		public event Belremex.FTEvent DownInterrupted {
			
			// Locked accessors for the download-interrupted subscribers.
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			add {
				this.downInterruptedHandler = ((Belremex.FTEvent)(Delegate.Combine(this.downInterruptedHandler, value)));
			}
			
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			remove {
				this.downInterruptedHandler = ((Belremex.FTEvent)(Delegate.Remove(this.downInterruptedHandler, value)));
			}
		}
		#endregion
		
		
		#region Belremex.DownErrorイベント
        /// <summary>
        /// ファイルダウンロード中にエラーが発生した時に発生
        /// </summary>
		
		public event Belremex.FTEvent DownError {
			
			// Locked accessors for the download-error subscribers.
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			add {
				this.downErrorHandler = ((Belremex.FTEvent)(Delegate.Combine(this.downErrorHandler, value)));
			}
			
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			remove {
				this.downErrorHandler = ((Belremex.FTEvent)(Delegate.Remove(this.downErrorHandler, value)));
			}
		}
		#endregion
		
		#region Belremex.UpCompletedイベント
        /// <summary>
        /// ファイルアップロードが完了した時に発生
        /// </summary>
		
		public event Belremex.FTEvent UpCompleted {
			
			// Locked accessors for the upload-completed subscribers.
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			add {
				this.upCompletedHandler = ((Belremex.FTEvent)(Delegate.Combine(this.upCompletedHandler, value)));
			}
			
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			remove {
				this.upCompletedHandler = ((Belremex.FTEvent)(Delegate.Remove(this.upCompletedHandler, value)));
			}
		}
		#endregion
		
		#region Belremex.UpInterruptedイベント
        /// <summary>
        /// ファイルアップロードが中断された時に発生
        /// </summary>
		
		public event Belremex.FTEvent UpInterrupted {
			
			// Locked accessors for the upload-interrupted subscribers.
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			add {
				this.upInterruptedHandler = ((Belremex.FTEvent)(Delegate.Combine(this.upInterruptedHandler, value)));
			}
			
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			remove {
				this.upInterruptedHandler = ((Belremex.FTEvent)(Delegate.Remove(this.upInterruptedHandler, value)));
			}
		}
		#endregion
		
		#region Belremex.UpErrorイベント
        /// <summary>
        /// ファイルアップロード中にエラーが発生した時に発生
        /// </summary>
		
		public event Belremex.FTEvent UpError {
			
			// Locked accessors for the upload-error subscribers.
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			add {
				this.upErrorHandler = ((Belremex.FTEvent)(Delegate.Combine(this.upErrorHandler, value)));
			}
			
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			remove {
				this.upErrorHandler = ((Belremex.FTEvent)(Delegate.Remove(this.upErrorHandler, value)));
			}
		}
		#endregion

		#region Belremex.Chatイベント
        /// <summary>
        /// ORTAからのチャットを受信した時に発生
        /// </summary>
		
		public event Belremex.ChatEvent Chat {
			
			// Locked accessors for Chat, whose subscribers receive the name as trimmed by
			// OnChatBelremex.
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			add {
				this.chatHandler = ((Belremex.ChatEvent)(Delegate.Combine(this.chatHandler, value)));
			}
			
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			remove {
				this.chatHandler = ((Belremex.ChatEvent)(Delegate.Remove(this.chatHandler, value)));
			}
		}
		#endregion
		
		#region Belremex.BeforLoginイベント
        /// <summary>
        /// 接続が始まる時に発生
        /// </summary>
		
		public event Belremex.BeforLoginEvent BeforLogin {
			
			// Locked accessors for BeforLogin.
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			add {
				this.beforLoginHandler = ((Belremex.BeforLoginEvent)(Delegate.Combine(this.beforLoginHandler, value)));
			}
			
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			remove {
				this.beforLoginHandler = ((Belremex.BeforLoginEvent)(Delegate.Remove(this.beforLoginHandler, value)));
			}
		}
        /// <summary>
        /// Passes all five connection values by ref through each handler in order, so a later
        /// handler sees earlier edits and the channel's caller receives the final values.
        /// </summary>
        internal void OnBeforLogin(ref string address, ref string loginName, ref string password, ref string nickName, ref int iconNumber)
        {
            try
            {
                if (this.beforLoginHandler == null)
                {
                    return;
                }
                foreach (Delegate d in this.beforLoginHandler.GetInvocationList())
                {
                    Belremex.BeforLoginEvent s = (Belremex.BeforLoginEvent)d;
                    try
                    {
                        // An exception in one handler keeps whatever it had already written to the
                        // ref values and moves on to the next.
                        s(ref address,ref loginName,ref password,ref nickName,ref iconNumber);
                    }
                    catch (Exception)
                    {
                    }
                }
            }
            catch (Exception)
            {
            }
        }
		#endregion
		
		
		#region Belremex.Loadイベント
        /// <summary>
        /// ORTAが起動を終えた時に発生
        /// </summary>
		
		public event Belremex.BelremexLoadEvent Load {
			
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			add {
				this.loadHandler = ((Belremex.BelremexLoadEvent)(Delegate.Combine(this.loadHandler, value)));
			}
			
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			remove {
				this.loadHandler = ((Belremex.BelremexLoadEvent)(Delegate.Remove(this.loadHandler, value)));
			}
		}
        /// <summary>
        /// Raised by the channel once the application has loaded; subscribers get no arguments.
        /// </summary>
        internal void OnBelremexLoad()
        {
            try
            {
                if (this.loadHandler == null)
                {
                    return;
                }
                foreach (Delegate d in this.loadHandler.GetInvocationList())
                {
                    Belremex.BelremexLoadEvent s = (Belremex.BelremexLoadEvent)d;
                    try
                    {
                        // Each load handler runs in its own try, so one failing script does not
                        // stop the others.
                        s();
                    }
                    catch (Exception)
                    {
                    }
                }
            }
            catch (Exception)
            {
            }
        }
		#endregion
		
		
		#region Belremex.BelremexClosingイベント
        /// <summary>
        /// ORTAが終了を始めている時に発生
        /// </summary>
		
		public event Belremex.BelremexClosingEvent BelremexClosing {
			
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			add {
				this.belremexClosingHandler = ((Belremex.BelremexClosingEvent)(Delegate.Combine(this.belremexClosingHandler, value)));
			}
			
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			remove {
				this.belremexClosingHandler = ((Belremex.BelremexClosingEvent)(Delegate.Remove(this.belremexClosingHandler, value)));
			}
		}
        /// <summary>
        /// All subscribers share one cancel flag: a handler can set it and a later handler can
        /// clear it, and the caller sees only the last value written.
        /// </summary>
        internal void OnBelremexClosing(ref bool cancel)
        {
            try
            {
                if (this.belremexClosingHandler == null)
                {
                    return;
                }
                foreach (Delegate d in this.belremexClosingHandler.GetInvocationList())
                {
                    Belremex.BelremexClosingEvent s = (Belremex.BelremexClosingEvent)d;
                    try
                    {
                        s(ref cancel);
                    }
                    catch (Exception)
                    {
                    }
                }
            }
            catch (Exception)
            {
            }
        }

		#endregion


        /// <summary>
        /// Removing newly created delegates works because delegates with the same target and method
        /// compare equal; the list mirrors AddHandler and should stay in step with it.
        /// </summary>
        public void Dispose()
        {
            this.app.Eventchannel.DownCompleted -= new BRADERA.PacketProcess.EventChannel.FTEvent( OnFTDownCompleted );
            this.app.Eventchannel.DownInterrupted -= new BRADERA.PacketProcess.EventChannel.FTEvent( OnFTDownInterrupted );
            this.app.Eventchannel.DownError -= new BRADERA.PacketProcess.EventChannel.FTEvent( OnFTDownError );
            this.app.Eventchannel.UpCompleted -= new BRADERA.PacketProcess.EventChannel.FTEvent( OnFTUpCompleted );
            this.app.Eventchannel.UpInterrupted -= new BRADERA.PacketProcess.EventChannel.FTEvent( OnFTUpInterrupted );
            this.app.Eventchannel.UpError -= new BRADERA.PacketProcess.EventChannel.FTEvent( OnFTUpError );
            
            this.app.Eventchannel.ChatBelremex -= new ChatBelremexEvent( OnChatBelremex );
            this.app.Eventchannel.AgeementOpening -= new AgeementOpeningEvent( OnAgreementOpening );
            this.app.Eventchannel.BeforLogin -= new BRADERA.PacketProcess.EventChannel.BeforLoginEvent(OnBeforLogin);
            this.app.Eventchannel.BelremexLoad -= new BRADERA.PacketProcess.EventChannel.BelremexLoadEvent(OnBelremexLoad);
            this.app.Eventchannel.BelremexClosing -= new BRADERA.PacketProcess.EventChannel.BelremexClosingEvent(OnBelremexClosing);
            this.app.Eventchannel.BeforeSendChat -= new BRADERA.PacketProcess.EventChannel.BeforeSendChatEvent(OnBeforSendChat);
            
        }
		
		#region 列挙
		#region Belremex.BeforLoginEvent
        /// <summary>
        /// 接続が始まる時に発生
        /// </summary>
		public delegate void BeforLoginEvent(ref string address, ref string loginName, ref string password, ref string nickName, ref int iconNumber); //Belremex.BeforLoginEvent
		#endregion
		
		#region Belremex.BeforeSendChatEvent
        /// <summary>
        /// チャットが送信される時に発生
        /// </summary>
		public delegate void BeforeSendChatEvent(ref string text); //Belremex.BeforeSendChatEvent
		#endregion

		#region Belremex.ChatEvent
        /// <summary>
        /// ORTAからのチャットを受信した時に発生
        /// </summary>
		public delegate void ChatEvent(string name, string text); //Belremex.ChatEvent
		#endregion

		#region Belremex.FTEvent
		/// <summary>
		/// Signature shared by all six transfer events; the item wraps the transfer's list row.
		/// </summary>
		public delegate void FTEvent(TransferItem item); //Belremex.FTEvent
		#endregion

		#region Belremex.BelremexClosingEvent
        /// <summary>
        /// ORTAが終了を始めている時に発生
        /// </summary>
		public delegate void BelremexClosingEvent(ref bool cancel); //Belremex.BelremexClosingEvent
		#endregion

		#region Belremex.BelremexLoadEvent
        /// <summary>
        /// ORTAが起動を終えた時に発生
        /// </summary>
		public delegate void BelremexLoadEvent(); //Belremex.BelremexLoadEvent
		#endregion

		#endregion
		/// <summary>
		/// Removes every script subscriber from all eleven event fields while leaving the channel
		/// subscriptions from AddHandler in place.
		/// </summary>
		internal void ResetEvent()
		{
            try
            {
                if (this.beforeSendChatHandler != null)
                {
                    // GetInvocationList returns a separate array, so removing from the field
                    // inside the loop does not disturb the iteration.
                    foreach (Delegate d in this.beforeSendChatHandler.GetInvocationList())
                    {
                        Belremex.BeforeSendChatEvent s = (Belremex.BeforeSendChatEvent)d;
                        try
                        {
                            // Removes directly from the private field instead of going through the
                            // synchronized remove accessor; once the last delegate is removed the
                            // field becomes null.
                            this.beforeSendChatHandler -= s;
                        }
                        catch (Exception)
                        {
                        }
                    }
                }
            }
            catch (Exception)
            {
            }
            try
            {
                // Same removal loop for the load subscribers.
                if (this.loadHandler != null)
                {
                    foreach (Delegate d in this.loadHandler.GetInvocationList())
                    {
                        Belremex.BelremexLoadEvent s = (Belremex.BelremexLoadEvent)d;
                        try
                        {
                            this.loadHandler -= s;
                        }
                        catch (Exception)
                        {
                        }
                    }
                }
            }
            catch (Exception)
            {
            }
            try
            {
                // Same removal loop for the closing subscribers.
                if (this.belremexClosingHandler != null)
                {
                    foreach (Delegate d in this.belremexClosingHandler.GetInvocationList())
                    {
                        Belremex.BelremexClosingEvent s = (Belremex.BelremexClosingEvent)d;
                        try
                        {
                            this.belremexClosingHandler -= s;
                        }
                        catch (Exception)
                        {
                        }
                    }
                }
            }
            catch (Exception)
            {
            }
            try
            {
                // Same removal loop for the upload-interrupted subscribers.
                if (this.upInterruptedHandler != null)
                {
                    foreach (Delegate d in this.upInterruptedHandler.GetInvocationList())
                    {
                        Belremex.FTEvent s = (Belremex.FTEvent)d;
                        try
                        {
                            this.upInterruptedHandler -= s;
                        }
                        catch (Exception)
                        {
                        }
                    }
                }
            }
            catch (Exception)
            {
            }
            try
            {
                // Same removal loop for the upload-error subscribers.
                if (this.upErrorHandler != null)
                {
                    foreach (Delegate d in this.upErrorHandler.GetInvocationList())
                    {
                        Belremex.FTEvent s = (Belremex.FTEvent)d;
                        try
                        {
                            this.upErrorHandler -= s;
                        }
                        catch (Exception)
                        {
                        }
                    }
                }
            }
            catch (Exception)
            {
            }
            try
            {
                // Same removal loop for the upload-completed subscribers.
                if (this.upCompletedHandler != null)
                {
                    foreach (Delegate d in this.upCompletedHandler.GetInvocationList())
                    {
                        Belremex.FTEvent s = (Belremex.FTEvent)d;
                        try
                        {
                            this.upCompletedHandler -= s;
                        }
                        catch (Exception)
                        {
                        }
                    }
                }
            }
            catch (Exception)
            {
            }
            try
            {
                // Same removal loop for the download-interrupted subscribers.
                if (this.downInterruptedHandler != null)
                {
                    foreach (Delegate d in this.downInterruptedHandler.GetInvocationList())
                    {
                        Belremex.FTEvent s = (Belremex.FTEvent)d;
                        try
                        {
                            this.downInterruptedHandler -= s;
                        }
                        catch (Exception)
                        {
                        }
                    }
                }
            }
            catch (Exception)
            {
            }
            try
            {
                // Same removal loop for the download-error subscribers.
                if (this.downErrorHandler != null)
                {
                    foreach (Delegate d in this.downErrorHandler.GetInvocationList())
                    {
                        Belremex.FTEvent s = (Belremex.FTEvent)d;
                        try
                        {
                            this.downErrorHandler -= s;
                        }
                        catch (Exception)
                        {
                        }
                    }
                }
            }
            catch (Exception)
            {
            }
            try
            {
                // Same removal loop for the download-completed subscribers.
                if (this.downCompletedHandler != null)
                {
                    foreach (Delegate d in this.downCompletedHandler.GetInvocationList())
                    {
                        Belremex.FTEvent s = (Belremex.FTEvent)d;
                        try
                        {
                            this.downCompletedHandler -= s;
                        }
                        catch (Exception)
                        {
                        }
                    }
                }
            }
            catch (Exception)
            {
            }
            try
            {
                // Same removal loop for the login subscribers.
                if (this.beforLoginHandler != null)
                {
                    foreach (Delegate d in this.beforLoginHandler.GetInvocationList())
                    {
                        Belremex.BeforLoginEvent s = (Belremex.BeforLoginEvent)d;
                        try
                        {
                            this.beforLoginHandler -= s;
                        }
                        catch (Exception)
                        {
                        }
                    }
                }
            }
            catch (Exception)
            {
            }
            try
            {
                // Same removal loop for the chat subscribers.
                if (this.chatHandler != null)
                {
                    foreach (Delegate d in this.chatHandler.GetInvocationList())
                    {
                        Belremex.ChatEvent s = (Belremex.ChatEvent)d;
                        try
                        {
                            this.chatHandler -= s;
                        }
                        catch (Exception)
                        {
                        }
                    }
                }
            }
            catch (Exception)
            {
            }
		}
    }
}
