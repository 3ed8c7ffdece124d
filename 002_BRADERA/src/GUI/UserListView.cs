/*
 * Builds the main chat window's user list as a hidden, right-docked ListView with an eleven-entry
 * context menu that adds kick, ban and a user count label to the entries of the private chat
 * version. Construction runs InitialControl (menu first, then list settings), then AddHandler,
 * then creates a UserListManager that fills the list and handles resizing, and finally publishes
 * the ListView through ListControl. Menu clicks and double-clicks call helpers inherited from
 * AbstractUserList. Selection changes toggle ChatForm toolbar buttons 8 to 11 and command menu
 * entry 6, and dragging selected users produces an array of name and socket pairs.
 */
using System;
using System.Windows.Forms;
using System.Drawing;

namespace BRADERA.GUI
{
	public class UserListView : AbstractUserList
	{
		#region メンバ変数
		private ListView listView = new ListView();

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
		public UserListView(TextBoxBase ChatViewBox, App app, Form chatForm)
			: base(ChatViewBox, app, chatForm)
		{
			InitialControl();

			AddHandler();

			// The chat box must be a RichTextBox for this cast; the resize handler is attached
			// here because the manager only exists from this point.
			userListManager = new UserListManager(listView, (RichTextBox)ChatViewBox, app);
			listView.SizeChanged += new EventHandler(
				((UserListManager)userListManager).UserListView_SizeChanged);
			
			ListControl = listView;
		}
		#endregion

		#region プロパティ設定
		protected override void InitialControl()
		{
			InitialMenu();

			InitialListView();
		}

		private void InitialListView()
		{
			columnHeader1.Width = 100;

			UserIconImageList.ColorDepth = System.Windows.Forms.ColorDepth.Depth8Bit;
			UserIconImageList.ImageSize = new System.Drawing.Size(32, 16);
			UserIconImageList.TransparentColor = System.Drawing.Color.FromArgb(((System.Byte)(170)), ((System.Byte)(189)), ((System.Byte)(189)), ((System.Byte)(189)));

			listView.CausesValidation = false;
			listView.Columns.AddRange(new ColumnHeader[] {
															 columnHeader1
														 });
			listView.ContextMenu = UserListMenu;

			listView.Dock = DockStyle.Right;
			listView.FullRowSelect = true;
			listView.HeaderStyle = ColumnHeaderStyle.None;
			listView.LargeImageList = UserIconImageList;
			listView.Location = new System.Drawing.Point(288, 25);
			listView.Name = "listView";
			listView.Size = new System.Drawing.Size(112, 190);
			listView.SmallImageList = UserIconImageList;
			listView.TabIndex = 3;
			listView.View = System.Windows.Forms.View.Details;
			// Starts hidden until Visible is set to true; hiding it again triggers
			// listView_VisibleChanged.
			listView.Visible = false;
		}

		private void InitialMenu()
		{
			UserInfoMenu.Index = 0;
			UserInfoMenu.Text = "ユーザー情報(&I)";
			PMMenu.Index = 1;
			PMMenu.Text = "プライベートメッセージ(&M)";
			PCMenu.Index = 2;
			PCMenu.Text = "プライベートチャット(&P)";
			UserKickMenu.Index = 3;
			UserKickMenu.Text = "キック(&K)";
			UserBANMenu.Index = 4;
			UserBANMenu.Text = "BAN(&B)";
			menuItem12.Index = 5;
			menuItem12.Text = "-";
			NickNameCopyMenu.Index = 6;
			NickNameCopyMenu.Shortcut = System.Windows.Forms.Shortcut.CtrlC;
			NickNameCopyMenu.Text = "ニックネームをコピー(&C)";
			menuItem13.Index = 7;
			menuItem13.Text = "-";
			NickNameChangeMenu.Index = 8;
			NickNameChangeMenu.Text = "自己のニックネームを変更(&N)";
			menuItem4.Index = 9;
			menuItem4.Text = "-";
			// Nothing here enables this entry, so it serves only as a label; its text is refreshed
			// with the item count each time the menu opens.
			UserCountMenu.Enabled = false;
			UserCountMenu.Index = 10;
			UserCountMenu.Text = "ユーザー数";

			// The array order matches the Index values above; the three "-" entries split the menu
			// into user actions, copy, nickname change and the count label.
			UserListMenu.MenuItems.AddRange(new MenuItem[] {	UserInfoMenu,
																PMMenu,
																PCMenu,
																UserKickMenu,
																UserBANMenu,
																menuItem12,
																NickNameCopyMenu,
																menuItem13,
																NickNameChangeMenu,
																menuItem4,
																UserCountMenu});
		}
		#endregion

		#region ハンドラ追加
		protected override void AddHandler()
		{
			listView.VisibleChanged += new System.EventHandler(this.listView_VisibleChanged);
			listView.DoubleClick += new System.EventHandler(this.listView_DoubleClick);
			// No DragDrop or DragEnter handler is attached, so this list only starts drags; the
			// private chat list accepts the resulting string array.
			listView.ItemDrag += new ItemDragEventHandler(this.listView_ItemDrag);
			listView.SelectedIndexChanged += new EventHandler(this.listView_SelectedIndexChanged);
			UserListMenu.Popup += new System.EventHandler(this.UserListMenu_Popup);
			UserInfoMenu.Click += new EventHandler(this.menuItem3_Click);
			PMMenu.Click += new System.EventHandler(this.PMMenu_Click);
			PCMenu.Click += new System.EventHandler(this.PCMenu_Click);
			UserKickMenu.Click += new System.EventHandler(this.UserKickMenu_Click);
			UserBANMenu.Click += new System.EventHandler(this.UserBANMenu_Click);
			NickNameCopyMenu.Click += new EventHandler(this.NickNameCopyMenu_Click);
			NickNameChangeMenu.Click += new System.EventHandler(this.NickNameChangeMenu_Click);
		}
		#endregion

		#region イベントハンドラ
		#region ユーザーリスト表示イベント
		private void listView_VisibleChanged(object sender, System.EventArgs e)
		{
			// Disables toolbar buttons 8 to 11 and clears the selection when the list is hidden,
			// so nothing stays selected when it is shown again.
			if (!listView.Visible)
			{
				((ChatForm)chatForm).toolBar1.Buttons[8].Enabled = false;
				((ChatForm)chatForm).toolBar1.Buttons[9].Enabled = false;
				((ChatForm)chatForm).toolBar1.Buttons[10].Enabled = false;
				((ChatForm)chatForm).toolBar1.Buttons[11].Enabled = false;
				listView.SelectedItems.Clear();
			}
		}
		#endregion

		#region Double-Click イベント
		private void listView_DoubleClick(object sender, System.EventArgs e)
		{
			PMSend();
		}
		#endregion

		#region ドラッグイベント
		private void listView_ItemDrag(object sender, ItemDragEventArgs e)
		{
			try
			{
				//表示するリストを作る
				string[] aeiou = new string[ listView.SelectedItems.Count * 2 ];
				// Each selected item fills two slots, display text then socket, so two selections
				// give ["a","5","b","7"]; the socket comes from the manager by the item's list
				// index. Any exception abandons the drag without a message.
				int count = 0;

				for( int i = 0 ; i < listView.SelectedItems.Count ; i++ )
				{
					aeiou[ count ] = listView.SelectedItems[ i ].Text;
					int sock = ((UserListManager)userListManager).GetSock(listView.SelectedItems[i].Index);
					aeiou[ ++count ] = sock.ToString();
					count++;
				}
				//ドラッグドロップ開始
				listView.DoDragDrop( aeiou , DragDropEffects.All);
			}
			catch(Exception){}
		}
		#endregion

		#region アイテム選択
		private void listView_SelectedIndexChanged( object sender , EventArgs e)
		{
			// The selection count drives toolbar buttons 8 to 11 and command menu entry 6;
			// chatForm must be a ChatForm for these casts.
			if(listView.SelectedItems.Count > 0)
			{
				((ChatForm)chatForm).toolBar1.Buttons[8].Enabled = true;
				((ChatForm)chatForm).toolBar1.Buttons[9].Enabled = true;
				((ChatForm)chatForm).toolBar1.Buttons[10].Enabled = true;
				((ChatForm)chatForm).toolBar1.Buttons[11].Enabled = true;
				((ChatForm)chatForm).Command.MenuItems[6].Enabled = true;
			}
			else
			{
				((ChatForm)chatForm).toolBar1.Buttons[8].Enabled = false;
				((ChatForm)chatForm).toolBar1.Buttons[9].Enabled = false;
				((ChatForm)chatForm).toolBar1.Buttons[10].Enabled = false;
				((ChatForm)chatForm).toolBar1.Buttons[11].Enabled = false;
				((ChatForm)chatForm).Command.MenuItems[6].Enabled = false;
			}
		}
		#endregion

		#region UserListPopUpドロップイベント
		private void UserListMenu_Popup(object sender, System.EventArgs e)
		{
			// Evaluated each time the menu opens, so the user-specific entries match the current
			// selection; the nickname change entry stays enabled either way.
			if (listView.SelectedItems.Count > 0)
			{
				PMMenu.Enabled = true;
				UserInfoMenu.Enabled = true;
				PCMenu.Enabled = true;
				UserKickMenu.Enabled = true;
				UserBANMenu.Enabled = true;
				NickNameCopyMenu.Enabled = true;
			}
			else
			{
				PMMenu.Enabled = false;
				UserInfoMenu.Enabled = false;
				PCMenu.Enabled = false;
				UserKickMenu.Enabled = false;
				UserBANMenu.Enabled = false;
				NickNameCopyMenu.Enabled = false;
			}
			// Counts all list items, not the selection: 12 items give "ユーザー数 12 人".
			UserCountMenu.Text = "ユーザー数 " + listView.Items.Count.ToString() + " 人";
		}
		#endregion

		#region 自由メニュー
		private void menuItem3_Click(object sender, System.EventArgs e)
		{
			this.RequestUserInfo();
		}

		private void PMMenu_Click(object sender, System.EventArgs e)
		{
			this.PMSend();
		}

		private void PCMenu_Click(object sender, System.EventArgs e)
		{
			this.StartPrivateChat();
		}

		private void UserKickMenu_Click(object sender, System.EventArgs e)
		{
			this.KickUser();
		}

		private void UserBANMenu_Click(object sender, System.EventArgs e)
		{
			this.BANUser();
		}

		private void NickNameChangeMenu_Click(object sender, System.EventArgs e)
		{
			// Opens the settings dialog modally on its first tab; the call blocks until it closes.
			SettingForm SetForm = new SettingForm(app);
			SetForm.tabControl1.SelectedTab = SetForm.tabControl1.TabPages[0];
			SetForm.ShowDialog();
		}

		private void NickNameCopyMenu_Click(object sender, EventArgs e)
		{
			string text = "";

			try
			{
				// Joins every selected name with a trailing space, so selecting a and b copies "a
				// b ".
				if (listView.SelectedItems.Count > 0)
				{
					for (int i = 0; i < listView.SelectedItems.Count; i++)
					{
						text += listView.SelectedItems[i].Text + " ";
					}
				}
				else
				{
					text = listView.SelectedItems[0].Text;
				}
				// Passing false means the copied text is not kept on the clipboard after the
				// application exits.
				Clipboard.SetDataObject(text,false);
			}
			catch (Exception)
			{
			}
		}
		#endregion
		#endregion

		#region Dispose
		public override void AddControl(Form chatForm)
		{
			// Adds the ListView to the form's controls; it stays hidden until Visible is set.
			chatForm.Controls.AddRange(new Control[] { listView });
		}

		public override void Dispose()
		{
			base.Dispose ();
		}

		/// <summary>
		/// Has an empty body, so calling it leaves the list's items in place.
		/// </summary>
		public override void ItemClear()
		{
		}
		#endregion
	}
}
