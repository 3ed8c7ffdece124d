/*
 * Dialog that edits an existing list entry in place: it fills its boxes from the item's text and
 * first Tag string, then writes both back on OK.
 */
using System;
using System.Windows.Forms;

namespace BRADERA.AutoComplete
{
	/// <summary>
	/// EditItemForm の概要の説明です。
	/// </summary>
	public class EditItemForm : BRADERA.AutoComplete.AddItemForm
	{
		public EditItemForm( ListViewItem item ) : base( item )
		{
			this.item = item;
			this.LoginNameBox.Text = item.Text;
			this.PasswordBox.Text = ((string[])item.Tag)[0];
			this.OKBtn.Text = "編集";
			this.Text = "入力テンプレートの編集";
		}

		protected override void OKBtn_Click(object sender, System.EventArgs e)
		{
			item.Text = LoginNameBox.Text;
			item.Tag = new string[]{PasswordBox.Text};
			Close();
		}

	}
}
