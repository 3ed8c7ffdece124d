/*
 * Runs repeatable keyword searches over a RichTextBox and selects each match. Find records the
 * last search settings and searches from findStartPoint up to range. After a match it moves past
 * it, or for reverse searches limits range to the text before it. NextFind repeats the recorded
 * search, and Initialize resets the position so the whole text is searched again.
 */
namespace LogViewer
{
    /// <summary>
    ///  キーワード検索機能
    /// </summary>
    public class FindClass
    {
        private System.Windows.Forms.RichTextBox TextViewBox;

        // 現在検索中の検索情報
        private CurrentSearching currentSearching = new CurrentSearching();

        /// <summary>
        ///  現在検索中の検索情報
        /// </summary>
        private struct CurrentSearching
        {
            public string serchText;
            public bool matchCase;
            public bool reverse;
        }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="TextViewBox"></param>
        public FindClass(System.Windows.Forms.RichTextBox TextViewBox)
        {
            this.TextViewBox = TextViewBox;

            // 現在検索中の検索情報を初期化
            currentSearching.serchText = "";
            currentSearching.matchCase = false;
            currentSearching.reverse = false;
        }

        /// <summary>
        /// Start index for the next search. It becomes -1 after a miss, or after a forward match
        /// that ends at the text's end, so later calls report not found until Initialize is called.
        /// </summary>
        private int findStartPoint = 0;
        /// <summary>
        /// End index passed to RichTextBox.Find, where -1 means search to the end of the text.
        /// Reverse searches shrink it to just before the last match.
        /// </summary>
        private int range = -1;

        public void Find(string searchText, bool matchCase, bool reverse)
        {
            // 現在検索中の検索情報
            // 「次を検索」で使うので、前回の：検索情報をクラスに記録しておく。
            currentSearching.serchText = searchText;
            currentSearching.matchCase = matchCase;
            currentSearching.reverse = reverse;

            if (TextViewBox.Text.Length > 0 && findStartPoint >= 0)
            {
                int f1 = 0;

                // Builds the RichTextBoxFinds flags; with both options set, f1 is MatchCase |
                // Reverse.
                if (matchCase == true) {
                    f1 = (int)System.Windows.Forms.RichTextBoxFinds.MatchCase;
                }

                if (reverse == true) {
                    f1 = f1 | (int)System.Windows.Forms.RichTextBoxFinds.Reverse;
                }

                // A miss returns -1, which is stored here so that following calls skip the search.
                findStartPoint = TextViewBox.Find(searchText, findStartPoint, range, (System.Windows.Forms.RichTextBoxFinds)f1);

                if (findStartPoint < 0)
                {
                    System.Windows.Forms.MessageBox.Show("\" " + searchText + " \"が見つかりません", "ログブラウザー", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Information);
                    return;
                }
                // Mono's Find returns the index without selecting the match as Windows does.
                TextViewBox.Select(findStartPoint, searchText.Length);

                if (reverse == false)
                {
                    findStartPoint = findStartPoint + searchText.Length;
                    // For example, with text length 10 and "ab" matched at 8, the start becomes 10
                    // and is set to -1, since no further match can follow.
                    if (findStartPoint == TextViewBox.Text.Length)
                    {
                        findStartPoint = -1;
                        return;
                    }
                }
                else
                {
                    // The next reverse call searches from 0 to range, so a match at 20 gives range
                    // 19 and finds earlier occurrences.
                    range = findStartPoint - 1;
                    findStartPoint = 0;
                    return;
                }
            }
            else
            {
                System.Windows.Forms.MessageBox.Show("\" " + searchText + " \"が見つかりません", "ログブラウザー", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Information);
            }
        }

        public void NextFind() {
            // Does nothing until a search text has been recorded, since it starts empty.
            if (currentSearching.serchText.Length > 0) {
                Find(currentSearching.serchText, currentSearching.matchCase, currentSearching.reverse);
            }
        }

        /// <summary>
        /// Call before a new search so it scans from index 0 over the whole text.
        /// </summary>
        public void Initialize() {
            findStartPoint = 0;
            range = -1;
        }
    }
}
