/*
 * Lists private message logs, which are not split by server; each file name joins the partner's
 * name and a date with '@'. Files are grouped into one MsgData per partner for the date list.
 * Choosing a partner fills the user list with that partner's DateAndFile entries, and choosing one
 * of those shows its file.
 */
using System;
using System.Collections;
using System.IO;
using System.Windows.Forms;

namespace LogViewer
{
	/// <summary>
	/// メッセージのログ: ログフォルダ\Message\相手の名前@yyyy-MM-dd.log
	/// 日付の一覧に相手を、ユーザ一覧にその相手の日付を並べる。
	/// </summary>
	public class ProcessMsg : Process
	{
		/// <summary>
		/// 相手ひとり分のログ
		/// </summary>
		public class MsgData
		{
			public string Name;
			public ArrayList DateFile = new ArrayList();

			public override string ToString()
			{
				return Name;
			}
		}

		/// <summary>
		/// 一日分のログファイル
		/// </summary>
		public class DateAndFile
		{
			public string Date;
			public FileInfo File;

			public override string ToString()
			{
				return Date;
			}
		}

		public ProcessMsg(RichTextBox textViewBox, ComboBox kindBox, ComboBox serverNameBox, ListBox userListBox, ListBox dateListBox, SettingMgr setting, StatusBar statusBar)
			: base(textViewBox, kindBox, serverNameBox, userListBox, dateListBox, setting, statusBar)
		{
		}

		public override void SetServerNameBox()
		{
			// メッセージのログはサーバ別でないので、相手の一覧をすぐ作る
			serverNameBox.Items.Clear();
			SetDateListBox();
		}

		public override void SetDateListBox()
		{
			dateListBox.Items.Clear();
			MsgData data = null;
			// 名前順なので同じ相手のファイルは並んでいる
			foreach (FileInfo file in GetLogFiles(setting.LogFolder + "\\Message", "*@*.log"))
			{
				string name = Path.GetFileNameWithoutExtension(file.Name);
				// Splits at the last '@', so "a@b@x" gives partner "a@b" and date part "x".
				int at = name.LastIndexOf('@');
				// A new partner starts whenever the name part changes, which groups correctly only
				// because the files come sorted by name.
				if (data == null || data.Name != name.Substring(0, at))
				{
					data = new MsgData();
					data.Name = name.Substring(0, at);
					dateListBox.Items.Add(data);
				}
				DateAndFile dateFile = new DateAndFile();
				dateFile.Date = name.Substring(at + 1);
				dateFile.File = file;
				data.DateFile.Add(dateFile);
			}
		}

		public override void SetUserListBox()
		{
			userListBox.Items.Clear();
			// Clearing first leaves the user list empty when no partner is selected.
			if (dateListBox.SelectedIndex < 0) return;
			foreach (DateAndFile dateFile in ((MsgData)dateListBox.SelectedItem).DateFile)
			{
				userListBox.Items.Add(dateFile);
			}
		}

		public override void SelectedUserListBox()
		{
			if (userListBox.SelectedIndex < 0) return;
			ShowFile(((DateAndFile)userListBox.SelectedItem).File);
		}
	}
}
