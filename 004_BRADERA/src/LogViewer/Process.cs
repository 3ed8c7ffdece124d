/*
 * Base of the log browser's per-kind handlers. The form's controls and the settings are handed in
 * once, and subclasses fill the server, date and user lists as selections change. GetLogFiles
 * supplies files sorted by name, and ShowFile loads one into the text box as Shift_JIS, reporting
 * the path or the error in the status bar. The kind combo box is accepted but not kept.
 */
using System;
using System.IO;
using System.Text;
using System.Windows.Forms;

namespace LogViewer
{
	/// <summary>
	/// ログの種類ごとの処理の共通部分。右側のリストを組み立て、選ばれたログを表示する。
	/// </summary>
	public abstract class Process
	{
		protected RichTextBox textViewBox;
		protected ComboBox serverNameBox;
		protected ListBox userListBox;
		protected ListBox dateListBox;
		protected SettingMgr setting;
		protected StatusBar statusBar;

		public Process(RichTextBox textViewBox, ComboBox kindBox, ComboBox serverNameBox, ListBox userListBox, ListBox dateListBox, SettingMgr setting, StatusBar statusBar)
		{
			this.textViewBox = textViewBox;
			this.serverNameBox = serverNameBox;
			this.userListBox = userListBox;
			this.dateListBox = dateListBox;
			this.setting = setting;
			this.statusBar = statusBar;
		}

		/// <summary>
		/// サーバ名の一覧を作る
		/// </summary>
		public abstract void SetServerNameBox();

		/// <summary>
		/// サーバ名が選ばれたとき、日付(メッセージでは相手)の一覧を作る
		/// </summary>
		public abstract void SetDateListBox();

		/// <summary>
		/// 日付(メッセージでは相手)が選ばれたとき
		/// </summary>
		public abstract void SetUserListBox();

		/// <summary>
		/// ユーザ一覧の項目が選ばれたとき
		/// </summary>
		public abstract void SelectedUserListBox();

		/// <summary>
		/// フォルダのログファイルを名前順に返す。フォルダがなければ空。
		/// </summary>
		protected FileInfo[] GetLogFiles(string folder, string pattern)
		{
			DirectoryInfo dir = new DirectoryInfo(folder);
			if (!dir.Exists) return new FileInfo[0];

			FileInfo[] files = dir.GetFiles(pattern);
			string[] names = new string[files.Length];
			for (int i = 0; i < files.Length; i++) names[i] = files[i].Name;
			// Sorting the names ordinally reorders the FileInfo array in step, so yyyy-MM-dd names
			// come out in date order.
			Array.Sort(names, files, StringComparer.Ordinal);
			return files;
		}

		/// <summary>
		/// ログファイルを表示する(クライアントはShift_JISで書く)
		/// </summary>
		protected void ShowFile(FileInfo file)
		{
			try
			{
				// Code page 932 is Shift_JIS.
				using (StreamReader sr = new StreamReader(file.FullName, Encoding.GetEncoding(932)))
				{
					textViewBox.Text = sr.ReadToEnd();
				}
				statusBar.Text = file.FullName;
			}
			catch (Exception e)
			{
				// On failure the previous text stays in the box and only the message is shown.
				statusBar.Text = e.Message;
			}
		}
	}
}
