/*
 * Shows the connected server's user list in an owner-drawn list box, with a toolbar whose four
 * buttons act on the selected user through ODUserListManager. The form listens to App events:
 * login and connection changes update the title, and setting changes update the list font, the
 * back color and whether the form is owned by the main window. A login event is passed to the UI
 * thread with BeginInvoke, which needs a window handle, so Load forces the handle to be created.
 * Closing only hides the form, unless App.ShutDown is set, and each time it becomes visible it
 * asks the server for a fresh user list.
 */
namespace BRADERA.GUI
{
    using BRADERA.DOC;
    using BRADERA.PacketProcess;
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Resources;
    using System.Windows.Forms;

    public class TestODUserList : Form
    {
        /// <summary>
        /// Does the real work behind the toolbar and double-click; it draws items from listBox1,
        /// which the constructor passes in.
        /// </summary>
        private ODUserListManager userListManager;
        private App app;
        private IContainer components;
        /// <summary>
        /// Holds OnLogin as the target of BeginInvoke, so login data is handled on the form's
        /// thread.
        /// </summary>
        private LoginAsyncDelegate loginAsync;
        private ImageList ToolImageList1;
        private ImageList imageList1;
        private ListBox listBox1;
        private RichTextBox richTextBox1;
        private ToolBarButton toolBarButton1;
        private ToolBarButton toolBarButton2;
        private ToolBarButton toolBarButton3;
        private ToolBarButton toolBarButton4;
        private ToolTip toolTip1;
        private ToolBar toolBar1;

        public TestODUserList(App app)
        {
            this.InitializeComponent();
            this.app = app;
            this.userListManager = new ODUserListManager(this.listBox1, null, app, this);
            // Every button starts disabled, because nothing is selected yet;
            // listBox1_SelectedIndexChanged turns them back on.
            for (int i = 0; i < this.toolBar1.Buttons.Count; i++)
            {
                this.toolBar1.Buttons[i].Enabled = false;
            }
            this.app.Eventchannel.DecodeLogin += new EventChannel.DecodeLoginEvent(this.OnLoginAsync);
            this.loginAsync = new LoginAsyncDelegate(this.OnLogin);
            this.app.Setting.OnUserListFont += new SettingManager.SettingChangeEvent(this.OnUsrListFontChanged);
            this.app.Setting.OnUserListBackColor += new SettingManager.SettingChangeEvent(this.OnUsrListBackColorChanged);
            this.toolTip1 = new ToolTip(this.components);
            // 0x3e8 is 1000 ms, so the selection tooltip hides after one second.
            this.toolTip1.AutoPopDelay = 0x3e8;
            this.toolTip1.SetToolTip(this.listBox1, "選択項目なし");
            this.app.Setting.OnShowInTasBarCheck += new SettingManager.SettingChangeEvent(this.OnOptionChanged);
            this.app.ConnectionStateChange += new App.ConnectionChangeEvent(this.OnConnectionState);
            // Applies the taskbar/owner option once at startup; OnOptionChanged repeats it
            // whenever the setting changes.
            this.ChangeShowInTaskBar();
        }

        private void OnUsrListFontChanged()
        {
            this.listBox1.Font = this.app.Setting.UserListFont;
        }

        private void OnUsrListBackColorChanged()
        {
            this.listBox1.BackColor = Color.FromArgb(this.app.Setting.UserListBackColor);
        }

        /// <summary>
        /// When the option is on, the form leaves the taskbar and is owned by the main form. When
        /// it is off, the ownership is removed and the form goes back on the taskbar.
        /// </summary>
        public void ChangeShowInTaskBar()
        {
            if (this.app.Setting.ShowInTaskBarCheck)
            {
                base.ShowInTaskbar = false;
                this.app.MainForm.AddOwned(this);
            }
            else
            {
                // Visibility is saved before the switch, and a hidden form is hidden again
                // afterwards, so changing the option does not leave the list showing.
                bool visible = base.Visible;
                this.app.MainForm.RemoveOwnedForm(this);
                base.ShowInTaskbar = true;
                if (!visible)
                {
                    base.Visible = false;
                }
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            this.app.Setting.OnShowInTasBarCheck -= new SettingManager.SettingChangeEvent(this.OnOptionChanged);
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new Container();
            ResourceManager manager = new ResourceManager(typeof(TestODUserList));
            this.listBox1 = new ListBox();
            this.richTextBox1 = new RichTextBox();
            this.toolBar1 = new ToolBar();
            this.toolBarButton1 = new ToolBarButton();
            this.toolBarButton2 = new ToolBarButton();
            this.toolBarButton3 = new ToolBarButton();
            this.toolBarButton4 = new ToolBarButton();
            this.imageList1 = new ImageList(this.components);
            this.ToolImageList1 = new ImageList(this.components);
            base.SuspendLayout();
            this.listBox1.BackColor = Color.White;
            this.listBox1.BorderStyle = BorderStyle.FixedSingle;
            this.listBox1.CausesValidation = false;
            this.listBox1.Dock = DockStyle.Fill;
            this.listBox1.DrawMode = DrawMode.OwnerDrawVariable;
            this.listBox1.HorizontalScrollbar = true;
            this.listBox1.Location = new Point(0, 0x19);
            this.listBox1.Name = "listBox1";
            this.listBox1.Size = new Size(0xed, 0x10c);
            this.listBox1.TabIndex = 0;
            this.listBox1.MouseDown += new MouseEventHandler(this.listBox1_MouseDown);
            this.listBox1.SizeChanged += new EventHandler(this.listBox1_SizeChanged);
            this.listBox1.DoubleClick += new EventHandler(this.listBox1_DoubleClick);
            this.listBox1.DragOver += new DragEventHandler(this.listBox1_DragOver);
            this.listBox1.VisibleChanged += new EventHandler(this.listBox1_VisibleChanged);
            this.listBox1.SelectedValueChanged += new EventHandler(this.listBox1_SelectedValueChanged);
            this.listBox1.MeasureItem += new MeasureItemEventHandler(this.listBox1_MeasureItem);
            this.listBox1.DrawItem += new DrawItemEventHandler(this.listBox1_DrawItem);
            this.listBox1.SelectedIndexChanged += new EventHandler(this.listBox1_SelectedIndexChanged);
            this.richTextBox1.AllowDrop = true;
            this.richTextBox1.Location = new Point(4, 0x148);
            this.richTextBox1.Name = "richTextBox1";
            this.richTextBox1.ReadOnly = true;
            this.richTextBox1.Size = new Size(0x18c, 0x7f);
            this.richTextBox1.TabIndex = 1;
            this.richTextBox1.Text = "";
            this.richTextBox1.Visible = false;
            this.toolBar1.Appearance = ToolBarAppearance.Flat;
            this.toolBar1.Buttons.AddRange(new ToolBarButton[] { this.toolBarButton1, this.toolBarButton2, this.toolBarButton3, this.toolBarButton4 });
            this.toolBar1.DropDownArrows = true;
            this.toolBar1.ImageList = this.imageList1;
            this.toolBar1.Name = "toolBar1";
            this.toolBar1.ShowToolTips = true;
            this.toolBar1.Size = new Size(0xed, 0x19);
            this.toolBar1.TabIndex = 2;
            this.toolBar1.ButtonClick += new ToolBarButtonClickEventHandler(this.toolBar1_ButtonClick);
            this.toolBarButton1.ImageIndex = 2;
            this.toolBarButton1.ToolTipText = "プライベートチャット";
            this.toolBarButton2.ImageIndex = 0;
            this.toolBarButton2.ToolTipText = "プライベートメッセージ";
            this.toolBarButton3.ImageIndex = 1;
            this.toolBarButton3.ToolTipText = "ユーザー情報";
            this.toolBarButton4.ImageIndex = 3;
            this.toolBarButton4.ToolTipText = "ユーザーをキック";
            this.imageList1.ColorDepth = ColorDepth.Depth8Bit;
            this.imageList1.ImageSize = new Size(0x10, 0x10);
            this.imageList1.ImageStream = (ImageListStreamer) manager.GetObject("imageList1.ImageStream");
            this.imageList1.TransparentColor = Color.Transparent;
            this.ToolImageList1.ColorDepth = ColorDepth.Depth8Bit;
            this.ToolImageList1.ImageSize = new Size(0x10, 0x10);
            this.ToolImageList1.ImageStream = (ImageListStreamer) manager.GetObject("ToolImageList1.ImageStream");
            this.ToolImageList1.TransparentColor = Color.Transparent;
            base.AutoScaleBaseSize = new Size(5, 12);
            base.ClientSize = new Size(0xed, 0x129);
            base.Controls.AddRange(new System.Windows.Forms.Control[] { this.listBox1, this.toolBar1, this.richTextBox1 });
            base.Icon = (Icon) manager.GetObject("$this.Icon");
            base.MaximumSize = new Size(0xf5, 0x3e8);
            base.Name = "TestODUserList";
            this.Text = "ユーザー";
            base.Closing += new CancelEventHandler(this.TestODUserList_Closing);
            base.Load += new EventHandler(this.TestODUserList_Load);
            base.ResumeLayout(false);
        }

        private void listBox1_DoubleClick(object sender, EventArgs e)
        {
            this.userListManager.PMSend();
        }

        private void listBox1_DragOver(object sender, DragEventArgs e)
        {
        }

        /// <summary>
        /// Index -1 comes with an empty list and is skipped. Each item gets its background, its
        /// image at (+2,+2), an optional translucent highlight and the user name at (+40,+4) in the
        /// user's own color.
        /// </summary>
        private void listBox1_DrawItem(object sender, DrawItemEventArgs e)
        {
            if (e.Index != -1)
            {
                e.Graphics.FillRectangle(new SolidBrush(this.listBox1.BackColor), e.Bounds);
                bool flag = (e.State & DrawItemState.Selected) == DrawItemState.Selected;
                e.Graphics.DrawImage(((UserItem) this.listBox1.Items[e.Index]).RawImage, e.Bounds.X + 2, e.Bounds.Y + 2, ((UserItem) this.listBox1.Items[e.Index]).RawImage.Width, ((UserItem) this.listBox1.Items[e.Index]).RawImage.Height);
                // Runs the selection handler on every repaint, so the toolbar state and the
                // tooltip follow the current selection.
                this.listBox1_SelectedIndexChanged(this, EventArgs.Empty);
                if (flag)
                {
                    // Alpha 40 tints the row and alpha 120 outlines it, so the image and name stay
                    // readable under the highlight.
                    SolidBrush brush = new SolidBrush(Color.FromArgb(40, SystemColors.Highlight));
                    e.Graphics.FillRectangle(brush, e.Bounds.X + 1, e.Bounds.Y + 1, e.Bounds.Width - 2, e.Bounds.Height - 4);
                    e.Graphics.DrawRectangle(new Pen(Color.FromArgb(120, SystemColors.Highlight)), e.Bounds.X + 1, e.Bounds.Y + 1, e.Bounds.Width - 3, e.Bounds.Height - 4);
                }
                e.Graphics.DrawString(((UserItem) this.listBox1.Items[e.Index]).UserName, this.app.Setting.UserListFont, new SolidBrush(((UserItem) this.listBox1.Items[e.Index]).UserNameColor), (float) (e.Bounds.X + 40), (float) (e.Bounds.Y + 4));
            }
        }

        /// <summary>
        /// Every row is a fixed 0x14 + 2 = 22 pixels high, whatever the font size.
        /// </summary>
        private void listBox1_MeasureItem(object sender, MeasureItemEventArgs e)
        {
            if (e.Index != -1)
            {
                int num = 0x14;
                e.ItemHeight = num + 2;
            }
        }

        private void listBox1_MouseDown(object sender, MouseEventArgs e)
        {
        }

        /// <summary>
        /// With a selection, all buttons are enabled and the tooltip shows the selected name. If
        /// the selected item cannot be read as a UserItem, the tooltip falls back to the
        /// no-selection text. With no selection, all buttons are disabled.
        /// </summary>
        private void listBox1_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (this.listBox1.SelectedItems.Count > 0)
            {
                for (int i = 0; i < this.toolBar1.Buttons.Count; i++)
                {
                    this.toolBar1.Buttons[i].Enabled = true;
                }
                try
                {
                    this.toolTip1.SetToolTip(this.listBox1, ((UserItem) this.listBox1.SelectedItem).UserName + "を選択中");
                }
                catch
                {
                    this.toolTip1.SetToolTip(this.listBox1, "選択項目なし");
                }
            }
            else
            {
                for (int j = 0; j < this.toolBar1.Buttons.Count; j++)
                {
                    this.toolBar1.Buttons[j].Enabled = false;
                }
            }
        }

        private void listBox1_SelectedValueChanged(object sender, EventArgs e)
        {
        }

        private void contextMenu1_Popup(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Keeps the list at most 0xf2 = 242 pixels wide, whatever the docking gives it.
        /// </summary>
        private void listBox1_SizeChanged(object sender, EventArgs e)
        {
            if (this.listBox1.Width > 0xf2)
            {
                this.listBox1.Width = 0xf2;
            }
        }

        /// <summary>
        /// Each time the form is shown, the buttons are reset to disabled and a new user list is
        /// requested. Any exception from the request is ignored, and the window still opens.
        /// </summary>
        private void listBox1_VisibleChanged(object sender, EventArgs e)
        {
            if (base.Visible)
            {
                this.Text = this.app.ServerName + " - ユーザー";
                for (int i = 0; i < this.toolBar1.Buttons.Count; i++)
                {
                    this.toolBar1.Buttons[i].Enabled = false;
                }
                try
                {
                    this.app.UserSender.RequestUserList();
                }
                catch (Exception)
                {
                }
            }
        }

        /// <summary>
        /// Only a lost connection changes the title. A new connection is shown later by OnLogin.
        /// </summary>
        private void OnConnectionState(bool isConnection)
        {
            try
            {
                if (!isConnection)
                {
                    this.Text = "接続してません - BELREMEX";
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// An empty server name falls back to the login address, so the title always names a
        /// server.
        /// </summary>
        private void OnLogin(int ServerVersion, string ServerName)
        {
            if (ServerName.Equals(""))
            {
                this.Text = this.app.loginInfo.Address + " - BELREMEX";
            }
            else
            {
                this.Text = ServerName + " - BELREMEX";
            }
        }

        /// <summary>
        /// Can be called from whichever thread raises DecodeLogin. BeginInvoke posts the work to
        /// the form's thread, and a failure to post is ignored.
        /// </summary>
        private void OnLoginAsync(int ServerVersion, string ServerName)
        {
            try
            {
                this.BeginInvoke(this.loginAsync, new object[] { ServerVersion, ServerName });
            }
            catch
            {
            }
        }

        public void OnOptionChanged()
        {
            this.ChangeShowInTaskBar();
        }

        /// <summary>
        /// Button indexes follow the order of the AddRange call in InitializeComponent. Reordering
        /// the buttons changes which action each one runs.
        /// </summary>
        private void toolBar1_ButtonClick(object sender, ToolBarButtonClickEventArgs e)
        {
            switch (this.toolBar1.Buttons.IndexOf(e.Button))
            {
                case 0:
                    this.userListManager.StartPrivateChat();
                    return;

                case 1:
                    this.userListManager.PMSend();
                    return;

                case 2:
                    this.userListManager.RequestUserInfo();
                    return;

                case 3:
                    this.userListManager.KickUser();
                    return;
            }
        }

        private void TestODUserList_Closing(object sender, CancelEventArgs e)
        {
            // A minimized window is restored first, so the position and size saved are those of a
            // normal window. A maximized window is left as it is.
            if (base.WindowState != FormWindowState.Maximized)
            {
                base.WindowState = FormWindowState.Normal;
            }
            WindowPositionSetting.Save(base.Location, base.Size, "SubUserWindow");
            // Closing is cancelled and the form only hidden, so the instance and its event
            // subscriptions live on. A real close happens only once App.ShutDown is set.
            if (!App.ShutDown)
            {
                e.Cancel = true;
            }
            base.Visible = false;
        }

        private void TestODUserList_Load(object sender, EventArgs e)
        {
            base.Bounds = WindowPositionSetting.Load("SubUserWindow");
            this.listBox1.BackColor = Color.FromArgb(this.app.Setting.UserListBackColor);
            this.listBox1.Font = this.app.Setting.UserListFont;
            // Reading Handle makes the window handle exist now, so the BeginInvoke in OnLoginAsync
            // works even before the form is first shown.
            IntPtr handle = base.Handle;
        }

        protected override void WndProc(ref Message m)
        {
            // When message 0x11 arrives, App.ShutDown is set before default handling, so the
            // Closing handler that follows lets the form close instead of hiding it.
            if (m.Msg == 0x11)
            {
                App.ShutDown = true;
                base.WndProc(ref m);
            }
            else
            {
                base.WndProc(ref m);
            }
        }

        private delegate void LoginAsyncDelegate(int ServerVersion, string ServerName);
    }
}
