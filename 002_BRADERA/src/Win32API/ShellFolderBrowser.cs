using System;
using System.Windows.Forms;

namespace BRADERA.Win32API
{
	/// <summary>
	/// フォルダ選択ダイアログ
	/// </summary>
	public class ShellFolderBrowser
	{
		private BrowseFlags browseFlags;
		private string title = string.Empty;
		private string folderPath = string.Empty;

		/// <summary>
		/// ダイアログの動作 (BrowseFlags の組み合わせ)
		/// </summary>
		public BrowseFlags BrowseFlags
		{
			get { return browseFlags; }
			set { browseFlags = value; }
		}

		/// <summary>
		/// ツリーの上に出す説明
		/// </summary>
		public string Title
		{
			get { return title; }
			set { title = value; }
		}

		/// <summary>
		/// 選ばれたフォルダのパス
		/// </summary>
		public string FolderPath
		{
			get { return folderPath; }
		}

		/// <summary>
		/// owner のモーダルダイアログを出し、フォルダが選ばれたら true。
		/// FolderBrowserDialog is shown: on Windows it is the shell's own dialog, and where shell32 is
		/// missing (Mono) it has a folder tree of its own. It always gives file-system folders and has
		/// no edit box, so of the flags only NoNewFolderButton changes it.
		/// </summary>
		public bool ShowDialog(IWin32Window owner)
		{
			using (FolderBrowserDialog dialog = new FolderBrowserDialog())
			{
				dialog.Description = title;
				dialog.ShowNewFolderButton = (browseFlags & BrowseFlags.NoNewFolderButton) == 0;
				if (dialog.ShowDialog(owner) != DialogResult.OK)
				{
					return false;
				}
				folderPath = dialog.SelectedPath;
				return true;
			}
		}
	}
}
