/*
 * Lists, reads, writes and deletes .hbm bookmark files in the favorite folder, each holding a
 * login name, a password and an address in a fixed binary layout. BookMarkWriter produces that
 * layout and LoadBookMark reads it back by fixed positions, so the two must change together.
 * SaveBookMark asks before overwriting, SaveBookmarkAuto overwrites silently, and both sanitize
 * the name with SupportClass.StringToFileName; LoadBookMark and DeleteBookmark use the name as
 * given, so they expect names as LoadAllBookMarkNames returns them.
 */
using System;
using System.IO;
using System.Net;
using System.Windows.Forms;
using BRADERA.Helper;

namespace BRADERA.DOC
{
    /// <summary>
    /// ブックマークファイルの扱い
    /// </summary>
    internal class BookmarkFile
    {
        App app;

        //----------------------------------------

        internal BookmarkFile(App app)
        {
            this.app = app;
        }

        //----------------------------------------

        /// <summary>
        /// 全てのブックマークファイル名を取得
        /// </summary>
        /// <returns></returns>
        public string[] LoadAllBookMarkNames()
        {
            try
            {
                DirectoryInfo di = new DirectoryInfo(app.Setting.FavoriteFolder);
                // Names come back without the .hbm extension; any exception, such as a missing
                // folder, makes the method return null rather than an empty array.
                FileInfo[] fia = di.GetFiles("*.hbm");

                string[] res = new string[fia.Length];
                for (int i = 0; i < fia.Length; ++i)
                {
                    res[i] = Path.GetFileNameWithoutExtension(fia[i].Name);
                }
                return res;
            }
            catch (Exception)
            {
            }

            return null;
        }

        //----------------------------------------

        /// <summary>
        /// ブックマークファイルから記録を読み込む
        /// </summary>
        /// <param name="fileName">ブックマークファイル名</param>
        /// <param name="loginName">ブックマークの読み込まれた名前</param>
        /// <param name="password">ブックマークの読み込まれたパスワード</param>
        /// <param name="address"></param>
        public void LoadBookMark(string fileName, out string loginName, out string password, out string address)
        {
            string fullPath = app.Setting.FavoriteFolder + "\\" + fileName;
            fullPath += ".hbm";

            try
            {
                using (FileStream fr = new FileStream(fullPath, FileMode.Open, FileAccess.Read))
                {
                    byte[] b = new byte[4];
                    fr.Read(b, 0, 4);
                    // The first four bytes must be the ASCII signature BookMarkWriter writes
                    // first, and the next two the value 1; either mismatch throws into the catch,
                    // which blanks all three outputs.
                    if (!System.Text.Encoding.ASCII.GetString(b).Equals("HTsc"))
                    {
                        throw new Exception("ブックマークファイルじゃない");
                    }

                    BinaryReader br = new BinaryReader(fr);
                    if (IPAddress.HostToNetworkOrder(br.ReadInt16()) != 1)
                    {
                        throw new Exception("ブックマークファイルじゃない");
                    }

                    //-----
                    byte[] loginNameBytes = new byte[34];
                    // BookMarkWriter puts 4 signature bytes, 2 value bytes and 129 zeros first,
                    // 135 bytes in all, then the login name's one-byte length prefix at 135, so
                    // the name's text starts at 136.
                    fr.Position = 136;
                    fr.Read(loginNameBytes, 0, loginNameBytes.Length);
                    // Each field is 34 bytes with its prefix, so this 34-byte read from 136 ends
                    // on the password's prefix at 169; zeroing the last byte keeps that prefix out
                    // of the name.
                    loginNameBytes[loginNameBytes.Length - 1] = 0;

                    loginName = TrimBytes(loginNameBytes);

                    //-----
                    byte[] passwordBytes = new byte[33];
                    // Reading 33 bytes from 170 covers exactly the password's text and padding,
                    // leaving the stream on the address prefix at 203.
                    fr.Read(passwordBytes, 0, passwordBytes.Length);

                    password = TrimBytes(passwordBytes);

                    //-----
                    ++fr.Position;
                    // The increment above skips the address prefix; ReadToEnd takes the address
                    // with its zero padding, and re-encoding it to bytes lets TrimBytes cut at the
                    // first zero.
                    StreamReader sr = new StreamReader(fr, System.Text.Encoding.GetEncoding(932));
                    address = sr.ReadToEnd();
                    address = TrimBytes(System.Text.Encoding.GetEncoding(932).GetBytes(address));
                }
            }
            catch (Exception)
            {
                // A missing or malformed file yields an empty login name, password and address,
                // even if some outputs were set before the failure.
                loginName = "";
                password = "";
                address = "";
            }
        }

        //----------------------------------------

        /// <summary>
        /// ブックマークファイルに記録
        /// </summary>
        /// <param name="fileNameTemp">ブックマークファイル名</param>
        /// <param name="loginName">記録するログイン名</param>
        /// <param name="password">記録するパスワード</param>
        /// <param name="address">記録するアドレス</param>
        public void SaveBookMark(string fileNameTemp, string loginName, string password, string address)
        {
            //fileNameの入力チェックはformの方でやってるのでここではやらない
            // ファイル名を適した形に
            string fileName = SupportClass.StringToFileName(fileNameTemp);

            // 保存したいフォルダってかパス
            string fullPath = app.Setting.FavoriteFolder + "\\" + fileName;
            fullPath += ".hbm";

            // ブックマークファイル情報
            FileInfo fi = new FileInfo(fullPath);
            
            // ブックマークが存在したら上書きするか確認
            if (fi.Exists)
            {
                // Only OK writes; Cancel leaves the existing file untouched.
                DialogResult res = MessageBox.Show("そのブックマークは既に存在します。\r\n上書きしますか?","メッセージ",MessageBoxButtons.OKCancel,MessageBoxIcon.Information);
                if (res == DialogResult.OK)
                {
                    BookMarkWriter(fi, loginName, password, address);
                }
            }
            else
            {
                BookMarkWriter(fi, loginName, password, address);
            }
        }

        //----------------------------------------

        /// <summary>
        /// 自動でブックマークを保存
        /// </summary>
        /// <param name="fileNameTemp"></param>
        /// <param name="loginName"></param>
        /// <param name="password"></param>
        /// <param name="address"></param>
        internal void SaveBookmarkAuto(string fileNameTemp, string loginName, string password, string address)
        {
            string fileName = SupportClass.StringToFileName(fileNameTemp);

            // 保存したいフォルダってかパス
            string fullPath = app.Setting.FavoriteFolder + "\\" + fileName;
            fullPath += ".hbm";

            // ブックマークファイル情報
            FileInfo fi = new FileInfo(fullPath);

            // No existence check: FileMode.Create in BookMarkWriter replaces any bookmark of the
            // same name.
            BookMarkWriter(fi, loginName, password, address);
        }

        //----------------------------------------

        /// <summary>
        /// ブックマークファイルに記録
        /// </summary>
        /// <param name="fileInfo">ブックマークファイル</param>
        /// <param name="loginName">記録するログイン名</param>
        /// <param name="password">記録するパスワード</param>
        /// <param name="address">記録するアドレス</param>
        internal void BookMarkWriter(FileInfo fileInfo, string loginName, string password, string address)
        {
            try
            {
                using (FileStream fs = new FileStream(fileInfo.FullName, FileMode.Create, FileAccess.Write))
                {
                    // ファイルの先頭にHTscというのをつける
                    fs.Write(System.Text.Encoding.ASCII.GetBytes("HTsc"), 0, 4);

                    System.Text.Encoding sjis = System.Text.Encoding.GetEncoding(932);
                    // Code page 932 makes Write(string) emit the bytes that the GetByteCount
                    // padding below counts. Before the login name come 4 signature bytes, the
                    // value 1 swapped by NetworkToHostOrder (LoadBookMark applies the matching
                    // swap), and 129 zeros.
                    BinaryWriter bw = new BinaryWriter(fs, sjis);

                    // 1
                    bw.Write(IPAddress.NetworkToHostOrder((short)1));

                    //-----
                    // 空白^^
                    bw.Write(new byte[129]);

                    //-----
                    bw.Write(loginName);
                    // Each field takes 34 bytes: a 1-byte length prefix, the text, then zero
                    // padding. The padding count uses byte length, so a name of 34 or more
                    // bytes makes a negative array size and the write fails into the catch
                    // below.
                    bw.Write(new byte[34 - sjis.GetByteCount(loginName) - 1]);

                    //-----
                    bw.Write(password);
                    // This field ends at byte 202, exactly where LoadBookMark's 33-byte read from
                    // 170 stops.
                    bw.Write(new byte[34 - sjis.GetByteCount(password) - 1]);

                    //-----
                    bw.Write(address);
                    // The address is padded only when shorter than 34 bytes; a longer one is
                    // written whole and ends the file, which LoadBookMark's read-to-end accepts.
                    if (sjis.GetByteCount(address) < 34)
                    {
                        bw.Write(new byte[34 - sjis.GetByteCount(address) - 1]);
                    }

                    bw.Close();
                }
            }
            catch (Exception)
            {
                // Any failure, such as a missing favorite folder, shows this warning and then
                // opens the settings form modally at its fourth tab.
                MessageBox.Show("ブックマークの書き込みに失敗しました。\r\nフォルダ設定のお気に入りフォルダが存在するか確認して下さい。", "警告",
                    MessageBoxButtons.OKCancel, MessageBoxIcon.Error);

                //フォルダ設定フォームに遷移
                BRADERA.GUI.SettingForm sf = new BRADERA.GUI.SettingForm(app);
                sf.tabControl1.SelectedTab = sf.tabControl1.TabPages[3];
                sf.ShowDialog();
            }
        }

        //----------------------------------------

        /// <summary>
        /// 文字列をファイル名に適した形に
        /// </summary>
        /// <param name="fileNameTemp"></param>
        /// <returns></returns>
        private string StringToFileName(string fileNameTemp)
        {
            // Characters Windows forbids in file names become hyphens, as does a \r\n pair:
            // "a:b/c" becomes "a-b-c".
            string fileName = fileNameTemp.Replace(":", "-");
            fileName = fileName.Replace("<", "-");
            fileName = fileName.Replace(">", "-");
            fileName = fileName.Replace("\"", "-");
            fileName = fileName.Replace("*", "-");
            fileName = fileName.Replace("|", "-");
            fileName = fileName.Replace("?", "-");
            fileName = fileName.Replace("\\", "-");
            fileName = fileName.Replace("/", "-");
            fileName = fileName.Replace("\r\n", "-");
            return fileName;
        }

        //----------------------------------------

        /// <summary>
        /// ファイルを削除する
        /// </summary>
        /// <param name="fileName"></param>
        /// <returns></returns>
        public bool DeleteBookmark(string fileName)
        {
            // The name is used as given; a missing file returns false, while an exception from
            // Delete reaches the caller.
            string filePath = app.Setting.FavoriteFolder + "\\" + fileName;
            filePath += ".hbm";

            //ファイルインスタンス取得
            FileInfo fi = new FileInfo(filePath);

            //ファイルの確認
            if (!fi.Exists) return false;
            //削除
            fi.Delete();

            //エラーが起きなかったら
            return true;
        }

        //----------------------------------------

        /// <summary>
        /// byteの配列を最初の0の手前までの文字列に変換して返す
        /// </summary>
        /// <param name="target"></param>
        /// <returns></returns>
        private string TrimBytes(byte[] target)
        {
            // If no zero byte is found, c stays at the buffer length and the full buffer is
            // returned.
            int c = target.Length;
            // Example: for {'a','b',0,'c'} the loop stops at index 2 and the result is "ab".
            for (int i = 0; i < target.Length; ++i)
            {
                if (target[i] == 0)
                {
                    c = i;
                    break;
                }
            } 
            // ログイン名の文字列を取得
            return System.Text.Encoding.GetEncoding(932).GetString(target, 0, c);
        }
    }
}
