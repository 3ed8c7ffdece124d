/*
 * Runs a resumable search over a RichTextBox: each Find resumes from findStartPoint and searches
 * up to range, both left by the previous call, and saves the text and options so NextFind can
 * repeat them. Initialize resets both after any change of text or options.
 */
using System.Windows.Forms;

namespace LogViewer
{
	public class FindClass
	{
		private struct CurrentSearching
		{
			public string serchText;	//現在検索している文字列
			public bool matchCase;		//大文字・小文字を区別するか？
			public bool reverse;		//逆に検索するか
		}
		private CurrentSearching currentSearching=new CurrentSearching() ;

		private RichTextBox TextViewBox = null;
		private int findStartPoint=0;	//検索開始位置
		/// <summary>
		/// -1 searches to the end of the text; a reverse search sets it to just before its last
		/// match.
		/// </summary>
		private int range=-1;			//FindNext関数に渡す値

		public FindClass(RichTextBox TextViewBox)
		{
			this.TextViewBox = TextViewBox;
			this.currentSearching.serchText = "";
			this.currentSearching.matchCase = false;
			this.currentSearching.reverse = false;
		}
		//検索開始
		public void Find (string searchText, bool matchCase, bool reverse)
		{
			this.currentSearching.serchText = searchText;
			this.currentSearching.matchCase = matchCase;
			this.currentSearching.reverse = reverse;
			if (TextViewBox.Text.Length > 0 && findStartPoint >= 0)
			{
				RichTextBoxFinds find = RichTextBoxFinds.None;
				if (matchCase)
					find = RichTextBoxFinds.MatchCase;
				if (reverse)
					find |= RichTextBoxFinds.Reverse;

				findStartPoint = TextViewBox.Find (searchText, findStartPoint, range, find);
				if (findStartPoint < 0)
				{
					MessageBox.Show ("\" "+searchText+" \"が見つかりません", "ログブラウザー", MessageBoxButtons.OK, MessageBoxIcon.Information );
					return;
				}
				if (!reverse)
				{
					// Resume after the match: searching "bc" in "abcabc" from 0 finds 1 and stores
					// 3; the next finds 4 and reaches 6, the text length, which stores -1 so later
					// calls report not found.
					findStartPoint += searchText.Length;
					if (findStartPoint == TextViewBox.Text.Length)
					{
						findStartPoint = -1;
						return;
					}
				}
				else
				{
					// A match at 4 leaves range 3, so the next reverse search stops before that
					// match.
					range = findStartPoint - 1;
					findStartPoint = 0;
					return;
				}
			}
			else
			{
				MessageBox.Show ("\" "+searchText+" \"が見つかりません", "ログブラウザー", MessageBoxButtons.OK, MessageBoxIcon.Information );
			}
		}
		//次を検索
		public void NextFind ()
		{
			if (this.currentSearching.serchText.Length > 0)
			{
				this.Find (this.currentSearching.serchText, this.currentSearching.matchCase, this.currentSearching.reverse);
			}
		}
		//検索文字列が変更された場合、検索を開始位置と下/上へに戻す
		public void Initialize ()
		{
			findStartPoint = 0;
			range=-1;
		}
	}
}
