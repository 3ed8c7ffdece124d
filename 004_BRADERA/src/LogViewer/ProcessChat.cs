/*
 * Lists chat logs kept in one folder per server and one file per day. The server box gets the
 * folder names, and the date list gets a DateFileInfo for each .log file of the chosen server.
 * Choosing a date shows its file; ProcessPC reuses all of this by changing folder.
 */
using System;
using System.IO;
using System.Windows.Forms;

namespace LogViewer
{
	/// <summary>
	/// チャットのログ: ログフォルダ\Chat\サーバ名\yyyy-MM-dd.log
	/// </summary>
	public class ProcessChat : Process
	{
		/// <summary>
		/// 日付の一覧の項目: 一日分のログファイル
		/// </summary>
		public class DateFileInfo
		{
			public FileInfo File;

			public DateFileInfo(FileInfo file)
			{
				File = file;
			}

			public override string ToString()
			{
				// Shows only the date part of the name by dropping the extension.
				return Path.GetFileNameWithoutExtension(File.Name);
			}
		}

		// ログフォルダの下の、サーバ別フォルダを置くフォルダ
		protected string folder = "Chat";

		public ProcessChat(RichTextBox textViewBox, ComboBox kindBox, ComboBox serverNameBox, ListBox userListBox, ListBox dateListBox, SettingMgr setting, StatusBar statusBar)
			: base(textViewBox, kindBox, serverNameBox, userListBox, dateListBox, setting, statusBar)
		{
		}

		public override void SetServerNameBox()
		{
			// ファイルを消したあとの作り直しでは、選んでいたサーバをまた選ぶ
			string selected = serverNameBox.Text;
			serverNameBox.Items.Clear();
			DirectoryInfo dir = new DirectoryInfo(setting.LogFolder + "\\" + folder);
			// A missing folder leaves the box empty.
			if (!dir.Exists) return;

			foreach (DirectoryInfo server in dir.GetDirectories())
			{
				serverNameBox.Items.Add(server.Name);
			}
			if (serverNameBox.Items.Count > 0)
			{
				// IndexOf gives -1 when the old server is gone, so Max falls back to the first
				// entry.
				serverNameBox.SelectedIndex = Math.Max(serverNameBox.Items.IndexOf(selected), 0);
			}
		}

		public override void SetDateListBox()
		{
			dateListBox.Items.Clear();
			foreach (FileInfo file in GetLogFiles(setting.LogFolder + "\\" + folder + "\\" + serverNameBox.Text, "*.log"))
			{
				dateListBox.Items.Add(new DateFileInfo(file));
			}
		}

		public override void SetUserListBox()
		{
			// Nothing is shown when no date is selected.
			if (dateListBox.SelectedIndex < 0) return;
			ShowFile(((DateFileInfo)dateListBox.SelectedItem).File);
		}

		public override void SelectedUserListBox()
		{
			// チャットのログはユーザ一覧を使わない
		}
	}
}
