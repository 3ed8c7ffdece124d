/*
 * Lists private chat logs just as ProcessChat does, but from the PC folder; the constructor
 * changes folder after the base constructor has run.
 */
using System;
using System.Windows.Forms;

namespace LogViewer
{
	/// <summary>
	/// プライベートチャットのログ: ログフォルダ\PC\サーバ名\yyyy-MM-dd-hh-mm-ss.log
	/// 並べ方はチャットと同じ。
	/// </summary>
	public class ProcessPC : ProcessChat
	{
		public ProcessPC(RichTextBox textViewBox, ComboBox kindBox, ComboBox serverNameBox, ListBox userListBox, ListBox dateListBox, SettingMgr setting, StatusBar statusBar)
			: base(textViewBox, kindBox, serverNameBox, userListBox, dateListBox, setting, statusBar)
		{
			folder = "PC";
		}
	}
}
