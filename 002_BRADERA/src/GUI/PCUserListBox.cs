/*
 * Private chat version of the user list box: list upkeep goes to a PCODUserListManager, while this
 * class keeps the first three toolbar buttons of the owning PrivateChatForm and a tooltip in step
 * with the selection. chatForm must be a PrivateChatForm, because the constructor and both event
 * handlers cast it to one.
 */
using System;
using System.Windows.Forms;

using BRADERA.PacketProcess;
using BRADERA.HLIconExtractor;

namespace BRADERA.GUI
{
	public class PCUserListBox : AbstractUserListBox
	{
		public PCUserListBox( TextBoxBase ChatViewBox, App app, Form chatForm ) : base( ChatViewBox, app, chatForm )
		{
			// 各機能はUserListManagerに委譲
			this.userListManager = new PCODUserListManager( this.listBox1, (RichTextBox)ChatViewBox, app, chatForm );

            // ツールチップ初期化
            this.toolTip1 = new ToolTip( ((PrivateChatForm)chatForm).components );
            // The tooltip hides 1000 ms, one second, after it appears.
            this.toolTip1.AutoPopDelay = 1000;
            this.toolTip1.SetToolTip( this.listBox1, "選択項目なし" );
		}

		/// <summary>
		/// Only hiding the list disables the buttons; showing it leaves them disabled until a
		/// selection change enables them.
		/// </summary>
		protected override void listBox1_VisibleChanged(object sender, System.EventArgs e)
		{
			if( !this.listBox1.Visible )
			{
				// ユーザーリストが非表示になるとき
				((PrivateChatForm)chatForm).toolBar1.Buttons[0].Enabled = false;
				((PrivateChatForm)chatForm).toolBar1.Buttons[1].Enabled = false;
				((PrivateChatForm)chatForm).toolBar1.Buttons[2].Enabled = false;
			}
		}
        public override void listBox1_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            if ( this.listBox1.SelectedItems.Count > 0 ) {
                ((PrivateChatForm)chatForm).toolBar1.Buttons[0].Enabled = true;
                ((PrivateChatForm)chatForm).toolBar1.Buttons[1].Enabled = true;
                ((PrivateChatForm)chatForm).toolBar1.Buttons[2].Enabled = true;

                try{
                    // SelectedItem is the first selected item when several are selected; if it is
                    // null or not a UserItem, the catch resets the tooltip text.
                    this.toolTip1.SetToolTip( this.listBox1, ((UserItem)this.listBox1.SelectedItem).UserName + "を選択中" );
                }
                catch {
                    this.toolTip1.SetToolTip( this.listBox1, "選択項目なし" );
                }
            }
            else {
                ((PrivateChatForm)chatForm).toolBar1.Buttons[0].Enabled = false;
                ((PrivateChatForm)chatForm).toolBar1.Buttons[1].Enabled = false;
                ((PrivateChatForm)chatForm).toolBar1.Buttons[2].Enabled = false;
            }
        }
		public override void Dispose()
		{
			base.Dispose ();
		}
	}
}
