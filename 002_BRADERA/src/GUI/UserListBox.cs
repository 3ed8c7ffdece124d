/*
 * Specializes AbstractUserListBox for the main chat window: it attaches an ODUserListManager and a
 * tooltip to the inherited listBox1, and keeps ChatForm toolbar buttons 8 to 11 and command menu
 * entry 6 in step with whether a user is selected.
 */
using System;
using System.Windows.Forms;

namespace BRADERA.GUI
{
	public class UserListBox : AbstractUserListBox
	{
		#region コンストラクタ
		public UserListBox( TextBoxBase ChatViewBox , BRADERA.App app , Form chatForm )
			:base( ChatViewBox , app , chatForm )
		{
			//userListManagerの作成
			this.userListManager = new ODUserListManager( this.listBox1 , (RichTextBox)ChatViewBox , app , chatForm);

			//ヘルプ
			this.toolTip1 = new ToolTip();
			// The tooltip starts with the no-selection text and is rewritten on each selection
			// change; AutoPopDelay keeps it up for one second.
			this.toolTip1.AutoPopDelay = 1000;
			this.toolTip1.SetToolTip(this.listBox1, "選択項目なし");
			return;
		}
		#endregion
		
		#region イベントハンドラ
		#region ユーザーリスト表示変更
		/// <summary>
		/// Hiding only disables the four buttons; the list's selection is left as it is.
		/// </summary>
		protected override void listBox1_VisibleChanged(object sender, System.EventArgs e)
		{
			//ユーザーリストが非表示に移ったとき
			if( !this.listBox1.Visible)
			{
				((ChatForm)this.chatForm).toolBar1.Buttons[8].Enabled = false;
				((ChatForm)this.chatForm).toolBar1.Buttons[9].Enabled = false;
				((ChatForm)this.chatForm).toolBar1.Buttons[10].Enabled = false;
				((ChatForm)this.chatForm).toolBar1.Buttons[11].Enabled = false;
			}
		}
		#endregion
		
		#region ユーザー選択
		public override void listBox1_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			//ユーザーが選択された
			if( listBox1.SelectedItems.Count > 0)
			{
				((ChatForm)this.chatForm).toolBar1.Buttons[8].Enabled = true;
				((ChatForm)this.chatForm).toolBar1.Buttons[9].Enabled = true;
				((ChatForm)this.chatForm).toolBar1.Buttons[10].Enabled = true;
				((ChatForm)this.chatForm).toolBar1.Buttons[11].Enabled = true;
				((ChatForm)this.chatForm).Command.MenuItems[6].Enabled = true;

				try
				{
					// SelectedItem is cast to UserItem; if that fails, the catch falls back to the
					// no-selection text.
					this.toolTip1.SetToolTip(this.listBox1, ((UserItem)this.listBox1.SelectedItem).UserName + "を選択中");
				}
				catch{
					this.toolTip1.SetToolTip(this.listBox1, "選択項目なし");
				}
			}
			else
			{
				((ChatForm)this.chatForm).toolBar1.Buttons[8].Enabled = false;
				((ChatForm)this.chatForm).toolBar1.Buttons[9].Enabled = false;
				((ChatForm)this.chatForm).toolBar1.Buttons[10].Enabled = false;
				((ChatForm)this.chatForm).toolBar1.Buttons[11].Enabled = false;
				((ChatForm)this.chatForm).Command.MenuItems[6].Enabled = false;
			}
		}	
		#endregion
		#endregion 

		#region Dispose
		//オブジェクトの開放
		public override void Dispose()
		{
			base.Dispose ();
		}
		#endregion
	}
}
