/*
 * Keeps a ListView of bookmark names in step with the .hbm files, reading and deleting them
 * through a BookmarkFile built from the App passed in. InitializeList reloads every name from
 * disk, AddBookmark appends a row only, and DeleteBookmark confirms, deletes the files and
 * reloads.
 */
using System.Windows.Forms;

namespace BRADERA.DOC
{
    /// <summary>
    /// ブックマークファイル配下にファイルを作ったり指定したファイルを開いたりする
    /// </summary>
    internal class BookmarkManager
    {
        // ブックマーク管理クラス
        BookmarkFile bookmarkFile;

        // ブックマークのリストビュー
        ListView listView;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="listView">ブックマークを表示するリストビュー</param>
        /// <param name="app"></param>
        public BookmarkManager(ListView listView, App app)
        {
            this.listView = listView;
            bookmarkFile = new BookmarkFile(app);
        }

        /// <summary>
        /// Being private, this constructor leaves every instance to come from the public one, which
        /// sets both fields.
        /// </summary>
        private BookmarkManager()
        {
        }

        /// <summary>
        /// リストビューにブックマークファイルのリストを表示する
        /// </summary>
        public void InitializeList()
        {
            string[] al = bookmarkFile.LoadAllBookMarkNames();
            
            // A null result from a failed folder read keeps the current rows; an empty array
            // clears them.
            if (al == null)
            {
                return;
            }

            //listViewの中身を全消去
            listView.Items.Clear();

            // リストビュー描画開始
            listView.BeginUpdate();
            foreach (string name in al)
            {
                // Image index 0 gives every row the same icon from the list view's image list.
                ListViewItem lvi = new ListViewItem(name, 0);
                listView.Items.Add(lvi);
            }
            // リストビュー描画終了
            listView.EndUpdate();
        }
        
        /// <summary>
        /// ブックマークを追加
        /// </summary>
        /// <param name="name">ブックマーク名</param>
        public void AddBookmark(string name)
        {
            // Only a row is added; no file is written here.
            listView.BeginUpdate();

            ListViewItem lvi = new ListViewItem(name, 0);
            listView.Items.Add(lvi);

            listView.EndUpdate();
        }

        /// <summary>
        /// ブックマークを削除
        /// </summary>
        /// <param name="item">削除するもの</param>
        public void DeleteBookmark(ListViewItem[] item)
        {
            listView.BeginUpdate();

            string message="";
            DialogResult result;

            // 確認メッセージ作成
            if (item.Length < 2)
            {
                // The singular prompt also covers an empty selection; with three items the prompt
                // names the count 3.
                message = "削除しますか？";
            }
            else
            {
                message = "これら" + item.Length.ToString() + "個のブックマークを削除してもよろしいですか？";
            }

            // 確認表示
            result = MessageBox.Show(message, "メッセージ", MessageBoxButtons.OKCancel, MessageBoxIcon.Question);

            if (result == DialogResult.OK)
            {
                foreach (ListViewItem li in item)
                {
                    // A failed delete shows its own error and the loop moves on; the list is then
                    // rebuilt from disk, so it shows only the files that remain.
                    if (!bookmarkFile.DeleteBookmark(li.Text))
                    {
                        MessageBox.Show(li.Text + "の削除に失敗しました。","メッセージ",MessageBoxButtons.OKCancel,MessageBoxIcon.Error);
                    }
                }
                // 中身の再セット
                InitializeList();
            }

            listView.EndUpdate();
        }
    }
}
