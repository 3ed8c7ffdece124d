/*
 * Read-only view of the current session for scripts: server, login and version values are read
 * from the app's login info on every access, while nickname and icon come from the settings.
 */
namespace BRADERA.Script
{
    /// <summary>
    /// オンライン情報
    /// </summary>
    public sealed class OnlineInfo
    {
        private App app;
        internal OnlineInfo( App app )
        {
            this.app = app;
        }
        
        /// <summary>
        /// サーバーのアドレス
        /// </summary>
        public string ServerAddress
        {
            // Reads loginInfo afresh each time, so the value follows reconnects.
            get { return this.app.loginInfo.Address; }
        }

        /// <summary>
        /// ログインで使用したログイン名
        /// </summary>
        public string LoginID
        {
            get { return this.app.loginInfo.LoginName; }
        }
        
        /// <summary>
        /// ログインで使用したパスワード
        /// </summary>
        public string Password
        {
            get { return this.app.loginInfo.Password;}
        }
        
        /// <summary>
        /// サーバーのバージョン
        /// </summary>
        public int ServerVersion
        {
            get { return this.app.loginInfo.ServerVersion; }
        }

        /// <summary>
        /// サーバー名
        /// </summary>
        public string ServerName
        {
            get { return this.app.loginInfo.ServerName; }
        }

        /// <summary>
        /// ユーザーのニックネーム
        /// </summary>
        public string UserNickName
        {
            // Taken from the settings, not from the login info, so a nickname passed directly to
            // ConnectTo is not reflected here.
            get { return this.app.Setting.NickName;}
        }
        /// <summary>
        /// ユーザーのアイコン番号
        /// </summary>
        public int IconNumber
        {
            get { return this.app.Setting.UserIcon;}
        }
    }
}
