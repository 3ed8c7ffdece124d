/*
 * Fills the settings form's controls from the current app.Setting object, and releases the form's
 * designer component container when the form is disposed. ReadSetting pushes the stored values
 * into their matching controls. Check boxes take booleans, and text boxes take numbers converted
 * with ToString. The font fields keep the Font objects, with labels showing each font's name and
 * size, and the color swatches show stored ARGB integers through their BackColor. The news-button
 * mode and the text encoding are chosen by branching rather than copied directly. ReadSetting only
 * reads, and no line here writes back to app.Setting.
 */
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Text;

namespace BRADERA.GUI
{
   /// <summary>
   /// 設定フォーム。
   /// </summary>
   public partial class SettingForm : System.Windows.Forms.Form {

        /// <summary>
        ///  Settingの初期値を各DialogControlに描画
        /// </summary>
        private void ReadSetting( ) {
            // The method dereferences app.Setting on every line, so app must already be assigned;
            // a null app or Setting throws NullReferenceException here.
            NickNameBox.Text = app.Setting.NickName;
            IconNumberBox.Value = app.Setting.UserIcon;   // ユーザアイコン絵文字
            AlwaysActiveCheck.Checked = app.Setting.AlwaysActiveCheck;  // 常にActive
            ViewCountBox.Value = app.Setting.IconViewCount; // 設定絵文字にて...　何行ごとに表示するか

            DownFolderBox.Text = app.Setting.DownloadFolder;
            LogFolderBox.Text = app.Setting.LogFolder;

            FavoriteFolderBox.Text = app.Setting.FavoriteFolder;
            QueCheckBox.Checked = app.Setting.QueCheck;     // 待ち制限
            ParallelQueCheck.Checked = app.Setting.ParallelQueCheck;  // ダウンロード優先順位制限
            DownQuantityCheck.Checked = app.Setting.DownQuantityCheck;  // ダウンロード制限
            // Numeric settings reach these plain text boxes as their ToString form, so a download
            // count of 3 shows as "3" and must be parsed again by whatever reads the box.
            DownQuantityBox.Text = app.Setting.DownQuantity.ToString();  // ダウンロード数
            UPQuantityCheck.Checked = app.Setting.UPQuantityCheck;  // アップロード制限
            UPQuantityBox.Text = app.Setting.UPQuantity.ToString();  // アップロード数
            DownSpeedCheck.Checked = app.Setting.DownSpeedCheck;    // ダウンロード速度制限
            DownSpeedBox.Text = app.Setting.DownSpeed.ToString();    // ダウンロード速度
            UpSpeedCheck.Checked = app.Setting.UpSpeedCheck;    // アップロード速度制限
            UPSpeedBox.Text = app.Setting.UpSpeed.ToString();    // アップロード速度
            RetrySpeedCheck.Checked = app.Setting.RetrySpanCheck; // リトライ間隔
            RetrySpeedBox.Text = app.Setting.RetrySpan.ToString(); // リトライ間隔速度(秒入力)
            LoginRetryBox.Text = app.Setting.RetryCount.ToString();    // ログインリトライ回数
            AutoStartCheck.Checked = app.Setting.AutoStartTransferCheck; // 起動時転送開始
            FileListDeleteCheck.Checked = app.Setting.FileListDeleteCheck; // 転送終了したらFileListから削除する

            //フォント設定
            ChatFont = app.Setting.ChatFont;
            // Each Font is kept in a form field beside its label. The label concatenates Name with
            // the float Size, so a 9.75-point font shows "Size: 9.75", using the current culture's
            // decimal separator. A null stored font would throw on .Name.
            ChatFontLabel.Text = "Name: " + ChatFont.Name + " Size: " + ChatFont.Size;
            UserListFont = app.Setting.UserListFont;
            UserListFontLabel.Text = "Name: " + UserListFont.Name + " Size: " + UserListFont.Size;
            MsgFont = app.Setting.PMFont;
            MsgFontLabel.Text = "Name: " + MsgFont.Name + " Size: " + MsgFont.Size;
            NewsFont = app.Setting.NewsFont;
            NewsFontLabel.Text = "Name: " + NewsFont.Name + " Size: " + NewsFont.Size;
            FileFont = app.Setting.FileListFont;
            FileFontLabel.Text = "Name: " + FileFont.Name + " Size: " + FileFont.Size;
            TrackerFont = app.Setting.TrackerFont;
            TrackerFontLabel.Text = "Name: " + TrackerFont.Name + " Size: " + TrackerFont.Size;

            // 色情報
            ChatFontColorBox.BackColor = Color.FromArgb(app.Setting.ChatFontColor);
            // Color.FromArgb(int) treats the stored integer as a packed 32-bit ARGB value with
            // alpha in the top byte, so a value saved from Color.ToArgb round-trips. For example,
            // -16777216 (0xFF000000) gives opaque black, while 0x00FF0000 gives red with zero
            // alpha.
            ChatBackColorBox.BackColor = Color.FromArgb(app.Setting.ChatBackColor);
            UserListBackColorBox.BackColor = Color.FromArgb(app.Setting.UserListBackColor);
            PMFontColorBox.BackColor = Color.FromArgb(app.Setting.PMFontColor);
            PMBackColorBox.BackColor = Color.FromArgb(app.Setting.PMBackColor);
            ChatUserColorBox.BackColor = Color.FromArgb(app.Setting.ChatUserColor);
            NewsFontColorBox.BackColor = Color.FromArgb(app.Setting.NewsFontColor);
            NewsBackColorBox.BackColor = Color.FromArgb(app.Setting.NewsBackColor);
            FileFontColorBox.BackColor = Color.FromArgb(app.Setting.FileListFontColor);
            FileBackColorBox.BackColor = Color.FromArgb(app.Setting.FileListBackColor);
            TrackerFontColorBox.BackColor = Color.FromArgb(app.Setting.TrackerFontColor);
            TrackerBackColorBox.BackColor = Color.FromArgb(app.Setting.TrackerBackColor);
            // Control and setting names do not pair one-to-one here. The Admin boxes show the
            // HeadAdmin colors, the CanKick boxes show the Admin colors, and the Guest boxes show
            // the User colors. Code that writes these back needs the same pairing.
            AdminActiveColorBox.BackColor = Color.FromArgb(app.Setting.HeadAdminActiveColor);
            AdminIdleColorBox.BackColor = Color.FromArgb(app.Setting.HeadAdminIdleColor);
            CanKickActiveColorBox.BackColor = Color.FromArgb(app.Setting.AdminActiveColor);
            CanKickIdleBox.BackColor = Color.FromArgb(app.Setting.AdminIdleColor);
            GuestActiveColorBox.BackColor = Color.FromArgb(app.Setting.UserActiveColor);
            GuestIdleColorBox.BackColor = Color.FromArgb(app.Setting.UserIdleColor);

            // UserLoginOutCheck is fed from WriteUserStateCheck, not from a setting of the same
            // name.
            UserLoginOutCheck.Checked = app.Setting.WriteUserStateCheck;
            ChatTimeCheck.Checked = app.Setting.ChatTimeCheck;       // チャットwindowにタイムを
            RefusePCCheck.Checked = app.Setting.RefusePCCheck;      // PC拒否
            RefusePMCheck.Checked = app.Setting.RefusePMCheck;      // PM拒否
            SaveChatLogCheck.Checked = app.Setting.SaveChatLogCheck; // おしゃべりをログに保存
            AutoReplyPMCheck.Checked = app.Setting.AutoReplyPMCheck; // オートリプライ
            AutoReplyMsgBox.Text = app.Setting.AutoReplyPMMsg;       // オートリプライメッセージ
            PMNoActiveWindowCheck.Checked = app.Setting.PMNoActiveWindowCheck;

            // サウンド関係
            PlaySoundCheck.Checked = app.Setting.PlaySoundCheck;  // サウンド再生する
            ChatSoundCheck.Checked = app.Setting.ChatSoundCheck;   // おしゃべり
            TransferCompSoundCheck.Checked = app.Setting.TransferCompSoundCheck; // 転送完了
            PMSoundCheck.Checked = app.Setting.PMSoundCheck;    // メッセージ
            LoginSoundCheck.Checked = app.Setting.LoginSoundCheck; // ログイン
            LogOutSoundCheck.Checked = app.Setting.LogOutSoundCheck;     // ログアウト
            NewsPostSoundCheck.Checked = app.Setting.NewsPostSoundCheck;  // ニュース
            PCInviteSoundCheck.Checked = app.Setting.PCInviteSoundCheck;  // 呼び出し
            OnLoginSoundCheck.Checked = app.Setting.OnLoginSoundCheck;   // ログイン時の音
            AutoResumeCheck.Checked = app.Setting.AutoResumeCheck;      // ログアウト/ログイン時の自動再開
            LogOutDialogCheck.Checked = app.Setting.LogOutDialogCheck;      // ログアウト/ログイン時の再開ダイアログ表示

            // ファイル転送処理
            FileOverrideCheck.Checked = app.Setting.FileOverrideCheck;      // ファイル上書き確認

            // Color情報
            ChatTimeColor.BackColor = Color.FromArgb(app.Setting.ChatTimeColor);
            // This second color group feeds chat-window decorations, using the same FromArgb
            // packing as the group above.
            ChatOptionColor.BackColor = Color.FromArgb(app.Setting.ChatOptionColor);
            UserLoginColor.BackColor = Color.FromArgb(app.Setting.UserLoginColor);
            UserLogOutColor.BackColor = Color.FromArgb(app.Setting.UserLogOutColor);
            UserNameChangeColor.BackColor = Color.FromArgb(app.Setting.UserNameChangeColor);
            //ここからフラッシュモード
            FlashBarCheck.Checked      = app.Setting.FlashBarCheck;
            OnChatFlashCheck.Checked   = app.Setting.OnChatFlashCheck;
            OnMsgFlashCheck.Checked    = app.Setting.OnMsgFlashCheck;
            OnUserLoginFlashCheck.Checked = app.Setting.OnUserLoginFlashCheck;
            // The check box name lacks "Flash", but its source is OnUserLogOutFlashCheck.
            OnUserLogOutCheck.Checked  = app.Setting.OnUserLogOutFlashCheck;
            OnNewsPostFlashCheck.Checked = app.Setting.OnNewsPostFlashCheck;
            PCInviteFlashCheck.Checked = app.Setting.PCInviteFlashCheck;

            //ファイルリストを一つのウインドウにまとめる
            FileListSingletonCheck.Checked = app.Setting.FileListSingletonCheck;
            IENewWindowCheck.Checked = app.Setting.IENewWindowCheck;
            // The buffer size is shown as text, like the other numeric text boxes.
            UploadBufferBox.Text = app.Setting.UploadBufferSize.ToString();
            AutoReloadCheck.Checked = app.Setting.AutoReloadCheck;
            KickBANDialogCheck.Checked = app.Setting.KickBANDialogCheck;
            ThreadExpandAllCheck.Checked = app.Setting.ThreadExpandAllCheck;
            ShowInTaskBarCheck.Checked = app.Setting.ShowInTaskBarCheck;
            FlashTaskTimerCheck.Checked = app.Setting.FlashTaskTimerCheck;
            // The setting name TNewsQouteColor is used as spelled; it goes through the same
            // FromArgb conversion.
            TNewsQouteColorBox.BackColor = Color.FromArgb(app.Setting.TNewsQouteColor);

            //PMもおしゃべりログに残す
            PMChatCheck.Checked = app.Setting.PMChatCheck;

            FroatThreadNewsCheck.Checked = app.Setting.FroatThreadNewsCheck;

            SavePMLogCheck.Checked = app.Setting.SavePMLogCheck;

            FileListSaveCheck.Checked = app.Setting.FileListSaveCheck;

            //鯖移動時自動ログイン
            AutoReConnectCheck.Checked = app.Setting.AutoReConnectCheck;

            //ODUserList
            ODUserListEnableCheck.Checked = app.Setting.ODUserListEnableCheck;

            //新規オルタ関連
            newBelremexStartUpCheck.Checked = app.Setting.NewBelremexStartUpCheck;
            newBelremexTimerCheck.Checked = app.Setting.NewBelremexTimerCheck;
            // RawCheckTime is assigned to Value as-is, unlike the text boxes above, which receive
            // strings.
            checkTimeBox.Value = app.Setting.RawCheckTime;

            // The keyword sound control receives its enable flag first and then its item
            // collection from SAItems.
            soundActionControl.SoundActionCheck = app.Setting.KeywordCheck;         // キーワード言語の有効化
            soundActionControl.Items = app.Setting.SAItems; // キーワード言語の初期化
     
            // NewsBtnOpe is an integer mode: 0 selects the threaded-news option and 1 the
            // flat-news option.
            if (app.Setting.NewsBtnOpe == 0)
            {
                rbTnewsOpen.Checked = true;
            }
            else if (app.Setting.NewsBtnOpe == 1)
            {
                rbFlatNewsOpen.Checked = true;
            }
            else
            {
                // Any NewsBtnOpe other than 0 or 1, such as 2 or -1, falls through to the
                // both-open option.
                rbBothOpen.Checked = true;
            }

            // The encoding name comes from the static SettingManager.EncodeName, not from
            // app.Setting. FindStringExact matches a whole item regardless of letter case and
            // returns -1 when no item matches.
            int encIndex = encListBox.FindStringExact(BRADERA.DOC.SettingManager.EncodeName);
            // When the name is not in the list, the list box's current selection and text stay as
            // they were.
            if (encIndex > -1)
            {
                encListBox.SetSelected(encIndex, true);
                encListBox.Text = BRADERA.DOC.SettingManager.EncodeName;
            }

        }

        /// <summary>
        ///  アプリケーションで使用されているリソースに後処理を実行します
        /// </summary>
        /// <param name="disposing">マネージ リソースが破棄される場合(true)、破棄されない場合(false) </param>
        protected override void Dispose( bool disposing ) {
            // disposing is true when called through Dispose() and false from a finalizer; only the
            // true path releases the components container that holds designer-created components.
            if(disposing) {
                if (components != null) {
                    components.Dispose();
                }
            }
            // base.Dispose runs in both cases so that the Form releases its own window handle and
            // child controls.
            base.Dispose( disposing );
        }
   }
}
