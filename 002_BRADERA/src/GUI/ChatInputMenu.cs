/*
 * Context menu for a chat input control that offers cut, copy and paste on its text box, an action
 * send and a settings dialog. The two-argument constructor stores the control and app and builds
 * the items. Each handler reaches the text box through chatInput, which only that constructor
 * sets. On every popup, cut and copy are enabled only when text is selected.
 */
using System;
using System.Windows.Forms;

namespace BRADERA.GUI
{
	/// <summary>
	/// ChatInputMenu の概要の説明です。
	/// </summary>
	public class ChatInputMenu : ContextMenu
	{
		protected AbstractChatInput chatInput;
		protected App app;

		#region

		/// <summary>
		/// Each item is created here once; InitalMenu adds them to the menu and wires their text,
		/// shortcuts and handlers.
		/// </summary>
		private System.Windows.Forms.MenuItem ChatInputCopyMenu = new System.Windows.Forms.MenuItem();
		private System.Windows.Forms.MenuItem ChatInputCutMenu = new System.Windows.Forms.MenuItem();
		private System.Windows.Forms.MenuItem ChatInputPastMenu = new System.Windows.Forms.MenuItem();
		private System.Windows.Forms.MenuItem ChatInputOptionChatMenu = new System.Windows.Forms.MenuItem();
		private System.Windows.Forms.MenuItem ChatInputOptionMenu = new System.Windows.Forms.MenuItem();
		private System.Windows.Forms.MenuItem menuItem6 = new System.Windows.Forms.MenuItem();
		private System.Windows.Forms.MenuItem menuItem9 = new System.Windows.Forms.MenuItem();
		#endregion

		/// <summary>
		/// Leaves the menu empty and chatInput and app unset; no items are added.
		/// </summary>
		public ChatInputMenu()
		{
		}

		/// <summary>
		/// メニューを作る
		/// </summary>
		public ChatInputMenu( MenuItem[] menuItems ) : base(menuItems){
		}

		public ChatInputMenu( AbstractChatInput chatInput ,App app ) : base(){
			this.chatInput = chatInput;
			this.app = app;
			this.InitalMenu();		
		}

		public void InitalMenu(){
			// 
			// ChatInputBox
			// 
			this.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																			this.ChatInputCutMenu,
																			this.ChatInputCopyMenu,
																			this.ChatInputPastMenu,
																			this.menuItem6,
																			this.ChatInputOptionChatMenu,
																			this.menuItem9,
																			this.ChatInputOptionMenu});
			// The popup handler runs each time the menu opens, so cut and copy reflect the
			// selection at that moment.
			this.Popup += new System.EventHandler(this.ChatInputBoxMenu_Popup);
			// 
			// ChatInputCutMenu
			// 
			this.ChatInputCutMenu.Index = 0;
			this.ChatInputCutMenu.Shortcut = System.Windows.Forms.Shortcut.CtrlX;
			this.ChatInputCutMenu.Text = "カット(&X)";
			this.ChatInputCutMenu.Click += new System.EventHandler(this.ChatInputCutMenu_Click);
			// 
			// ChatInputCopyMenu
			// 
			this.ChatInputCopyMenu.Index = 1;
			this.ChatInputCopyMenu.Shortcut = System.Windows.Forms.Shortcut.CtrlC;
			this.ChatInputCopyMenu.Text = "コピー(C)";
			this.ChatInputCopyMenu.Click += new System.EventHandler(this.CopyMenu_Click);
			// 
			// ChatInputPastMenu
			// 
			this.ChatInputPastMenu.Index = 2;
			this.ChatInputPastMenu.Shortcut = System.Windows.Forms.Shortcut.CtrlV;
			this.ChatInputPastMenu.Text = "ペースト(V)";
			this.ChatInputPastMenu.Click += new System.EventHandler(this.ChatInputPastMenu_Click);
			// 
			// menuItem6
			// 
			this.menuItem6.Index = 3;
			// A MenuItem whose text is "-" is drawn as a separator line.
			this.menuItem6.Text = "-";
			// 
			// ChatInputOptionChatMenu
			// 
			this.ChatInputOptionChatMenu.Index = 4;
			// Routes to SendChatAction, so the box is sent as an action chat and cleared, with the
			// same empty-text check as PageDown.
			this.ChatInputOptionChatMenu.Text = "オプション発言(&A)";
			this.ChatInputOptionChatMenu.Click += new System.EventHandler(this.ChatInputOptionChatMenu_Click);
			// 
			// menuItem9
			// 
			this.menuItem9.Index = 5;
			this.menuItem9.Text = "-";
			// 
			// ChatInputOptionMenu
			// 
			this.ChatInputOptionMenu.Index = 6;
			this.ChatInputOptionMenu.Text = "設定(&A)";
			this.ChatInputOptionMenu.Click += new System.EventHandler(this.ChatInputOptionMenu_Click);
		}

		private void ChatInputBoxMenu_Popup(object sender, System.EventArgs e)
		{
			// Paste is never disabled here; only cut and copy depend on a non-empty selection.
			if( chatInput.ChatInputBox.SelectionLength == 0 ){
				this.ChatInputCopyMenu.Enabled = false;
				this.ChatInputCutMenu.Enabled = false;
			}else{
				this.ChatInputCopyMenu.Enabled = true;
				this.ChatInputCutMenu.Enabled = true;
			}
		}

		private void ChatInputCutMenu_Click(object sender, System.EventArgs e)
		{
			chatInput.ChatInputBox.Cut();
		}

		private void CopyMenu_Click(object sender, System.EventArgs e)
		{
			this.chatInput.ChatInputBox.Copy();
		}

		private void ChatInputPastMenu_Click(object sender, System.EventArgs e)
		{
			this.chatInput.ChatInputBox.Paste();
		}

		private void ChatInputOptionChatMenu_Click( object sender, System.EventArgs e )
		{
			this.chatInput.SendChatAction();
		}

		private void ChatInputOptionMenu_Click(object sender, System.EventArgs e)
		{
			// Opens the settings dialog modally on its second tab, index 1; the dialog needs
			// tabControl1 with at least two pages, or the indexer throws.
			SettingForm setting = new SettingForm( this.app );
			setting.tabControl1.SelectedTab = setting.tabControl1.TabPages[ 1 ];
			setting.ShowDialog();
		}
	}
}
