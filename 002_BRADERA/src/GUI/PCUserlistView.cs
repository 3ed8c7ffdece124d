/*
 * Builds and wires the user list shown inside a private chat window: a hidden, right-docked
 * ListView with a context menu whose clicks and double-clicks call helpers inherited from
 * AbstractUserList. The constructor runs InitialControl, then AddHandler, then creates a
 * PCUserListManager that fills the ListView and handles its resizing, and finally publishes the
 * ListView as ListControl. Dragging selected users out produces a string array of name and socket
 * pairs. Dropping such an array here asks the chat sender to invite each socket into this private
 * chat. Dispose detaches the handlers AddHandler attached before calling the base Dispose.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace BRADERA.GUI
{
	public class PCUserlistView : AbstractUserList
	{
		#region メンバ変数
		private ListView PCUserListView = new ListView();

		private ColumnHeader columnHeader1 = new ColumnHeader();
		private ImageList UserIconImageList = new ImageList();
		private ContextMenu UserListMenu = new ContextMenu();
		private MenuItem UserInfoMenu = new MenuItem();
		private MenuItem PMMenu = new MenuItem();
		private MenuItem PCMenu = new MenuItem();
		private MenuItem UserKickMenu = new MenuItem();
		private MenuItem UserBANMenu = new MenuItem();
		private MenuItem menuItem12 = new MenuItem();
		private MenuItem NickNameCopyMenu = new MenuItem();
		private MenuItem menuItem13 = new MenuItem();
		private MenuItem NickNameChangeMenu = new MenuItem();
		private MenuItem menuItem4 = new MenuItem();
		private MenuItem UserCountMenu = new MenuItem();

		#endregion

		#region コンストラクタ
		public PCUserlistView( TextBoxBase ChatViewBox , BRADERA.App app , Form chatForm )
			:base( ChatViewBox , app , chatForm )
		{
			//UserListViewのプロパティの設定を行う
			InitialControl();

			//ハンドラの追加
			AddHandler();

			// The manager shares this ListView and takes the chat box as a RichTextBox, so the box
			// passed in must be a RichTextBox or this cast throws.
			this.userListManager = new PCUserListManager( PCUserListView , (RichTextBox)ChatViewBox , app );
			// The cast means PCUserListManager must derive from UserListManager; the resize
			// handler is attached here rather than in AddHandler because the manager only exists
			// from this point.
			PCUserListView.SizeChanged += new EventHandler(((UserListManager)this.userListManager).UserListView_SizeChanged);

			this.ListControl = PCUserListView;
		}
		#endregion

		#region プロパティ設定
		protected override void InitialControl()
		{
			PCUserListView.AllowDrop = true;
			PCUserListView.Columns.AddRange(new ColumnHeader[] {
																	columnHeader1});
			PCUserListView.ContextMenu = UserListMenu;

			PCUserListView.Dock = DockStyle.Right;
			PCUserListView.FullRowSelect = true;
			PCUserListView.HeaderStyle = ColumnHeaderStyle.None;
			PCUserListView.LargeImageList = UserIconImageList;
			PCUserListView.Location = new System.Drawing.Point( 261, 25 );
			PCUserListView.Name = "PCUserListView";
			PCUserListView.Size = new System.Drawing.Size(121, 150);
			PCUserListView.SmallImageList = UserIconImageList;
			PCUserListView.TabIndex = 2;
			PCUserListView.View = System.Windows.Forms.View.Details;
			// Starts hidden until something sets Visible; hiding it again triggers
			// PCUserListView_VisibleChanged.
			PCUserListView.Visible = false;

			// The AddRange order matches the Index values set below, and the two "-" entries act
			// as separators between the user actions, the copy entry and the nickname change
			// entry.
			UserListMenu.MenuItems.AddRange(new MenuItem[] {	UserInfoMenu,
																PMMenu,
																PCMenu,
																menuItem12,
																NickNameCopyMenu,
																menuItem13,
																NickNameChangeMenu});
			UserInfoMenu.Index = 0;
			UserInfoMenu.Text = "ユーザー情報(&I)";
			PMMenu.Index = 1;
			PMMenu.Text = "プライベートメッセージ(&M)";
			PCMenu.Index = 2;
			PCMenu.Text = "プライベートチャット(&P)";
			menuItem12.Index = 3;
			menuItem12.Text = "-";
			NickNameCopyMenu.Index = 4;
			NickNameCopyMenu.Shortcut = System.Windows.Forms.Shortcut.CtrlC;
			NickNameCopyMenu.Text = "ニックネームをコピー";
			menuItem13.Index = 5;
			menuItem13.Text = "-";
			NickNameChangeMenu.Index = 6;
			NickNameChangeMenu.Text = "自己のニックネームを変更(&N)";
			UserIconImageList.ColorDepth = System.Windows.Forms.ColorDepth.Depth8Bit;
			UserIconImageList.ImageSize = new System.Drawing.Size( 32, 16);
			UserIconImageList.TransparentColor = System.Drawing.Color.FromArgb(((System.Byte)(170)), ((System.Byte)(189)), ((System.Byte)(189)), ((System.Byte)(189)));
		}
		#endregion

		#region ハンドラ追加
		protected override void AddHandler()
		{
			PCUserListView.VisibleChanged += new System.EventHandler(this.PCUserListView_VisibleChanged);
			PCUserListView.DoubleClick += new System.EventHandler(this.PCUserListView_DoubleClick);
			PCUserListView.DragDrop += new DragEventHandler(this.PCUserListView_DragDrop);
			PCUserListView.DragEnter += new DragEventHandler(this.PCUserListView_DragEnter);
			PCUserListView.ItemDrag += new ItemDragEventHandler(this.PCUserListView_ItemDrag);
			PCUserListView.SelectedIndexChanged += new EventHandler(this.PCUserListView_SelectedIndexChanged);
			UserListMenu.Popup += new System.EventHandler(this.UserListMenu_Popup);
			UserInfoMenu.Click += new EventHandler(this.menuItem3_Click);
			PMMenu.Click += new System.EventHandler(this.PMMenu_Click);
			PCMenu.Click += new System.EventHandler(this.PCMenu_Click);
			NickNameCopyMenu.Click +=new EventHandler(this.NickNameCopyMenu_Click);
			NickNameChangeMenu.Click += new System.EventHandler(this.NickNameChangeMenu_Click);
		}
		#endregion

		#region イベントハンドラ
		#region ドラッグイベント
		/// <summary>
		/// Every drag over the list is shown as a copy, whatever it carries; the drop handler does
		/// the filtering.
		/// </summary>
		private void PCUserListView_DragEnter(object sender , DragEventArgs e)
		{
			e.Effect = DragDropEffects.Copy;
		}

		private void PCUserListView_DragDrop( object sender , DragEventArgs e)
		{
			// A string[] passed to DoDragDrop is stored under its type's full name, so this
			// matches the arrays built by either user list's ItemDrag handler; any other dropped
			// data is ignored.
			if( e.Data.GetData( "System.String[]" ) != null)
			{
				string[] aeiou = (string[])e.Data.GetData( "System.String[]" );
				// The array alternates name and socket, so sockets sit at odd indices: one user
				// ["a","5"] invites socket 5, while ["a","5","b","7"] loops i = 1, 3 and invites 5
				// and 7. Each invite uses the PCID of the hosting form, which must implement
				// IPrivateChatForm.
				if( aeiou.Length < 3)
					app.ChatSender.RequestPrivateChatInvite( ((IPrivateChatForm)chatForm).PCID , Convert.ToInt32(aeiou[1]),true);
				else
					for( int i = 1 ; i < aeiou.Length ; i+=2)
						app.ChatSender.RequestPrivateChatInvite( ((IPrivateChatForm)chatForm).PCID , Convert.ToInt32(aeiou[i]),true);
			}
		}

		private void PCUserListView_ItemDrag( object sender , ItemDragEventArgs e)
		{
			try
			{
				//表示するリストを作る
				string[] aeiou = new string[ PCUserListView.SelectedItems.Count * 2 ];
				// Two slots per selected item: count walks the array so item i fills index 2i with
				// its text and 2i+1 with the socket the manager returns for the item's list index.
				// Any exception abandons the drag silently.
				int count = 0;

				for( int i = 0 ; i < PCUserListView.SelectedItems.Count ; i++ )
				{
					aeiou[ count ] = PCUserListView.SelectedItems[ i ].Text;
					int sock = ((PCUserListManager)this.userListManager).GetSock(PCUserListView.SelectedItems[i].Index);
					aeiou[ ++count ] = sock.ToString();
					count++;
				}
				//ドラッグドロップ開始
				PCUserListView.DoDragDrop( aeiou , DragDropEffects.All);
			}
			catch(Exception){}
		}
		#endregion

		#region アイテム選択
		private void PCUserListView_SelectedIndexChanged( object sender , EventArgs e)
		{
			// Toolbar buttons 0 to 2 of the hosting form follow the selection, enabled with at
			// least one selected user and disabled with none; chatForm must be a PrivateChatForm
			// for these casts.
			if( PCUserListView.SelectedItems.Count > 0)
			{
				((PrivateChatForm)this.chatForm).toolBar1.Buttons[0].Enabled = true;
				((PrivateChatForm)this.chatForm).toolBar1.Buttons[1].Enabled = true;
				((PrivateChatForm)this.chatForm).toolBar1.Buttons[2].Enabled = true;
			}
			else
			{
				((PrivateChatForm)this.chatForm).toolBar1.Buttons[0].Enabled = false;
				((PrivateChatForm)this.chatForm).toolBar1.Buttons[1].Enabled = false;
				((PrivateChatForm)this.chatForm).toolBar1.Buttons[2].Enabled = false;
			}
		}
		#endregion

		#region ユーザーリスト表示イベント
		private void PCUserListView_VisibleChanged(object sender , EventArgs e)
		{
			// On hiding, the same three buttons are disabled and the selection cleared, so a list
			// shown again starts with nothing selected.
			if( !PCUserListView.Visible)
			{
				((PrivateChatForm)this.chatForm).toolBar1.Buttons[0].Enabled = false;
				((PrivateChatForm)this.chatForm).toolBar1.Buttons[1].Enabled = false;
				((PrivateChatForm)this.chatForm).toolBar1.Buttons[2].Enabled = false;
				this.PCUserListView.SelectedItems.Clear();
			}
		}
		#endregion

		#region Double-Click イベント
		private void PCUserListView_DoubleClick(object sender , EventArgs e)
		{
			this.PMSend();
		}
		#endregion

		#region UserListPopUpドロップイベント
		private void UserListMenu_Popup(object sender , EventArgs e)
		{
			// Runs each time the context menu opens, so the per-user entries match the selection
			// at that moment; the nickname change entry stays enabled either way.
			if( PCUserListView.SelectedItems.Count > 0 )
			{
				PMMenu.Enabled = true;
				UserInfoMenu.Enabled = true;
				PCMenu.Enabled = true;
				NickNameCopyMenu.Enabled = true;
			}
			else
			{
				PMMenu.Enabled = false;
				UserInfoMenu.Enabled = false;
				PCMenu.Enabled = false;
				NickNameCopyMenu.Enabled = false;

			}	
		}
		#endregion
		
		#region 自由メニュー
		private void PMMenu_Click(object sender , EventArgs e)
		{
			this.PMSend();
		}
	
		private void menuItem3_Click(object sender , EventArgs e)
		{
			this.RequestUserInfo();
		}

		private void PCMenu_Click(object sender , EventArgs e)
		{
			this.StartPrivateChat();
		}

		private void NickNameChangeMenu_Click(object sender, System.EventArgs e)
		{
			SettingForm SetForm = new SettingForm( this.app );
			SetForm.tabControl1.SelectedTab = SetForm.tabControl1.TabPages[0];
			SetForm.ShowDialog();
		}

		//ユーザー名のコピー
		private void NickNameCopyMenu_Click(object sender ,EventArgs e)
		{
			try
			{
				// Only the first selected user's text is copied; with no selection the index
				// throws and the catch leaves the clipboard unchanged.
				string text = PCUserListView.SelectedItems[0].Text;
				// Passing false means the text is not kept on the clipboard after the application
				// exits.
				Clipboard.SetDataObject( text , false );
			}
			catch( Exception )
			{
			}
		}
		#endregion
		#endregion

		#region Dispose
		/// <summary>
		/// Adds the ListView to the form's controls; it stays hidden until Visible is set to true.
		/// </summary>
		public override void AddControl( Form chatForm)
		{
			chatForm.Controls.AddRange(new Control[] { PCUserListView});
		}

		public override void ItemClear()
		{
			PCUserListView.Items.Clear();
		}

		public override void Dispose()
		{
			// Each removal builds a new delegate, which still detaches the handler because
			// delegates to the same method on the same instance compare equal; the removals mirror
			// AddHandler one for one.
			PCUserListView.VisibleChanged -= new System.EventHandler(this.PCUserListView_VisibleChanged);
			PCUserListView.DoubleClick -= new System.EventHandler(this.PCUserListView_DoubleClick);
			PCUserListView.DragDrop -= new DragEventHandler(this.PCUserListView_DragDrop);
			PCUserListView.DragEnter -= new DragEventHandler(this.PCUserListView_DragEnter);
			PCUserListView.ItemDrag -= new ItemDragEventHandler(this.PCUserListView_ItemDrag);
			PCUserListView.SelectedIndexChanged -= new EventHandler(this.PCUserListView_SelectedIndexChanged);
			UserListMenu.Popup -= new System.EventHandler(this.UserListMenu_Popup);
			UserInfoMenu.Click -= new EventHandler(this.menuItem3_Click);
			PMMenu.Click -= new System.EventHandler(this.PMMenu_Click);
			PCMenu.Click -= new System.EventHandler(this.PCMenu_Click);
			NickNameCopyMenu.Click -= new EventHandler(this.NickNameCopyMenu_Click);
			NickNameChangeMenu.Click -= new System.EventHandler(this.NickNameChangeMenu_Click);

			UserIconImageList.TransparentColor = System.Drawing.Color.FromArgb(((System.Byte)(170)), ((System.Byte)(189)), ((System.Byte)(189)), ((System.Byte)(189)));

			base.Dispose ();
		}
		#endregion
	}
}
