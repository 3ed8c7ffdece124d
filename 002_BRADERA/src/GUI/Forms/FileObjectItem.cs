using System.Windows.Forms;

namespace BRADERA.GUI.Forms
{
	/// <summary>
	/// ListViewItemを使用してファイルの表示を実現するクラス
	/// </summary>
	public class FileObjectItem : System.Windows.Forms.ListViewItem
	{
		/// <summary>
		/// コンストラクタ
		/// </summary>
		public FileObjectItem()
		{
		}

	}
}
