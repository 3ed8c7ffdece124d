/*
 * List-view row for one keyword action, with the keyword as the item text and three sub-items the
 * properties read and write. Sound and Dialog keep their flags in fields and show them in the row
 * as ○ or ×.
 */
using System;
using System.Windows.Forms;

namespace BRADERA.GUI
{
	/// <summary>
	/// キーワードアクションの一項目です。キーワードが本文、サウンドファイル・音・ダイアログが
	/// サブ項目に表示されます。
	/// </summary>
	public class SAListItem : System.Windows.Forms.ListViewItem
	{
		private bool sound;
		private bool dialog;

		public SAListItem()
		{
			// SubItems[1] サウンドファイル、[2] 音、[3] ダイアログ
			this.SubItems.Add("");
			// The three sub-items must exist before any setter indexes 1 to 3.
			this.SubItems.Add("");
			this.SubItems.Add("");
		}

		public string Keyword
		{
			get{return this.Text;}
			set{this.Text = value;}
		}

		public string SoundFilePath
		{
			get{return this.SubItems[1].Text;}
			set{this.SubItems[1].Text = value;}
		}

		public bool Sound
		{
			get{return sound;}
			set
			{
				sound = value;
				this.SubItems[2].Text = value ? "○" : "×";
			}
		}

		public bool Dialog
		{
			get{return dialog;}
			set
			{
				dialog = value;
				this.SubItems[3].Text = value ? "○" : "×";
			}
		}
	}
}
