/*
 * Dialog that renames an existing list entry in place, writing the new text back on OK and
 * replacing its Tag with a one-element placeholder array.
 */
using System;
using System.Windows.Forms;

namespace BRADERA.AutoComplete
{
	/// <summary>
	/// EditNickDialog の概要の説明です。
	/// </summary>
	public class EditNickDialog : BRADERA.AutoComplete.AddNickNameDialog
	{
		public EditNickDialog(ListViewItem item) : base( item )
		{
			this.item = item;
			LoginNameBox.Text = item.Text;
			OKBtn.Text = "編集";
			this.Text = "入力テンプレートの編集";


		}

		protected override void OKBtn_Click(object sender, System.EventArgs e)
		{
			item.Text = LoginNameBox.Text;
			item.Tag = new string[]{ "Empty" };
			Close();
		}
	}
}
