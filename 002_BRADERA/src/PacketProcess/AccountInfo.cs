using System.Collections;

namespace BRADERA.PacketProcess
{
    /// <summary>
    /// This is a value type, so setting a property on a copy leaves the original unchanged. The
    /// access field is a BitArray reference, so all copies share the same bits.
    /// </summary>
    public struct AccountInfo
    {
        /// <summary>
        /// ニックネーム。とりあえずUnicode文字列。
        /// Serverから入手する
        /// </summary>
        private string nickName;

        /// <summary>
        /// ログイン名。とりあえずUnicode文字列。
        /// 初期化時に書き込み設定。
        /// 情報変更時に今一度Accountを取得して置くと確実。
        /// </summary>
        private string login;

        /// <summary>
        /// パスワード。とりあえずUnicode文字列。
        /// Serverから入手する
        /// </summary>
        private string  password;

        /// <summary>
        ///  ユーザが通常考えるので、
        ///  こちらの方がわかり易いとおもう。
        ///  ビットアレイデータ
        /// </summary>
        public BitArray  access;

        /// <summary>
        /// ニックネーム。とりあえずUnicode文字列。
        /// Serverから入手する
        /// </summary>
        public string NickName
        {
            set
            {
                nickName = value;
            }
            get
            {
                return nickName;
            }
        }

        /// <summary>
        /// ログイン名。とりあえずUnicode文字列。
        /// 初期化時に書き込み設定。
        /// 情報変更時に今一度Accountを取得して置くと確実。
        /// </summary>
        public string LoginName
        {
            set
            {
                login = value;
            }
            get
            {
                return login;
            }
        }

        /// <summary>
        /// パスワード。とりあえずUnicode文字列。
        /// Serverから入手する
        /// </summary>
        public string Passwrod
        {
            set
            {
                password = value;
            }
            get
            {
                return password;
            }
        }
    }
}
