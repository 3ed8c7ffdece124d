/*
 * Wraps the user list shown beside a chat window. AbstractUserList styles its control from the
 * font and back-colour settings, follows later changes through setting events, and forwards the
 * user commands to an IUserListManager supplied by subclasses. AbstractUserListBox builds an
 * owner-drawn ListBox as that control, with 22-pixel rows that show each UserItem's image and
 * coloured name, and a double-click sends a private message. Dispose releases the manager and
 * unhooks the setting events.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Net.Sockets;
using System.Media;

using BRADERA.DOC;
using BRADERA;
using BRADERA.GUI;
using BRADERA.PacketProcess;

namespace BRADERA.GUI
{
	public abstract class AbstractUserList
	{
		/// <summary>
		/// Null until ListControl is set; Width, Visible, Enabled and the setting handlers all go
		/// through it.
		/// </summary>
		private Control listControl;

		/// <summary>
		/// Not assigned in these classes; a subclass must set it before any command or Dispose,
		/// both of which call it directly.
		/// </summary>
		protected IUserListManager userListManager;

		protected Form chatForm;

		protected App app;

		protected abstract void InitialControl();

		protected abstract void AddHandler();

		public abstract void AddControl(Form chatForm);

		public abstract void ItemClear();

		public Control ListControl
		{
			get{return this.listControl;}
			// Applies the current settings on assignment, so a font or back colour set on the
			// control earlier is replaced; it needs app, which the constructor sets first.
			set
			{
				this.listControl = value;
				this.listControl.Font = app.Setting.UserListFont;
				this.listControl.BackColor = Color.FromArgb(app.Setting.UserListBackColor);
			}
		}

		public int Width
		{
			set{this.listControl.Width = value;}
			get{return this.listControl.Width;}
		}
		public bool Visible
		{
			set{this.listControl.Visible = value;}
			get{return this.listControl.Visible;}
		}

		public bool Enabled
		{
			set{this.listControl.Enabled = value;}
			get{return this.listControl.Enabled;}
		}

		/// <summary>
		/// Hooks the setting change events; Dispose removes the same handlers.
		/// </summary>
		public AbstractUserList(TextBoxBase ChatViewBox,App app,Form chatForm)
		{

			this.chatForm = chatForm;
			this.app = app;

			this.app.Setting.OnUserListFont += new DOC.SettingManager.SettingChangeEvent(OnUsrListFontChanged);
			this.app.Setting.OnUserListBackColor += new DOC.SettingManager.SettingChangeEvent(OnUsrListBackColorChanged);
		}

		public void PMSend()
		{
			this.userListManager.PMSend();
		}

		public void RequestUserInfo()
		{
			this.userListManager.RequestUserInfo();
		}

		public void KickUser()
		{
			this.userListManager.KickUser();
		}

		public void BANUser()
		{
			this.userListManager.BANUser();
		}

		public void StartPrivateChat()
		{
			this.userListManager.StartPrivateChat();
		}

		private void OnUsrListFontChanged()
		{
			this.listControl.Font = app.Setting.UserListFont;
		}

		private void OnUsrListBackColorChanged()
		{
			this.listControl.BackColor = Color.FromArgb(app.Setting.UserListBackColor);
		}

		/// <summary>
		/// Removes handlers through new delegates with the same target and method, which match the
		/// ones added in the constructor.
		/// </summary>
		public virtual void Dispose()
		{
			this.userListManager.Dispose();
			app.Setting.OnUserListFont -= new DOC.SettingManager.SettingChangeEvent(OnUsrListFontChanged);
			app.Setting.OnUserListBackColor -= new DOC.SettingManager.SettingChangeEvent(OnUsrListBackColorChanged);
		}
	}

	public abstract class AbstractUserListBox : AbstractUserList
	{
		protected ListBox listBox1 = new ListBox();

		protected ToolTip toolTip1;
		
		protected abstract void listBox1_VisibleChanged(object sender, System.EventArgs e);

		public abstract void listBox1_SelectedIndexChanged(object sender, System.EventArgs e);

		/// <summary>
		/// InitialControl sets a white background, AddHandler hooks the events, and assigning
		/// ListControl last lays the settings' font and back colour over that white.
		/// </summary>
		public AbstractUserListBox(TextBoxBase ChatViewBox,App app,Form chatForm)
			:base(ChatViewBox,app,chatForm)
		{
			this.InitialControl();
			this.AddHandler();
			
			this.ListControl = listBox1;

		}

		protected override void InitialControl()
		{
		
			//
			// listBox1
			//
			// リストボックス背景色
			this.listBox1.BackColor = System.Drawing.Color.White;

			// リストボックス境界線
			this.listBox1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;

			this.listBox1.CausesValidation = false;
			// リストボックスドック

			
			this.listBox1.Dock = System.Windows.Forms.DockStyle.Right;
			// リストボックス描写方法
			this.listBox1.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawVariable;
			// リストボックス横スクロールバー
			this.listBox1.HorizontalScrollbar = true;
			// リストボックス位置
			this.listBox1.Location = new System.Drawing.Point(288, 25);
			// リストボックス名
			this.listBox1.Name = "listBox1";
			// リストボックスサイズ
			this.listBox1.Size = new System.Drawing.Size(112, 190);
			// リストボックスタブ位置
			this.listBox1.TabIndex = 3;

		}

		protected override void AddHandler()
		{
			this.listBox1.SizeChanged += new EventHandler(listBox1_SizeChanged);
			this.listBox1.DoubleClick += new System.EventHandler(this.listBox1_DoubleClick);
			this.listBox1.VisibleChanged += new System.EventHandler(this.listBox1_VisibleChanged);
			this.listBox1.MeasureItem += new System.Windows.Forms.MeasureItemEventHandler(this.listBox1_MeasureItem);
			this.listBox1.DrawItem += new System.Windows.Forms.DrawItemEventHandler(this.listBox1_DrawItem);
			this.listBox1.SelectedIndexChanged +=new EventHandler(listBox1_SelectedIndexChanged);
		}

		public void listBox1_SizeChanged(object sender, System.EventArgs e)
		{

		}

		private void listBox1_DoubleClick(object sender, System.EventArgs e)
		{
			this.PMSend();
		}

		public void listBox1_MeasureItem(object sender, System.Windows.Forms.MeasureItemEventArgs e)
		{
			// Every real row is 22 pixels high; calls with index -1 are left untouched.
			if( e.Index != -1 )
			{
				e.ItemHeight = 22;
			}
		}

		/// <summary>
		/// Items must be UserItem instances; the image is drawn 2 pixels into the row and the name
		/// 40 pixels in.
		/// </summary>
		public void listBox1_DrawItem(object sender, System.Windows.Forms.DrawItemEventArgs e)
		{
			if( e.Index != -1 )
			{
				// 背景を描く
				e.Graphics.FillRectangle(
					new SolidBrush(this.listBox1.BackColor), e.Bounds);

				bool ItemSelected = ((e.State & DrawItemState.Selected) == DrawItemState.Selected);

				e.Graphics.DrawImage(((UserItem)this.listBox1.Items[e.Index]).RawImage,e.Bounds.X + 2,e.Bounds.Y + 2,((UserItem)this.listBox1.Items[e.Index]).RawImage.Width,((UserItem)this.listBox1.Items[e.Index]).RawImage.Height);

				// Calls the selection handler on every item draw, so subclasses see it on each
				// repaint as well as on real selection changes.
				this.listBox1_SelectedIndexChanged(this,EventArgs.Empty);

				// The selection is a translucent tint (alpha 40 fill, alpha 120 outline) drawn
				// over the image instead of the system highlight.
				if (ItemSelected)
				{
					SolidBrush backBrs = new SolidBrush(Color.FromArgb(40,SystemColors.Highlight));
					e.Graphics.FillRectangle(backBrs,e.Bounds.X+1
						,e.Bounds.Y+1,e.Bounds.Width-2
						,e.Bounds.Height-4);
					e.Graphics.DrawRectangle(new Pen(Color.FromArgb(120,SystemColors.Highlight))
						,e.Bounds.X+1,e.Bounds.Y+1
						,e.Bounds.Width-3
						,e.Bounds.Height-4);
				}

				// Drawn last, so the name stays on top of the selection tint.
				e.Graphics.DrawString(((UserItem)this.listBox1.Items[e.Index]).UserName,app.Setting.UserListFont, new SolidBrush(((UserItem)this.listBox1.Items[e.Index]).UserNameColor), new Point(e.Bounds.X+40,e.Bounds.Y+4));
			}
		}

		/// <summary>
		/// Adds the ListBox to the given form; its right dock places it along the form's right
		/// edge.
		/// </summary>
		public override void AddControl(Form chatForm)
		{
			chatForm.Controls.AddRange(new System.Windows.Forms.Control[]
			{
				this.listBox1
			});
		}

		public override void Dispose()
		{
			base.Dispose ();
		}

		public override void ItemClear()
		{

		}


	}
}
